/*
 * Turns an x/z direction into a heading in degrees, measured from the +z axis toward +x; for
 * example, (1, 0) gives 90, within -180 to 180.
 */
using System;
using UnityEngine;

namespace ScriptUtilities
{
    public static class AngleCalculator
    {
        public static float GetAngle(float x, float z)
        {
            return (float)(Mathf.Atan2(x, z) / Math.PI * 180d);
        }
    }
}
