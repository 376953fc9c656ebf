/*
 * Static podium scenery: a 48 by 32 SOLID hitbox takes part in collisions while a larger 50 by 50
 * sprite is drawn.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class Podium : Entity
    {
        Spritemap<string> _spriteMap;
        public bool PickedUp = false;
        public Podium(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.SOLID);
            _spriteMap = new Spritemap<string>(Assets.PODIUM, 50, 50);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            // Layer 1, rather than the layer 2 set on the doors and the table.
            Layer = 1;
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
