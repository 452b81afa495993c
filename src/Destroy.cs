/*
 * Plays a steam sound on creation; destroy() records the "Recipe" ending, opens the cop's door if
 * a cop exists, saves progress, unlocks an achievement and removes this object after half a
 * second.
 */
using UnityEngine;
using TMPro;

public class Destroy : MonoBehaviour
{
    void Awake()
    {
        FindObjectOfType<AudioManager>().Play("steam");
    }

    public void destroy()
    {
        FindObjectOfType<GameManager>().ending = "Recipe";
        if (FindObjectOfType<copMainAI>() != null)
        {
            FindObjectOfType<copMainAI>().isOpenedDoor = true;
        }
        GameManager gameManagerScript = FindObjectOfType<GameManager>();
        gameManagerScript.StopAllCoroutines();
        gameManagerScript.saveArray[11] = "1";
        gameManagerScript.SaveXML();
        gameManagerScript.UnlockAchiv();
        Destroy(this.gameObject, 0.5f);
    }
}
