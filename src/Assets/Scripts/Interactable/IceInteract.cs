/*
 * Drives an ice block that grows when the ice player interacts and shrinks for the other player,
 * moving between compact, normal and expanded sizes. An interaction on the mirrored copy is passed
 * to its original, and the copy then follows the original's scale. A coroutine changes the uniform
 * scale by 0.01 every 0.05 seconds and sets the new state only when it reaches the target. While
 * it runs, coroutineRunning causes any further interaction to be dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceInteract : Interactable
{
    public AudioClip iceShrinkSFX;
    public AudioClip iceGrowSFX;

    /// <summary>
    /// Starts as normal; the loops treat scale 1 as normal, 0.5 as compact and 2 as expanded.
    /// </summary>
    private status state = status.normal;
    private ObjectMirror om;

    private void Awake()
    {
        om = GetComponent<ObjectMirror>();   
    }

    public override bool CanBeCarried(bool isIcePlayer)
    {
        // Only a compact block can be carried, and only by the non-ice player.
        return state == status.compact && !isIcePlayer;
    }

    public override void Interact(bool playerType)
    {
        // The copy changes nothing itself: the original runs the change, and the copy's scale
        // follows it each frame.
        if(om.objectMirrorMode == MirrorMode.Copy)
        {
            om.cloneObjectMirror.GetComponent<Interactable>().Interact(playerType);
        }
        else if (!coroutineRunning)
            StartCoroutine(InteractRoutine(playerType));
    }

    IEnumerator InteractRoutine(bool playerType)
    {
        coroutineRunning = true;
        if (playerType) //PlayerType 1 IS ICE ALWAYS
        {
            // Already at full size, so clear the flag and stop without a sound.
            if (state == status.expanded)
            {
                coroutineRunning = false;
                yield break;
            }
            AudioManager.instance.PlaySFX(iceGrowSFX);
            if(state == status.normal)
            {
                // Growing from 1 to 2 takes about 100 steps, so roughly five seconds.
                while (this.transform.localScale.x < 2)
                {
                    Vector3 sc = this.transform.localScale;
                    this.transform.localScale = new Vector3(sc.x + 0.01f, sc.y + 0.01f, sc.z + 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }

                state = status.expanded;
            }
            else if(state == status.compact)
            {
                while (this.transform.localScale.x < 1)
                {
                    Vector3 sc = this.transform.localScale;
                    this.transform.localScale = new Vector3(sc.x + 0.01f, sc.y + 0.01f, sc.z + 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }

                state = status.normal;
            }
        }
        else
        {
            AudioManager.instance.PlaySFX(iceShrinkSFX);
            // A shrink on a compact block matches neither branch, so only the sound plays.
            if(state == status.normal) {
                while(this.transform.localScale.x > 0.5f)
                {
                    Vector3 sc = this.transform.localScale;
                    this.transform.localScale = new Vector3(sc.x - 0.01f, sc.y - 0.01f, sc.z - 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }

                state = status.compact;
            }
            else if(state == status.expanded)
            {
                while (this.transform.localScale.x > 1)
                {
                    Vector3 sc = this.transform.localScale;
                    this.transform.localScale = new Vector3(sc.x - 0.01f, sc.y - 0.01f, sc.z - 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }

                state = status.normal;
            }
        }
        coroutineRunning = false;
    }
}
