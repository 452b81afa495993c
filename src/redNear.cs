/*
 * Sets the static redCollider.playerNear flag when a Player-tagged collider enters this trigger,
 * and clears it when it leaves.
 */
using UnityEngine;

public class redNear : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            redCollider.playerNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            redCollider.playerNear = false;
        }
    }
}
