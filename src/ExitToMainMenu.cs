/*
 * Plays a button sound and resets the time scale so the scaled 0.15 s wait can finish even from
 * pause, then loads the mainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitToMainMenu : MonoBehaviour
{
    public void Menu()
    {
        FindObjectOfType<AudioManager>().Play("Button1");
        StartCoroutine("menu");
    }

    private IEnumerator menu()
    {
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.15f);
        SceneManager.LoadScene("mainMenu");
    }

}
