/*
 * One level goal that pushes its status to ObjectiveController, which rechecks all goals on every
 * change. objCont starts null and is filled by the controller's Start or looked up on first use.
 */
using UnityEngine;

public class Objective : MonoBehaviour
{
    private bool objectiveStatus;
    public ObjectiveController objCont;
    public bool defaultToCompleted;
    

    private void Awake()
    {
        objectiveStatus = false;
        objCont = null;
    }

    private void Start() {
        // The 0.3-second delay makes the completion arrive after the scene's Start calls, once the
        // controller has built its list.
        if(defaultToCompleted)
            Invoke("SetObjectiveCompleted", 0.3f);
    }


    public void SetObjectiveStatus(bool condt)
    {
        objectiveStatus = condt;
        if(objCont == null)
        {
            objCont = FindObjectOfType<ObjectiveController>();
        }
        objCont.CheckAllObjStatus();
    }

    private void SetObjectiveCompleted()
    {
        SetObjectiveStatus(true);
    }

    public bool IsObjectiveComplete()
    {
        return objectiveStatus;
    }
}
