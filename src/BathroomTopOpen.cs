/*
 * Opens the bathroom cabinet while the player is near and the mouse is held on it, marking it as
 * the inventory's open storage, and closes it once the player walks away while it is still marked
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BathroomTopOpen : MonoBehaviour
{
    public Animator chestAnim;
    public bool isClicked;
    public GameObject chestInventory;
    Inventory inventory;
    public static bool playerNear = false;

    void Start()
    {
        inventory = FindObjectOfType<Inventory>().GetComponent<Inventory>();
    }

    private void OnMouseDown()
    {
        isClicked = true;
    }

    private void OnMouseUp()
    {
        isClicked = false;
    }

    void Update()
    {
        if (playerNear && isClicked == true)
        {
            chestAnim.SetBool("isOpened", true);
            inventory.openedStorage = "BathroomTop";
            inventory.DeSelectSlots();
        }
        else if (!playerNear && FindObjectOfType<Inventory>().GetComponent<Inventory>().openedStorage == "BathroomTop")
        {
            chestAnim.SetBool("isOpened", false);
            inventory.openedStorage = string.Empty;
        }
    }
}
