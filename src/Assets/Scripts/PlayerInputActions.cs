/*
 * Builds the Player action map in code. Each player gets a move action made from a four-key 2D
 * vector composite, plus jump, interact and pause on single keys: the left player on W, A, S, D,
 * Space, E and Escape, the right on the arrow keys, right Ctrl, right Shift and Enter. Enable and
 * Disable switch only this map; the UI map is a separate field they leave alone.
 */
using UnityEngine.InputSystem;

// The class Unity generates from the project's input actions asset: the Player map for both players and the UI map.
public class PlayerInputActions
{
    public PlayerActions Player = new PlayerActions();
    public InputActionMap UI = new InputActionMap("UI");

    public class PlayerActions
    {
        InputActionMap map = new InputActionMap("Player");
        public InputAction LPMove, LPJump, LPInteract, LPPause;
        public InputAction RPMove, RPJump, RPInteract, RPPause;

        public PlayerActions()
        {
            //left (ice) player
            LPMove      = AddMove("LPMove", "w", "s", "a", "d");
            LPJump      = map.AddAction("LPJump", binding: "<Keyboard>/space");
            LPInteract  = map.AddAction("LPInteract", binding: "<Keyboard>/e");
            LPPause     = map.AddAction("LPPause", binding: "<Keyboard>/escape");

            //right (golem) player
            RPMove      = AddMove("RPMove", "upArrow", "downArrow", "leftArrow", "rightArrow");
            RPJump      = map.AddAction("RPJump", binding: "<Keyboard>/rightCtrl");
            RPInteract  = map.AddAction("RPInteract", binding: "<Keyboard>/rightShift");
            RPPause     = map.AddAction("RPPause", binding: "<Keyboard>/enter");
        }

        /// <summary>
        /// Each direction key is a key name under the keyboard path: "w" becomes
        /// "&lt;Keyboard&gt;/w".
        /// </summary>
        InputAction AddMove(string name, string up, string down, string left, string right)
        {
            InputAction move = map.AddAction(name);
            move.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/" + up)
                .With("Down", "<Keyboard>/" + down)
                .With("Left", "<Keyboard>/" + left)
                .With("Right", "<Keyboard>/" + right);
            return move;
        }

        public void Enable()
        {
            map.Enable();
        }

        public void Disable()
        {
            map.Disable();
        }
    }
}
