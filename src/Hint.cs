/*
 * Keeps the game in book mode every frame while this hint is shown, and on Escape waits briefly
 * before freeing player movement and hiding itself.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour
{
    void Update()
    {
        FindObjectOfType<GameManager>().isBook = true;
        if (Input.GetKeyDown(KeyCode.Escape)) { StartCoroutine(Close()); }
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(0.01f);
        FindObjectOfType<movementScript>().isStop = false;
        FindObjectOfType<GameManager>().isBook = false;
        this.gameObject.SetActive(false);
    }
}
