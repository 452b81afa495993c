/*
 * Adds its item to the inventory on each frame that the player is inside this trigger and the
 * linked collider is held down.
 */
using UnityEngine;

public class hintNear : MonoBehaviour
{
    public bool isNear, isClicked;
    Inventory inv;
    public Item item;
    public GameObject parent;

    void Start()
    {
        inv = FindObjectOfType<Inventory>();
    }

    void Update()
    {
        if (isNear && isClicked)
        {
            // This runs on every frame while both flags stay true, not once per click.
            inv.AddItem(item, parent);            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            isNear = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            isNear = false;
        }
    }
}
