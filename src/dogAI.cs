/*
 * Drives the dog with physics in a loop: idle chooses between pausing and moving on, WaitForWalk
 * picks a random path, and MoveToTargets pushes toward the current waypoint. Reaching that
 * waypoint's trigger advances curTarget and idles again, and after the last waypoint curTarget
 * returns to 0 so a new path is chosen. Once misk.isDrugs is set the dog skips sitting and
 * pausing, and after a route ends it heads for a fixed point and eats on touching a "misk"
 * trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class dogAI : MonoBehaviour
{
    public IsClicked misk;

    public bool isIdle;

    public bool isDrugSearch;

    private int eatCounter = 0;

    public float moveSpeed;

    private Animator dogAnim;
    private Rigidbody2D rb;
    private SpriteRenderer spr;

    public GameObject[] targets;
    public GameObject[] newTargets;

    /// <summary>
    /// pathNumb stays 0 until the first SelectPath, so waypoint triggers are ignored before then.
    /// </summary>
    [SerializeField]
    private int pathNumb;
    [SerializeField]
    private int curTarget = 0;

    public bool isRight = true;

    private void Start()
    {
        dogAnim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        spr = GetComponent<SpriteRenderer>();

        Idle();
    }

    private void Update()
    {
        if(eatCounter >= 3)
        {
            dogAnim.Play("dogDrugs");
            spr.flipX = true;
        }
    }

    private void Idle()
    {
        StartCoroutine(idle(4));
    }

    private void OnTriggerEnter2D(Collider2D target)
    {

        // isDrugSearch is set by GoToDrugs, so only a dog sent toward the drugs stops and eats
        // here.
        if(target.tag == "misk" && isDrugSearch)
        {
            rb.velocity = new Vector2(0, 0);
            dogAnim.Play("dogEating");
            spr.flipX = false;
        }

        if(pathNumb != 0)
        {
            // Only the current waypoint counts, matched by name, so other waypoint triggers
            // crossed on the way are ignored.
            if (target.tag == "target" && target.name == newTargets[curTarget].name)
            {
                rb.velocity = new Vector2(0, 0);

                // Example: path 1 has four stops; on arriving at the fourth, curTarget 3 plus 1
                // equals 4, so it resets to 0 and idles with chance 4.
                if (curTarget + 1 != newTargets.Length)
                {
                    curTarget += 1;
                }
                else
                {
                    curTarget = 0;
                    Idle();

                    return;
                }

                // Under drugs the dog skips sitting, and idle(3) then sends it straight to the
                // next waypoint.
                if (misk.isDrugs) {

                    StartCoroutine(idle(3));
                    return;
                }
                if(isRight)
                {
                    dogAnim.Play("dogSittingRight");
                }
                else
                {
                    dogAnim.Play("dogSittingLeft");
                }

                StartCoroutine(idle(3));
            }
        }

    }

    private void SelectPath()
    {
        // Integer Random.Range excludes the upper bound, so pathNumb is 1 to 5 and one of the five
        // cases always matches.
        pathNumb = Random.Range(1, 6);

        // Every path ends at targets[4], so targets needs at least five entries.
        switch (pathNumb)
        {
            case 1:

                newTargets = new GameObject[4];

                newTargets[0] = targets[0];
                newTargets[1] = targets[1];
                newTargets[2] = targets[0];
                newTargets[3] = targets[4];

                break;

            case 2:

                newTargets = new GameObject[4];

                newTargets[0] = targets[0];
                newTargets[1] = targets[2];
                newTargets[2] = targets[0];
                newTargets[3] = targets[4];

                break;

            case 3:

                newTargets = new GameObject[2];

                newTargets[0] = targets[3];
                newTargets[1] = targets[4];

                break;

            case 4:

                newTargets = new GameObject[5];

                newTargets[0] = targets[0];
                newTargets[1] = targets[2];
                newTargets[2] = targets[1];
                newTargets[3] = targets[0];
                newTargets[4] = targets[4];

                break;

            case 5:

                newTargets = new GameObject[2];

                newTargets[0] = targets[0];
                newTargets[1] = targets[4];

                break;

            default:

                SelectPath();

                break;

        }

        MoveToTargets();
    }

    private void MoveToTargets()
    {
        if(transform.position.x > newTargets[curTarget].transform.position.x)
        {
            isRight = false;
            walkLeft();
        }
        else
        {
            isRight = true;
            walkRight();
        }

        // The direction is normalized, so the push is moveSpeed whatever the distance, unlike
        // GoToDrugs.
        Vector2 force = (newTargets[curTarget].transform.position - transform.position).normalized;

        rb.AddForce(force * moveSpeed);

        dogAnim.SetBool("isRight", isRight);
        dogAnim.SetTrigger("walk");
    }

    private void walkLeft()
    {
        GetComponent<SpriteRenderer>().flipX = false;
        dogAnim.SetBool("isRight", false);
    }

    private void walkRight()
    {
        GetComponent<SpriteRenderer>().flipX = false;
        dogAnim.SetBool("isRight", true);
    }

    private void GoToDrugs()
    {
        Vector3 target = new Vector3(-1.72f, -2.254f, this.transform.position.z * 2f);

        // This direction is not normalized, so the push grows with the distance to that point.
        Vector3 dir = target - this.transform.position;
        rb.AddForce(dir * moveSpeed);

        dogAnim.SetBool("isRight", false);
        dogAnim.SetTrigger("walk");

        isDrugSearch = true;
    }

    private IEnumerator idle(int chance)
    {
        isIdle = true;

            // flipX is set when facing left, so the idle sprite faces the last walking direction.
            if (!misk.isDrugs)
            {
                if (isRight)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                }
                else
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                }
            }

        if (misk.isDrugs)
        {
            if(curTarget == 0)
            {
                StartCoroutine(WaitForWalk());
                yield break;
            }

            MoveToTargets();
            yield break;
        }

        dogAnim.Play("dogIdle");
        yield return new WaitForSeconds(Random.Range(2f, 4f));

        // The roll is 1 to 10, so with chance 4 the dog moves on 6 times in 10 and with chance 3,
        // 7 times in 10.
        if (Random.Range(1, 11) > chance)
        {
            // curTarget 0 means a route just ended or none has started, so a new one is picked
            // first.
            if (curTarget == 0)
            {
                StartCoroutine(WaitForWalk());
                yield break;
            }

            MoveToTargets();
            yield break;
        }

        StartCoroutine(idle(4));
    }

    private IEnumerator WaitForWalk()
    {
        dogAnim.ResetTrigger("walk");
        dogAnim.Play("dogIdle");
        yield return new WaitForSeconds(Random.Range(1f, 2f));

        // With drugs, instead of a new route the dog goes for the drugs point.
        if (!misk.isDrugs)
        {
            SelectPath();
            yield break;
        }
        else
        {
            GoToDrugs();
        }
    }

    private void EatCount()
    {
        eatCounter++;
    }

    private void CopsOpenDoor()
    {
        // Only the first copMainAI found is flagged, and with none in the scene nothing happens.
        copMainAI copMain = FindObjectOfType<copMainAI>();
        if(copMain != null)
        {
            copMain.isDogReady = true;
        }
    }
}
