/*
 * Moves a second cop by physics along a short route: a push toward targets[0], then on each
 * "target" trigger toward targets[1], then toward the door at a higher speed. The "doorSecond"
 * trigger stops it and starts an idle loop that lasts until isEndingCop is set. Talking runs every
 * frame while isReady and pose are both true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CopSecondAI : MonoBehaviour
{
    public float moveSpeed;

    public Transform door;
    public GameObject[] targets;

    public Animator anim;
    public Rigidbody2D rb;

    /// <summary>
    /// This index is 1-based, since MoveToTargets reads targets[curTarget - 1], so the starting
    /// value 1 aims at targets[0].
    /// </summary>
    public int curTarget = 1;

    public bool isEndingCop;
    public bool isReady;
    public bool pose;

    public void Talking()
    {
        anim.Play("talking");
        // Sets the flag on whichever CopSecondAI FindObjectOfType returns, and on that cop
        // IdleAnim then stops rescheduling itself.
        FindObjectOfType<CopSecondAI>().isEndingCop = true;
    }

    private void Start()
    {
        MoveToTargets();
    }

    private void Update()
    {
        if(isReady && pose)
        {
            Talking();
        }
    }

    private void SetPose()
    {
        pose = true;
    }

    private void DeSetPose()
    {
        pose = false;
    }

    private void MoveToTargets()
    {
        rb.velocity = new Vector2(0, 0);

        // dir is not normalized, so the push grows with the distance to the target.
        Vector3 dir = targets[curTarget - 1].transform.position - this.transform.position;
        rb.AddForce(dir * moveSpeed);
    }

    private IEnumerator IdleAnim()
    {
        if (!isEndingCop) {
            anim.Play("idle");

            yield return new WaitForSeconds(Random.Range(2f, 3.5f));
            StartCoroutine(IdleAnim());
        }
        yield return null;
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "target")
        {
            if(curTarget != 2)
            {
                moveSpeed = 16f;
                curTarget++;
            }
            else
            {
                    MoveToDoor();
                return;
            }

            MoveToTargets();
        }

        if(target.tag == "doorSecond")
        {
            rb.velocity = new Vector2(0, 0);

            this.anim.Play("stepOneFrame");

            StartCoroutine(IdleAnim());
        }
    }

    private void Flip()
    {
        GetComponent<SpriteRenderer>().flipX = false;
    }

    private void MoveToDoor()
    {
        rb.velocity = new Vector2(0, 0);

        moveSpeed = 25f;
        Vector3 dir = door.position - this.transform.position;
        rb.AddForce(dir * moveSpeed);
    }

    public void Death()
    {
        StopAllCoroutines();

        anim.Play("death");

        transform.position = new Vector3(transform.position.x + 0.4f, transform.position.y, transform.position.z);
    }
}
