/*
 * Drives level scene 1 frame by frame through Play and checks its level-end doors. Objectives
 * complete either on their own or through the pressure button, and doors open only once that has
 * happened. Two players standing in open doors end the level by switching off player controls.
 * Each test reloads the scene first, so frame counts always start from a fresh level.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Queried again on every access, so it always lists the doors of the scene loaded at that
    /// moment.
    /// </summary>
    static LevelEndDoor[] Doors => Object.FindObjectsOfType<LevelEndDoor>();

    [Fact]
    public void AnObjectiveCompletesItselfAfterAMomentAndKOpensTheDoors()
    {
        Play.Load(1);
        Objective torch = Play.Find<Objective>("Torch Lit");
        Play.Hold(10);
        Assert.False(torch.IsObjectiveComplete());
        // After 20 frames in all the torch is complete, yet the doors stay shut until k is held
        // for one frame.
        Play.Hold(10);
        Assert.True(torch.IsObjectiveComplete());
        Assert.All(Doors, d => Assert.False(d.doorActive));
        Play.Hold(1, "k");
        Assert.All(Doors, d => Assert.True(d.doorActive));
    }

    [Fact]
    public void TheIceBlockOnTheButtonCompletesItsObjectiveAndOpensTheDoorsAndTheFireDoesNot()
    {
        Play.Load(1);
        Play.Hold(20);
        Objective button = Play.Find<Objective>("Pressure Button");
        Transform fire = Play.Find<Transform>("Fire"), iceBlock = Play.Find<Transform>("Ice Block");
        // Fire on the button at (7, 1, -3) leaves the objective incomplete, while the ice block in
        // the same spot completes it.
        fire.position = new Vector3(7, 1, -3);
        Play.Hold(30);
        Assert.False(button.IsObjectiveComplete());

        fire.position = new Vector3(-3, 0.5f, 3);
        iceBlock.position = new Vector3(7, 1, -3);
        Play.Hold(30);
        Assert.True(button.IsObjectiveComplete());
        Assert.All(Doors, d => Assert.True(d.doorActive));

        // Taking the block off the button undoes completion within two frames.
        iceBlock.position = new Vector3(7, 0.5f, 3);
        Play.Hold(2);
        Assert.False(button.IsObjectiveComplete());
    }

    [Fact]
    public void BothPlayersInOpenDoorsSwitchTheControlsToUIAndStopThem()
    {
        Play.Load(1);
        Play.Hold(20);
        Play.Hold(1, "k");
        Play.Hold(70, "w");
        Assert.True(Play.Find<LevelEndDoor>("Left Exit Door").playerInside);
        Assert.True(Play.PlayerControlsOn);
        Play.Hold(70, "upArrow");
        Assert.False(Play.PlayerControlsOn);
        // Controls are off once both players are inside open doors, so holding d leaves the ice
        // player where it was.
        Vector3 ice = Play.Ice.transform.position;
        Play.Hold(20, "d");
        Play.Near(ice, Play.Ice.transform.position);
    }

    [Fact]
    public void PlayersInDoorsThatAreNotOpenDoNotEndTheLevel()
    {
        Play.Load(1);
        Play.Hold(20);
        Play.Hold(70, "w", "upArrow");
        Assert.All(Doors, d => Assert.True(d.playerInside));
        Assert.True(Play.PlayerControlsOn);
    }
}
