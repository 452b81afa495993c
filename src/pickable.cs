using UnityEngine;

/// <summary>
/// A thing in the room that goes into the inventory when clicked while the player is near.
/// </summary>
public class pickable : MonoBehaviour
{
    public bool playerNear;
    bool isClicked;
    public Item item;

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
            FindObjectOfType<Inventory>().AddItem(item, gameObject);
        }
    }
}
