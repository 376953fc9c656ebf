/*
 * Draws a dead civilian using frame 4 of the civilian sheet, tinted and scaled by the caller, as
 * scenery with no hitbox.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.objects
{
    class DeadCivilian:Entity
    {
        Spritemap<string> _spriteMap;

        public DeadCivilian(float x, float y, Color color, float scale):base()
        {
            X = x;
            Y = y;
            _spriteMap = new Spritemap<string>(Assets.CIVILLIAN, 50, 50);
            _spriteMap.Add("main", new int[] { 4 }, 7f, 7f);
            _spriteMap.Play("main");
            // Colour and scale come from the caller, so one sprite can show different-looking
            // bodies.
            _spriteMap.Color = color;
            _spriteMap.Scale = scale;
            Graphic = _spriteMap;

            Layer = 2;

            
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
