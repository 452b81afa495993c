/*
 * Makes the assigned marley object active when Activate is called.
 */
using UnityEngine;

public class ActivateMarley : MonoBehaviour {
    public GameObject marley;

    public void Activate() {
        marley.SetActive(true);
    }
}
