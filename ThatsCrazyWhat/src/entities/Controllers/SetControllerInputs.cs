using System.Collections.Generic;
using Otter;

namespace ThatsCrazyWhat.entities.Controllers
{
    /// <summary>
    /// Binds every button the game reads from the sessions' saved data. A binding missing from the
    /// data gets its default, stored in the data so that the next Export writes it.
    /// </summary>
    partial class SetControllerInputs
    {
        /// <summary>
        /// The default bindings, by the name of the button and of its saved data. P1 buttons are
        /// read from the Player session, PP buttons from the PausePerson session.
        /// </summary>
        public static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            { "P1Up", "Key.Up" }, { "P1Down", "Key.Down" }, { "P1Left", "Key.Left" }, { "P1Right", "Key.Right" },
            { "P1Jump", "Key.Space" }, { "P1Fire", "Mouse.Left" }, { "P1Start", "Key.Return" }, { "P1Escape", "Key.Escape" },
            { "P1GrabCart", "Key.E" }, { "P1Testing", "Key.T" }, { "P1Testing2", "Key.Y" }, { "P1JoystickNumber", "0" },
            { "PPEscape", "Key.Escape" }, { "PPUp", "Key.Up" }, { "PPDown", "Key.Down" }, { "PPLeft", "Key.Left" },
            { "PPRight", "Key.Right" }, { "PPFire", "Mouse.Left" }, { "PPJump", "Key.Space" }, { "PPStart", "Key.Return" },
        };

        public static void SetController(Session playerSession, Session pausePersonSession)
        {
            Bind(playerSession, "P1");
            Bind(pausePersonSession, "PP");
        }

        static void Bind(Session session, string prefix)
        {
            foreach (KeyValuePair<string, string> binding in Defaults)
            {
                if (!binding.Key.StartsWith(prefix)) continue;
                if (session.Data.GetStringOrDefault(binding.Key) == "")
                    session.Data.SetString(binding.Key, binding.Value);
                if (binding.Key == "P1JoystickNumber") continue;

                string saved = session.Data.GetString(binding.Key);
                Button button = session.Controller.Button(binding.Key);
                button.Clear();
                if (saved.Contains("Joy")) button.AddButton(Controllers.TranslateInputKeysForInts(saved), int.Parse(session.Data.GetStringOrDefault("P1JoystickNumber", "0")));
                else if (saved.Contains("Key")) button.AddKey((Key)Controllers.TranslateInputKeysForInts(saved));
                else if (saved.Contains("Mouse")) button.AddMouseButton((MouseButton)Controllers.TranslateInputKeysForInts(saved));
            }
        }
    }
}
