/*
 * Copies the dog's position onto this object every frame so it tracks the dog.
 */
using UnityEngine;

public class FollorDog : MonoBehaviour
{
    public Transform dog;

    void Update()
    {
        transform.position = dog.position;
    }
}
