using UnityEngine;
using UnityEngine.EventSystems;

public class mouseover : EventTrigger
{
    /// <summary>
    /// The open storage's SearchForFree writes its first empty slot here, or -1 when it is full.
    /// </summary>
    public int freeslot;

    public override void OnPointerDown(PointerEventData data)
    {
        // The slot index is the fifth character of the name, so "Slot2" gives 2.
        int slot = int.Parse(gameObject.name.Substring(4, 1));
        Inventory inventory = GetComponentInParent<Inventory>();
        Item item = inventory.items[slot];

        if (item == null)
        {
            return;
        }

        // With the fridge or the bathroom cabinet open, a click puts the item back into it.
        System.Action<Item> store = null;
        if (inventory.openedStorage == "Fridge")
        {
            FridgeInventory fridge = FindObjectOfType<FridgeInventory>();
            fridge.SearchForFree();
            store = fridge.AddItem;
        }
        else if (inventory.openedStorage == "BathroomTop")
        {
            BathroomInventory bathroom = FindObjectOfType<BathroomInventory>();
            bathroom.SearchForFree();
            store = bathroom.AddItem;
        }

        if (store == null)
        {
            inventory.DeSelectSlots();
            inventory.selectedSlotNum = slot + 1;
            inventory.selectedImages[slot].gameObject.SetActive(true);
        }
        else if (FindObjectOfType<mouseover>().freeslot != -1)
        {
            store(item);
            inventory.RemoveItem(item, slot);
        }
    }
}
