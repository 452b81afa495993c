/*
 * Calls SuicideEnding on the scene's movementScript when Suicide is invoked.
 */
using UnityEngine;

public class BloodScr : MonoBehaviour {
    public void Suicide() {
        FindObjectOfType<movementScript>().SuicideEnding();
    }
}
