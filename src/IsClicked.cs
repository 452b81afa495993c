using UnityEngine;

/// <summary>
/// The dog's bowl. Drugs put in it send the dog to eat them.
/// </summary>
public class IsClicked : MonoBehaviour
{
    public bool isDrugs;

    void OnMouseDown()
    {
        Inventory inventory = FindObjectOfType<Inventory>();
        // selectedSlotNum is 1-based; only the selected Drugs go into the bowl.
        if (inventory.selectedSlotNum > 0 && inventory.items[inventory.selectedSlotNum - 1] != null && inventory.items[inventory.selectedSlotNum - 1].name == "Drugs")
        {
            inventory.RemoveItem(inventory.items[inventory.selectedSlotNum - 1], inventory.selectedSlotNum - 1);
            inventory.DeSelectSlots();
            isDrugs = true;

            GameManager gm = FindObjectOfType<GameManager>();
            if (gm.ending == string.Empty)
            {
                gm.ending = "Dog";
            }
        }
    }
}
