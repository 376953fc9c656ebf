// Headless stand-in for Otter's small helpers (see README): random numbers, distances, angles.
using System;

namespace Otter
{
    /// <summary>Random numbers from a fixed seed, so a headless run repeats itself.</summary>
    public static class Rand
    {
        static readonly Random Random = new Random(1);

        /// <summary>From min up to, but not including, max.</summary>
        public static int Int(int min, int max) => Random.Next(min, max);

        public static float Float(float min, float max) => min + (float)Random.NextDouble() * (max - min);

        /// <summary>Degrees, from 0 up to 360.</summary>
        public static float Angle => Float(0, 360);
    }

    public static class Util
    {
        public static float Distance(Entity a, Entity b) => (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }

    public static class MathHelper
    {
        public static float ToDegrees(float radians) => radians * 180f / (float)Math.PI;
        public static float ToRadians(float degrees) => degrees * (float)Math.PI / 180f;
    }

    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }
        public int Y { get; }
    }

    public struct Vector2
    {
        public Vector2(float x, float y) { }
    }
}
