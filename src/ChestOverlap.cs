/*
 * Sets the static chestOpen.playerNear flag, which every chest shares, while a Player-tagged
 * collider is inside this trigger.
 */
using UnityEngine;

public class ChestOverlap : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
			chestOpen.playerNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
			chestOpen.playerNear = false;
        }
    }
}
