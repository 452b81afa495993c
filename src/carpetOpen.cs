/*
 * When the player is near and clicks, triggers the carpet's used animation and deactivates both
 * the proximity trigger and this object, which stops Update, so it fires once.
 */
using UnityEngine;

public class carpetOpen : MonoBehaviour {
    public Animator carpetAnim;
    public bool isClicked;
    public static bool playerNear = false;
    public GameObject carpetNear;

    void OnMouseDown() {
        isClicked = true;
    }

    void OnMouseUp() {
        isClicked = false;
    }

    void Update() {
        if(playerNear && isClicked) {
            carpetAnim.SetTrigger("used");
            carpetNear.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
