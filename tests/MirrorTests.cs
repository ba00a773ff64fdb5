/*
 * Checks that in scene 1 a mirrored object such as Fire gets a clone whose ObjectMirror is in Copy
 * mode on the Reality side. The clone carries its own mesh, material and rendering layer, and it
 * keeps following its source after the source moves. Pressing r launches mirror-side bodies upward
 * while the copy does not rise.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MirrorTests
{
    [Fact]
    public void EachMirroredObjectGetsAFollowingCopyWithItsDimensionsSettings()
    {
        Play.Load(1);
        Play.Hold(1);
        ObjectMirror fire = Play.Find<ObjectMirror>("Fire");
        ObjectMirror copy = fire.cloneObjectMirror;
        Assert.Equal(MirrorDimension.Mirror, fire.objectMirrorDimension);
        Assert.Equal(MirrorMode.Copy, copy.objectMirrorMode);
        Assert.Equal(MirrorDimension.Reality, copy.objectMirrorDimension);
        Play.Near(new Vector3(3, 0.5f, 3), copy.transform.position);

        // mirror side: its model cleared, a frost glow spawned, light layer 2 only; reality: stone, light layer 1
        Assert.Equal(new[] { "Frost Glow(Clone)" }, fire.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal((uint)4, fire.GetComponentInChildren<Renderer>().renderingLayerMask);
        Assert.Equal("stone mesh", copy.GetComponentInChildren<MeshFilter>().mesh.name);
        Assert.Equal("stone", copy.GetComponentInChildren<Renderer>().materials.Single().name);
        Assert.Equal((uint)2, copy.GetComponentInChildren<Renderer>().renderingLayerMask);

        // Moving Fire to x = -2 puts the copy at x = 2 one frame later: x is negated while y and z
        // are kept.
        fire.transform.position = new Vector3(-2, 0.5f, 4);
        Play.Hold(1);
        Play.Near(new Vector3(2, 0.5f, 4), copy.transform.position);

        Play.Hold(1, "r");
        Play.Hold(1);
        Assert.True(fire.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.True(Play.Find<ObjectMirror>("Ice Block").GetComponent<Rigidbody>().velocity.y > 0);
        // The copy's vertical velocity stays at 0 to one decimal place.
        Assert.Equal(0, copy.GetComponent<Rigidbody>().velocity.y, 1);
    }
}
