/*
 * Places a 48×32 door sprite with a hitbox of the same size, tagged COURTYARDDOOR, so other code
 * can detect contact by that collision type.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.objects
{
    class CourtyardDoor:Entity
    {
        Spritemap<string> _spriteMap;

        public CourtyardDoor(float x, float y):base()
        {
            X = x;
            Y = y;
            // The hitbox matches the sprite frame exactly, so the whole visible door counts for
            // collision.
            SetHitbox(48, 32, Type.COURTYARDDOOR);
            _spriteMap = new Spritemap<string>(Assets.FUTURELABDOOR, 48, 32);
            _spriteMap.Add("main", new int[] { 0}, 7f, 7f);
            _spriteMap.Play("main");
            Graphic = _spriteMap;

            Layer = 2;
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
