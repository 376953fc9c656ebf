// Headless stand-in for Otter's scenes (see README): the entity lists, groups that pause, the
// camera and the mouse position in the scene.
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    public class Scene
    {
        readonly List<Entity> _entities = new List<Entity>();
        readonly List<Entity> _adding = new List<Entity>();
        readonly List<Entity> _removing = new List<Entity>();
        readonly HashSet<int> _pausedGroups = new HashSet<int>();
        readonly List<Graphic> _graphics = new List<Graphic>();
        readonly List<Collider> _colliders = new List<Collider>();
        bool _begun;

        public Scene() { }

        /// <summary>A width or height of 0 takes the game's.</summary>
        public Scene(int width, int height)
        {
            _width = width;
            _height = height;
        }

        readonly int _width, _height;
        int Width => _width > 0 ? _width : Game.Instance.Width;
        int Height => _height > 0 ? _height : Game.Instance.Height;
        public float HalfWidth => Width / 2f;
        public float HalfHeight => Height / 2f;

        public float CameraX { get; set; }
        public float CameraY { get; set; }
        public float MouseX => CameraX + Game.Instance.Input.MouseX;
        public float MouseY => CameraY + Game.Instance.Input.MouseY;

        internal IEnumerable<Collider> Colliders => _colliders;

        public void CenterCamera(float x, float y)
        {
            CameraX = x - HalfWidth;
            CameraY = y - HalfHeight;
        }

        /// <summary>The entity joins the scene at the start of the scene's next update.</summary>
        public T Add<T>(T entity) where T : Entity
        {
            entity.Scene = this;
            _adding.Add(entity);
            return entity;
        }

        internal void Remove(Entity entity)
        {
            if (_adding.Remove(entity)) entity.Scene = null;
            else if (_entities.Contains(entity) && !_removing.Contains(entity)) _removing.Add(entity);
        }

        /// <summary>
        /// The graphic is only stored here: nothing in this stub updates or draws it, unlike
        /// Otter's scene, which renders its graphics each frame.
        /// </summary>
        public void AddGraphic(Graphic graphic) => _graphics.Add(graphic);

        public void PauseGroup(int group) => _pausedGroups.Add(group);
        public void ResumeGroup(int group) => _pausedGroups.Remove(group);
        public bool IsGroupPaused(int group) => _pausedGroups.Contains(group);

        /// <summary>The entities of type T in the scene, with those that join at the next update.</summary>
        public List<T> GetEntities<T>() where T : Entity =>
            _entities.Except(_removing).Concat(_adding).OfType<T>().ToList();

        public virtual void Begin() { }
        public virtual void Update() { }
        public virtual void Render() { }

        internal void BeginInternal()
        {
            if (_begun) return;
            _begun = true;
            Begin();
        }

        internal void UpdateInternal()
        {
            while (_adding.Count > 0)
            {
                Entity entity = _adding[0];
                _adding.RemoveAt(0);
                _entities.Add(entity);
                if (entity.Collider != null) _colliders.Add(entity.Collider);
                entity.Added();
            }
            List<Entity> active = _entities.Where(e => !_pausedGroups.Contains(e.Group)).ToList();
            foreach (Entity entity in active) entity.UpdateFirst();
            Update();
            foreach (Entity entity in active) entity.UpdateInternal();
            foreach (Entity entity in _removing)
            {
                _entities.Remove(entity);
                if (entity.Collider != null) _colliders.Remove(entity.Collider);
                entity.Scene = null;
            }
            _removing.Clear();
            Render();
            foreach (Entity entity in _entities) entity.Render();
        }
    }
}
