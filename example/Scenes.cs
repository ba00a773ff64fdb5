using System.Linq;
using Shapes;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityStandIn;

// The game's two scenes, built in code as the scene files would hold them: 0 the menu, 1 a level.
public static class Scenes
{
    /// <summary>
    /// Register maps the name Environment to this number and Level puts the floor on it, so a
    /// lookup of the name in Host.layers gives the floor's layer.
    /// </summary>
    public const int EnvironmentLayer = 8;

    public static void Register()
    {
        Host.layers["Environment"] = EnvironmentLayer;
        Host.scenes.Add(Menu);
        Host.scenes.Add(Level);
    }

    /// <summary>
    /// The parent is attached before localPosition is written, so position counts from the parent;
    /// with no parent it is a world position. If localPosition were written first, the parent
    /// setter would keep that world point, and the object would not move with its parent's offset.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = position;
        return gameObject;
    }

    /// <summary>
    /// A clip holds only a name and a length. The tests look for these names in the printed output,
    /// as in "SFXSource plays fire shrink".
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static void MainCamera(Vector3 position, Quaternion rotation)
    {
        GameObject cam = Make("Main Camera", position, tag: "MainCamera");
        cam.transform.rotation = rotation;
        cam.AddComponent<Camera>();
    }

    static void Menu()
    {
        MainCamera(new Vector3(0, 0, -10), Quaternion.identity);
        GameObject canvas = Make("Canvas", Vector3.zero);
        canvas.AddComponent<CanvasCameraSetter>().canvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<InputControlsSwitcher>();

        GameObject pillObject = Make("Pill", Vector3.zero, canvas.transform);
        Pill pill = pillObject.AddComponent<Pill>();
        pill.pill = pillObject.AddComponent<Line>();
        pill.pillText = pillObject.AddComponent<TMP_Text>();
        pill.pillContainer = pillObject.transform;
        pill.transitionSpeed = 8;
        pill.normalColor = new Color(1, 1, 1);
        pill.hoverColor = new Color(1, 0.8f, 0.2f);

        MenuDriver driver = canvas.AddComponent<MenuDriver>();
        driver.m = ScriptableObject.CreateInstance<MenuState>();
        driver.pill = pill;
        // The click handlers are methods of SceneSwitcher and ExitGame components added to the
        // canvas here. Pages go in index order, Play then Quit.
        driver.states.Add(Page("Play", 0, canvas.AddComponent<SceneSwitcher>().LoadNext, canvas.transform));
        driver.states.Add(Page("Quit", 1, canvas.AddComponent<ExitGame>().Exit, canvas.transform));

        SoftActivePositionDriver highlight = Make("Highlight", Vector3.zero, canvas.transform).AddComponent<SoftActivePositionDriver>();
        highlight.speed = 8;
        // This list is built after both pages are added, so it holds the two page transforms in
        // the same order as driver.states. Built any earlier, it would be empty.
        highlight.activeTransforms = driver.states.Select(s => s.activeGameObject.transform).ToList();
        Make("Debug", Vector3.zero).AddComponent<DebugNextLevel>();
    }

    /// <summary>
    /// index places the pages two units apart downward: Play at y 0 and Quit at y -2. Only the
    /// index 0 page and its background start active. The pill's ends move out with the label's
    /// length: "Play" has 4 letters, so start is at x -1.8 and end at 1.8.
    /// </summary>
    static MenuDriver.State Page(string text, int index, UnityAction click, Transform canvas)
    {
        var state = new MenuDriver.State();
        state.activeGameObject = Make(text + " Page", new Vector3(0, -2 * index, 0), canvas);
        state.backgroundPosObject = Make(text + " Background", Vector3.zero, canvas);
        state.activeGameObject.SetActive(index == 0);
        state.backgroundPosObject.SetActive(index == 0);
        state.pill.text = text;
        state.pill.pos = state.activeGameObject.transform.position;
        state.pill.start = new Vector3(-1 - text.Length * 0.2f, 0, 0);
        state.pill.end = new Vector3(1 + text.Length * 0.2f, 0, 0);
        state.pill.pillClick = new UnityEvent();
        state.pill.pillClick.AddListener(click);
        return state;
    }

    // Left half (x < 0): the ice player and the mirror dimension; right half: the golem and reality.
    static void Level()
    {
        MainCamera(new Vector3(0, 10, -12), Quaternion.Euler(40, 0, 0));
        GameObject floor = Make("Floor", new Vector3(0, -0.5f, 0));
        floor.layer = EnvironmentLayer;
        // The floor's center is at y -0.5 and its box is 1 high, so its top surface is at y 0, the
        // height of both spawn points.
        floor.AddComponent<BoxCollider>().size = new Vector3(24, 1, 24);
        Make("Left Spawn", new Vector3(-5, 0, 0), tag: "LeftPlayerSpawnPoint");
        Make("Right Spawn", new Vector3(5, 0, 0), tag: "RightPlayerSpawnPoint");

        GameObject players = Make("PlayerController", Vector3.zero);
        players.AddComponent<PlayerInput>().currentControlScheme = "KeyboardMouse";
        PlayerController controller = players.AddComponent<PlayerController>();
        controller.OnInputDeviceChange = new UnityEvent();
        // Player takes each body out of the scene, so the controller holds templates, not live
        // players.
        controller.leftPlayerPrefab = Player("Ice Player");
        controller.rightPlayerPrefab = Player("Golem");

        GameObject audio = Make("AudioManager", Vector3.zero);
        // The child names matter, because the tests look for output lines that begin with
        // "SFXSource plays".
        Make("MusicSource", Vector3.zero, audio.transform).AddComponent<AudioSource>();
        Make("SFXSource", Vector3.zero, audio.transform).AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.laso = ScriptableObject.CreateInstance<LevelAudioDataSO>();
        audioManager.laso.loopStartMusic = Clip("level intro", 2);
        audioManager.laso.loopMusic = Clip("level loop", 30);

        // Each dimension's look: the mirror side swaps its model for a frost glow, reality gets stone.
        ClearChildrenMSSO clear = ScriptableObject.CreateInstance<ClearChildrenMSSO>();
        // The frost object is made a prefab right after it is built, so it is not in the scene
        // itself and serves only as an original to copy.
        PrefabMSSO glow = ScriptableObject.CreateInstance<PrefabMSSO>();
        GameObject frost = Make("Frost Glow", Vector3.zero);
        frost.AddComponent<Renderer>();
        Host.Prefab(frost);
        glow.prefabsToSpawn = new[] { frost };
        RendererMSSO stone = ScriptableObject.CreateInstance<RendererMSSO>();
        stone.swapMesh = new Mesh { name = "stone mesh" };
        stone.swapMaterials = new[] { new Material { name = "stone" } };
        // The fire and the ice block share both arrays, so the same setting instances serve both
        // elements; a field changed on one setting changes it for both.
        MirrorSettingsSO[] mirrorSide = { clear, glow };
        MirrorSettingsSO[] realitySide = { stone, ScriptableObject.CreateInstance<RigidbodyMSSO>() };

        FireInteract fire = Element("Fire", new Vector3(-3, 0.5f, 3), realitySide, mirrorSide).AddComponent<FireInteract>();
        fire.fireShrinkSFX = Clip("fire shrink", 1);
        fire.fireGrowSFX = Clip("fire grow", 1);
        GameObject iceBlock = Element("Ice Block", new Vector3(7, 0.5f, 3), realitySide, mirrorSide);
        IceInteract ice = iceBlock.AddComponent<IceInteract>();
        ice.iceShrinkSFX = Clip("ice shrink", 1);
        ice.iceGrowSFX = Clip("ice grow", 1);

        // The button sits in the right half, 6 units from the ice block along z, and its
        // InteractButton is given the ice block itself.
        GameObject button = Make("Pressure Button", new Vector3(7, 0.5f, -3));
        BoxCollider buttonTrigger = button.AddComponent<BoxCollider>();
        buttonTrigger.isTrigger = true;
        buttonTrigger.size = new Vector3(3, 1, 3);
        button.AddComponent<Objective>();
        button.AddComponent<InteractButton>().buttonPressObject = iceBlock;
        Make("Torch Lit", Vector3.zero).AddComponent<Objective>().defaultToCompleted = true;
        Make("ObjectiveController", Vector3.zero).AddComponent<ObjectiveController>();

        Make("LevelEndDoorController", Vector3.zero).AddComponent<LevelEndDoorController>();
        Door("Left Exit Door", new Vector3(-5, 1, 8));
        Door("Right Exit Door", new Vector3(5, 1, 8));
        Make("Debug", Vector3.zero).AddComponent<DebugNextLevel>();

    }

    static GameObject Player(string name)
    {
        GameObject body = Make(name, Vector3.zero, tag: "Player");
        body.AddComponent<Rigidbody>();
        CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 1, 0);
        capsule.radius = 0.4f;
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        GameObject model = Make("Model", Vector3.zero, body.transform);
        Make("Mesh", Vector3.zero, model.transform).AddComponent<SkinnedMeshRenderer>();

        GameObject reach = Make("Interact Zone", new Vector3(0, 1, 1), body.transform);
        BoxCollider reachTrigger = reach.AddComponent<BoxCollider>();
        reachTrigger.isTrigger = true;
        reachTrigger.size = new Vector3(1.2f, 2, 1.5f);
        reach.AddComponent<InteractablePoller>();
        // The hold point is the zone's only child, so it is its first; the tests reach it as
        // GetChild(0) of the poller's transform.
        Make("Hold Point", new Vector3(0, 0.6f, 0), reach.transform);

        body.AddComponent<PlayerBody>().RotationTorqueMultiplier = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Host.Prefab(body);
        return body;
    }

    /// <summary>
    /// The look lives on the child model. The tag, body, collider, mirror handler and ObjectMirror
    /// sit on the root, which is what Element returns. The two setting arrays are stored as given,
    /// not copied.
    /// </summary>
    static GameObject Element(string name, Vector3 position, MirrorSettingsSO[] reality, MirrorSettingsSO[] mirror)
    {
        GameObject element = Make(name, position, tag: "Interactable");
        element.AddComponent<Rigidbody>();
        element.AddComponent<BoxCollider>();
        GameObject model = Make(name + " Model", Vector3.zero, element.transform);
        model.AddComponent<MeshFilter>().mesh = new Mesh { name = name + " mesh" };
        model.AddComponent<Renderer>().materials = new[] { new Material { name = name } };
        MirrorSettingsHandler handler = element.AddComponent<MirrorSettingsHandler>();
        handler.realitySettings = reality;
        handler.mirrorSettings = mirror;
        element.AddComponent<ObjectMirror>().mirroringAxis = MirrorAxis.Z;
        return element;
    }

    static void Door(string name, Vector3 position)
    {
        GameObject door = Make(name, position);
        BoxCollider trigger = door.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(2, 2, 1);
        door.AddComponent<LevelEndDoor>();
    }
}
