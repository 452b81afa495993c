/*
 * Sets the static carpetOpen.playerNear flag while a Player-tagged collider overlaps this trigger,
 * and clears it on exit.
 */
using UnityEngine;

public class carpetOverlap : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            carpetOpen.playerNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            carpetOpen.playerNear = false;
        }
    }
}
