/*
 * Solid table scenery drawn from a 100 by 50 sprite on layer 2.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class Table : Entity
    {
        Spritemap<string> _spriteMap;
        public Table(float x, float y)
        {
            X = x;
            Y = y;

            // The 90 by 40 hitbox is offset by 5 on each axis, leaving a 5 unit margin on every
            // side: 5 + 90 + 5 = 100 and 5 + 40 + 5 = 50.
            SetHitbox(90, 40, Global.Type.SOLID);
            Collider.X = 5;
            Collider.Y = 5;

            _spriteMap = new Spritemap<string>(Assets.TABLE, 100, 50);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            Layer = 2;
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
