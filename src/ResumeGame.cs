using UnityEngine;

public class ResumeGame : MonoBehaviour
{
    /// <summary>
    /// The pause menu's resume button; the tutorial calls it too as it closes.
    /// </summary>
    public void Resume()
    {
        GameManager gm = FindObjectOfType<GameManager>();
        gm.isPause = false;
        Time.timeScale = 1;
        gm.pause.SetActive(false);
    }
}
