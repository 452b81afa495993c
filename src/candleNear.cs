/*
 * Marks the linked pickable candle as reachable while a Player-tagged collider is inside this
 * trigger, and clears the mark on exit.
 */
using UnityEngine;

public class candleNear : MonoBehaviour {
    public pickable candle;
    
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            candle.playerNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            candle.playerNear = false;
        }
    }
}
