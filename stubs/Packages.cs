// Plain stand-ins for the Unity packages this project's scripts call, each only the members they use:
// TextMesh Pro (TMPro), Shapes, Unity.Mathematics and the Universal Render Pipeline.
// None of them is the real package; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}

namespace Shapes
{
    public class Line : MonoBehaviour
    {
        public Vector3 Start, End;
        public Color Color;
    }
}

namespace Unity.Mathematics
{
    public struct quaternion
    {
        public static readonly quaternion identity = new quaternion(0, 0, 0, 1);
        float x, y, z, w;
        public quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Quaternion(quaternion q) => new Quaternion(q.x, q.y, q.z, q.w);
    }
}

namespace UnityEngine.Rendering.Universal
{
    [System.Flags]
    public enum LightLayerEnum
    {
        Nothing = 0,
        LightLayerDefault = 1,
        LightLayer1 = 2,
        LightLayer2 = 4,
        LightLayer3 = 8,
        LightLayer4 = 16,
        LightLayer5 = 32,
        LightLayer6 = 64,
        LightLayer7 = 128,
        Everything = 255
    }
}
