/*
 * A mirrored lower door that starts closed, showing frame 1 and tagged SOLID, and opens a single
 * time when Global.RightLowerDoorActive turns on.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.effects;

namespace ThatsCrazyWhat.objects
{
    class RightLowerDoor : Entity
    {
        Spritemap<string> _spriteMap;
        bool once = false;
        public RightLowerDoor(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.SOLID);
            _spriteMap = new Spritemap<string>(Assets.LEFTDOOR, 48, 32);

            _spriteMap.Add("on", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Add("off", new int[] { 1 }, new float[] { 7f, 7f });

            _spriteMap.Play("off", true);
            // Reuses the left door sheet, mirrored horizontally so it faces the other way.
            _spriteMap.FlippedX = true;
            Graphic = _spriteMap;
            Layer = 2;
        }

        public override void Update()
        {
            base.Update();
            if (Global.RightLowerDoorActive == true && once == false)
            {
                once = true;
                _spriteMap.Play("on", true);
                // Swapping SOLID for ISRIGHTLOWERDOOR means the door no longer collides as SOLID
                // and marks it as open; the glow sits 150 units left of and 100 above it.
                Collider.RemoveTag(Global.Type.SOLID);
                Collider.AddTag(Global.Type.ISRIGHTLOWERDOOR);
                Scene.Add(new BloomTest(X - 150, Y- 100, true));

            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
