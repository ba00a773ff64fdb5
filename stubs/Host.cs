// Plain stand-in for the Unity player: the host's side of the stand-in, not the real engine. The host registers
// scene builders, keeps prefabs out of the scene, presses keys and steps frames; the rest runs Unity's order:
// a scene's objects all built, then Awake and OnEnable, then Start before the first Update; each frame of 0.02 s
// times Time.timeScale runs input, FixedUpdate and physics (not while the time scale is 0), Update, coroutines
// and Invokes, then destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Host
    {
        public static List<Action> scenes = new List<Action>();
        public static Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static int sceneIndex = -1, nextScene = -1;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Takes an object built in a scene builder out of the scene, as a prefab asset: it only serves Instantiate.
        public static void Prefab(GameObject prefab) => objects.RemoveAll(prefab.Tree(true).ToList().Contains);

        public static void Press(string key)
        {
            KeyControl control = Keyboard.current.Key(key);
            control.isPressed = control.wasPressedThisFrame = true;
        }

        public static void Release(string key) => Keyboard.current.Key(key).isPressed = false;

        public static void Step()
        {
            EndFrame(); // a load asked for between frames, as the host's first one
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (InputAction action in InputSystem.ListEnabledActions())
                action.Fire();
            StartAll();
            if (Time.timeScale > 0)
            {
                // There is one FixedUpdate and one physics step per frame, each as long as the
                // frame. Unity instead runs as many steps of its fixed time step as the elapsed
                // time calls for, zero or more per frame.
                foreach (MonoBehaviour b in Behaviours())
                    Call(b, "FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            StartAll();
            foreach (MonoBehaviour b in Behaviours())
                Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (c.due())
                {
                    coroutines.Remove(c);
                    Run(c);
                }
            }
            foreach (var invoke in invokes.Where(i => Time.time >= i.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                    Call(invoke.owner, invoke.method);
            }
            EndFrame();
            ClearPresses();
        }

        static void ClearPresses()
        {
            foreach (KeyControl key in Keyboard.current.keys.Values)
                key.wasPressedThisFrame = false;
        }

        internal static IEnumerable<T> Components<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        static List<MonoBehaviour> Ordered(IEnumerable<GameObject> gameObjects) => gameObjects.SelectMany(g => g.components).OfType<MonoBehaviour>()
            .OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();

        static List<MonoBehaviour> Behaviours() => Ordered(objects.Where(g => g.activeInHierarchy)).Where(b => b.awoken && b.enabled).ToList();

        static void StartAll()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in pending)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        internal static void Wake(IEnumerable<GameObject> gameObjects)
        {
            foreach (MonoBehaviour b in Ordered(gameObjects))
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled)
                    Call(b, "OnEnable");
            }
        }

        internal static void Sleep(IEnumerable<GameObject> gameObjects)
        {
            foreach (MonoBehaviour b in Ordered(gameObjects).Where(b => b.awoken && b.enabled))
                Call(b, "OnDisable");
        }

        internal static Coroutine Run(Coroutine c)
        {
            if (c.routine.MoveNext())
            {
                object wait = c.routine.Current;
                float time = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0);
                c.due = wait is WaitUntil until ? until.predicate : () => Time.time >= time;
                coroutines.Add(c);
            }
            return c;
        }

        // Sends a message to every script on the object, found by name as Unity does, private or not.
        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                Call(b, message, argument);
        }

        internal static void Call(MonoBehaviour b, string message, params object[] arguments)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(b.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        // Copies the object and its children with their components and public field values, as Instantiate does:
        // references inside the copied hierarchy point at the copies.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(original, parent, map);
            root.name += "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object copy) ? copy : value);
                }
            return root;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var gameObject = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            gameObject.transform.Attach(parent);
            map[original] = gameObject;
            map[original.transform] = gameObject.transform;
            foreach (Component component in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = gameObject;
                gameObject.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, gameObject.transform, map);
            return gameObject;
        }

        static void EndFrame()
        {
            // Only destroyed GameObjects are removed here. A destroyed component is dropped from
            // the list by the Clear below and stays on its object, while Unity removes it at the
            // end of the frame.
            foreach (GameObject gameObject in doomed.OfType<GameObject>().Where(g => g).ToList())
            {
                List<GameObject> tree = gameObject.Tree(true).ToList();
                Sleep(tree.Where(g => g.activeInHierarchy));
                gameObject.transform.Attach(null);
                tree.ForEach(Remove);
            }
            doomed.Clear();
            if (nextScene < 0)
                return;
            Sleep(objects.Where(g => g.activeInHierarchy).ToList());
            objects.ToList().ForEach(Remove);
            doomed.Clear();
            coroutines.Clear();
            invokes.Clear();
            Physics.touching.Clear();
            ClearPresses();
            sceneIndex = nextScene;
            nextScene = -1;
            scenes[sceneIndex]();
            Wake(objects.Where(g => g.activeInHierarchy).ToList());
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }
    }
}
