/*
 * Plays a crash scene as a three-stage state machine chosen by goingdown and crash. While
 * descending, the ship drifts 1 unit left and half a unit down per update, then at X 620 starts
 * the screen shake and the crash animation. When that animation reaches its last frame, the ship
 * spawns a PersonOfInterest and sets Global.FirstFoodItem. After that it loops the dead animation
 * and sets Global.IsUFOCrashed, so a ship created later starts straight in the dead state.
 */
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.entities;

namespace ThatsCrazyWhat.objects
{
    class SpaceShip : Entity
    {
        Spritemap<string> _spriteMap;
        /// <summary>
        /// Lets the descent sound play only on the first descending update.
        /// </summary>
        bool one = false;
        bool goingdown = true;
        bool crash = true;
        public SpaceShip(float x, float y)
        {
            X = x;
            Y = y;
            _spriteMap = new Spritemap<string>(Assets.SPACESHIP, 200, 200);
            _spriteMap.Add("goingDown", new int[] { 0, 1, 2, 3, 4 }, new float[] { 8f, 8f });
            _spriteMap.Add("crash", new int[] { 5,6,7,8,9,10 }, new float[] { 8f, 8f });
            _spriteMap.Add("dead", new int[] { 9,10 }, new float[] { 20f, 20f});
            //If the ship has already crashed, skip the animation. 
            if (Global.IsUFOCrashed == false)
                _spriteMap.Play("goingDown", true);
            else
            {
                goingdown = false;
                crash = false;
                _spriteMap.Play("dead", true);
            }
            Graphic = _spriteMap;
            Layer = 2;
        }
        public override void Update()
        {
            base.Update();
            if (goingdown)
            {
                X--;
                Y += .5f;
                if(one == false && Global.IsUFOCrashed == false)
                {
                    one = true;
                    SoundManager.PlayRequestedSound("_weirdShipSound", 1f);
                }
                // Example: a ship spawned at X 820 needs 200 updates to reach 620 and sinks 100
                // units on the way.
                if (X <= 620)
                {
                    goingdown = false;
                    crash = true;
                    Global.IsScreenShake = true;
                }
            }
            else if (crash)
            {
                Shared.ChangeAnimTo("crash", _spriteMap);
                // Index 5 is the sixth and last entry of the crash frames, frame 10; clearing
                // crash makes the spawn happen only once.
                if(_spriteMap.CurrentAnim == "crash" && _spriteMap.CurrentFrameIndex  == 5)
                {
                    crash = false;
                    // The figure appears 110 units right of and 60 below the ship's position.
                    Scene.Add(new PersonOfInterest(X + 110, Y + 60));
                    Global.FirstFoodItem = true;
                    SoundManager.PlayRequestedSound("_alienAAAHHH", 1f);
                }
            }
            else
            {
                Shared.ChangeAnimTo("dead", _spriteMap);
                Global.IsUFOCrashed = true;
            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
