/*
 * Sets playerNear on the linked pickable while a collider tagged Player is inside this trigger,
 * and clears it when that collider leaves.
 */
using UnityEngine;

public class drugsNear : MonoBehaviour
{
    public pickable drugs;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            drugs.playerNear = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            drugs.playerNear = false;
        }
    }
}
