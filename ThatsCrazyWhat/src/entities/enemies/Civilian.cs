using System;
using Otter;
using ThatsCrazyWhat.objects;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities.enemies
{
    /// <summary>
    /// A civilian wandering at Global.civilianSpeed, turning to a new random way now and then.
    /// </summary>
    class Civilian : Entity
    {
        Spritemap<string> _spriteMap;
        double _angle;
        int _turnTimer;

        public Civilian(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(20, 30, Global.Type.CIVILIAN);
            Collider.X = 15;
            Collider.Y = 10;
            _spriteMap = new Spritemap<string>(Assets.CIVILLIAN, 50, 50);
            _spriteMap.Add("walk", new int[] { 0, 1, 2, 3 }, 7f, 7f);
            _spriteMap.Play("walk");
            Graphic = _spriteMap;
            Layer = 1;
        }

        public override void Update()
        {
            base.Update();
            if (--_turnTimer <= 0)
            {
                _turnTimer = Rand.Int(60, 240);
                _angle = MathHelper.ToRadians(Rand.Angle);
            }
            X += Global.civilianSpeed * (float)Math.Cos(_angle);
            Y += Global.civilianSpeed * (float)Math.Sin(_angle);
        }

        /// <summary>
        /// Leaves a DeadCivilian where it stood, with one of the death cries.
        /// </summary>
        public void Destroy()
        {
            Scene.Add(new DeadCivilian(X, Y, Color.White, 1));
            SoundManager.PlayRequestedSound("_death" + Rand.Int(1, 11));
            RemoveSelf();
        }
    }
}
