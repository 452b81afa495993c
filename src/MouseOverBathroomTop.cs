/*
 * Handles pointer events for one bathroom slot. Hover makes the BGImageSelected child fully
 * opaque, and exit makes it transparent. A press moves the slot's item into the scene's Inventory,
 * then empties the slot and hides its item image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MouseOverBathroomTop : EventTrigger
{
    private GameObject selected;
    public override void OnPointerEnter(PointerEventData data)
    {
        selected = gameObject.transform.Find("BGImageSelected").gameObject;
        Image selectedImage = selected.GetComponent<Image>();
        selectedImage.color = new Color(1f, 1f, 1f, 1);
    }
    public override void OnPointerExit(PointerEventData data)
    {
        selected = gameObject.transform.Find("BGImageSelected").gameObject;
        Image selectedImage = selected.GetComponent<Image>();
        selectedImage.color = new Color(1f, 1f, 1f, 0);
    }

    public override void OnPointerDown(PointerEventData data)
    {
        GetComponent<BathroomTopTooltip>().DeSetPos();
        // The slot index is the single character at position 4 of the object name, so "Slot2"
        // gives 2. A shorter name or a non-digit there makes Parse throw.
        int slotNum = int.Parse(gameObject.name.Substring(4, 1));
        BathroomInventory bathroomInv = GetComponentInParent<BathroomInventory>();
        Inventory inventory = FindObjectOfType<Inventory>();
        if (bathroomInv.items[slotNum] != null)
        {
            inventory.AddItem(bathroomInv.items[slotNum]);
            bathroomInv.items[slotNum] = null;
            Image itemImage = gameObject.transform.Find("ItemImage").GetComponent<Image>();
            itemImage.sprite = null;
            itemImage.gameObject.SetActive(false);

        }

    }
}
