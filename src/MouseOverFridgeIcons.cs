/*
 * Handles pointer events on one fridge slot. Hover shows or hides the BGImageSelected child by its
 * alpha. A press hides the tooltip and, if the slot holds an item, hands it to the player's
 * Inventory and empties the slot and its image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MouseOverFridgeIcons : EventTrigger
{
    private GameObject selected;

    public override void OnPointerEnter(PointerEventData data)
    {
        selected = gameObject.transform.Find("BGImageSelected").gameObject;
        Image selBGImage = selected.GetComponent<Image>();
        selBGImage.color = new Color(1, 1, 1, 1);
    }

    public override void OnPointerExit(PointerEventData data)
    {
        selected = gameObject.transform.Find("BGImageSelected").gameObject;
        Image selBGImage = selected.GetComponent<Image>();
        selBGImage.color = new Color(1, 1, 1, 0);
    }

    public override void OnPointerDown(PointerEventData data)
    {
        GetComponent<FridgeToolTip>().DeSetPos();

        // Reads the single character at index 4 of the name, so "Slot2" gives 2; the name must
        // follow that pattern or Parse throws.
        int slotNum = int.Parse(this.gameObject.name.Substring(4, 1));

        FridgeInventory fridgeInv = GetComponentInParent<FridgeInventory>();
        Inventory inv = FindObjectOfType<Inventory>();

        if(fridgeInv.items[slotNum] != null)
        {
            inv.AddItem(fridgeInv.items[slotNum], null);
            fridgeInv.items[slotNum] = null;

            GameObject itm = gameObject.transform.Find("ItemImage").gameObject;
            Image itmImage = itm.GetComponent<Image>();

            itmImage.sprite = null;
            itm.SetActive(false);
        }
    }
}
