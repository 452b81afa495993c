/*
 * Relays Player enter and exit events on this trigger to both the pot's instance flag and the gas
 * collider's shared static flag, so both interactions use one proximity zone.
 */
using UnityEngine;

public class gasNear : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<potCollider>().playerNear = true;
            gasCollider.playerNear = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<potCollider>().playerNear = false;
            gasCollider.playerNear = false;
        }
    }
}
