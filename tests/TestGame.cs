using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Otter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThatsCrazyWhat.Tests
{
    /// <summary>
    /// Starts the game the way the program does, through Program.Main, from a clean slate: the
    /// game's statics as first loaded and no saved bindings. Tests then step frames on Global.GAME.
    /// </summary>
    static class TestGame
    {
        /// <summary>The game's static fields as first loaded, put back before each run.</summary>
        static readonly (FieldInfo Field, object Value)[] Initial = typeof(Global).Assembly.GetTypes()
            .Where(type => !type.ContainsGenericParameters)
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral && !field.IsInitOnly)
            .Select(field => (field, field.GetValue(null)))
            .ToArray();

        /// <summary>Runs Program.Main on the given input lines and returns what it printed.</summary>
        public static string[] Run(string input, bool keepSavedData = false)
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            if (!keepSavedData)
                foreach (string file in Directory.GetFiles(".", "*.dat")) File.Delete(file);
            foreach (var (field, value) in Initial)
                field.SetValue(null, value);
            ThatsCrazyWhat.Utility.SoundManager.sounds.Clear();

            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            return Lines(output);
        }

        /// <summary>The program set up and on its title screen, with no frame run.</summary>
        public static Game Start() { Run(""); return Global.GAME; }

        /// <summary>Replaces the top scene and runs the frame that brings it in.</summary>
        public static T Enter<T>(T scene) where T : Scene
        {
            Global.GAME.RemoveScene();
            Global.GAME.AddScene(scene);
            Global.GAME.Step();
            return scene;
        }

        /// <summary>Runs frames with the given inputs held; returns what they printed.</summary>
        public static string[] Step(int frames, params string[] held)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            for (int i = 0; i < frames; i++)
                Global.GAME.Step(held);
            return Lines(output);
        }

        static string[] Lines(StringWriter output) => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }
}
