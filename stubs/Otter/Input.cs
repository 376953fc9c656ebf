// Headless stand-in for Otter's input (see README): keys, mouse buttons and joystick buttons come
// from the lines Game.Start reads, and Controller buttons and Axis bindings read them each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    public enum Key
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
        Escape, LControl, LShift, LAlt, RControl, RShift, RAlt,
        Space, Return, BackSpace, Tab, Left, Right, Up, Down
    }

    public enum MouseButton { Left, Right, Middle }

    public enum Direction { UP, DOWN, LEFT, RIGHT }

    /// <summary>What is held this frame and what was held the frame before.</summary>
    public class Input
    {
        HashSet<string> _held = new HashSet<string>(), _before = new HashSet<string>();

        public float MouseX { get; private set; }
        public float MouseY { get; private set; }

        /// <summary>
        /// Each call replaces what is held with the frame's tokens alone, unlike Otter, which polls
        /// the devices; a key is held only on frames whose line names it, and the previous set kept
        /// in _before gives Pressed and Released their one-frame edge.
        /// </summary>
        internal void Advance(string[] tokens)
        {
            _before = _held;
            _held = new HashSet<string>();
            foreach (string token in tokens)
            {
                if (token.StartsWith("@"))
                {
                    string[] xy = token.Substring(1).Split(',');
                    MouseX = float.Parse(xy[0]);
                    MouseY = float.Parse(xy[1]);
                }
                else if (token.StartsWith("Mouse:")) _held.Add(Name(Enum.Parse<MouseButton>(token.Substring(6))));
                else if (token.StartsWith("Joy:")) _held.Add(Name(int.Parse(token.Substring(4)), 0));
                else _held.Add(Name(Enum.Parse<Key>(token)));
            }
        }

        internal static string Name(Key key) => "Key." + key;
        internal static string Name(MouseButton button) => "Mouse." + button;
        internal static string Name(int button, int joystick) => $"Joy{joystick}.{button}";

        internal bool Down(string name) => _held.Contains(name);
        internal bool Pressed(string name) => _held.Contains(name) && !_before.Contains(name);
        internal bool Released(string name) => !_held.Contains(name) && _before.Contains(name);

        public bool KeyPressed(Key key) => Pressed(Name(key));
        public bool MouseButtonPressed(MouseButton button) => Pressed(Name(button));
        public bool ButtonPressed(int button, int joystick = 0) => Pressed(Name(button, joystick));
    }

    public class Controller
    {
        readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();

        /// <summary>The named button, made on first use.</summary>
        public Button Button(string name)
        {
            if (!_buttons.TryGetValue(name, out Button button))
                _buttons[name] = button = new Button();
            return button;
        }

        internal void EndFrame()
        {
            foreach (Button button in _buttons.Values) button.EndFrame();
        }
    }

    public class ControllerXbox360 : Controller { }

    public class Button
    {
        readonly List<string> _bindings = new List<string>();
        bool _forced, _forcedBefore;

        static Input Input => Game.Instance.Input;

        public Button AddKey(Key key) { _bindings.Add(Otter.Input.Name(key)); return this; }
        public Button AddMouseButton(MouseButton button) { _bindings.Add(Otter.Input.Name(button)); return this; }
        public Button AddButton(int button, int joystick = 0) { _bindings.Add(Otter.Input.Name(button, joystick)); return this; }
        public void Clear() => _bindings.Clear();

        public bool Down => _forced || _bindings.Any(Input.Down);
        public bool Pressed => (_forced && !_forcedBefore) || (!_forcedBefore && _bindings.Any(Input.Pressed));
        public bool Released => !Down && (_forcedBefore || _bindings.Any(Input.Released));

        /// <summary>Holds the button down (or up) until ReleaseState, whatever is pressed.</summary>
        public void ForceState(bool down) => _forced = down;
        public void ReleaseState() => _forced = false;

        internal void EndFrame() => _forcedBefore = _forced;
    }

    /// <summary>A component giving an X and Y from -1 to 1 from its bindings.</summary>
    public class Axis : Component
    {
        readonly Dictionary<Direction, List<string>> _bindings = new Dictionary<Direction, List<string>>();
        float? _forcedX, _forcedY;

        /// <summary>Read from the input of the current frame, whenever it is read.</summary>
        public float X => _forcedX ?? Held(Direction.RIGHT) - Held(Direction.LEFT);
        public float Y => _forcedY ?? Held(Direction.DOWN) - Held(Direction.UP);

        public static Axis CreateArrowKeys() => new Axis().AddKey(Key.Up, Direction.UP).AddKey(Key.Down, Direction.DOWN)
            .AddKey(Key.Left, Direction.LEFT).AddKey(Key.Right, Direction.RIGHT);

        public Axis AddKey(Key key, Direction direction) => Bind(direction, Input.Name(key));
        public Axis AddMouseButton(MouseButton button, Direction direction) => Bind(direction, Input.Name(button));
        public Axis AddButton(int button, Direction direction, int joystick = 0) => Bind(direction, Input.Name(button, joystick));

        Axis Bind(Direction direction, string name)
        {
            if (!_bindings.ContainsKey(direction)) _bindings[direction] = new List<string>();
            _bindings[direction].Add(name);
            return this;
        }

        public void ForceStateX(float x) => _forcedX = x;
        public void ForceStateY(float y) => _forcedY = y;
        public void ForceState(float x, float y) { _forcedX = x; _forcedY = y; }
        public void ReleaseState() { _forcedX = null; _forcedY = null; }

        float Held(Direction direction) =>
            _bindings.TryGetValue(direction, out var names) && names.Any(Game.Instance.Input.Down) ? 1 : 0;
    }
}
