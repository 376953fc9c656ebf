/*
 * Shows a static 200×200 glow sprite that can be mirrored horizontally and is drawn on layer -2,
 * with no hitbox or behaviour of its own.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.effects
{
    class BloomTest:Entity
    {
        Spritemap<string> _spriteMap;

        public BloomTest(float x, float y, bool flipX = false):base()
        {
            X = x;
            Y = y;
         
            _spriteMap = new Spritemap<string>(Assets.BLOOMTEST, 200, 200);
            // A single frame is played as a looping animation to keep the sprite on frame 0.
            _spriteMap.Add("main", new int[] { 0 }, 7f, 7f);
            _spriteMap.Play("main");
            if (flipX)
                _spriteMap.FlippedX = true;
            Graphic = _spriteMap;

            Layer = -2;

        }
    }
}
