/*
 * Opens the fridge when the player is near and the mouse is held on it, playing a sound and
 * marking Inventory.openedStorage as Fridge. When the player leaves while that mark is still
 * Fridge, it closes, plays the close sound and clears the mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class fridgeOpen : MonoBehaviour
{
    /// <summary>
    /// Because this is static, all instances share one value, and fridgeOverlap sets it.
    /// </summary>
    public static bool playerNear = false;

    public Animator fridgeAnim;

    public bool isClicked = false;
    private bool isOpened = false;

    public GameObject inventory;

    private void OnMouseDown()
    {
        isClicked = true;
    }

    private void OnMouseUp()
    {
        isClicked = false;
    }

    private void Update()
    {
        if (playerNear && isClicked && !isOpened)
        {
            isOpened = true;
            FindObjectOfType<AudioManager>().Play("FridgeOpen");
            fridgeAnim.SetBool("isOpened", true);
            FindObjectOfType<Inventory>().GetComponent<Inventory>().openedStorage = "Fridge";
        }
        else if (!playerNear && FindObjectOfType<Inventory>().GetComponent<Inventory>().openedStorage == "Fridge" && isOpened)
        {
            isOpened = false;
            FindObjectOfType<AudioManager>().Play("FridgeClose", 9000);
            fridgeAnim.SetBool("isOpened", false);
            FindObjectOfType<Inventory>().GetComponent<Inventory>().openedStorage = string.Empty;
        }
    }
}
