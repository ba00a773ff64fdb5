/*
 * Tracks whether a Player-tagged collider is inside this exit trigger and whether the exit is
 * active, and reports each enter and exit to the controller, which ends the level once every door
 * is both.
 */
using UnityEngine;

public class LevelEndDoor : MonoBehaviour
{
    //References
    public bool doorActive;
    /// <summary>
    /// Filled in by LevelEndDoorController after it finds the doors.
    /// </summary>
    public LevelEndDoorController ledc;
    public bool playerInside;

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Collider entered Trigger! " + other.gameObject + ", "+other.tag);
        if(other.gameObject.CompareTag("Player"))
        {
            playerInside = true;
            ledc.CheckIfBothDoorsHavePlayer();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerInside = false;
            ledc.CheckIfBothDoorsHavePlayer();
        }
    }
    public void ActivateDoor()
    {
        doorActive = true;
    }
    public void DeActivateDoor()
    {
        doorActive = false;
    }
}
