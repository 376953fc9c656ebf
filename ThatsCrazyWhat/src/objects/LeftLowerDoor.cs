/*
 * A door that starts closed, showing frame 1 and tagged SOLID, and opens a single time when
 * Global.LeftLowerDoorActive turns on.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.effects;

namespace ThatsCrazyWhat.objects
{
    class LeftLowerDoor : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Makes the opening run only once, even though the global flag stays on for later updates.
        /// </summary>
        bool once = false;
        public LeftLowerDoor(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(48, 32, Global.Type.SOLID);
            _spriteMap = new Spritemap<string>(Assets.LEFTDOOR, 48, 32);

            _spriteMap.Add("on", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Add("off", new int[] { 1 }, new float[] { 7f, 7f });

            _spriteMap.Play("off", true);
            Graphic = _spriteMap;
            Layer = 2;
        }

        public override void Update()
        {
            base.Update();
            if(Global.LeftLowerDoorActive == true && once == false)
            {
                once = true;
                _spriteMap.Play("on", true);
                // Swapping SOLID for ISLEFTLOWERDOOR means the door no longer collides as SOLID,
                // and colliding code can find the opened door by its new tag; a glow effect is
                // spawned 100 units above it.
                Collider.RemoveTag(Global.Type.SOLID);
                Collider.AddTag(Global.Type.ISLEFTLOWERDOOR);
                Scene.Add(new BloomTest(X, Y - 100, false));
            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
