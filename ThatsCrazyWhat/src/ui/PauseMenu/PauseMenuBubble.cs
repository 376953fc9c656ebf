using System;
using Otter;
using ThatsCrazyWhat.entities.Controllers;

namespace ThatsCrazyWhat.ui.PauseMenu
{
    /// <summary>
    /// The pause menu, shown until the game resumes. PPStart opens PauseMenuControlOptions, where
    /// PPUp and PPDown move a cursor between its rows and PPStart chooses one: a binding row opens
    /// PressKeyMessage, and the next key, mouse button or joystick button pressed becomes player
    /// one's binding; "Set P1 to Defaults" restores the default bindings; "Go Back" closes the panel.
    /// </summary>
    public class PauseMenuBubble : Entity
    {
        /// <summary>
        /// Set while Escape itself is being rebound, so that its press is taken as the binding.
        /// </summary>
        public static bool IsChangingEscape = false;

        /// <summary>
        /// The panel's rows, in its order; a binding row's saved data is "P1" and its name.
        /// </summary>
        static readonly string[] Rows = { "Up", "Down", "Left", "Right", "Jump", "Fire", "Start", "Escape", "Set P1 to Defaults", "Go Back" };

        PauseMenuControlOptions _options;
        PressKeyMessage _prompt;
        PauseMenuNumbers _cursor;
        int _row;

        public PauseMenuBubble(float x, float y)
            : base(x, y, new Image(Assets.MENUBUBBLE))
        {
            Layer = -9;
            Group = 100;
        }

        public override void Update()
        {
            base.Update();
            if (!Global.IsGamePaused)
            {
                RemoveSelf();
                return;
            }
            // Cleared a frame after the binding is taken, so that press does not also close the panel.
            if (_prompt == null)
                IsChangingEscape = false;

            Controller controller = Global.PausePersonSession.Controller;
            if (_prompt != null)
            {
                string binding = PressedBinding();
                if (binding != null)
                {
                    Rebind(Rows[_row], binding);
                    Save();
                    PressKeyMessage.IsDestroy = true;
                    _prompt = null;
                }
            }
            else if (_options == null)
            {
                if (controller.Button("PPStart").Pressed)
                {
                    Scene.Add(_options = new PauseMenuControlOptions(0, 0));
                    _row = 0;
                    ShowCursor();
                }
            }
            else if (controller.Button("PPUp").Pressed || controller.Button("PPDown").Pressed)
            {
                _row = (_row + (controller.Button("PPUp").Pressed ? Rows.Length - 1 : 1)) % Rows.Length;
                ShowCursor();
            }
            else if (controller.Button("PPStart").Pressed)
            {
                if (Rows[_row] == "Go Back")
                {
                    PauseMenuControlOptions.IsDestroy = true;
                    _options = null;
                }
                else if (Rows[_row] == "Set P1 to Defaults")
                {
                    foreach (string row in Rows)
                        if (SetControllerInputs.Defaults.ContainsKey("P1" + row))
                            Rebind(row, SetControllerInputs.Defaults["P1" + row]);
                    Save();
                }
                else
                {
                    IsChangingEscape = Rows[_row] == "Escape";
                    Scene.Add(_prompt = new PressKeyMessage(1, Rows[_row]));
                }
            }
        }

        /// <summary>
        /// The binding string of what was pressed this frame; null when nothing was. (PPEscape, unless
        /// it is the binding being changed, has resumed the game first.)
        /// </summary>
        static string PressedBinding()
        {
            Input input = Global.GAME.Input;
            foreach (Key key in Enum.GetValues<Key>())
                if (input.KeyPressed(key)) return "Key." + key;
            foreach (MouseButton button in Enum.GetValues<MouseButton>())
                if (input.MouseButtonPressed(button)) return "Mouse." + button;
            int joystick = int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber"));
            for (int button = 0; button < 32; button++)
                if (input.ButtonPressed(button, joystick)) return "Joy." + button;
            return null;
        }

        /// <summary>
        /// Escape is also the pause key, so its binding goes to the PausePerson session as well.
        /// </summary>
        static void Rebind(string row, string binding)
        {
            Global.PlayerSession.Data.SetString("P1" + row, binding);
            if (row == "Escape")
                Global.PausePersonSession.Data.SetString("PPEscape", binding);
        }

        /// <summary>
        /// Saves the bindings, binds the buttons and the player's axis to them, and reopens the panel
        /// to show them.
        /// </summary>
        void Save()
        {
            Global.PlayerSession.Data.Export("");
            Global.PausePersonSession.Data.Export("");
            SetControllerInputs.SetController(Global.PlayerSession, Global.PausePersonSession);
            Global.IsPlayerOneAxisReset = true;
            _options.Destroy();
            Scene.Add(_options = new PauseMenuControlOptions(0, 0));
            ShowCursor();
        }

        void ShowCursor()
        {
            _cursor?.RemoveSelf();
            float y = _row < 8 ? 170 + 20 * _row : _row == 8 ? 350 : 370;
            Scene.Add(_cursor = new PauseMenuNumbers(_row == 9 ? 315 : 15, y, ">", Color.White, 1, -10));
        }
    }
}
