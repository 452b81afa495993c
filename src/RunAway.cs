/*
 * Starts the player's runAway and, 1.2 seconds later, sets isSuicide on the cop if a copMainAI
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunAway : MonoBehaviour {
    public void Run() {
        FindObjectOfType<movementScript>().runAway();
		StartCoroutine("cops");
    }

	IEnumerator cops() {
        yield return new WaitForSeconds(1.2f);
		if(FindObjectOfType<copMainAI>() != null) {
            FindObjectOfType<copMainAI>().isSuicide = true;
        }
    }
}
