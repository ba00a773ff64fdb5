/*
 * Reads input for two players from one action set and forwards it to two character bodies it
 * spawns. Awake keeps one instance, creates the actions, records the device type from the
 * PlayerInput scheme and enables the Player map. OnEnable hooks the press callbacks and spawns
 * both bodies at tagged points; OnDisable reverses this and destroys them. Each Update rotates
 * both sticks by the camera's yaw and hands them over, while scheme changes update the stored
 * device type and raise an event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;

/// <summary>
/// Runs before default-order scripts, so each body receives this frame's input before its own
/// Update turns it into a force.
/// </summary>
[DefaultExecutionOrder(-10)]
public class PlayerController : MonoBehaviour
{
    [Header("Input")]
    PlayerInputActions controls;
    [Header("Input Device Type")]
    [HideInInspector]
    public InputDeviceType currentInputDeviceType;
    [HideInInspector]
    public UnityEvent OnInputDeviceChange;

    [Header("Object/Component References and Prefabs")]
    public GameObject leftPlayerPrefab = null;
    public GameObject rightPlayerPrefab = null;
    [HideInInspector]
    public PlayerBody playerBodyLeft = null;
    [HideInInspector]
    public PlayerBody playerBodyRight = null;
    [HideInInspector]
    public Camera playerCam = null;

    [Header("Input Polling")]
    Vector2 moveInputLeft;
    Vector2 moveInputRight;
    Vector2 cameraRelativeMoveInputLeft;
    Vector2 cameraRelativeMoveInputRight;
    InteractablePoller leftPlayerPoller;
    InteractablePoller rightPlayerPoller;

    public static PlayerController instance;
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            Destroy(gameObject);
        }
        playerCam = Camera.main;
        InitializeInputControls();
        PlayerInput playerInput = GetComponent<PlayerInput>();
        // Sets the type once from the starting scheme; later changes arrive through
        // InputUser.onChange.
        UpdateDeviceInterfaceType(playerInput.currentControlScheme);
        GameBeginInit();
        
    }

    void Start()
    {
    }

    void OnEnable()
    {
        SubscribeInputControls();
        // Spawning here means disabling and re-enabling the controller destroys both bodies and
        // respawns them at their spawn points.
        Initialize();
    }

    void OnDisable()
    {
        UnsubscribeInputControls();
        DeInitialize();
    }

    void Update()
    {
        PollForUpdateInputs();

        playerBodyLeft.SetMovementInput(cameraRelativeMoveInputLeft);
        playerBodyRight.SetMovementInput(cameraRelativeMoveInputRight);
    }
    
    public void GameBeginInit()
    {
        SwitchActionMap("Player");
    }
    
    public void Initialize()
    {
        InitializeManagerObjects();
    }
    
    public void DeInitialize()
    {
        if (playerBodyLeft != null)
            {
                Destroy(playerBodyLeft.gameObject);
                playerBodyLeft = null;
            }

            if (playerBodyRight != null)
            {
                Destroy(playerBodyRight.gameObject);
                playerBodyRight = null;
            }
    }

    void InitializeInputControls()
    {
        if (controls == null)
        {
            controls = new PlayerInputActions();
        }
    }
    
    void InitializeManagerObjects()
    {
        if(playerBodyLeft == null)
        {
            GameObject spawnPoint = GameObject.FindGameObjectWithTag("LeftPlayerSpawnPoint"); //spawn the player at the first object found with this tag

            if(spawnPoint != null)
            {
                playerBodyLeft = Instantiate(leftPlayerPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation).GetComponent<PlayerBody>();
            }

            else
            {
                // Without a tagged spawn point, the prefab's own position and rotation are used.
                playerBodyLeft = Instantiate(leftPlayerPrefab).GetComponent<PlayerBody>();
            }

            // The left body's poller is flagged as the ice player; the right one is set false
            // below.
            playerBodyLeft.GetComponentInChildren<InteractablePoller>().isIcePlayer = true;

            playerBodyLeft.playerController = this;
        }

        if(playerBodyRight == null)
        {
            GameObject spawnPoint = GameObject.FindGameObjectWithTag("RightPlayerSpawnPoint"); //spawn the player at the first object found with this tag

            if(spawnPoint != null)
            {
                playerBodyRight = Instantiate(rightPlayerPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation).GetComponent<PlayerBody>();
            }

            else
            {
                playerBodyRight = Instantiate(rightPlayerPrefab).GetComponent<PlayerBody>();
            }
            
            playerBodyRight.GetComponentInChildren<InteractablePoller>().isIcePlayer = false;
            playerBodyRight.playerController = this;
        }
    }

    void SubscribeInputControls()
    {
        //left player input mapping
        controls.Player.LPInteract.started  += OnLPInteract;
        // Handlers use the started phase, so each press calls its body once.
        controls.Player.LPJump.started      += OnLPJump;
        controls.Player.LPPause.started     += OnLPPause;

        //right player input mapping
        controls.Player.RPInteract.started  += OnRPInteract;
        controls.Player.RPJump.started      += OnRPJump;
        controls.Player.RPPause.started     += OnRPPause;

        InputUser.onChange += OnInputUserDeviceChange;

        // The map is enabled only after every handler is attached.
        controls.Player.Enable();
    }

    void UnsubscribeInputControls()
    {
        controls.Player.Disable();

        //left player input mapping
        controls.Player.LPInteract.started  -= OnLPInteract;
        controls.Player.LPJump.started      -= OnLPJump;
        controls.Player.LPPause.started     -= OnLPPause;
        
        //right player input mapping
        controls.Player.RPInteract.started  -= OnRPInteract;
        controls.Player.RPJump.started      -= OnRPJump;
        controls.Player.RPPause.started     -= OnRPPause;

        InputUser.onChange -= OnInputUserDeviceChange;
    }

    void OnLPInteract(InputAction.CallbackContext context) => playerBodyLeft.Interact();
    void OnLPJump(InputAction.CallbackContext context) => playerBodyLeft.QueueJump();
    /// <summary>
    /// Either player's pause toggles the global time scale, so both share one pause state.
    /// </summary>
    void OnLPPause(InputAction.CallbackContext context) => playerBodyLeft.Pause();
    void OnRPInteract(InputAction.CallbackContext context) => playerBodyRight.Interact();
    void OnRPJump(InputAction.CallbackContext context) => playerBodyRight.QueueJump();
    void OnRPPause(InputAction.CallbackContext context) => playerBodyRight.Pause();
    
    public void SwitchActionMap(string mapName)
    {
        // Both maps are disabled first so exactly one is active afterwards; unknown names fall
        // back to Player.
        controls.Player.Disable();
        controls.UI.Disable();

        if (mapName == "Player")
        {
            controls.Player.Enable();   
        }
        
        else if (mapName == "UI")
        {
            controls.UI.Enable();
        }
        else
        {
            controls.Player.Enable();
        }
    }

    void OnInputUserDeviceChange(InputUser user, InputUserChange change, InputDevice device)
    {
        // Other user changes, such as device pairing, are ignored.
        if (change == InputUserChange.ControlSchemeChanged)
        {
            UpdateDeviceInterfaceType(user.controlScheme.Value.name, device);
        }
    }
    
    void UpdateDeviceInterfaceType(string schemeName, InputDevice newDevice = null)
    {
        switch (schemeName)
        {
            case "KeyboardMouse":
                currentInputDeviceType = InputDeviceType.KeyboardMouse;
            break;
            case "XInputGamepad":
                currentInputDeviceType = InputDeviceType.XInputGamepad;
            break;
            case "DualshockGamepad":
                currentInputDeviceType = InputDeviceType.DualshockGamepad;
            break;
            case "NintendoSwitchGamepad":
                currentInputDeviceType = InputDeviceType.NintendoSwitchGamepad;
            break;
            // Unrecognised scheme names count as keyboard and mouse.
            default:
                currentInputDeviceType = InputDeviceType.KeyboardMouse;
            break;
        }
        
        // Raised on every call, even when the type is unchanged.
        OnInputDeviceChange?.Invoke();
    }

    public InputDeviceType GetCurrentInputDeviceType()
    {
        return currentInputDeviceType;
    }

    void PollForUpdateInputs()
    {
        moveInputLeft = controls.Player.LPMove.ReadValue<Vector2>();
        moveInputRight = controls.Player.RPMove.ReadValue<Vector2>();
        //compensating for command orientation
        float yRotation = playerCam.transform.rotation.eulerAngles.y;
        // Rotates the stick by camera yaw so up means camera-forward. At yaw 90, (0,1) becomes
        // (1,0), world +X, and (1,0) becomes (0,-1), world -Z, matching the camera's forward and
        // right.
        float sinCo = -Mathf.Sin(yRotation * Mathf.Deg2Rad);
        float cosCo = Mathf.Cos(yRotation * Mathf.Deg2Rad);


        cameraRelativeMoveInputLeft = new Vector2((moveInputLeft.x * cosCo) - (moveInputLeft.y * sinCo), (moveInputLeft.y * cosCo) + (moveInputLeft.x * sinCo));
        cameraRelativeMoveInputRight = new Vector2((moveInputRight.x * cosCo) - (moveInputRight.y * sinCo), (moveInputRight.y * cosCo) + (moveInputRight.x * sinCo));
    }


    public void LevelComplete()
    {
        // Disabling the Player map stops the jump, interact and pause callbacks.
        SwitchActionMap("UI");
    }
}
