/*
 * Trigger zone that sets the near-player flags of potCollider and waterCollider when an object
 * tagged Player enters, and clears them when it leaves.
 */
using UnityEngine;

public class waterNear : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindObjectOfType<potCollider>().playerNear = true;
            // Static field, so this flag is shared by every waterCollider instance.
            waterCollider.playerNear = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindObjectOfType<potCollider>().playerNear = false;
            waterCollider.playerNear = false;
        }
    }

}
