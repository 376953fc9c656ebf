using System;
using Otter;

namespace ThatsCrazyWhat.entities.Controllers
{
    /// <summary>
    /// Saved bindings are strings such as "Key.Up", "Mouse.Left" or "Joy.3" (a joystick button).
    /// </summary>
    class Controllers
    {
        /// <summary>
        /// The int that Axis.AddKey, AddMouseButton and AddButton take for a saved binding; a
        /// string that names no key, mouse button or joystick button throws.
        /// </summary>
        public static int TranslateInputKeysForInts(string binding)
        {
            string name = binding.Substring(binding.IndexOf('.') + 1);
            if (binding.Contains("Joy")) return int.Parse(name);
            if (binding.Contains("Key")) return (int)Enum.Parse<Key>(name);
            if (binding.Contains("Mouse")) return (int)Enum.Parse<MouseButton>(name);
            throw new FormatException("Not a binding: " + binding);
        }
    }
}
