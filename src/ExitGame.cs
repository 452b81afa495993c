using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void exitGame()
    {
        StartCoroutine("Exit");
    }

    public IEnumerator Exit()
    {
        FindObjectOfType<AudioManager>().Play("Button1");
        // From the pause menu time stands still, and the wait below counts scaled time.
        Time.timeScale = 1;
        // Lets the button sound play before quitting.
        yield return new WaitForSeconds(0.18f);
        Application.Quit();
    }
}
