/*
 * While the mouse button is held on this collider and the player is near, Update passes item and
 * parent to the Inventory every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class waterCollider : MonoBehaviour
{
    public static bool playerNear = false;
    bool isClicked;
    public Item item;
    public GameObject parent;

    void OnMouseDown()
    {
        isClicked = true;
    }

    void OnMouseUp()
    {
        isClicked = false;
    }

    void Update()
    {
        if (playerNear && isClicked)
        {
            GameObject.FindObjectOfType<Inventory>().AddItem(item, parent);
        }
    }
}
