/*
 * Runs a cooking pot. Clicking it while near, with an ingredient selected, uses up that item and
 * records it, and a mixture forms when four ingredients match the recipe in order. Drugs are
 * accepted only once the mixture exists, and steam appears when the fire, mixture and drugs flags
 * are all set.
 */
using UnityEngine;

public class potCollider : MonoBehaviour {
    public bool playerNear;
    public bool isFire;
    public bool isMixture;
    public bool isDrugs;
    bool isClicked;
    bool isActivated;
    public string[] stuff;
    public string[] recipe;
    public GameObject steam;

    Animator anim;
    Inventory inventory;

    void Start() {
        anim = GetComponentInParent<Animator>();
        inventory = FindObjectOfType<Inventory>();
    }



    void OnMouseDown() {
        isClicked = true;
    }

    void OnMouseUp() {
        isClicked = false;
    }

    void Update() {
        // isActivated limits the steam activation to a single pass.
        if (isFire && isMixture && isDrugs && !isActivated) {
            steam.SetActive(true);
            isActivated = true;
        }
        if (playerNear && isClicked && inventory.selectedSlotNum > 0 && inventory.items[inventory.selectedSlotNum - 1] != null) {
            // Drugs selected before the mixture exists fall through to the liquid checks, match
            // none of those names, and so are not used up.
            if (inventory.items[inventory.selectedSlotNum - 1].name == "Drugs" && isMixture) {
                RemoveItem();
                anim.Play("dissolv");
            }
            else {
                // Water also plays its own pot animation; the other liquids only bubble.
                if(inventory.items[inventory.selectedSlotNum - 1].name == "Water") {
                    RemoveItem();
                    CheckRecipe("water");
                    anim.Play("water");
					FindObjectOfType<AudioManager>().Play("bubles");
                }
                else {
                    if(inventory.items[inventory.selectedSlotNum - 1].name == "Vital acid") {
                        RemoveItem();
                        CheckRecipe("acid");
						FindObjectOfType<AudioManager>().Play("bubles");
                    }
                    else {
                        if(inventory.items[inventory.selectedSlotNum - 1].name == "Red liquid") {
                            RemoveItem();
                            CheckRecipe("r");
							FindObjectOfType<AudioManager>().Play("bubles");
                        }
                        else {
                            if(inventory.items[inventory.selectedSlotNum - 1].name == "Blue liquid") {
                                RemoveItem();
                                CheckRecipe("b");
								FindObjectOfType<AudioManager>().Play("bubles");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties the selected one-based slot and hides its image, then deselects the slots.
    /// </summary>
    void RemoveItem() {
        inventory.items[inventory.selectedSlotNum - 1] = null;
        inventory.itemImages[inventory.selectedSlotNum - 1].sprite = null;
        inventory.itemImages[inventory.selectedSlotNum - 1].gameObject.SetActive(false);
        inventory.DeSelectSlots();
    }

    /// <summary>
    /// Writes color into the first of the four empty stuff entries, or drops it if all four are
    /// full. It then sets the mixture only when every entry equals recipe at the same index. With
    /// recipe water, r, b, acid, adding water, r and b leaves stuff[3] empty and returns early;
    /// acid then completes the match. A wrong order never matches.
    /// </summary>
    public void CheckRecipe(string color) {
        for(int i = 0; i < 4; i++) {
            if(stuff[i] == string.Empty) {
                stuff[i] = color;
                break;
            }
        }
        for(int i = 0; i < 4; i++) {
            if(stuff[i] != recipe[i]) {
                return;
            }
        }
        isMixture = true;
        anim.Play("mixture");
    }
}
