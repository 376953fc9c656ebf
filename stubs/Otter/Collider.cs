// Headless stand-in for Otter's colliders (see README): tagged boxes and tile grids, and Collide,
// which finds another collider in the scene with a tag that overlaps this one put at x, y.
using System;
using System.Collections.Generic;

namespace Otter
{
    /// <summary>A box at (X - OriginX, Y - OriginY) from its entity's position.</summary>
    public class Collider
    {
        readonly List<int> _tags;

        public Collider(int width, int height, params int[] tags)
        {
            Width = width;
            Height = height;
            _tags = new List<int>(tags);
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float OriginX { get; set; }
        public float OriginY { get; set; }
        public int Width { get; }
        public int Height { get; }
        public Entity Entity { get; internal set; }

        public bool HasTag(int tag) => _tags.Contains(tag);
        public void AddTag(Enum tag) => _tags.Add(Convert.ToInt32(tag));
        public void RemoveTag(Enum tag) => _tags.RemoveAll(t => t == Convert.ToInt32(tag));

        public void CenterOrigin()
        {
            OriginX = Width / 2f;
            OriginY = Height / 2f;
        }

        public Collider Collide(float x, float y, Enum tag) => Collide(x, y, Convert.ToInt32(tag));

        /// <summary>The first other collider with the tag that overlaps this one with its entity at x, y; null if none.</summary>
        public Collider Collide(float x, float y, int tag)
        {
            if (Entity?.Scene == null) return null;
            float left = x + X - OriginX, top = y + Y - OriginY;
            foreach (Collider other in Entity.Scene.Colliders)
                if (other != this && other.HasTag(tag) && other.Overlaps(left, top, left + Width, top + Height))
                    return other;
            return null;
        }

        /// <summary>Whether this collider, where its entity stands, overlaps the box [left, right) x [top, bottom).</summary>
        internal virtual bool Overlaps(float left, float top, float right, float bottom)
        {
            float myLeft = Entity.X + X - OriginX, myTop = Entity.Y + Y - OriginY;
            return left < myLeft + Width && right > myLeft && top < myTop + Height && bottom > myTop;
        }
    }

    /// <summary>A grid of tiles of which the set ones are solid.</summary>
    public class GridCollider : Collider
    {
        readonly bool[,] _solid;
        readonly int _tileWidth, _tileHeight;

        public GridCollider(int width, int height, int tileWidth, int tileHeight, params int[] tags)
            : base(width, height, tags)
        {
            _tileWidth = tileWidth;
            _tileHeight = tileHeight;
            _solid = new bool[width / tileWidth, height / tileHeight];
        }

        public void SetTile(int x, int y, bool solid = true) => _solid[x, y] = solid;

        internal override bool Overlaps(float left, float top, float right, float bottom)
        {
            left -= Entity.X + X;
            right -= Entity.X + X;
            top -= Entity.Y + Y;
            bottom -= Entity.Y + Y;
            int firstX = Math.Max(0, (int)Math.Floor(left / _tileWidth)), lastX = Math.Min(_solid.GetLength(0), (int)Math.Ceiling(right / _tileWidth)) - 1;
            int firstY = Math.Max(0, (int)Math.Floor(top / _tileHeight)), lastY = Math.Min(_solid.GetLength(1), (int)Math.Ceiling(bottom / _tileHeight)) - 1;
            for (int tx = firstX; tx <= lastX; tx++)
                for (int ty = firstY; ty <= lastY; ty++)
                    if (_solid[tx, ty]) return true;
            return false;
        }
    }
}
