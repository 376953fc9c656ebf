using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities.bullets
{
    /// <summary>
    /// An agent's shot. The angle points from the target back to the shooter, as GetDirection gives
    /// it, so the shot flies the other way; it leaves the room when it hits a wall or leaves the map.
    /// Reaching the player lowers Global.PlayerHealth, reaching the alien Global.AnneBelleHealth.
    /// </summary>
    class Bullet : Entity
    {
        public const int Damage = 1;

        private double _angle;
        private float _speed;

        public Bullet(float x, float y, double angle)
            : this(x, y, angle, Global.enemyBulletSpeed, Global.Type.BULLET, Assets.BULLET)
        {
        }

        protected Bullet(float x, float y, double angle, float speed, Global.Type tag, string image)
        {
            X = x;
            Y = y;
            _angle = angle;
            _speed = speed;
            SetHitbox(8, 8, tag);
            Graphic = new Image(image);
            Layer = 1;
        }

        public override void Update()
        {
            base.Update();
            X -= _speed * (float)Math.Cos(_angle);
            Y -= _speed * (float)Math.Sin(_angle);
            if (X < 0 || Y < 0 || X > Global.MW || Y > Global.MH || Collider.Collide(X, Y, Global.Type.SOLID) != null)
                RemoveSelf();
            else
                Hit();
        }

        protected virtual void Hit()
        {
            if (Collider.Collide(X, Y, Global.Type.PLAYER) != null)
            {
                Global.PlayerHealth -= Damage;
                SoundManager.PlayRequestedSound("_hurt");
                RemoveSelf();
            }
            else if (Collider.Collide(X, Y, Global.Type.HIT) != null || Collider.Collide(X, Y, Global.CAPONE) != null)
            {
                Global.AnneBelleHealth -= Damage;
                RemoveSelf();
            }
        }
    }
}
