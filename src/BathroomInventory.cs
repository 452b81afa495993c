/*
 * Holds a fixed four-slot item store for a bathroom container, filling the first empty slot on add
 * and reporting the first empty slot index to a mouseover component, or -1 when every slot is
 * taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class BathroomInventory : MonoBehaviour
{
    public Image[] itemImages = new Image[numItemSlots];
    public Image[] selectedImages = new Image[numItemSlots];
    public Item[] items = new Item[numItemSlots];
    public const int numItemSlots = 4;
    public int selectedSlotNum;
    public int freeSlot;

    public void SearchForFree()
    {
        for (int i = 0; i < numItemSlots; i++)
        {
            // The scan stops at the first null slot, so the lowest free index wins when several
            // are empty.
            if (items[i] == null)
            {
                FindObjectOfType<mouseover>().freeslot = i;
                return;
            }           
        }
        FindObjectOfType<mouseover>().freeslot = -1;
    }

    public void AddItem(Item itemToAdd)
    {
        for (int i = 0; i < items.Length; i++)
        {
            // If no slot is null, the loop ends and the method returns without storing the item.
            if (items[i] == null)
            {
                items[i] = itemToAdd;
                itemImages[i].sprite = itemToAdd.sprite;
                itemImages[i].gameObject.SetActive(true);
                return;
            }           
        }
    }
}
