/*
 * Holds the fridge's four item slots and their images. AddItem puts an item in the first empty
 * slot and shows its sprite, and with no empty slot the item is not stored. SearchForFree writes
 * the first empty index into mouseover.freeslot.
 */
using UnityEngine;
using UnityEngine.UI;

public class FridgeInventory : MonoBehaviour
{
    public const int numItemSlots = 4;

    public int selectedSlotNum = 0;

    public int freeSlot = 0;

    public Image[] itemImages = new Image[numItemSlots];

    public Item[] items = new Item[numItemSlots];
    public Image[] selectedImages = new Image[numItemSlots];

    public void SearchForFree()
    {
        for(int i = 0;i < numItemSlots;i++)
        {
            if(items[i] == null)
            {
                FindObjectOfType<mouseover>().freeslot = i;
                return;
            }
        }

        // A value of -1 means all four slots are full.
        FindObjectOfType<mouseover>().freeslot = -1;
    }

    public void AddItem(Item itemToAdd)
    {
            for (int i = 0; i < items.Length; i++)
            {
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
