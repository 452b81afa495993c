/*
 * Lights the gas burner when the player is near, clicks it and has a Lighter selected, which marks
 * the pot as heated; leaving the area lets it be lit again.
 */
using UnityEngine;

public class gasCollider : MonoBehaviour
{
    private bool isClicked;
    public static bool playerNear = false;
    private bool isOpened = false;
    Inventory inventory;
    Animator anim;

    void Start()
    {
        inventory = FindObjectOfType<Inventory>();
        anim = GetComponentInParent<Animator>();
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
        // selectedSlotNum is one-based, with 0 meaning nothing is selected, so slot 1 reads
        // items[0].
        if (playerNear && isClicked == true && isOpened == false && inventory.selectedSlotNum > 0 && inventory.items[inventory.selectedSlotNum - 1] != null && inventory.items[inventory.selectedSlotNum - 1].name == "Lighter")
        {
            FindObjectOfType<AudioManager>().Play("Zip");
            FindObjectOfType<potCollider>().isFire = true;
            anim.Play("gas");
            inventory.DeSelectSlots();
            isOpened = true;
        }
        if (!playerNear && isOpened == true)
        {
            // Resetting here lets the sound and animation play again on the next visit.
            isOpened = false;
        }
    }
}
