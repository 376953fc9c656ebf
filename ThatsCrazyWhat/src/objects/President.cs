/*
 * An animated two-frame figure with a 28 by 40 hitbox tagged PRESIDENT. Once PickedUp and
 * Global.SecondFoodItem are both set, it is drawn upside down and circles the player.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class President : Entity
    {
        Spritemap<string> _spriteMap;
        public bool PickedUp = false;
        /// <summary>
        /// Orbit angle in radians fed to Math.Cos and Math.Sin, starting at Rand.Angle.
        /// </summary>
        double angle = Rand.Angle;
        public President(float x, float y, bool hasBeenPickedUp = false)
        {
            X = x;
            Y = y;
            PickedUp = hasBeenPickedUp;
            SetHitbox(28, 40, Global.Type.PRESIDENT);
            Collider.X = 10;
            Collider.Y = -5;
            
            _spriteMap = new Spritemap<string>(Assets.PRESIDENT, 50, 50);
            _spriteMap.Add("main", new int[] { 0,1 }, new float[] { 17 ,17 });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            Layer = 2;
        }

        public override void Update()
        {
            base.Update();
            if(PickedUp == true && Global.SecondFoodItem == true)
            {
                _spriteMap.FlippedY = true;
                    // The horizontal radius is 10 times 2 = 20 and the vertical one 20 / 2 = 10,
                    // giving a flat ellipse; a fresh random offset of 0.1 to 0.5 on each axis
                    // makes the path jitter.
                    X = Global.PlayerX + 10 * (float)Math.Cos(angle + Rand.Float(0.1f,0.5f))*2;
                    Y = Global.PlayerY + 20 * (float)Math.Sin(angle + Rand.Float(0.1f, 0.5f))/2;
                    // Advances 0.2 per update; setting it back once it reaches 360 keeps the
                    // number bounded, since sine and cosine repeat.
                    angle += 0.2f;
                    if (angle >= 360)
                        angle = 1;

            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
