/*
 * Pairs each object with a mirrored copy across a plane through the world origin. Awake picks the
 * object's side from the sign of one coordinate. In Start, an original clones itself onto the
 * other side, marks the clone as a copy in the opposite dimension and links the two; each object
 * then applies its own side's settings. Every frame, a non-static copy overwrites its transform
 * with the mirror of its original's, so only the original is moved.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(MirrorSettingsHandler))]
public class ObjectMirror : MonoBehaviour
{
    [Header("Mirror Settings")]
    public MirrorAxis                   mirroringAxis;
    public MirrorDimension              objectMirrorDimension;
    [HideInInspector]
    public MirrorMode                   objectMirrorMode;

    [Header("Object Settings")]
    public bool                         isStatic;

    [Header("Object References")]
    public ObjectMirror                 cloneObjectMirror;

    [Header("Component References")]
    private MirrorSettingsHandler       msh;

    private void Awake()
    {
        msh                             = GetComponent<MirrorSettingsHandler>();

        msh.om = this;

        // Zero counts as Reality; with axis X and position z = -3, the object is in Mirror. Axis Z
        // reads x and axis X reads z, the same coordinates that MirrorPosition flips.
        switch (mirroringAxis)
        {
            case (MirrorAxis.Y):
                objectMirrorDimension = transform.position.y >= 0f ? MirrorDimension.Reality : MirrorDimension.Mirror;
                break;
            case (MirrorAxis.Z):
                objectMirrorDimension = transform.position.x >= 0f ? MirrorDimension.Reality : MirrorDimension.Mirror;
                break;
            case (MirrorAxis.X):
            default:
                objectMirrorDimension = transform.position.z >= 0f ? MirrorDimension.Reality : MirrorDimension.Mirror;
                break;
        }
    }

    void Start()
    {
        // The copy is instantiated with this field still set to Original but is switched to Copy
        // before its Start runs, so it does not clone itself again.
        if (objectMirrorMode == MirrorMode.Original)
        {
            CreateClone();
        }

        msh.InitMirrorSettings();
    }

    private void Update()
    {
        if(!isStatic)
        {
            if(objectMirrorMode == MirrorMode.Copy)
            {
                MirrorTransform();
            }
            else
            {
                // Pressing R gives a movable original that has a Rigidbody a random kick:
                // horizontal parts in -1..1 and an upward part in 1..2, all scaled by 1..4.
                if(Keyboard.current.rKey.wasPressedThisFrame)
                {
                    if(GetComponent<Rigidbody>() != null)
                    {
                        GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f, 1f), Random.Range(1f, 2f), Random.Range(-1f, 1f)) * Random.Range(1f, 4f), ForceMode.VelocityChange);
                        GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * Random.Range(1f, 4f), ForceMode.VelocityChange);
                    }
                }
            }
        }
    }

    private void CreateClone()
    {
        Vector3 newPosition                         = MirrorPosition(this.transform.position);
        Quaternion newRotation                      = MirrorRotation(this.transform.rotation);

        cloneObjectMirror                           = Instantiate(gameObject, newPosition, newRotation).GetComponent<ObjectMirror>();

        cloneObjectMirror.objectMirrorMode          = MirrorMode.Copy;
        // The clone's Awake has already set a dimension from its position; this replaces it with
        // the opposite of the original's dimension.
        cloneObjectMirror.objectMirrorDimension     = objectMirrorDimension == MirrorDimension.Reality ? MirrorDimension.Mirror : MirrorDimension.Reality;
        cloneObjectMirror.cloneObjectMirror         = this;
    }

    private void MirrorTransform()
    {
        transform.position                          = MirrorPosition(cloneObjectMirror.transform.position);
        transform.rotation                          = MirrorRotation(cloneObjectMirror.transform.rotation);
        transform.localScale                        = MirrorScale(cloneObjectMirror.transform.localScale);
    }

    private Vector3 MirrorPosition(Vector3 origPos)
    {
        // For axis X, (1, 2, 3) becomes (1, 2, -3).
        switch (mirroringAxis)
        {
            case (MirrorAxis.Y):
                return new Vector3(origPos.x, -1f * origPos.y, origPos.z);
            case (MirrorAxis.Z):
                return new Vector3(-1f * origPos.x, origPos.y, origPos.z);
            case (MirrorAxis.X):
            default:
                return new Vector3(origPos.x, origPos.y, -1f * origPos.z);
        }
    }

    private Quaternion MirrorRotation(Quaternion origRot)
    {
        switch (mirroringAxis)
        {
            case (MirrorAxis.Y):
                // Negating w along with the component tied to the flipped coordinate gives the
                // same rotation as negating the other two vector parts, which is how a rotation
                // appears in that mirror plane.
                return new Quaternion(origRot.x, origRot.y * -1f, origRot.z, origRot.w * -1f);
            case (MirrorAxis.Z):
                return new Quaternion(origRot.x * -1f, origRot.y, origRot.z, origRot.w * -1f);
            case (MirrorAxis.X):
            default:
                return new Quaternion(origRot.x, origRot.y, origRot.z * -1f, origRot.w * -1f);
        }
    }

    private Vector3 MirrorScale(Vector3 origScale)
    {
        // Scale is passed through unchanged, so a copy matches its original's size, such as an ice
        // block's growth.
        return new Vector3(origScale.x, origScale.y, origScale.z);
    }
}
