/*
 * Shows a tall 100×1440 single-frame lighting strip at 30% opacity as a decoration, with no hitbox
 * or update logic.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.effects
{
    class LightingInHangar:Entity
    {
        Spritemap<string> _spriteMap;

        public LightingInHangar(float x, float y):base()
        {
            X = x;
            Y = y;
         
            _spriteMap = new Spritemap<string>(Assets.LIGHTINGFORHANGER, 100, 1440);
            _spriteMap.Add("main", new int[] { 0 }, 7f, 7f);
            _spriteMap.Play("main");
            Graphic = _spriteMap;

            // An alpha of 0.3 lets the scene show through the light.
            _spriteMap.Alpha = 0.3f;
            
        }
    }
}
