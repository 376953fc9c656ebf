/*
 * Animates a 200×200 ship that stays in place until the global TimerForGoodSpaceShip reaches zero.
 * From then on it plays a sound once and descends 2 pixels per update until its Y goes past 480.
 * It has a collision box typed GOODSPACESHIP, so other code can detect it.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.objects
{
    class GoodSpaceShip:Entity
    {
        Spritemap<string> _spriteMap;

        /// <summary>
        /// Ensures the arrival sound is played only on the first update after the timer expires.
        /// </summary>
        private bool one;

        public GoodSpaceShip(float x, float y):base()
        {
            X = x;
            Y = y;
            SetHitbox(200, 200, Type.GOODSPACESHIP);
            Collider.X = 5;
            Collider.Y = 5;
            _spriteMap = new Spritemap<string>(Assets.GOODSPACESHIP, 200, 200);
            _spriteMap.Add("main", new int[] { 0,1 }, 7f, 7f);
            _spriteMap.Play("main");
            Graphic = _spriteMap;

           Layer = 2;
        }

        public override void Update()
        {
            base.Update();

            if (TimerForGoodSpaceShip <= 0)
            {
                if (!one)
                {
                    one = true;
                    ThatsCrazyWhat.Utility.SoundManager.PlayRequestedSound("_weirdShipSound");
                }

                // The ship moves while Y <= 480, so a ship starting at Y = 100 steps through even
                // values and stops at 482.
                if (Y <= 480)
                    Y += 2;
            }
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
