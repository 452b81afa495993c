/*
 * Sets the shared proximity flag read by BathroomTopOpen when an object tagged Player enters or
 * leaves this trigger.
 */
using UnityEngine;

public class BathroomTopOverlap : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        BathroomTopOpen.playerNear = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        BathroomTopOpen.playerNear = false;
    }
}
