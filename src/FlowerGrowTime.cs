/*
 * On each enable this freezes the Animator at speed 0, then after growTime seconds calls Play(0)
 * and restores speed 1, so playback starts growTime seconds late.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlowerGrowTime : MonoBehaviour
{
    public float growTime;
    private Animator anim;

    void OnEnable()
    {
        anim = GetComponent<Animator>();
        anim.speed = 0;

        StartCoroutine(Grow());
    }

    private IEnumerator Grow()
    {
        yield return new WaitForSeconds(growTime);
        anim.Play(0);
        anim.speed = 1;
    }
}
