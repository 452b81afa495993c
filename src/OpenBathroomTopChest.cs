/*
 * Shows and hides a chest panel. Closing clears the Slot0 highlight and calls DeSetPos on a
 * BathroomTopTooltip, if one exists, before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class OpenBathroomTopChest : MonoBehaviour
{
    public GameObject chestUI;

    void OpenInventory()
    {
        chestUI.SetActive(true);
    }

    void CloseInventory()
    {
        // The panel must contain Slot0 with a BGImageSelected child. Alpha 0 hides the highlight.
        for(int i = 0; i < 1; i++)
        {
            var obj = chestUI.transform.Find("Slot"+i).gameObject.transform.Find("BGImageSelected").gameObject;
            var image = obj.GetComponent<Image>();
            image.color = new Color(1, 1, 1, 0);
        }

        BathroomTopTooltip tooltip = Object.FindObjectOfType<BathroomTopTooltip>();
        if(tooltip != null)
        {
            tooltip.DeSetPos();
        }

        chestUI.SetActive(false);
    }
}
