/*
 * Builds its own input action set on start and enables its UI map.
 */
using UnityEngine;

public class InputControlsSwitcher : MonoBehaviour
{
    PlayerInputActions controls;
    private void Start()
    {
        if (controls == null)
        {
            controls = new PlayerInputActions();
        }

        controls.UI.Enable();
    }
}
