using System;
using Otter;
using ThatsCrazyWhat.entities.bullets;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities.enemies
{
    /// <summary>
    /// An agent closing on the player at Global.troopSpeed, and shooting at the player now and then
    /// while within Range pixels across and down.
    /// </summary>
    class Agent : Entity
    {
        public const int Range = 200;

        Spritemap<string> _spriteMap;
        int _shotTimer = Rand.Int(120, 360);

        public Agent(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(20, 30, Global.Type.AGENT);
            Collider.X = 15;
            Collider.Y = 10;
            _spriteMap = new Spritemap<string>(Assets.AGENT, 50, 50);
            _spriteMap.Add("walk", new int[] { 0, 1 }, 7f, 7f);
            _spriteMap.Play("walk");
            Graphic = _spriteMap;
            Layer = 1;
        }

        public override void Update()
        {
            base.Update();
            // Points from the player back to the agent, so the agent moves against it.
            double angle = Math.Atan2(Y - Global.PlayerY, X - Global.PlayerX);
            X -= Global.troopSpeed * (float)Math.Cos(angle);
            Y -= Global.troopSpeed * (float)Math.Sin(angle);
            _spriteMap.FlippedX = X > Global.PlayerX;

            if (--_shotTimer > 0)
                return;
            _shotTimer = Rand.Int(120, 360);
            if (Math.Abs(X - Global.PlayerX) < Range && Math.Abs(Y - Global.PlayerY) < Range)
            {
                Scene.Add(new Bullet(X + 25, Y + 25, angle));
                SoundManager.PlayRequestedSound("_gunshot");
            }
        }
    }
}
