using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public const int numItemSlots = 4;

    /// <summary>
    /// One-based: 0 means no slot is selected.
    /// </summary>
    public int selectedSlotNum = 0;

    /// <summary>
    /// "Fridge", "BathroomTop" or "ChestLocked" while that storage is open, else empty.
    /// </summary>
    public string openedStorage;

    public GameManager _GM;

    public Image[] itemImages = new Image[numItemSlots];
    public Item[] items = new Item[numItemSlots];
    public Image[] selectedImages = new Image[numItemSlots];

    /// <summary>
    /// Fills the first empty slot, then hides parent, the thing picked up in the room, so a held
    /// click adds it once. When every slot is full, the item and its parent stay where they are.
    /// </summary>
    public void AddItem(Item itemToAdd, GameObject parent = null)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null)
            {
                items[i] = itemToAdd;
                itemImages[i].sprite = itemToAdd.sprite;
                itemImages[i].gameObject.SetActive(true);
                if (parent != null)
                {
                    parent.SetActive(false);
                }
                return;
            }
        }
    }

    public void RemoveItem(Item itemToRemove, int slot)
    {
        items[slot] = null;
        itemImages[slot].sprite = null;
        itemImages[slot].gameObject.SetActive(false);
    }

    public void DeSelectSlots()
    {
        selectedSlotNum = 0;
        for (int i = 0; i < numItemSlots; i++)
        {
            selectedImages[i].gameObject.SetActive(false);
        }
    }
}
