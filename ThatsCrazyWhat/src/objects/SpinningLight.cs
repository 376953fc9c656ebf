/*
 * Decorative light that loops four 32 by 32 frames centered on its position; it sets no hitbox, so
 * it takes no part in collisions.
 */
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class SpinningLight : Entity
    {
        Spritemap<string> _spriteMap;
        public SpinningLight(float x, float y)
        {
            X = x;
            Y = y;
            _spriteMap = new Spritemap<string>(Assets.SPINNINGLIGHT, 32, 32);
            _spriteMap.Add("main", new int[]{ 0,1,2,3 }, new float[] {7f, 7f});
            _spriteMap.Play("main", true);
            _spriteMap.CenterOrigin();
            Graphic = _spriteMap;
        }
    }
}
