/*
 * Finds every exit door in the scene and links each one back to itself, then switches them on or
 * off together. Once all doors are active and occupied, it ends the level by moving input to the
 * UI action map.
 */
using UnityEngine;

public class LevelEndDoorController : MonoBehaviour
{
    //References
    private LevelEndDoor[] leds;
    // Start is called before the first frame update
    void Start()
    {
        // The door lookup is delayed by 0.2 seconds, so leds is unset before then.
        Invoke("GetLEDs", 0.2f);
    }

    void GetLEDs()
    {
        leds = FindObjectsOfType<LevelEndDoor>();
        for(int i = 0; i < leds.Length; i++) {
            leds[i].ledc = this;    
        }
    }

    public void ActivateDoors()
    {
        for (int i = 0; i < leds.Length; i++)
        {
            leds[i].ActivateDoor();
        }
    }

    public void DeActivateDoors()
    {
        for(int i = 0; i < leds.Length; i++)
        {
            leds[i].DeActivateDoor();
        }
    }

    public void CheckIfBothDoorsHavePlayer()
    {
        bool gameReadyToEnd = true;
        for(int i = 0; i < leds.Length; i++)
        {
            // If no doors are found, the loop never runs and the check passes.
            gameReadyToEnd = gameReadyToEnd && leds[i].doorActive && leds[i].playerInside;
        }
        if(gameReadyToEnd)
        {
            Debug.Log("ALL PLAYERS IN ACTIVE DOORS, ENDING LEVEL");
            PlayerController.instance.SwitchActionMap("UI");
        }
    }    
}
