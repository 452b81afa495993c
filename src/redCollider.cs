/*
 * While the static playerNear flag is set and the mouse is held on this object, asks Inventory to
 * add item with parent each frame.
 */
using UnityEngine;

public class redCollider : MonoBehaviour {
    public static bool playerNear = false;
    bool isClicked;
    public Item item;
    public GameObject parent;
    
    void OnMouseDown() {
        isClicked = true;
    }

    void OnMouseUp() {
        isClicked = false;
    }

    void Update() {
        if(playerNear && isClicked) {
            FindObjectOfType<Inventory>().AddItem(item, parent);
        }
    }
}
