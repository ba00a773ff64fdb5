/*
 * Base for objects that players act on; playerType and isIcePlayer are true for the ice player,
 * and coroutineRunning marks a change in progress.
 */
using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    protected bool coroutineRunning;

    public enum status:ushort { normal = 2, carried = 0, compact = 1, expanded = 3}
   
    public abstract void Interact(bool playerType);
    public abstract bool CanBeCarried(bool isIcePlayer);
    public bool CoroutineRunning()
    {
        return coroutineRunning;
    }
}
