/*
 * Shared by the test classes: it registers the scenes and captures console output once. It then
 * loads scenes, steps frames with keys held down, and offers lookups and approximate position
 * checks. Parallel runs are off because all tests share one scene, one input state and one output
 * buffer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes through the stand-in's frames, keys held as a player holds them.
static class Play
{
    public static readonly StringWriter Output = new StringWriter();

    /// <summary>
    /// A static constructor runs once before first use, so scene registration and the Console
    /// redirect happen a single time per run.
    /// </summary>
    static Play()
    {
        Scenes.Register();
        Console.SetOut(Output);
    }

    public static void Load(int scene)
    {
        Time.timeScale = 1;
        // Clearing the buffer on each load means output asserts see only what the current test
        // produced.
        Output.GetStringBuilder().Clear();
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    public static void Hold(int frames, params string[] keys)
    {
        // Keys go down before the first frame and up after the last, so each one is held for every
        // frame; with 0 frames they are pressed and released without a step.
        Array.ForEach(keys, Host.Press);
        for (int i = 0; i < frames; i++)
            Host.Step();
        Array.ForEach(keys, Host.Release);
    }

    public static void IcePlayerWalksToTheFireAndShrinksIt()
    {
        Hold(21, "d");
        Hold(10, "w");
        Hold(1, "e");
    }

    /// <summary>
    /// Passes when the distance is under 0.1; for example, (0,0,0) against (0.05,0.05,0) is about
    /// 0.07 and passes.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.1f, $"{actual} is not near {expected}");
    /// <summary>
    /// True while any enabled action belongs to the map named Player.
    /// </summary>
    public static bool PlayerControlsOn => InputSystem.ListEnabledActions().Any(a => a.actionMap.name == "Player");
    public static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);
    public static PlayerBody Ice => PlayerController.instance.playerBodyLeft;
    public static PlayerBody Golem => PlayerController.instance.playerBodyRight;
}
