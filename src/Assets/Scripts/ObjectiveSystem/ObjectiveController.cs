/*
 * Collects every Objective in the scene at Start and opens the exit doors once all of them report
 * complete; pressing K opens the doors at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class ObjectiveController : MonoBehaviour
{
    public List<Objective> objTracker;
    // Start is called before the first frame update
    void Start()
    {
        objTracker = new List<Objective>();
        objTracker.AddRange(FindObjectsOfType<Objective>());
        foreach (Objective o in objTracker)
        {
            o.objCont = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Keyboard.current.kKey.wasPressedThisFrame)
        {
            ActivateExits();
        }
    }

    public bool CheckAllObjStatus()
    {
        Debug.Log("Checking all Obj status!");
        foreach(Objective o in objTracker)
        {
            // Stops at the first incomplete goal, and an empty list counts as all complete.
            // Marking a goal incomplete later does not close the doors.
            if(!o.IsObjectiveComplete())
            {
                return false;
            }
        }
        ActivateExits();
        return true;
    }

    public void ActivateExits()
    {
        Debug.Log("Activating Doors!");
        // Looks up the door controller on each call.
        FindObjectOfType<LevelEndDoorController>().ActivateDoors();
    }

    public void DeActivateExits()
    {
        FindObjectOfType<LevelEndDoorController>().DeActivateDoors();
    }
}
