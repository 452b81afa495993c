/*
 * While any collider of any tag stays in this trigger, the parent sits at z -5, and it returns to
 * z 1 when one leaves.
 */
using UnityEngine;

public class DogWithPlayerCollision : MonoBehaviour
{
    public Transform parent;

    private void OnTriggerStay2D(Collider2D player)
    {
        parent.position = new Vector3(parent.position.x, parent.position.y, -5f);
    }

    private void OnTriggerExit2D(Collider2D player)
    {
        parent.position = new Vector3(parent.position.x, parent.position.y, 1f);
    }
}
