/*
 * A mirrored door that starts closed, showing frame 1 and tagged SOLID, and opens a single time
 * when Global.RightDoorActive turns on.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.effects;

namespace ThatsCrazyWhat.objects
{
    class RightDoor : Entity
    {
        Spritemap<string> _spriteMap;
        bool once = false;
        public RightDoor(float x, float y)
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
            if(Global.RightDoorActive == true && once == false)
            {
                // The flag makes this block run once, even though the global stays on.
                once = true;
                // Swapping SOLID for ISRIGHTDOOR means the door no longer collides as SOLID and
                // marks it as open; the glow is placed 150 units left of and 100 above it.
                Collider.RemoveTag(Global.Type.SOLID);
                Collider.AddTag(Global.Type.ISRIGHTDOOR);
                Shared.ChangeAnimTo("on", _spriteMap);
                Scene.Add(new BloomTest(X - 150, Y - 100, true)); 
            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
