/*
 * Shows the fridge UI. Before hiding it again, it clears the highlight on each of the four slot
 * backgrounds (Slot0 to Slot3 under inventory) and resets any fridge tooltip.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenFridge : MonoBehaviour
{
    public GameObject fridgeUI;

    public GameObject inventory;

    private void OpenInventory()
    {
        fridgeUI.SetActive(true);
    }

    private void CloseInventory()
    {
        for (int i = 0; i < FridgeInventory.numItemSlots; i++)
        {
            GameObject selected = inventory.transform.Find("Slot" + i).gameObject.transform.Find("BGImageSelected").gameObject;
            Image selBGImage = selected.GetComponent<Image>();
            selBGImage.color = new Color(1, 1, 1, 0);
        }

        FridgeToolTip tooltip = FindObjectOfType<FridgeToolTip>();

        // A missing tooltip is skipped rather than dereferenced.
        if(tooltip != null)
        {
            tooltip.DeSetPos();
        }

        fridgeUI.SetActive(false);
    }
}
