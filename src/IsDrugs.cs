/*
 * Sets isDrugs to true on the first potCollider found in the scene.
 */
using UnityEngine;

public class IsDrugs : MonoBehaviour
{
    public void isDrugs()
    {
        FindObjectOfType<potCollider>().isDrugs = true;
    }
}
