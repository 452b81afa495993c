/*
 * Pauses the game behind a tutorial while GameManager.saveBool is set; Escape clears and saves
 * that flag, unpauses, then hides the tutorial and resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    private void Awake()
    {
        if (!GameObject.FindObjectOfType<GameManager>().saveBool)
        {
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }
    }
    void Start()
    {
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Set before Close starts, because WaitForSeconds counts scaled time and would never
            // end at a time scale of 0.
            Time.timeScale = 1;
            GameObject.FindObjectOfType<GameManager>().saveBool = false;
            GameObject.FindObjectOfType<GameManager>().SaveXML();
            StartCoroutine(Close());
        }
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(0.01f);
        gameObject.SetActive(false);
        GameObject.FindObjectOfType<ResumeGame>().Resume();
    }
}
