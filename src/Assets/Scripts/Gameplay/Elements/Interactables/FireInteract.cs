/*
 * Resizes a fire object between three states (compact, normal and expanded) by scaling it in small
 * timed steps. Interact either forwards the call to the mirrored clone when the ObjectMirror is in
 * Copy mode, or starts one resize coroutine, which the inherited coroutineRunning flag keeps to
 * one at a time. A false player type grows the fire one state and true shrinks it one state. The
 * state changes only after the scale reaches its target.
 */
using System.Collections;
using UnityEngine;

public class FireInteract : Interactable
{
    private status state = status.normal;
    public AudioClip fireShrinkSFX;
    public AudioClip fireGrowSFX;

    private ObjectMirror om;

    void Awake()
    {
        om = GetComponent<ObjectMirror>();
    }
    public override bool CanBeCarried(bool isIcePlayer)
    {
        // A fire can be carried only once it has shrunk to compact, and only by a caller passing
        // isIcePlayer true.
        return (state == status.compact && isIcePlayer);
    }

    public override void Interact(bool playerType)
    {
        // In Copy mode the clone does the resizing and this object's own state is left unchanged.
        if (om.objectMirrorMode == MirrorMode.Copy)
        {
            om.cloneObjectMirror.GetComponent<Interactable>().Interact(playerType);
        }

        else if (!coroutineRunning)
        {
            StartCoroutine(InteractRoutine(playerType));
        }
    }

    IEnumerator InteractRoutine(bool playerType)
    {
        coroutineRunning = true;
        if (!playerType)
        {
            // Expanded is the largest state. The flag must be cleared before breaking out, or
            // every later Interact call would be ignored.
            if (state == status.expanded)
            {
                coroutineRunning = false;
                yield break;
            }

            AudioManager.instance.PlaySFX(fireGrowSFX);
            if (state == status.normal)
            {
                // Only x is tested. Each step adds 0.01 to every axis every 0.05 seconds, so going
                // from 1 to 2 takes about 100 steps, or roughly 5 seconds.
                while (transform.localScale.x < 2f)
                {
                    Vector3 localScale = transform.localScale;
                    transform.localScale = new Vector3(localScale.x + 0.01f, localScale.y + 0.01f, localScale.z + 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }
                state = status.expanded;
            }
            else if (state == status.compact)
            {
                while (transform.localScale.x < 1f)
                {
                    Vector3 localScale = transform.localScale;
                    transform.localScale = new Vector3(localScale.x + 0.01f, localScale.y + 0.01f, localScale.z + 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }
                state = status.normal;
            }
        }

        else
        {
            AudioManager.instance.PlaySFX(fireShrinkSFX);
            if (state == status.normal)
            {
                while (transform.localScale.x > 0.5)
                {
                    Vector3 localScale = transform.localScale;
                    transform.localScale = new Vector3(localScale.x - 0.01f, localScale.y - 0.01f, localScale.z - 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }
                state = status.compact;
            }
            else if (state == status.expanded)
            {
                while (transform.localScale.x > 1f)
                {
                    Vector3 localScale = transform.localScale;
                    transform.localScale = new Vector3(localScale.x - 0.01f, localScale.y - 0.01f, localScale.z - 0.01f);
                    yield return new WaitForSeconds(0.05f);
                }
                state = status.normal;
            }
        }
        // The flag is cleared only here and in the early exit above, so calls that arrive during a
        // resize are dropped rather than queued.
        coroutineRunning = false;
    }
}
