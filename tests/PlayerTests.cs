/*
 * Tests the two player bodies in level scene 1. It covers spawn positions and roles, intro music
 * followed by the loop, keyboard movement relative to the camera, and jumping with a counter that
 * resets on landing. It also checks GroundCheck's slope limit, pausing with escape and resuming
 * with enter, and how control scheme changes map to device types and notify listeners. GroundCheck
 * is given hand-built collisions, so ground rules are tested apart from physics contacts.
 */
using UnityEngine;
using UnityEngine.InputSystem.Users;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void LevelStartSpawnsTheIcePlayerLeftTheGolemRightWithControlsOnAndMusic()
    {
        Play.Load(1);
        Play.Near(new Vector3(-5, 0, 0), Play.Ice.transform.position);
        Play.Near(new Vector3(5, 0, 0), Play.Golem.transform.position);
        Assert.True(Play.Ice.interactPoller.isIcePlayer);
        Assert.False(Play.Golem.interactPoller.isIcePlayer);
        Assert.True(Play.PlayerControlsOn);
        Assert.Contains("MusicSource plays level intro", Play.Output.ToString());
        Assert.DoesNotContain("level loop", Play.Output.ToString());
        // The loop track begins only after the intro, and 110 frames is enough for that switch.
        Play.Hold(110);
        Assert.Contains("MusicSource plays level loop", Play.Output.ToString());
    }

    [Fact]
    public void EachPlayerMovesWithItsOwnKeysRelativeToTheCameraFacingTheWayItGoes()
    {
        Play.Load(1);
        Play.Hold(40, "d");
        Assert.True(Play.Ice.transform.position.x > -2);
        // Holding d gives a steady x velocity of 6.6 and a yaw of 90 degrees, so the player faces
        // +x.
        Assert.Equal(6.6f, Play.Ice.rb.velocity.x, 0.01f);
        Assert.Equal(90f, Play.Ice.transform.rotation.eulerAngles.y, 1f);
        Play.Near(new Vector3(5, 0, 0), Play.Golem.transform.position);

        // With the camera at yaw 90, upArrow moves the Golem along +x instead of +z, so movement
        // follows the camera's facing.
        Camera.main.transform.rotation = Quaternion.Euler(40, 90, 0);
        Play.Hold(40, "upArrow");
        Assert.True(Play.Golem.transform.position.x > 8);
        Assert.Equal(90f, Play.Golem.transform.rotation.eulerAngles.y, 1f);
    }

    [Fact]
    public void APlayerJumpsFromTheGroundAndOnceInTheAirThenLandsWithItsJumpsBack()
    {
        Play.Load(1);
        PlayerBody ice = Play.Ice;
        Play.Hold(10, "space");
        Assert.True(ice.transform.position.y > 1);
        Assert.False(ice.IsGrounded());
        // A second press in the air sets currentJump to 2; a third adds no speed, so only two
        // jumps are allowed before landing.
        Play.Hold(1, "space");
        Assert.Equal(2, ice.currentJump);
        float rising = ice.rb.velocity.y;
        Play.Hold(1, "space");
        Assert.True(ice.rb.velocity.y < rising);
        // A contact whose normal points sideways counts as a wall rather than ground, so the jump
        // count is kept.
        var wall = new ContactPoint { point = ice.transform.position + Vector3.up, normal = Vector3.left, otherCollider = Play.Find<BoxCollider>("Floor") };
        ice.GroundCheck(new Collision { contacts = new[] { wall } });
        Play.Hold(1);
        Assert.Equal(2, ice.currentJump);
        Play.Hold(200);
        Assert.True(ice.IsGrounded());
        Assert.Equal(0, ice.currentJump);
    }

    [Fact]
    public void GroundCheckTakesSlopesUpTo45DegreesAsGround()
    {
        Play.Load(1);
        PlayerBody ice = Play.Ice;
        // A normal tilted 30 degrees from up counts as ground and one tilted 60 degrees does not,
        // which fits a 45 degree limit.
        foreach ((float slope, bool ground) in new[] { (30f, true), (60f, false) })
        {
            var contact = new ContactPoint { point = ice.transform.position, normal = Quaternion.Euler(slope, 0, 0) * Vector3.up, otherCollider = Play.Find<BoxCollider>("Floor") };
            ice.GroundCheck(new Collision { contacts = new[] { contact } });
            Assert.Equal(ground, ice.IsGrounded());
        }
    }

    [Fact]
    public void EitherPauseKeyStopsPlayersAndShrinkingUntilPressedAgain()
    {
        Play.Load(1);
        Play.IcePlayerWalksToTheFireAndShrinksIt();
        Play.Hold(10);
        Transform fire = Play.Find<Transform>("Fire");
        // Escape sets timeScale to 0, so the fire stops shrinking and the Golem stops moving until
        // enter resumes both.
        Play.Hold(1, "escape");
        float scale = fire.localScale.x;
        Vector3 golem = Play.Golem.transform.position;
        Play.Hold(30, "rightArrow");
        Assert.Equal(scale, fire.localScale.x);
        Play.Near(golem, Play.Golem.transform.position);
        Play.Hold(1, "enter");
        Play.Hold(30, "rightArrow");
        Assert.True(fire.localScale.x < scale);
        Assert.True(Play.Golem.transform.position.x > golem.x + 1);

        // Pause must still work after the controller is disabled and enabled again, so escape
        // zeroes timeScale here too.
        PlayerController.instance.enabled = false;
        PlayerController.instance.enabled = true;
        Play.Hold(1, "escape");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AControlSchemeChangeReachesTheDeviceTypeAndItsListeners()
    {
        Play.Load(1);
        PlayerController controller = PlayerController.instance;
        Assert.Equal(InputDeviceType.KeyboardMouse, controller.GetCurrentInputDeviceType());
        int heard = 0;
        controller.OnInputDeviceChange.AddListener(() => heard++);
        var user = new InputUser();
        // DualshockGamepad maps to its own type while Touch falls back to KeyboardMouse; each
        // change calls the listener, so the count reaches 2.
        user.ActivateControlScheme("DualshockGamepad");
        Assert.Equal(InputDeviceType.DualshockGamepad, controller.GetCurrentInputDeviceType());
        user.ActivateControlScheme("Touch");
        Assert.Equal(InputDeviceType.KeyboardMouse, controller.GetCurrentInputDeviceType());
        Assert.Equal(2, heard);
    }
}
