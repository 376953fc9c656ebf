// Headless stand-in for Otter's graphics and audio (see README): nothing is drawn and no image or
// sound file is read. Graphics hold the values the game sets; Spritemap animations advance for
// real; a Sound counts as playing from Play until the next frame begins, and prints "sound PATH".
using System;
using System.Collections.Generic;

namespace Otter
{
    public class Color
    {
        public Color(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Color(Color color) : this(color.R, color.G, color.B, color.A) { }

        public float R { get; }
        public float G { get; }
        public float B { get; }
        public float A { get; }

        public static Color FromBytes(byte r, byte g, byte b, byte a) => new Color(r / 255f, g / 255f, b / 255f, a / 255f);

        public static Color Red => new Color(1, 0, 0, 1);
        public static Color Green => new Color(0, 1, 0, 1);
        public static Color Blue => new Color(0, 0, 1, 1);
        public static Color Cyan => new Color(0, 1, 1, 1);
        public static Color Magenta => new Color(1, 0, 1, 1);
        public static Color Orange => new Color(1, 0.65f, 0, 1);
        public static Color Gold => new Color(1, 0.84f, 0, 1);
        public static Color White => new Color(1, 1, 1, 1);
        public static Color Black => new Color(0, 0, 0, 1);
    }

    public class Graphic
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float OriginX { get; set; }
        public float OriginY { get; set; }
        public int Width { get; protected set; }
        public int Height { get; protected set; }
        public Color Color { get; set; } = Color.White;
        public float Alpha { get; set; } = 1;
        public float Scale { get; set; } = 1;
        public float ScaleY { get; set; } = 1;

        public void CenterOrigin()
        {
            OriginX = Width / 2f;
            OriginY = Height / 2f;
        }

        public virtual void Update() { }
    }

    public class Image : Graphic
    {
        /// <summary>
        /// The path is ignored here, so Width and Height stay 0 and CenterOrigin leaves the origin
        /// at 0, 0, unlike Otter, where an Image takes its size from the loaded file.
        /// </summary>
        public Image(string path) { }

        public static Image CreateRectangle(int width, int height, Color color) =>
            new Image(null) { Width = width, Height = height, Color = color };
    }

    public class Text : Graphic
    {
        /// <summary>
        /// The string and size are dropped here, so Width and Height stay 0, unlike Otter, where a
        /// Text is sized to its string.
        /// </summary>
        public Text(string text, int size) { }

        public int OutlineThickness { get; set; }
    }

    /// <summary>
    /// Named animations over the frames of a sheet. Each shown frame lasts the animation's delay in
    /// frames (the delays are used in turn), and an animation loops until another one plays.
    /// </summary>
    public class Spritemap<TAnimType> : Graphic
    {
        readonly Dictionary<TAnimType, (int[] Frames, float[] Delays)> _anims = new Dictionary<TAnimType, (int[], float[])>();
        float _timer;

        public Spritemap(string path, int frameWidth, int frameHeight)
        {
            Path = path;
            Width = frameWidth;
            Height = frameHeight;
        }

        public string Path { get; }
        public TAnimType CurrentAnim { get; private set; }
        /// <summary>The position in the current animation's frame list.</summary>
        public int CurrentFrameIndex { get; private set; }
        public bool FlippedX { get; set; }
        public bool FlippedY { get; set; }

        public void Add(TAnimType name, int[] frames, params float[] delays) => _anims[name] = (frames, delays);

        /// <summary>Starts the animation; one already playing restarts only when forced.</summary>
        public void Play(TAnimType name, bool forceReset = false)
        {
            if (!_anims.ContainsKey(name)) throw new KeyNotFoundException($"{Path} has no animation {name}");
            if (!forceReset && Equals(CurrentAnim, name)) return;
            CurrentAnim = name;
            CurrentFrameIndex = 0;
            _timer = 0;
        }

        public void Clear()
        {
            _anims.Clear();
            CurrentAnim = default;
        }

        public override void Update()
        {
            if (CurrentAnim == null || !_anims.TryGetValue(CurrentAnim, out var anim)) return;
            float delay = anim.Delays.Length == 0 ? 1 : anim.Delays[CurrentFrameIndex % anim.Delays.Length];
            if (++_timer < delay) return;
            _timer = 0;
            CurrentFrameIndex = (CurrentFrameIndex + 1) % anim.Frames.Length;
        }
    }

    /// <summary>Tile numbers by layer; -1 is an empty cell.</summary>
    public class Tilemap : Graphic
    {
        readonly Dictionary<string, int[,]> _layers = new Dictionary<string, int[,]>();
        readonly int _tileWidth, _tileHeight;

        public Tilemap(string tilesetPath, int width, int height, int tileWidth, int tileHeight)
        {
            Width = width;
            Height = height;
            _tileWidth = tileWidth;
            _tileHeight = tileHeight;
        }

        public string DefaultLayerName { get; set; }

        /// <summary>
        /// The depth is ignored here, unlike Otter, which uses a layer's depth to order its
        /// drawing; the call only creates the empty layer.
        /// </summary>
        public void AddLayer(string name, int depth) => Layer(name);

        public void SetTile(int x, int y, int tile, string layer) => Layer(layer)[x, y] = tile;

        int[,] Layer(string name)
        {
            if (!_layers.TryGetValue(name ?? DefaultLayerName, out int[,] tiles))
            {
                tiles = new int[Width / _tileWidth, Height / _tileHeight];
                for (int x = 0; x < tiles.GetLength(0); x++)
                    for (int y = 0; y < tiles.GetLength(1); y++)
                        tiles[x, y] = -1;
                _layers[name ?? DefaultLayerName] = tiles;
            }
            return tiles;
        }
    }

    public class Sound
    {
        int _playedFrame = -1;

        /// <summary>
        /// The loop flag is ignored here, unlike Otter, so a looping sound also stops counting as
        /// playing once the next frame begins.
        /// </summary>
        public Sound(string path, bool loop = false)
        {
            Path = path;
        }

        public string Path { get; }
        public float Volume { get; set; } = 1;
        public bool IsPlaying => _playedFrame >= 0 && _playedFrame == Game.Instance?.Frame;

        public void Play()
        {
            _playedFrame = Game.Instance?.Frame ?? -1;
            Console.WriteLine("sound " + Path);
        }
    }

    public class Music { }
}
