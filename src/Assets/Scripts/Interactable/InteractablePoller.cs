/*
 * Tracks Interactable objects inside this trigger and, on each interactWithObject call, drops the
 * carried object, picks up the earliest tracked one, or asks it to interact. Carrying turns the
 * object's physics off and parents it to this transform's first child; dropping restores physics
 * and unparents it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class InteractablePoller : MonoBehaviour
{
    //References
    public bool isCarrying;
    public List<Interactable> otherObjects;
    public Interactable carriedObject;
    public GameObject playerCharacter;
    public bool isIcePlayer;
    private PlayerBody pb;
    private void Awake()
    {
        pb = GetComponentInParent<PlayerBody>();
    }
    // Start is called before the first frame update
    void Start()
    {
        isCarrying = false;
        otherObjects = new List<Interactable>();
    }

    public void interactWithObject()
    {
        if(isCarrying) //DROP OBJECT (ICE = COMPACT, GOLEM = NORMAL)
        {
            isCarrying = false;
            Rigidbody rb = carriedObject.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            // Physics resumes on drop with a mass of 10000, replacing the 0 set at pickup.
            rb.mass = 10000;
            rb.detectCollisions = true;
            carriedObject.transform.parent = null;
            carriedObject = null;
            pb.animator.Play("Empty State", 1);
        }
        else if(otherObjects.Count != 0) //INTERACT WITH OBJECT
        {
            // Only the first entry is considered; if it can't be carried or its coroutine is still
            // running, Interact is called instead.
            if (otherObjects[0].CanBeCarried(isIcePlayer) && !otherObjects[0].CoroutineRunning()) //PICK UP OBJECT
            {
                Debug.Log("Now carrying object!");
                carriedObject = otherObjects[0];
                isCarrying = true;
                Rigidbody rb = otherObjects[0].GetComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.mass = 0;
                rb.detectCollisions = false;
                // Zeroed local position and rotation snap the object onto the first child of this
                // transform.
                otherObjects[0].transform.parent = this.transform.GetChild(0);
                otherObjects[0].transform.localPosition = Vector3.zero;
                otherObjects[0].transform.localRotation = Quaternion.identity;
                pb.animator.Play("Carry", 1);
            }
            else //INTERACT
            {
                otherObjects[0].Interact(isIcePlayer);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Interactable"))
        {
            // An object that enters twice is listed twice; each exit removes one entry.
            otherObjects.Add(other.gameObject.GetComponent<Interactable>());
        }
    }

    void OnTriggerExit(Collider other)
    {
        otherObjects.Remove(other.GetComponent<Interactable>());
    }

}
