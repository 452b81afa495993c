/*
 * Opens the door while the player is near and the mouse is held on it, unless misk.isDrugs is set,
 * and closes it once the player walks away. OpenDoor and CloseDoor drive the door Animator and
 * pass the open state to the optional stranger and cop. With isGarbage set, the player's approach
 * disables both cops' colliders and the player's collider, opens the door and has copMainAI check
 * the ending.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    public bool playerNearDoor;
    /// <summary>
    /// This is true only between OnMouseDown and OnMouseUp on this object's collider.
    /// </summary>
    private bool isClicked = false;

    public bool isOpened;

    public bool isDestroyed;
    public bool isGarbage;

    public Animator door;
    public StrangerWalk stranger;
    public copMainAI cop;

    public IsClicked misk;

    private void OnMouseDown()
    {
        isClicked = true;
    }

    private void OnMouseUp()
    {
        isClicked = false;
    }

    private void Update()
    {
        if(playerNearDoor && isClicked && !misk.isDrugs)
        {
            OpenDoor();
        }
        else if(!playerNearDoor && isOpened)
        {
            isOpened = false;
            CloseDoor();
        }

        // Nothing here clears this condition, so it repeats every frame while the player stays
        // near.
        if(playerNearDoor && isGarbage)
        {
            FindObjectOfType<copMainAI>().GetComponent<BoxCollider2D>().enabled = false;
            FindObjectOfType<CopSecondAI>().GetComponent<BoxCollider2D>().enabled = false;

            OpenDoor();
            GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider2D>().enabled = false;

            FindObjectOfType<copMainAI>().CheckEnding();

        }
    }

    public void OpenDoor()
    {
        if (!isOpened)
        {
            FindObjectOfType<AudioManager>().Play("DoorOpen");
        }

        isOpened = true;
        door.SetBool("isActive", true);

        if (stranger != null)
        {
            stranger.anim.SetBool("isOpened", true);
            stranger.isOpenedDoor = true;
        }

        if(cop != null)
        {
            cop.isOpenedDoor = true;
        }
    }

    public void CloseDoor()
    {
        FindObjectOfType<AudioManager>().Play("DoorClose", 15000);
        door.SetBool("isActive", false);

        if (stranger != null)
        {
            stranger.anim.SetBool("isOpened", false);
            stranger.isOpenedDoor = false;
        }

        // Under the garbage ending the cop keeps isOpenedDoor after the door closes.
        if (cop != null && FindObjectOfType<GameManager>().ending != "garbage")
        {
            cop.isOpenedDoor = false;
        }
    }

    public void VisualOpen()
    {
        if (!isOpened && !isDestroyed)
        {
            isOpened = true;
        }

        door.Play("opened");
        cop.isOpenedDoor = true;
        GetComponent<DoorTrigger>().enabled = false;
    }
}
