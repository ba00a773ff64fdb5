/*
 * Plays the level scene through the Play helper and checks an element's shrink-and-grow cycle and
 * the ice player carrying the shrunk fire. The theory runs the cycle twice with the roles swapped:
 * the fire is shrunk with E and grown with right Shift, the ice block the reverse, each after both
 * players walk into place.
 */
using UnityEngine;
using Xunit;

public class ElementTests
{
    [Theory]
    [InlineData("Fire", "d", "leftArrow", "e", "rightShift", "fire", true)]
    [InlineData("Ice Block", "rightArrow", "a", "rightShift", "e", "ice", false)]
    public void OnePlayerShrinksAnElementStepByStepAndTheOtherGrowsItThroughItsCopy(string name, string shrinkerWalk, string growerWalk, string shrink, string grow, string sound, bool iceShrinks)
    {
        Play.Load(1);
        Play.Hold(21, shrinkerWalk, growerWalk);
        Play.Hold(10, "w", "upArrow");
        Interactable element = Play.Find<Interactable>(name);
        Assert.False(element.CanBeCarried(iceShrinks));
        Play.Hold(1, shrink);
        Play.Hold(30);
        // Thirty frames after the key, the element is already partway down. After the longer wait
        // it has settled at half scale, and only then does CanBeCarried return true, for one
        // argument only.
        Assert.InRange(element.transform.localScale.x, 0.8f, 0.95f);
        Assert.Contains($"SFXSource plays {sound} shrink", Play.Output.ToString());
        Play.Hold(130);
        Assert.Equal(0.5f, element.transform.localScale.x, 0.02f);
        Assert.True(element.CanBeCarried(iceShrinks));
        Assert.False(element.CanBeCarried(!iceShrinks));

        Play.Hold(1, grow);
        Play.Hold(160);
        Assert.Contains($"SFXSource plays {sound} grow", Play.Output.ToString());
        Assert.Equal(1f, element.transform.localScale.x, 0.02f);
        // The copy that ObjectMirror keeps also returns to full scale.
        Assert.Equal(1f, element.GetComponent<ObjectMirror>().cloneObjectMirror.transform.localScale.x, 0.02f);
    }

    [Fact]
    public void TheIcePlayerPicksUpTheCompactFireAndDropsIt()
    {
        Play.Load(1);
        Play.IcePlayerWalksToTheFireAndShrinksIt();
        Play.Hold(160);
        Play.Hold(1, "e");
        Interactable fire = Play.Find<Interactable>("Fire");
        // The hold point is the first child of the interact zone, as Scenes.Player builds it.
        Transform holdPoint = Play.Ice.interactPoller.transform.GetChild(0);
        Assert.Same(holdPoint, fire.transform.parent);
        Assert.True(fire.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("Carry", Play.Ice.animator.layerStates[1]);
        Play.Hold(20, "s");
        Play.Near(holdPoint.position, fire.transform.position);

        Play.Hold(1, "e");
        Assert.Null(fire.transform.parent);
        Assert.False(fire.GetComponent<Rigidbody>().isKinematic);
        Play.Hold(60);
        Assert.Equal(0.25f, fire.transform.position.y, 0.02f);
    }
}
