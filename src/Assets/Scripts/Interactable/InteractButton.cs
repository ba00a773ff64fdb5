/*
 * Marks the required Objective as complete while the assigned buttonPressObject is inside this
 * trigger, and incomplete once it leaves; other colliders are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(Objective))]
public class InteractButton : MonoBehaviour
{
    private Objective obj;
    public GameObject buttonPressObject;
    private bool buttonPressed;

    private void Awake()
    {
        obj = GetComponent<Objective>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == buttonPressObject)
        {
            ButtonPressed(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject == buttonPressObject)
        {
            ButtonPressed(false);
        }
    }

    /// <summary>
    /// Stores the state and passes it unchanged to the Objective fetched in Awake.
    /// </summary>
    private void ButtonPressed(bool val)
    {
        buttonPressed = val;
        obj.SetObjectiveStatus(buttonPressed);
    }
}
