/*
 * Opens the chest when the player is near and clicks with the Key selected, consuming the key on
 * the first opening; after that, usedKey lets it reopen without a key. Walking away closes an open
 * chest and clears the inventory's openedStorage marker.
 */
using UnityEngine;

public class chestOpen : MonoBehaviour {
    public Animator chestAnim;
    public bool isClicked;
	public static bool playerNear = false;
	bool usedKey;
    bool isOpened;
    public GameObject chestInventory;
    Inventory inventory;

    void Start() {
        inventory = FindObjectOfType<Inventory>().GetComponent<Inventory>();
    }

    void OnMouseDown() {
        isClicked = true;
    }

    void OnMouseUp() {
        isClicked = false;
    }

    void Update() {
        if (playerNear && isClicked) {
            // && binds tighter than ||, so the three key checks form one group: the branch runs
            // when the selected item is Key, or whenever usedKey is already set.
            if (inventory.selectedSlotNum > 0 && inventory.items[inventory.selectedSlotNum - 1] != null && inventory.items[inventory.selectedSlotNum - 1].name == "Key" || usedKey) {
                if (!isOpened) {
                    isOpened = true;
                    FindObjectOfType<AudioManager>().Play("ChestOpen");
                    chestAnim.SetBool("isOpened", true);
                    inventory.openedStorage = "ChestLocked";
                    if (!usedKey) {
                        // Only the first opening removes the key from its slot and hides that
                        // slot's image.
                        inventory.items[inventory.selectedSlotNum - 1] = null;
                        inventory.itemImages[inventory.selectedSlotNum - 1].sprite = null;
                        inventory.itemImages[inventory.selectedSlotNum - 1].gameObject.SetActive(false);
                    }
                    inventory.DeSelectSlots();
                    usedKey = true;
                }
            }
        } else if (!playerNear) {
            if (FindObjectOfType<Inventory>().GetComponent<Inventory>().openedStorage == "ChestLocked") {
                if (isOpened) {
                    // The closing sound starts after a 9000-sample delay.
                    FindObjectOfType<AudioManager>().Play("ChestClose", 9000);
                    isOpened = false;
                    chestAnim.SetBool("isOpened", false);
                    inventory.openedStorage = string.Empty;
                }
            }
        }
    }
}
