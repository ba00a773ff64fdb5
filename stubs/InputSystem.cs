// Plain stand-in for Unity's Input System package (UnityEngine.InputSystem), keyboard only: not the real package.
// The host presses and releases keys (UnityStandIn.Host); each frame starts the enabled actions bound to a key pressed in it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputDevice { }

    public class KeyControl
    {
        public bool isPressed, wasPressedThisFrame;
    }

    public class Keyboard : InputDevice
    {
        /// <summary>
        /// Always a keyboard here; in Unity, Keyboard.current is null when no keyboard is present.
        /// </summary>
        public static Keyboard current = new Keyboard();
        internal Dictionary<string, KeyControl> keys = new Dictionary<string, KeyControl>();

        public KeyControl rKey => Key("r");
        public KeyControl kKey => Key("k");
        public KeyControl equalsKey => Key("equals");
        public KeyControl minusKey => Key("minus");

        // A key by its Input System name ("space", "leftArrow"), or by its binding path ("<Keyboard>/space").
        internal KeyControl Key(string path)
        {
            string name = path.Substring(path.IndexOf('/') + 1);
            return keys.TryGetValue(name, out KeyControl key) ? key : keys[name] = new KeyControl();
        }
    }

    public struct InputControlScheme
    {
        public string name;
    }

    public class PlayerInput : MonoBehaviour
    {
        public string currentControlScheme;
    }

    public static class InputSystem
    {
        internal static List<InputAction> enabledActions = new List<InputAction>();
        public static List<InputAction> ListEnabledActions() => enabledActions.ToList();
    }

    public class InputActionMap
    {
        public string name;
        List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name) { this.name = name; }

        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction { name = name, actionMap = this };
            if (binding != null)
                action.buttons.Add(Keyboard.current.Key(binding));
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public class InputAction
    {
        public struct CallbackContext { }

        public event Action<CallbackContext> started;
        public string name;
        public InputActionMap actionMap;
        public bool enabled;
        internal List<KeyControl> buttons = new List<KeyControl>();
        Dictionary<string, KeyControl> parts = new Dictionary<string, KeyControl>();

        public void Enable()
        {
            if (!enabled)
                InputSystem.enabledActions.Add(this);
            enabled = true;
        }

        public void Disable()
        {
            InputSystem.enabledActions.Remove(this);
            enabled = false;
        }

        /// <summary>
        /// The composite name is ignored: every composite added here reads as the 2D vector of
        /// ReadValue, whereas Unity builds the composite that the name asks for.
        /// </summary>
        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax { action = this };

        // A 2D vector composite: Right minus Left, Up minus Down, normalized.
        public TValue ReadValue<TValue>() where TValue : struct
        {
            Vector2 value = enabled ? new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down")).normalized : Vector2.zero;
            return (TValue)(object)value;
        }

        float Part(string name) => parts.TryGetValue(name, out KeyControl key) && key.isPressed ? 1 : 0;

        internal void Fire()
        {
            if (enabled && buttons.Any(k => k.wasPressedThisFrame))
                started?.Invoke(default);
        }

        public struct CompositeSyntax
        {
            internal InputAction action;

            public CompositeSyntax With(string name, string binding)
            {
                action.parts[name] = Keyboard.current.Key(binding);
                return this;
            }
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    public enum InputUserChange { ControlSchemeChanged }

    public struct InputUser
    {
        public static event Action<InputUser, InputUserChange, InputDevice> onChange;
        public InputControlScheme? controlScheme { get; private set; }

        public void ActivateControlScheme(string schemeName)
        {
            controlScheme = new InputControlScheme { name = schemeName };
            onChange?.Invoke(this, InputUserChange.ControlSchemeChanged, null);
        }
    }
}
