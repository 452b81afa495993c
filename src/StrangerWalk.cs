using System.Collections;
using UnityEngine;

public class StrangerWalk : MonoBehaviour
{
    public Animator anim;
    public bool isDialogue;
    public bool isOpenedDoor;

    void Start()
    {
        StartCoroutine(Walk());
    }

    /// <summary>
    /// Walks and stands by turns, 3 to 6 s each, until the Stranger ending stops all coroutines.
    /// </summary>
    private IEnumerator Walk()
    {
        anim.Play("walk");
        yield return new WaitForSeconds(Random.Range(3f, 6f));
        anim.Play("idle");
        yield return new WaitForSeconds(Random.Range(3f, 6f));
        StartCoroutine(Walk());
    }
}
