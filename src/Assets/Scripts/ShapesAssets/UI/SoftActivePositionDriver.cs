/*
 * Eases this object toward the first listed transform that still exists and is active, in edit
 * mode as well as play mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteAlways]
public class SoftActivePositionDriver : MonoBehaviour
{
    public List<Transform> activeTransforms = new List<Transform>();
    public float speed;

    void Update()
    {
        Transform[] activeT = activeTransforms.Where(a => a && a.gameObject
        .activeInHierarchy).ToArray();
        if (activeT.Count() <= 0)
            return;
        // The step is speed times frame time, so speed 5 at 60 fps covers about 8% of the gap each
        // frame.
        transform.position = Vector3.Lerp(transform.position, activeT[0].transform.position, Time
        .deltaTime * speed);
    }
}
