/*
 * A static door piece whose 48 by 32 hitbox is tagged HANGERSIDEDOOR, so colliding code can
 * recognise it by that tag; it has no update logic of its own.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class HangerSideDoor : Entity
    {
        Spritemap<string> _spriteMap;
        public HangerSideDoor(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.HANGERSIDEDOOR);
            _spriteMap = new Spritemap<string>(Assets.HANGERSIDEDOOR, 48, 32);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            // The sheet is mirrored horizontally so the door faces the other way.
            _spriteMap.FlippedX = true;
            Layer = 2;
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
