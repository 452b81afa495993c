/*
 * Shows the name of the fridge item under the pointer in the shared tooltip. SetPos starts this
 * for a filled slot, Update keeps the tooltip on the mouse while active, and DeSetPos parks it
 * again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FridgeToolTip : MonoBehaviour
{
    public GameObject tooltip;
    public GameObject text;
    private bool isActive;

    void Update()
    {
        if (isActive == true)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tooltip.transform.position = new Vector3(mousePos.x, mousePos.y, -10);
        }
    }

    public void SetPos()
    {
        // The slot index is the fifth character of the name, so "Slot1" reads items[1]; an empty
        // slot shows no tooltip.
        if (gameObject.GetComponentInParent<FridgeInventory>().items[int.Parse(this.gameObject.name.Substring(4, 1))] != null)
        {
            tooltip.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tooltip.transform.position = new Vector3(tooltip.transform.position.x, tooltip.transform.position.y, -1);
            isActive = true;
            text.GetComponent<TextMeshProUGUI>().text = gameObject.GetComponentInParent<FridgeInventory>().items[int.Parse(this.gameObject.name.Substring(4, 1))].name;
        }
    }

    public void DeSetPos()
    {
        // Back to the resting point where Scenes first places the tooltip.
        tooltip.transform.position = new Vector3(500, 500, -1);
        isActive = false;
    }


    
}
