/*
 * Runs the game's scripts from the console: registers the scenes, asks for scene 0, steps the host
 * once and prints the state, then for each input line presses the named keys, steps the given
 * number of frames, releases the keys and prints again. The quit flag set by Application.quitting
 * is checked before each line and before each step, so quitting cuts a hold short and skips the
 * last printout. Show prints only the menu when a MenuDriver exists, otherwise the two player
 * bodies, the mirrored objects, the doors and the live action map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Object = UnityEngine.Object;

// Does Unity's part: loads the menu, then reads a line at a time, the keys to hold and how many frames to hold them.
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Step();
        Show();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            List<string> keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            // A trailing number is the frame count, not a key: "rightArrow enter 30" holds both
            // keys for 30 frames, a bare "5" waits 5 frames and an empty line runs one; zero or a
            // negative count runs no frames, though the keys are still pressed and released.
            if (keys.Count > 0 && int.TryParse(keys[keys.Count - 1], out int count))
            {
                frames = count;
                keys.RemoveAt(keys.Count - 1);
            }
            keys.ForEach(Host.Press);
            // The menu buttons act once per line, before any frame runs, however many frames the
            // line holds.
            MenuDriver menu = Object.FindObjectOfType<MenuDriver>();
            if (menu)
            {
                // The menu's buttons: arrows step through the pages, Enter clicks the pill.
                if (keys.Contains("leftArrow"))
                    menu.m.SubtractState(1);
                if (keys.Contains("rightArrow"))
                    menu.m.AddState(1);
                if (keys.Contains("enter"))
                    menu.pill.OnClick();
            }
            for (int i = 0; i < frames && !quit; i++)
                Host.Step();
            keys.ForEach(Host.Release);
            if (!quit)
                Show();
        }
    }

    static void Show()
    {
        Console.WriteLine($"== scene {SceneManager.GetActiveScene().buildIndex}{(Time.timeScale == 0 ? ", paused" : "")}");
        MenuDriver menu = Object.FindObjectOfType<MenuDriver>();
        if (menu)
        {
            // With no page active, page is null and the name prints empty.
            MenuDriver.State page = menu.states.FirstOrDefault(s => s.activeGameObject.activeSelf);
            Console.WriteLine($"menu page: {page?.activeGameObject.name}, pill: \"{menu.pill.pillText.text}\"");
            return;
        }
        PlayerController players = PlayerController.instance;
        if (players)
        {
            ShowPlayer("ice player", players.playerBodyLeft);
            ShowPlayer("golem", players.playerBodyRight);
        }
        foreach (ObjectMirror om in Object.FindObjectsOfType<ObjectMirror>().Where(o => o.objectMirrorMode == MirrorMode.Original))
            Console.WriteLine($"{om.name}: at {om.transform.position} scale {om.transform.localScale.x:F2}, mirror copy at {om.cloneObjectMirror.transform.position} scale {om.cloneObjectMirror.transform.localScale.x:F2}");
        foreach (LevelEndDoor door in Object.FindObjectsOfType<LevelEndDoor>())
            Console.WriteLine($"{door.name}: {(door.doorActive ? "open" : "closed")}, {(door.playerInside ? "occupied" : "empty")}");
        Console.WriteLine("controls: " + (InputSystem.ListEnabledActions().Any(a => a.actionMap.name == "Player") ? "Player" : "UI"));
    }

    static void ShowPlayer(string label, PlayerBody body)
    {
        InteractablePoller poller = body.interactPoller;
        Console.WriteLine($"{label}: at {body.transform.position} facing {body.transform.rotation.eulerAngles.y:F0}°" + (poller.isCarrying ? ", carrying " + poller.carriedObject.name : ""));
    }
}
