/*
 * Pushes a scripted character toward waypoints and runs its shooting sequence. Start pushes it
 * toward the first waypoint and stops GameManager's DefaultTimer coroutine. Each "target" trigger
 * moves it on, and at the second waypoint it stops and stands. Successive Shoot calls first kill
 * the second cop, then the main cop. The last call sets the ending, saves and starts UnlockAchiv.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class killerAI : MonoBehaviour
{
    public float moveSpeed;
    public GameObject[] targets;
    /// <summary>
    /// One-based waypoint index; MoveToTargets reads targets[curTarget - 1].
    /// </summary>
    public int curTarget = 1;
    public Animator anim;
    public Rigidbody2D rb;
    private int shoots;

    private void Start()
    {
        MoveToTargets();
        FindObjectOfType<GameManager>().StopCoroutine("DefaultTimer");



    }
    void MoveToTargets()
    {
        // Velocity is zeroed so only the new push counts; dir is not normalized, so a farther
        // waypoint gets a larger force.
        rb.velocity = new Vector2(0f, 0f);
        Vector3 dir = targets[curTarget - 1].transform.position - transform.position;
        rb.AddForce(dir * moveSpeed);
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        moveSpeed = 16f;
        if (target.tag == "target")
        {
            if (curTarget != 2)
            {
                moveSpeed = 16f;
                curTarget++;
                MoveToTargets();
            }
            else
            {
                rb.velocity = new Vector2(0f, 0f);
                anim.SetTrigger("stand");
            }

        }
    }

    void Flip()
    {
        GetComponent<SpriteRenderer>().flipX = false;
    }

    public void Shoot()
    {
        shoots++;
        anim.SetInteger("shots", shoots);
        if (shoots == 1)
        {
            FindObjectOfType<CopSecondAI>().Death();
        }
        if (shoots == 2)
        {
            StartCoroutine(shotDelay());
        }
        else if (shoots > 2)
        {
            anim.Play("stand");
            GameManager gameManager = FindObjectOfType<GameManager>();
            FindObjectOfType<GameManager>().ending = "assasin";
            gameManager.saveArray[9] = "1";
            gameManager.SaveXML();
            gameManager.StartCoroutine("UnlockAchiv");

        }
        else
        {
            anim.Play("shootPose");
        }
    }

    public void shotSound()
    {
        FindObjectOfType<AudioManager>().Play("pistol");
    }

    IEnumerator shotDelay()
    {
        // This runs before the first yield, so the second Shoot call leaves shoots at 3. The third
        // call then reaches the ending branch with 4.
        shoots++;
        yield return new WaitForSeconds(0.2f);
        FindObjectOfType<copMainAI>().Death();
        yield return new WaitForSeconds(0.2f);
        anim.Play("shootPose");

    }
}
