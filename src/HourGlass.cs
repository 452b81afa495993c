using UnityEngine;

public class HourGlass : MonoBehaviour
{
    /// <summary>
    /// Started by name, so killerAI can stop the countdown by that name.
    /// </summary>
    public void Flip()
    {
        GetComponent<Animator>().Play("flip");
        FindObjectOfType<GameManager>().StartCoroutine("DefaultTimer");
    }
}
