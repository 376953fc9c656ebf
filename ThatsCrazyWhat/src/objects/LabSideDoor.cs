/*
 * A static door piece drawn from the lab door sheet, with a 48 by 32 hitbox tagged
 * FUTURELABSIDEDOOR so colliding code can recognise it.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class LabSideDoor : Entity
    {
        Spritemap<string> _spriteMap;
        public LabSideDoor(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.FUTURELABSIDEDOOR);
            _spriteMap = new Spritemap<string>(Assets.FUTURELABDOOR, 48, 32);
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
