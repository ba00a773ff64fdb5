// Plain stand-in for the rest of Unity's engine API that this project's scripts call (UnityEngine and its
// Events, SceneManagement and Assertions namespaces): values only, nothing is drawn or heard. Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class InspectorNameAttribute : Attribute { public InspectorNameAttribute(string displayName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    public class ExecuteAlways : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName, fileName;
        public int order;
    }

    public class DefaultExecutionOrder : Attribute
    {
        public int order;
        public DefaultExecutionOrder(int order) { this.order = order; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// NextDouble never reaches 1, so max is never returned here, unlike Unity, whose float
        /// Range includes max.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Raises quitting at once and does nothing else, where Unity ignores Quit in the Editor.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endTime;

        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            endTime = Time.time + clip.length;
            Console.WriteLine($"[sound] {name} plays {clip.name}");
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {name} plays {clip.name}");
    }

    public class Animator : Behaviour
    {
        public Dictionary<int, string> layerStates { get; } = new Dictionary<int, string>();
        public Dictionary<string, float> floats { get; } = new Dictionary<string, float>();

        public void Play(string stateName, int layer) => layerStates[layer] = stateName;
        /// <summary>
        /// Switches layer 0 to the state at once and ignores the duration, where Unity blends over
        /// that time.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => layerStates[0] = stateName;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Mesh : Object { }
    public class Material : Object { }
    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public uint renderingLayerMask = 1;
        public Material[] materials;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.sceneIndex };
        public static void LoadScene(int sceneBuildIndex) => Host.nextScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Assertions
{
    // Pill.cs names this namespace and calls nothing in it.
    public static class Assert { }
}
