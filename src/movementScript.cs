/*
 * Moves the player sideways from A/D or the arrow keys and sets the walking animation flag. Stop,
 * Surrend and the two ending methods freeze the player by setting flags that Update reads each
 * frame.
 */
using UnityEngine;

public class movementScript : MonoBehaviour
{
    public float speed = 2f;

    /// <summary>
    /// True until GameManager's opening fade frees the player.
    /// </summary>
    public bool isStop = true;
    public bool isEnding;

    private Rigidbody2D rb;
    private Animator anim;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Holding both directions cancels out to 0.
        float dir = 0;
        if (!isStop && !isEnding)
        {
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                dir -= 1;
            }
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                dir += 1;
            }
        }
        // Velocity is written every frame, so while isStop or isEnding is set the player is held
        // at zero. The y part is always 0.
        rb.velocity = new Vector2(dir * speed, 0);
        anim.SetBool("isWalking", dir != 0);
    }

    public void Stop()
    {
        isStop = true;
        rb.velocity = new Vector2(0, 0);
    }

    public void Surrend()
    {
        Stop();
        anim.Play("handsUp");
    }

    public void SuicideEnding()
    {
        // Sets the ending name, and isEnding keeps the player still even if isStop is later
        // cleared.
        FindObjectOfType<GameManager>().ending = "Suicide";
        isEnding = true;
        Stop();
        // The cop opens the door once it stands there.
        copMainAI cop = FindObjectOfType<copMainAI>();
        if (cop != null)
        {
            cop.isSuicide = true;
        }
    }

    /// <summary>
    /// RunAway sets the cop's isSuicide itself, 1.2 s later.
    /// </summary>
    public void runAway()
    {
        // Plays runAway after stopping; isEnding keeps movement off.
        FindObjectOfType<GameManager>().ending = "runAway";
        isEnding = true;
        Stop();
        anim.Play("runAway");
    }
}
