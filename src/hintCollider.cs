/*
 * Forwards mouse press and release on this collider to the linked hintNear's click flag.
 */
using UnityEngine;

public class hintCollider : MonoBehaviour
{
    public hintNear near;

    private void OnMouseDown()
    {
        near.isClicked = true;
    }

    private void OnMouseUp()
    {
        near.isClicked = false;
    }
}
