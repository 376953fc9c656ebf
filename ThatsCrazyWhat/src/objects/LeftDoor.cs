/*
 * A static door piece with a 48 by 32 hitbox tagged LEFTDOOR, so colliding code can recognise it,
 * shown as one still frame.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class LeftDoor : Entity
    {
        Spritemap<string> _spriteMap;
        public LeftDoor(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.LEFTDOOR);
            _spriteMap = new Spritemap<string>(Assets.LEFTDOOR, 48, 32);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            // Drawn on layer 2, like the other door pieces.
            Layer = 2;
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
