/*
 * Sets the static fridgeOpen.playerNear while a Player-tagged collider is inside this trigger and
 * clears it when that collider leaves, so every fridgeOpen instance sees the same proximity.
 */
using UnityEngine;

public class fridgeOverlap : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            fridgeOpen.playerNear = true;
        }   
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            fridgeOpen.playerNear = false;
        }
    }
}
