/*
 * Runs a character who eats items brought to her and moves through fat stages until an AnneBelle
 * replaces her. Each Update checks for touching crate, president, microwave and plane entities,
 * removes the item and starts an eat animation. When that animation reaches its last frame, the
 * health bonus, the fat stage and the Global food item flags advance. Between meals a random timer
 * shows a wink, and the Wait coroutine returns her to the matching bleeding animation ten frames
 * later. Global.AnneBelleHealth at or below zero plays death and switches to LoseScreen.
 */
using Otter;
using System.Collections;
using ThatsCrazyWhat.objects;
using ThatsCrazyWhat.scenes;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities
{
    class PersonOfInterest : Entity
    {
        public static int IsJoystickAxisActive = 0;
        public static bool RefreshAxisButtons = false;

        private Spritemap<string> _spriteMap;
        private BasicMovement movement;

        private Axis _axis;
        private float xoffset;
        private bool IsL, IsR, IsU, IsD;
        private bool _hMove, _vMove;

        /// <summary>
        /// Frames left until the next wink. It starts at a random value from 20 to 75, counts down
        /// in Update, and is reset to 50 to 175 after each wink.
        /// </summary>
        private int _painWinkTimer;

        private bool _addHealth;

        // Eat animations
        private bool death;
        /// <summary>
        /// Each eating flag is true while its eat animation plays and blocks winks; fatStage1 to 3
        /// record the last finished meal and choose which bleeding and wink variants play.
        /// </summary>
        private bool eatingCrate;
        private bool fatStage1;
        private bool eatingPresident;
        private bool fatStage2;
        private bool eatingMicrowave;
        private bool fatStage3;
        private bool eatingPlane;


        public PersonOfInterest(float x, float y)
        {
            // Movement is built with 400 for each of its three arguments, scaled by
            // Global.MOVE_TO_PLAYER_SPEED_SCALE, and blocked by WALL colliders through this
            // entity's hitbox. It runs each frame as a component alongside the axis.
            movement = new BasicMovement(400f, 400f, 400f);
            _axis = new Axis();
            xoffset = 10f;
            _hMove = true;
            _vMove = true;

            _painWinkTimer = Rand.Int(20, 75);

            X = x;
            Y = y;
            // The hitbox is 24 by 40, tagged Global.CAPONE, and offset by the ANNE_HITBOX
            // constants.
            SetHitbox(24, 40, new int[] { Global.CAPONE });
            Collider.X = Global.ANNE_HITBOX_X;
            Collider.Y = Global.ANNE_HITBOX_Y;
            movement.SpeedScale = Global.MOVE_TO_PLAYER_SPEED_SCALE;

            movement.AddCollision(new int[] { Global.WALL });
            movement.Collider = Collider;

            AddComponents(_axis, movement);

            Layer = 1;

            _spriteMap = new Spritemap<string>(Assets.PERSONOFINTEREST, 400, 400);
            _spriteMap.CenterOrigin();
            AddNewSprites();

            Graphic = _spriteMap;
        }
        
        public override void Update()
        {
            base.Update();

            // Each item check casts straight to the item's class, so the entity behind that
            // collider type must be that class. The eating flag holds the health bonus back until
            // the eat animation reaches its last frame.
            Collider collideCrate2 = Collider.Collide(X, Y, Global.Type.CRATE);
            if (collideCrate2 != null)
            {
                Crate crate = (Crate)collideCrate2.Entity;
                crate.RemoveSelf();
                Global.PickedUpCrate = false;
                SoundManager.PlayRequestedSound("_alienEat1", 1f);
                ChangeAnimTo("eatCrate");
                eatingCrate = true;
            }

            Collider collidePresident = Collider.Collide(X, Y, Global.Type.PRESIDENT);
            if (collidePresident != null)
            {
                President president = (President)collidePresident.Entity;
                president.RemoveSelf();
                Global.PickedUpCrate = false;
                SoundManager.PlayRequestedSound("_alienEat2", 1f);
                ChangeAnimTo("eatPresident");
                eatingPresident = true;
            }

            Collider collideMicrowave = Collider.Collide(X, Y, Global.Type.MICROWAVE);
            if (collideMicrowave != null)
            {
                Microwave microwave = (Microwave)collideMicrowave.Entity;
                microwave.RemoveSelf();
                Global.PickedUpMicrowave = false;
                SoundManager.PlayRequestedSound("_alienEat3", 1f);
                ChangeAnimTo("eatMicrowave");
                eatingMicrowave = true;
            }

            Collider collidePlane = Collider.Collide(X, Y, Global.Type.WORSTPLANEEVER);
            if (collidePlane != null)
            {
                WorstPlaneEver plane = (WorstPlaneEver)collidePlane.Entity;
                plane.RemoveSelf();
                Global.PickedUpPlane = false;
                SoundManager.PlayRequestedSound("_alienEat4", 1f);
                ChangeAnimTo("eatPlane");
                eatingPlane = true;
            }
            
            // Death is checked every frame, and the death flag also stops new winks.
            if (Global.AnneBelleHealth <= 0)
            {
                ChangeAnimTo("death");
                death = true;
            }

            if (_painWinkTimer > 0) _painWinkTimer--;
            // A wink starts only when the timer has run out and no eat or death animation is
            // running; for example, at fatStage2 painWinkPresident plays, then Wait switches to
            // bleedingPresident after 10 frames.
            if (_painWinkTimer <= 0 && !death && !eatingCrate && !eatingPresident && !eatingMicrowave && !eatingPlane)
            {
                _painWinkTimer = Rand.Int(50, 175);

                if (fatStage1)
                    ChangeAnimTo("painWinkCrate");
                else if (fatStage2)
                    ChangeAnimTo("painWinkPresident");
                else if (fatStage3)
                    ChangeAnimTo("painWinkMicrowave");
                else
                    ChangeAnimTo("painWink");
                // The stage flags are passed by value, so Wait uses the stages as they were when
                // the wink began.
                Global.GAME.Coroutine.Start(Wait(10, _spriteMap, fatStage1, fatStage2, fatStage3));
            }

            if (death)
            {
                // Index 20 is the last of the 21 death frames.
                if (_spriteMap.CurrentAnim == "death" && _spriteMap.CurrentFrameIndex == 20)
                {
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new LoseScreen());
                }
            }

            if (eatingCrate)
            {
                // Each meal ends on its animation's last frame index: 3 of 4 for crate and
                // microwave, 4 of 5 for president, and 13 of 14 for the plane. The crate adds 2000
                // health, sets stage 1 and moves the food item flag from first to second.
                if (_spriteMap.CurrentAnim == "eatCrate" && _spriteMap.CurrentFrameIndex == 3)
                {
                    eatingCrate = false;
                    Global.AnneBelleHealth += 2000;
                    fatStage1 = true;
                    ChangeAnimTo("bleedingCrate");
                    Global.FirstFoodItem = false;
                    Global.SecondFoodItem = true;
                }
            }

            if (eatingPresident)
            {
                if (_spriteMap.CurrentAnim == "eatPresident" && _spriteMap.CurrentFrameIndex == 4)
                {
                    // The president adds 3000 and moves to stage 2; the microwave below adds 4000
                    // and moves to stage 3.
                    eatingPresident = false;
                    Global.AnneBelleHealth += 3000;
                    fatStage1 = false;
                    fatStage2 = true;
                    ChangeAnimTo("bleedingPresident");
                    Global.SecondFoodItem = false;
                    Global.ThirdFoodItem = true;
                }
            }

            if (eatingMicrowave)
            {
                if (_spriteMap.CurrentAnim == "eatMicrowave" && _spriteMap.CurrentFrameIndex == 3)
                {
                    eatingMicrowave = false;
                    Global.AnneBelleHealth += 4000;
                    fatStage2 = false;
                    fatStage3 = true;
                    ChangeAnimTo("bleedingMicrowave");
                    Global.ThirdFoodItem = false;
                    Global.FourthFoodItem = true;
                }
            }

            if (eatingPlane)
            {
                if (_spriteMap.CurrentAnim == "eatPlane" && _spriteMap.CurrentFrameIndex == 13)
                {
                    // The plane adds 5000, sets Global.GetOut and swaps this entity for an
                    // AnneBelle at the same position.
                    eatingPlane = false;
                    Global.AnneBelleHealth += 5000;
                    fatStage2 = false;
                    fatStage3 = false;
                    Global.FourthFoodItem = false;
                    Global.GetOut = true;
                    RemoveSelf();
                    Scene.Add(new AnneBelle(X, Y));
                }
            }
        }

        /// <summary>
        /// Started once per wink; after the wait it puts the bleeding variant for the given stage
        /// back on the spritemap.
        /// </summary>
        public static IEnumerator Wait(int frames, Spritemap<string> spritemap, bool fatStage1, bool fatStage2, bool fatStage3)
        {
            yield return Coroutine.Instance.WaitForFrames(frames);
            // Only a wink ends here; an item reached her meanwhile and she is eating it.
            if (!spritemap.CurrentAnim.StartsWith("painWink"))
                yield break;
            if (fatStage1)
                Shared.ChangeAnimTo("bleedingCrate", spritemap);
            else if (fatStage2)
                Shared.ChangeAnimTo("bleedingPresident", spritemap);
            else if (fatStage3)
                Shared.ChangeAnimTo("bleedingMicrowave", spritemap);
            else
                Shared.ChangeAnimTo("bleeding", spritemap);
        }

        public void ChangeAnimTo(string desiredAnimation)
        {
            // Playing only on a change lets Update request the same animation every frame without
            // restarting it, so frame indices keep advancing toward the end frames Update checks.
            if (_spriteMap.CurrentAnim != desiredAnimation) _spriteMap.Play(desiredAnimation, true);
        }

        public void AddNewSprites()
        {
            // Update's end-frame checks depend on these frame lists, so changing the length of an
            // eat or death list means moving the matching check.
            float speed = 4f;

            // Stand
            _spriteMap.Add("standRight", new int[] { 0 }, speed, speed);
            _spriteMap.Add("standLeft", new int[] { 0 }, speed, speed);
            _spriteMap.Add("standUp", new int[] { 0 }, speed, speed);
            _spriteMap.Add("standDown", new int[] { 0 }, speed, speed);

            // Walk
            _spriteMap.Add("walkRight", new int[] { 0, 4 }, speed, speed);
            _spriteMap.Add("walkLeft", new int[] { 0, 4 }, speed, speed);
            _spriteMap.Add("walkUp", new int[] { 0, 4 }, speed, speed);
            _spriteMap.Add("walkDown", new int[] { 0, 4 }, speed, speed);

            // Bleeding and Pain Wink
            _spriteMap.Add("bleeding", new int[] { 1, 3 }, 13f, 13f);
            _spriteMap.Add("painWink", new int[] { 2 }, speed, speed);

            // Crate
            _spriteMap.Add("eatCrate", new int[] { 4, 5, 6, 7 }, 25f);
            _spriteMap.Add("bleedingCrate", new int[] { 8, 10 }, 13f, 13f);
            _spriteMap.Add("painWinkCrate", new int[] { 9 }, speed, speed);

            // President
            _spriteMap.Add("eatPresident", new int[] { 11, 12, 13, 14, 15 }, 25f);
            _spriteMap.Add("bleedingPresident", new int[] { 16, 18 }, 13f, 13f);
            _spriteMap.Add("painWinkPresident", new int[] { 17 }, speed, speed);

            // Microwave
            _spriteMap.Add("eatMicrowave", new int[] { 19, 20, 21, 22 }, 25f);
            _spriteMap.Add("bleedingMicrowave", new int[] { 23, 25 }, 13f, 13f);
            _spriteMap.Add("painWinkMicrowave", new int[] { 24 }, speed, speed);

            // Plane
            _spriteMap.Add("eatPlane", new int[] { 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39 }, 25f);

            // Death
            _spriteMap.Add("death", new int[] { 0, 1, 2, 3, 6, 3, 1, 0, 2, 3, 1, 0, 1, 6, 3, 1, 2, 4, 2, 3, 1 }, 5f, 5f);

            // Play starts on plain bleeding, the resting state before any meal.
            _spriteMap.Play("bleeding", true);
        }
        
        public override void Render()
        {
            base.Render();
        }

        public void Destroy()
        {
            RemoveSelf();
        }

    }
}
