// Headless stand-in for the Otter 2D engine, which no registry here serves (see README). It draws
// nothing and plays no audio, but keeps the engine's bookkeeping for real: the frame loop, the
// scene stack, sessions with their saved data, and coroutines.
// Start() reads one line of input per frame from standard input and prints what happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Otter
{
    public class Game
    {
        public static Game Instance { get; private set; }

        readonly List<Scene> _scenes = new List<Scene>();
        readonly List<Action> _sceneChanges = new List<Action>();
        readonly List<Session> _sessions = new List<Session>();

        public Game(string title, int width, int height, int targetFramerate)
        {
            Width = width;
            Height = height;
            Instance = this;
            Coroutine.Instance = new Coroutine();
        }

        public int Width { get; }
        public int Height { get; }
        public int HalfWidth => Width / 2;
        public bool MouseVisible { get; set; }
        public int WindowX { get; set; }
        public int WindowY { get; set; }
        public bool EnableQuitButton { get; set; }
        public Scene FirstScene { get; set; }
        /// <summary>Frames run so far.</summary>
        public int Frame { get; private set; }
        public Input Input { get; } = new Input();
        public Coroutine Coroutine => Coroutine.Instance;

        /// <summary>The top of the scene stack: the one that updates.</summary>
        public Scene Scene => _scenes.Count == 0 ? null : _scenes[_scenes.Count - 1];
        public IEnumerable<Scene> Scenes => _scenes;

        public void SetWindow(int width, int height) { }

        public Session AddSession(string name)
        {
            var session = new Session(name);
            _sessions.Add(session);
            return session;
        }

        public T GetScene<T>() where T : Scene => _scenes.OfType<T>().FirstOrDefault();

        /// <summary>Pushes a scene; the change takes effect when the next frame begins.</summary>
        public void AddScene(Scene scene) => _sceneChanges.Add(() => _scenes.Add(scene));

        /// <summary>Pops the top scene when the next frame begins.</summary>
        public void RemoveScene() => _sceneChanges.Add(() => { if (_scenes.Count > 0) _scenes.RemoveAt(_scenes.Count - 1); });

        /// <summary>
        /// Runs frames from standard input until it ends. Each line is "[N] token ...": the named
        /// keys (Key names), mouse buttons (Mouse:Left), joystick buttons (Joy:N) are held for N
        /// frames, and "@X,Y" puts the pointer at screen position X,Y. Lines starting with # are
        /// skipped.
        /// </summary>
        public void Start()
        {
            if (FirstScene != null)
            {
                AddScene(FirstScene);
                ApplySceneChanges();
            }
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.StartsWith("#")) continue;
                string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int frames = 1;
                if (tokens.Length > 0 && int.TryParse(tokens[0], out frames))
                    tokens = tokens.Skip(1).ToArray();
                else
                    frames = 1;
                for (int i = 0; i < frames; i++)
                    Step(tokens);
            }
            Console.WriteLine($"closed after {Frame} frames");
        }

        /// <summary>Runs one frame with the given inputs held.</summary>
        public void Step(params string[] held)
        {
            Frame++;
            ApplySceneChanges();
            Input.Advance(held);
            Coroutine.Update();
            Scene?.UpdateInternal();
            foreach (Session session in _sessions)
                session.Controller.EndFrame();
        }

        void ApplySceneChanges()
        {
            if (_sceneChanges.Count == 0) return;
            Scene before = Scene;
            var changes = _sceneChanges.ToList();
            _sceneChanges.Clear();
            foreach (Action change in changes) change();
            if (Scene != before && Scene != null)
            {
                Console.WriteLine("scene " + Scene.GetType().Name);
                Scene.BeginInternal();
            }
        }
    }

    public class Session
    {
        public Session(string name)
        {
            Data = new DataSaver(name + ".dat");
        }

        public Controller Controller { get; } = new Controller();
        public DataSaver Data { get; }
    }

    /// <summary>
    /// A session's saved strings, kept in a plain "key=value" file in the working folder.
    /// </summary>
    public class DataSaver
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        readonly string DefaultFilename;

        public DataSaver(string defaultFilename)
        {
            DefaultFilename = defaultFilename;
        }

        /// <summary>Reads the file ("" for the default one); a missing file is an error unless ignoreMissing.</summary>
        public void Import(string filename = "", bool ignoreMissing = false)
        {
            string path = filename == "" ? DefaultFilename : filename;
            if (!File.Exists(path) && ignoreMissing) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) _values[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        public void Export(string filename = "")
        {
            File.WriteAllLines(filename == "" ? DefaultFilename : filename, _values.Select(pair => pair.Key + "=" + pair.Value));
        }

        /// <summary>Throws when the key was never stored.</summary>
        public string GetString(string key) => _values[key];

        public string GetStringOrDefault(string key, string defaultValue = "") => _values.TryGetValue(key, out string value) ? value : defaultValue;

        public void SetString(string key, string value) => _values[key] = value;
    }

    /// <summary>
    /// Runs routines once per frame. A routine may yield another routine (such as WaitForFrames),
    /// which runs to its end, one step a frame, before the outer routine goes on.
    /// </summary>
    public class Coroutine
    {
        public static Coroutine Instance { get; internal set; } = new Coroutine();

        readonly List<Stack<IEnumerator>> _routines = new List<Stack<IEnumerator>>();

        /// <summary>Runs the routine up to its first yield now; the rest runs in later frames.</summary>
        public void Start(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            if (Step(stack)) _routines.Add(stack);
        }

        public IEnumerator WaitForFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                yield return null;
        }

        internal void Update()
        {
            foreach (var routine in _routines.ToList())
                if (!Step(routine)) _routines.Remove(routine);
        }

        static bool Step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                // A nested routine starts in the next frame.
                if (top.Current is IEnumerator inner) stack.Push(inner);
                return true;
            }
            return false;
        }
    }
}
