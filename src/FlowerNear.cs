/*
 * Sets the linked Flower's playerNear while a collider tagged Player is inside this trigger, and
 * clears it when that collider leaves.
 */
using UnityEngine;

public class FlowerNear : MonoBehaviour
{
    public Flower flower;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            flower.playerNear = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            flower.playerNear = false;
        }
    }
}
