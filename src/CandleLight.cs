/*
 * Lights a candle once when the player is in range, holds the mouse on it and has the Lighter
 * selected, then counts it on the shared TorchCounter.
 */
using UnityEngine;

public class CandleLight : MonoBehaviour {
	public bool isNear;
	public bool isClicked;
    bool isFire;
    Inventory inventory;
    public TorchCounter counter;
    public Animator anim;

    private void Start() {
        inventory = FindObjectOfType<Inventory>();
    }

    void Update () {
        // selectedSlotNum is one-based, with 0 meaning nothing is selected, so slot n is items[n -
        // 1]; isFire keeps the lighting to a single pass.
        if (isClicked && isNear && !isFire && inventory.selectedSlotNum > 0 && inventory.items[inventory.selectedSlotNum - 1] != null && inventory.items[inventory.selectedSlotNum - 1].name == "Lighter") {
            FindObjectOfType<AudioManager>().Play("Zip");
			isFire = true;
			anim.Play("candle");
            counter.lightCandles++;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {
			isNear = true;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.tag == "Player") {
			isNear = false;
		}
	}

	void OnMouseDown() {
		isClicked = true;
	}

	void OnMouseUp() {
		isClicked = false;
	}
}
