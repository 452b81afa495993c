/*
 * Pushes a police character with physics forces along two waypoints to the front door, knocks
 * while the GameManager timer runs, then resolves the scene in CheckEnding. Trigger contacts drive
 * the route: a "target" tag advances curTarget, and a "doorCop" tag sets state to "door".
 * CheckEnding reads GameManager.ending, plays that ending's animation, door and typed line, writes
 * "1" into a gm.saveArray slot, saves and stops the player. Other components steer it through
 * public flags such as isOpenedDoor, isSuicide and readyForCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class copMainAI : MonoBehaviour {
    public float moveSpeed;  
    /// <summary>
    /// One-based index into targets; MoveToTargets reads targets[curTarget - 1], so the default 1
    /// aims at the first waypoint.
    /// </summary>
    public int curTarget = 1;
    public Transform door;
    public GameObject[] targets;
    public GameObject _GM;
    public GameObject doorObj;
    public GameObject player;
    public GameObject dialogue;
    public GameObject fix;
    public Animator anim;
    public Animator animFriend;
    public Animator hourglasses;
    public Rigidbody2D rb;
    public bool isOpenedDoor;
    public bool isDogReady;
    public bool isMarley;
    public bool isSuicide;
    public bool isChecked;
    public bool isTimeOver;
    public bool isDialogue;
    /// <summary>
    /// CheckEnding does nothing until this is true; ReadyForChecking and DontReadyForChecking
    /// toggle it.
    /// </summary>
    public bool readyForCheck;
    public bool dead;
    /// <summary>
    /// "move" while walking and "door" after the door trigger is reached; Update polls it every
    /// frame.
    /// </summary>
    public string state;
    bool isVisual;
    
    void Start() {
        MoveToTargets();
        // Ignoring the player's collider keeps the player from blocking or pushing the cop.
        Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), GetComponent<Collider2D>());
    }

    void Update() {
        // While the cop waits at the door, the dog, Marley or suicide flag opens the door
        // visually, and this repeats every frame the condition holds.
        if(state == "door" && isDogReady) {
            FindObjectOfType<DoorTrigger>().VisualOpen();
        }
        if (state == "door" && isMarley) {
            FindObjectOfType<DoorTrigger>().VisualOpen();
        }
        if (state == "door" && isSuicide) {
            FindObjectOfType<DoorTrigger>().VisualOpen();
        }
        // This runs every frame once the door is open; the isChecked guard in CheckEnding keeps
        // the ending to one pass.
        if(state == "door" && isOpenedDoor) {
            CheckEnding();
        }
        if(isDialogue) {
            // Keeps the speech bubble 0.5 left of and 1 above the cop as it moves.
            dialogue.transform.position = new Vector2(transform.position.x - 0.5f, transform.position.y + 1);
        }
    }

    /// <summary>
    /// Velocity is cleared first, so the old push doesn't add to the new one. The force grows with
    /// distance: a waypoint 2 units to the right with moveSpeed 16 gives a force of (32, 0).
    /// </summary>
    void MoveToTargets() {
        state = "move";
        rb.velocity = new Vector2(0, 0);
        Vector3 dir = targets[curTarget - 1].transform.position - transform.position;
        rb.AddForce(dir * moveSpeed);
    }

    void OnTriggerEnter2D(Collider2D target) {
        // The first waypoint raises curTarget to 2 and speed to 16 and heads on; the second sends
        // the cop to the door, and the return keeps MoveToTargets from overriding that push.
        if(target.tag == "target") {
            if(curTarget != 2) {
                moveSpeed = 16;
                curTarget++;
            }
            else {
                MoveToDoor();
                return;
            }
            MoveToTargets();
        }
        // On reaching the door the cop stops and plays finish. Unless the door was kicked in
        // (isTimeOver), it snaps to the standing spot (1.308, -0.423).
        if(target.tag == "doorCop") {
            state = "door";
            rb.velocity = new Vector2(0, 0);
            anim.SetBool("finish", true);
            if (!isTimeOver) {
                transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
            }
            // A closed door starts the knocking loop; an already open one resolves the ending at
            // once.
            if(!isOpenedDoor) {
                StartCoroutine(Knock());
            }
            else {
                CheckEnding();
            }
        }
    }

    void ReadyForChecking() {
        readyForCheck = true;
    }

    void DontReadyForChecking() {
        readyForCheck = false;
    }

    /// <summary>
    /// Same distance-based push as MoveToTargets, with speed 25 and the door transform as the goal.
    /// </summary>
    void MoveToDoor() {
        rb.velocity = new Vector2(0, 0);
        moveSpeed = 25f;
        Vector3 dir = door.position - transform.position;
        rb.AddForce(dir * moveSpeed);
    }
    
    /// <summary>
    /// Returns 0 when the ending was resolved, and 1 when it is skipped because it already ran or
    /// readyForCheck is false. Before choosing, it idles the hourglass, hides fix, stops every
    /// coroutine on the GameManager and disables the door's DoorTrigger.
    /// </summary>
    public int CheckEnding() {
        StopCoroutine(Knock());
        if (!isChecked && readyForCheck) {
            hourglasses.Play("idle");
            fix.gameObject.SetActive(false);
            isChecked = true;
            _GM.GetComponent<GameManager>().StopAllCoroutines();
            doorObj.GetComponentInChildren<DoorTrigger>().enabled = false;
            GameManager gm = FindObjectOfType<GameManager>();
            switch (_GM.GetComponent<GameManager>().ending) {
                // No ending chosen: with the door open the cop draws a gun and Surrend is stored
                // in slot 0; with it closed, Jail goes in slot 5. Both make the player surrender.
                case "":
                    if (isOpenedDoor) {
                        SetBackDoor();
                        anim.Play("gun");
                        gm.saveArray[0] = "1";
                        _GM.GetComponent<GameManager>().ending = "Surrend";
                    }
                    else {
                        gm.saveArray[5] = "1";
                        _GM.GetComponent<GameManager>().ending = "Jail";
                    }
                   FindObjectOfType<AudioManager>().Play("hands");
                    player.GetComponent<movementScript>().Surrend();
                    player.GetComponent<movementScript>().isEnding = true;
                    FindObjectOfType<CopSecondAI>().isEndingCop = true;
                    gm.SaveXML();
                    break;
                // Each named ending restores a kicked door, types its line, poses the cop at the
                // door spot, readies the second cop and stores "1" in its own saveArray slot.
                case "Cop":
                    SetBackDoor();
                    isDialogue = true;
                    StartCoroutine(TypingText("Good morning, officer!"));
                    anim.Play("stopLeftOneFrame");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
                    FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    FindObjectOfType<CopSecondAI>().isReady = true;
                    gm.saveArray[1] = "1";
                    gm.SaveXML();
                    break;
                case "Flower":
                    SetBackDoor();
                    isDialogue = true;
                    StartCoroutine(TypingText("WTF is going on?"));
                    anim.Play("stopLeftOneFrame");
                    FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
                    anim.SetBool("isTalking", true);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[2] = "1";
					gm.SaveXML();
					break;
                case "Dog":
                    SetBackDoor();
                    anim.Play("stopLeftOneFrame");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
                    FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    isDialogue = true;
                    StartCoroutine(TypingText("Dude, is your dog ok?"));
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[3] = "1";
					gm.SaveXML();
					break;
                case "Marley":
                    SetBackDoor();
                    anim.Play("stopLeftOneFrame");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
                    FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    isDialogue = true;
                    StartCoroutine(TypingText("Is that Bob Marley?"));
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[4] = "1";
					gm.SaveXML();
					break;
                case "Bird":
                    SetBackDoor();
                    isDialogue = true;
                    StartCoroutine(TypingText("What does this bird have in its beak?"));
                    anim.Play("stopLeftOneFrame");
                    FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
                    anim.SetBool("isTalking", true);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[6] = "1";
					gm.SaveXML();
					break;
				case "Suicide":
                    SetBackDoor();
					isDialogue = true;
					StartCoroutine(TypingText("Call an ambulance, urgently!"));
					anim.Play("stopLeftOneFrame");
					FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
					transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
					anim.SetBool("isTalking", true);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[7] = "1";
					gm.SaveXML();
					break;
				case "runAway":
                    SetBackDoor();
					isDialogue = true;
					StartCoroutine(TypingText("No one seems to be home..."));
					anim.Play("stopLeftOneFrame");
					FindObjectOfType<DoorTrigger>().VisualOpen();
                    FindObjectOfType<AudioManager>().Play("DoorOpen");
                    transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
					anim.SetBool("isTalking", true);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[8] = "1";
					gm.SaveXML();
					break;
				// Unlike the cases above, garbage and Recipe neither open the door visually nor
				// play the door sound.
				case "garbage":
                    SetBackDoor();
					isDialogue = true;
					StartCoroutine(TypingText("Good morning, sir!"));
					anim.Play("stopLeftOneFrame");
					transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
					anim.SetBool("isTalking", true);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[10] = "1";
					gm.SaveXML();
					break;
				case "Recipe":
                    SetBackDoor();
					isDialogue = true;
					StartCoroutine(TypingText("Jesse, I told you, do not make drugs without me!"));
					anim.Play("stopLeftOneFrame");
					transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
					FindObjectOfType<CopSecondAI>().isReady = true;
					gm.saveArray[11] = "1";
					gm.SaveXML();
					break;
            }
            // Whatever the ending, the player is stopped and UnlockAchiv is called.
            player.GetComponent<movementScript>().Stop();
            _GM.GetComponent<GameManager>().UnlockAchiv();
            return 0;
        }
        else {
            return 1; 
        }
    }

    /// <summary>
    /// Each pass moves the cop to the knocking spot (0.822, -0.494) unless time is over. It then
    /// picks from defaultTimer: above 15 plays knockingLite, above 5 up to 15 plays knockingHard,
    /// and 5 or below plays no knock. A timer of 20 gives the light knock, 10 the hard one.
    /// </summary>
    IEnumerator Knock() {
        if (isTimeOver) {
            StopCoroutine(Knock());
            yield return null;
        }
        if (!isTimeOver) {
            transform.position = new Vector3(0.822f, -0.494f, transform.position.z);
        }
        if (!isOpenedDoor && _GM.GetComponent<GameManager>().defaultTimer > 5) {
            if (_GM.GetComponent<GameManager>().defaultTimer > 15) {
                anim.Play("knockingLite");
            }
            else {
                anim.Play("knockingHard");
            }
        }
        else {
            yield return null;
        }
        // After a random 3 to 4.5 second pause, it starts a fresh Knock while the door is still
        // closed and the timer is above 5, so the knocking continues as a chain of coroutines.
        yield return new WaitForSeconds(Random.Range(3f, 4.5f));
        if (!isOpenedDoor && _GM.GetComponent<GameManager>().defaultTimer > 5) {
            StartCoroutine(Knock());
        }
        else {
            yield return null;
        }
    }

    /// <summary>
    /// Appends one character every 0.05 seconds with a typing sound, so "Good morning, sir!" (18
    /// characters) takes about 0.9 seconds; text already in the bubble stays.
    /// </summary>
    IEnumerator TypingText(string txt) {
        foreach (char letter in txt.ToCharArray()) {
            dialogue.GetComponentInChildren<TextMeshProUGUI>().text += letter;
            FindObjectOfType<AudioManager>().Play("dialogue");
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Snaps back to the door spot only while the timer is above 3.
    /// </summary>
    public void StayPos() {
        if (_GM.GetComponent<GameManager>().defaultTimer > 3) {
           transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
        }
    }

    /// <summary>
    /// Door-kick path: marks the DoorTrigger destroyed and sets isTimeOver, so later door arrivals
    /// and knocks skip their position snaps. It then plays destroy at (0.857, -0.494) and hides the
    /// door. It is ignored once dead.
    /// </summary>
    public void Destroy() {
        if (!dead) {
            FindObjectOfType<DoorTrigger>().isDestroyed = true;
            isTimeOver = true;
            StopCoroutine(Knock());
            anim.Play("destroy");
            transform.position = new Vector3(0.857f, -0.494f, transform.position.z);
            doorObj.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second before trying CheckEnding, which still needs readyForCheck.
    /// </summary>
    IEnumerator WaitForChecking() {
        yield return new WaitForSeconds(1);
        CheckEnding();
    }

    /// <summary>
    /// Re-enables a door that Destroy hid, so each ending shows it.
    /// </summary>
    void SetBackDoor() {
        if (!doorObj.activeSelf) {
            doorObj.SetActive(true);
        }
    }
    /// <summary>
    /// LightSound, HardSound and DestroySound play the knock and kick clips through AudioManager.
    /// </summary>
    public void LightSound() {
        FindObjectOfType<AudioManager>().Play("KnockLight");
    }
    public void HardSound() {
        FindObjectOfType<AudioManager>().Play("KnockHard");
    }

    public void DestroySound() {
        FindObjectOfType<AudioManager>().Play("DoorKick");
    }

    /// <summary>
    /// Stops every coroutine, knocking and typing included, and places the cop 0.4 right of the
    /// door spot, at x 1.708, before playing die; dead then blocks Destroy.
    /// </summary>
    public void Death() {
        dead = true;
        StopAllCoroutines();
        transform.position = new Vector3(1.308f, -0.423f, transform.position.z);
        transform.position = new Vector3(transform.position.x + 0.4f, transform.position.y, transform.position.z);
        anim.Play("die");
    }
}
