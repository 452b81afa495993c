/*
 * Lets the player use the Drugs item on the flower: a click on the collider named flowerCollider,
 * with the player near and no ending chosen yet, checks the selected inventory slot. If that slot
 * holds Drugs, the flower grows, the item is removed, flowers and grass appear and the ending
 * becomes Flower, which also blocks a repeat.
 */
using UnityEngine;

public class Flower : MonoBehaviour
{
    private Animator anim;

    public bool playerNear = false;

    public bool isClicked = false;

    public Inventory inv;

    public GameObject flowers;
    public GameObject grass;

    private void Start()
    {
        anim = GetComponentInParent<Animator>();
    }

    private void OnMouseUp()
    {
        isClicked = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                if (hit.collider.name == "flowerCollider")
                {
                    isClicked = true;
                }
            }
        }

        // selectedSlotNum is 1-based with 0 meaning none, so slot 2 reads items[1].
        if(isClicked && inv.selectedSlotNum > 0 && playerNear 
            && inv.selectedSlotNum-1 >= 0 && FindObjectOfType<GameManager>().ending == string.Empty
            && inv.items[inv.selectedSlotNum - 1] != null)
        {
            if (inv.items[inv.selectedSlotNum - 1].name == "Drugs")
            {
                FindObjectOfType<AudioManager>().Play("flower");

                anim.SetBool("grow", true);
                inv.RemoveItem(inv.items[inv.selectedSlotNum - 1], inv.selectedSlotNum - 1);
                inv.DeSelectSlots();

                inv._GM.ending = "Flower";

                flowers.SetActive(true);
                grass.SetActive(true);
            }
        }
    }

    private void OnMouseExit()
    {
        isClicked = false;
    }
}
