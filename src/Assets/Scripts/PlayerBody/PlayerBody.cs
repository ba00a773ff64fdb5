/*
 * Drives one physics-based character from a 2D move input. Each Update turns the input into a
 * force direction. Each FixedUpdate refreshes the grounded state, replaces horizontal velocity
 * with that direction, applies any queued jump, turns the body toward its heading and feeds a
 * smoothed speed to the animator. Ground comes from Environment-layer contacts reported in
 * OnCollisionStay, compared across physics steps to raise grounded and airborne events. Move,
 * jump, interact and pause are pushed in by the controller.
 */
using ScriptUtilities;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Rigidbody))]
public class PlayerBody : MonoBehaviour
{
    /// <summary>
    /// Caps currentSpeedRatio, the input multiplier that MoveCharacter ramps up; also the reference
    /// the animator speed is normalised against.
    /// </summary>
    public float currentMaxSpeed = 6.6f;
    /// <summary>
    /// At a 0.02 s physics step this adds 0.48 per step, so the ratio reaches 6.6 after 14 steps.
    /// </summary>
    public float accelRatePerSecond = 24.0f;
    [Header("Movement Speeds")]
    public float currentSpeedRatio = 0;
    /// <summary>
    /// Written to Rigidbody.maxAngularVelocity each rotation, so it caps yaw spin speed rather than
    /// torque.
    /// </summary>
    public float MaxRotationTorque = 10.0f;
    [Header("Rotation")]
    public AnimationCurve RotationTorqueMultiplier;
    [HideInInspector]
    public Vector3 targetDirection = Vector3.forward;
    [HideInInspector]
    public float currentAngle;
    [HideInInspector]
    public float angleToTarget;
    [HideInInspector]
    public float Torque;
    [Header("Jumping")]
    public float jumpForce = 10.5f;
    public int maxJumps = 2;
    [HideInInspector]
    public int currentJump = 0;
    [HideInInspector]
    public bool jumpQueued = false;
    [HideInInspector]
    public bool isJumping = false;


    protected float slopeTolerance = 45.0f;
    [Header("Player Ground Status")]
    public GroundStatus groundStatus;
    [System.Serializable]
    public struct GroundStatus
    {
        public bool groundExists;
        public Vector3 groundNormal;
        public float angleFromUp;
        public Collider groundCollider;
        public bool isOnFlatGround;
        public string groundTag;

        public void ResetGroundStatus()
        {
            this.groundExists = false;
            this.groundNormal = Vector3.up;
            this.angleFromUp = 0;
            this.groundCollider = null;
            this.isOnFlatGround = false;
            this.groundTag = "Untagged";
        }
    }
    /// <summary>
    /// Set by GroundCheck during collision callbacks and consumed by the next FixedUpdate;
    /// comparing both flags detects landing and leaving ground.
    /// </summary>
    protected bool checkedForGroundThisFrame;
    protected bool checkedForGroundLastFrame;

    [Header("Collision Values")]
    [HideInInspector]
    public int numCollisions = 0;

    [Header("Internal Movement Variables")]
    [HideInInspector]
    public Vector2 movementInput;
    [HideInInspector]
    public Vector3 moveForceDirection;



    [Header("Animation Values")]
    protected float previousSpeed;

    [Header("State Tracking")]
    [HideInInspector]
    public CharacterState currentState;

    [Header("Events")]
    [HideInInspector]
    public UnityEvent OnGroundedEvent = null;
    [HideInInspector]
    public UnityEvent OnAirborneEvent = null;

    [Header("Component References")]
    [HideInInspector]
    public Rigidbody rb;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public CapsuleCollider characterCollider;
    [HideInInspector]
    public GameObject characterMesh;
    [HideInInspector]
    public SkinnedMeshRenderer characterMeshRenderer;
    [HideInInspector]
    public PlayerController playerController;
    [HideInInspector]
    public InteractablePoller interactPoller;

    public void Interact()
    {
        interactPoller.interactWithObject();
    }

    public void Pause()
    {
        // Any non-zero time scale goes to 0, and 0 goes back to 1.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
    }

    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        characterCollider = GetComponentInChildren<CapsuleCollider>();
        characterMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        characterMesh = characterMeshRenderer.transform.parent.gameObject;
        interactPoller = GetComponentInChildren<InteractablePoller>();

        OnGroundedEvent = new UnityEvent();
        OnAirborneEvent = new UnityEvent();

        groundStatus = new GroundStatus();
        groundStatus.ResetGroundStatus();
    }

    protected virtual void Start()
    {
        // Bypassing the same-state check forces the crossfade even if currentState already equals
        // IdleWalkRun.
        SetCharacterState(CharacterState.IdleWalkRun, true);
    }

    protected virtual void Update()
    {
        MovementInputCalculations();
    }

    protected virtual void FixedUpdate()
    {
        // Runs before this step's physics, so it sees contacts reported during the previous step.
        GroundStatusChangeCheck();

        MoveCharacter();

        if (jumpQueued)
        {
            Jump();
        }
        //Update animation parameters
        float speed = rb.velocity.sqrMagnitude / Mathf.Pow(currentMaxSpeed, 2);
        // Squared speed over squared max, averaged with the last step; 3.3 m/s against a max of
        // 6.6 gives 0.25.
        animator.SetFloat("speed", (speed + previousSpeed) / 2.0f);
        previousSpeed = speed;
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.GetContact(0).otherCollider.gameObject.layer == (LayerMask.NameToLayer("Environment")))
        {
            GroundCheck(collision);
        }
    }
    public void SetMovementInput(Vector2 moveInput)
    {
        movementInput = moveInput;
    }
    protected virtual void MovementInputCalculations()
    {
        // On ground the input is projected onto the ground plane so motion follows slopes; input y
        // becomes world z.
        moveForceDirection = (IsGrounded() ? 
        Vector3.ProjectOnPlane(new Vector3(movementInput.x, 0, movementInput.y), groundStatus.groundNormal) : 
        new Vector3(movementInput.x, 0, movementInput.y));

        moveForceDirection *= currentSpeedRatio;

        if (movementInput != Vector2.zero)
        {
            // Only nonzero input changes the heading, so the body keeps its last facing when input
            // stops.
            targetDirection = moveForceDirection;
        }
    }

    protected void MoveCharacter()
    {
        // Horizontal velocity is wiped each step and replaced by moveForceDirection, so motion
        // carries no momentum.
        CounteractHorizontalVelocity();

        // Zeroing vertical velocity on ground pins the body to slopes; the projected direction
        // supplies any climb.
        if (IsGrounded() && !isJumping)
        {
            CounteractVerticalVelocity();
        }
        if (movementInput != Vector2.zero)
        {
            // Time.deltaTime reads as the fixed step here because this runs from FixedUpdate.
            currentSpeedRatio = Mathf.Min(currentSpeedRatio + accelRatePerSecond * Time.deltaTime, currentMaxSpeed);
            rb.AddForce(moveForceDirection, ForceMode.VelocityChange);
        }

        else
        {
            currentSpeedRatio = 0;
        }

        RotateCharacter();

    }

    

    public void CounteractHorizontalVelocity()
    {
        rb.AddForce(Vector3.right * -rb.velocity.x, ForceMode.VelocityChange);
        rb.AddForce(Vector3.forward * -rb.velocity.z, ForceMode.VelocityChange);
    }

    public void CounteractVerticalVelocity()
    {
        rb.AddForce(Vector3.up * -rb.velocity.y, ForceMode.VelocityChange);
    }

    public void CounteractAngularVelocity()
    {
        Torque = 0;
        currentAngle = 0;
        angleToTarget = 0;
        rb.angularVelocity = Vector3.zero;
    }

    public void RotateCharacter()
    {
        currentAngle = AngleCalculator.GetAngle(transform.forward.x, transform.forward.z);
        angleToTarget = AngleCalculator.GetAngle(targetDirection.x, targetDirection.z) - currentAngle;

        // Wraps into -180..180 so the body turns the short way: -270 becomes 90 and 270 becomes
        // -90.
        if (Mathf.Abs(angleToTarget) > 180f)
        {
            if (angleToTarget < 0)
            {
                angleToTarget = 360f + angleToTarget;
            }

            else if (angleToTarget > 0)
            {
                angleToTarget = (360f - angleToTarget) * -1f;
            }
        }
        rb.maxAngularVelocity = MaxRotationTorque;
        // For example, 90 degrees with a curve value of 0.5 gives 90 * 0.5 * 20 = 900, then
        // limited by maxAngularVelocity.
        Torque = angleToTarget * RotationTorqueMultiplier.Evaluate(Mathf.Abs(angleToTarget) / 180f) * 20f;
        rb.AddTorque(Vector3.up * Torque, ForceMode.VelocityChange);
        // Cancels the existing yaw spin so the new turn replaces it instead of adding to it.
        rb.AddTorque(Vector3.up * -rb.angularVelocity.y, ForceMode.VelocityChange);
    }

    public void QueueJump()
    {
        // Grounded bodies may jump even with the count used up, because the count resets only when
        // OnGrounded runs a step after landing.
        if(IsGrounded() || currentJump < maxJumps)
        {
            if (CanJump())
            {
             jumpQueued = true;   
            }
        }
    }

    protected bool CanJump()
    {
        return (currentState == CharacterState.IdleWalkRun
        || currentState == CharacterState.Airborne
        || currentState == CharacterState.Jump);
    }

    protected void Jump()
    {
        if (jumpQueued)
        {
            if (IsGrounded() || currentJump < maxJumps)
            {
                jumpQueued = false;
                if (currentJump == 0)
                {
                    SetCharacterState(CharacterState.Jump);
                }
                isJumping = true;
                currentJump += 1;
                // Zeroing vertical velocity first gives every jump the same lift, whether rising
                // or falling.
                CounteractVerticalVelocity();
                rb.AddForce(Vector3.up * jumpForce, ForceMode.VelocityChange);
            }
        }
    }

    //Functions responsible for character state animation management
    public void SetCharacterState(CharacterState newState, bool byPassSameStateCheck = false)
    {
        if (!byPassSameStateCheck && newState == currentState)
        {
            return;
        }

        switch (newState)
        {
            case CharacterState.IdleWalkRun:
            // Unlisted states fall through to the IdleWalkRun crossfade.
            default:
                animator.CrossFadeInFixedTime("IdleWalkRun", 0.2f);
                break;
            case CharacterState.Jump:
                animator.CrossFadeInFixedTime("Jump", 0.2f);
                break;
            case CharacterState.Airborne:
                // Airborne records the state without changing the animation.
                break;
        }

        currentState = newState;
    }


    public void GroundCheck(Collision collision)
    {
        GroundStatus sample = new GroundStatus();
        sample.ResetGroundStatus();
        bool foundGround = false;

        foreach (ContactPoint contactPoint in collision.contacts)
        {
            // Compares against the centre of the capsule's lower hemisphere. With centre y 1,
            // extents y 1 and radius 0.5 that is 0.5, so a contact at 0.2 counts and one at 0.8 on
            // a wall does not.
            if ((characterCollider.bounds.center -
            (Vector3.up * characterCollider.bounds.extents.y) +
            (Vector3.up * characterCollider.radius) -
            contactPoint.point).y > 0)
            {
                sample.groundExists = true;
                sample.groundCollider = contactPoint.otherCollider;
                sample.groundNormal = contactPoint.normal;
                sample.angleFromUp = Vector3.Angle(sample.groundNormal, Vector3.up);
                sample.isOnFlatGround = Vector3.Angle(sample.groundNormal, Vector3.up) < 1.5f;
                sample.groundTag = contactPoint.otherCollider.gameObject.tag;

                // groundStatus was copied by value, so resetting this too-steep sample leaves an
                // earlier accepted contact intact.
                if (sample.angleFromUp > slopeTolerance)
                {
                    sample.ResetGroundStatus();
                    continue;
                }

                // When several contacts qualify, the last one accepted wins.
                groundStatus = sample;
                foundGround = true;
                checkedForGroundThisFrame = true;
            }

        }
        if (!foundGround)
        {
            // A collision with only steep or side contacts leaves groundStatus reset.
            groundStatus = sample;
        }
    }

    protected void GroundStatusChangeCheck()
    {
        if (!checkedForGroundThisFrame && checkedForGroundLastFrame)
        {
            ResetGroundStatus();
            OnAirborne();
        }

        else if (checkedForGroundThisFrame && !checkedForGroundLastFrame)
        {
            OnGrounded();
        }

        checkedForGroundLastFrame = checkedForGroundThisFrame;
        checkedForGroundThisFrame = false;
    }

    private void ResetGroundStatus()
    {
        groundStatus.ResetGroundStatus();
    }

    protected virtual void OnGrounded()
    {
        SetCharacterState(CharacterState.IdleWalkRun);
        OnGroundedEvent.Invoke();
        currentJump = 0;
        isJumping = false;
    }

    protected virtual void OnAirborne()
    {
        // Walking off a ledge uses up the ground jump, so with maxJumps 2 only one air jump
        // remains.
        if (currentJump == 0)
        {
            currentJump += 1;
        }
        OnAirborneEvent.Invoke();
    }



    public bool IsGrounded()
    {
        return groundStatus.groundExists;
    }
}
