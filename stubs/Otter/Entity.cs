// Headless stand-in for Otter's entities and components (see README): position, layer, group,
// graphics, a collider and components, updated each frame by the scene they belong to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    public class Entity
    {
        readonly List<Component> _components = new List<Component>();
        readonly List<Graphic> _graphics = new List<Graphic>();
        Graphic _graphic;

        public Entity() { }

        public Entity(float x, float y, Graphic graphic = null, Collider collider = null, string name = "")
        {
            X = x;
            Y = y;
            if (graphic != null) Graphic = graphic;
            if (collider != null) Collider = collider;
        }

        public float X { get; set; }
        public float Y { get; set; }
        /// <summary>Lower layers draw in front.</summary>
        public int Layer { get; set; }
        /// <summary>Scenes pause and resume entities by group; 0 unless set.</summary>
        public int Group { get; set; }
        public Scene Scene { get; internal set; }

        Collider _collider;
        public Collider Collider
        {
            get => _collider;
            private set
            {
                _collider = value;
                value.Entity = this;
            }
        }

        public Graphic Graphic
        {
            get => _graphic;
            set
            {
                if (_graphic != null) _graphics.Remove(_graphic);
                _graphic = value;
                if (value != null) _graphics.Add(value);
            }
        }

        public void AddGraphic(Graphic graphic)
        {
            if (_graphic == null) _graphic = graphic;
            _graphics.Add(graphic);
        }

        public void SetHitbox(int width, int height, params int[] tags) => Collider = new Collider(width, height, tags);

        public void SetHitbox(int width, int height, Enum tag) => SetHitbox(width, height, Convert.ToInt32(tag));

        public T AddComponent<T>(T component) where T : Component
        {
            component.Entity = this;
            _components.Add(component);
            return component;
        }

        public void AddComponents(params Component[] components)
        {
            foreach (Component component in components) AddComponent(component);
        }

        public void RemoveComponent(Component component)
        {
            _components.Remove(component);
            component.Entity = null;
        }

        public List<T> GetEntities<T>() where T : Entity => Scene.GetEntities<T>();

        /// <summary>Leaves the scene at the end of its update.</summary>
        public void RemoveSelf() => Scene?.Remove(this);

        public virtual void Added() { }
        public virtual void UpdateFirst() { }
        public virtual void Update() { }
        public virtual void Render() { }

        internal void UpdateInternal()
        {
            // Nothing changes these lists while they are walked: components and graphics are swapped
            // in the entity's own Update, between the two loops.
            foreach (Component component in _components) component.Update();
            Update();
            foreach (Graphic graphic in _graphics) graphic.Update();
        }
    }

    public class Component
    {
        public Entity Entity { get; internal set; }

        public virtual void Update() { }
    }

    public class Speed
    {
        public Speed(float max)
        {
            Max = max;
        }

        public float Max { get; }
    }

    /// <summary>
    /// Moves its entity along its Axis each frame by the axis value times speed / 100 times
    /// SpeedScale / 100 pixels, a pixel at a time, stopping where its collider would meet a
    /// collider with one of the collision tags.
    /// </summary>
    public class BasicMovement : Component
    {
        readonly List<int> _collisionTags = new List<int>();
        readonly float _speedX, _speedY;

        public BasicMovement(float speedX, float speedY, float acceleration)
        {
            _speedX = speedX;
            _speedY = speedY;
        }

        public Axis Axis { get; set; }
        public Collider Collider { get; set; }
        public Speed Speed { get; set; }
        public float SpeedScale { get; set; } = 1;

        public void AddCollision(params int[] tags) => _collisionTags.AddRange(tags);
        public void AddCollision(Enum tag) => _collisionTags.Add(Convert.ToInt32(tag));

        public override void Update()
        {
            if (Axis == null || Entity == null) return;
            float scale = SpeedScale / 10000f;
            Move(Axis.X * (Speed?.Max ?? _speedX) * scale, true);
            Move(Axis.Y * (Speed?.Max ?? _speedY) * scale, false);
        }

        void Move(float amount, bool horizontal)
        {
            while (amount != 0)
            {
                float step = Math.Clamp(amount, -1, 1);
                float x = Entity.X + (horizontal ? step : 0), y = Entity.Y + (horizontal ? 0 : step);
                if (Collider != null && _collisionTags.Any(tag => Collider.Collide(x, y, tag) != null)) return;
                Entity.X = x;
                Entity.Y = y;
                amount -= step;
            }
        }
    }
}
