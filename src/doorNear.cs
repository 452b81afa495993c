/*
 * Sets the linked DoorTrigger's playerNearDoor while a Player-tagged collider is in this trigger
 * and clears it on exit; DoorTrigger.Update reads the flag to open or close the door.
 */
using UnityEngine;

public class doorNear : MonoBehaviour
{
    public DoorTrigger door;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            door.playerNearDoor = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            door.playerNearDoor = false;
        }
    }
}
