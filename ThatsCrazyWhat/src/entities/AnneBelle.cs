/*
 * Drives a computer-controlled companion that homes in on the nearest Player, walks toward it at a
 * fixed speed and stands still once within 20 units, facing the player by mirroring its sprite.
 * Update runs a cycle: ScanAllTargets picks the closest Player, GetDirection freezes a heading
 * from it, the entity steps along that heading each update, and a countdown re-arms the scan so
 * the heading gets refreshed. LoadCorrectSpritemap and AddNewSprites rebuild the graphic whenever
 * the shared static flag asks for it. Touching a SIGN collider while Global.GetOut is set swaps
 * the current scene for the win screen.
 */
using System;
using System.Collections.Generic;
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.objects;
using ThatsCrazyWhat.Scenes;

namespace ThatsCrazyWhat.entities
{
    class AnneBelle : Entity
    {
        Spritemap<string> _spriteMap;

        bool _hMove, _vMove;
        public static bool canPlayerCollide = true;
        /// <summary>
        /// Shared by every AnneBelle because it is static; LoadCorrectSpritemap clears it, so once
        /// it is set only the first instance to update rebuilds its sprites.
        /// </summary>
        public static bool isSpritemapChanged = true;
        /// <summary>
        /// Otter movement component fed by the arrow-key axis and stopped by SOLID colliders; it
        /// runs through base.Update, separately from the homing steps in Update.
        /// </summary>
        BasicMovement movement;
        /// <summary>
        /// Units moved per update along the heading while homing; Update copies this maximum into
        /// the working speed before every step.
        /// </summary>
        const float player2aiSpeedMax = 2f;
        float player2aiSpeed = 2f;


        bool one = true;
        bool isSeekingTarget = true;
        /// <summary>
        /// Search radius for ScanAllTargets: only players at or within it are picked, and each pick
        /// shrinks it to that player's distance. The scan reset in Update sets it to 1670 rather
        /// than this starting 3650.
        /// </summary>
        float closestDistanceItem = 3650;
        Entity closestItem;

        /// <summary>
        /// Heading in radians that points from the target back to this entity; Update subtracts its
        /// cosine and sine, so the entity moves toward the target.
        /// </summary>
        double angleInRadians = 1;
        /// <summary>
        /// Counts down once per update and re-arms the scan at zero; the same constant also sizes
        /// the hitbox.
        /// </summary>
        const int ScanTimerMax = 50;
        int scanAgain = ScanTimerMax;
        int hitTimerMax;
        public AnneBelle(float x, float y)
        {
            X = x;
            Y = y;
    
            // A 50 by 50 hitbox shifted by -25 on both axes so it sits centered on the entity's
            // position, matching the centered sprite origin.
            SetHitbox(ScanTimerMax, ScanTimerMax, Global.Type.HIT);
            Collider.X = -25;
            Collider.Y = -25;
            _hMove = _vMove = true;
            movement = new BasicMovement(400,400,400);
            
            Axis arrowKeys = Axis.CreateArrowKeys();
            movement.Axis = arrowKeys;
            movement.Collider = Collider;
            movement.AddCollision(Global.Type.SOLID);
            AddComponents(arrowKeys, movement);
            // Also clears isSpritemapChanged, so the first Update does not rebuild the sprites
            // again.
            LoadCorrectSpritemap();
            _spriteMap.CenterOrigin();
            hitTimerMax = Rand.Int(100, 150);
            // The shared global speed replaces the component's speed after construction.
            movement.Speed = Global.AnneBelleSpeed;

        }




        public override void Update()
        {
            base.Update();
            // The rebuild happens before any animation change in this update, so ChangeAnimTo acts
            // on the new spritemap.
            if (isSpritemapChanged == true)
            {
                LoadCorrectSpritemap();
            }
            // Seeking and stepping never happen in the same update: a successful scan only sets
            // the heading, and movement starts on the next update.
            if (isSeekingTarget == true)
            {
                ScanAllTargets();
            }
            else if(AmICloseEnoughToPlayer() == false)
            {
                 // Reached only when a target is known and farther than 20 away. Example: entity
                 // at (100, 0) and target at (0, 0) give an angle of 0, so X drops by 2 to 98 and
                 // Y is unchanged.
                 player2aiSpeed = player2aiSpeedMax;
                X -= player2aiSpeed * (float)Math.Cos(angleInRadians);
                Y -= player2aiSpeed * (float)Math.Sin(angleInRadians);

                // Facing uses the global player X, not the chosen target's X; at equal X it faces
                // left. The left animations reuse the right-facing frames and are mirrored with
                // FlippedX.
                if (X >= Global.PlayerX)
                {
                    ChangeAnimTo("walkLeft");
                    _spriteMap.FlippedX = true;
                }
                else
                {
                    ChangeAnimTo("walkRight");
                    _spriteMap.FlippedX = false;
                }
            }
            else if(_isCloseEnoughToPlayer == true)
            {
                // _isCloseEnoughToPlayer was just refreshed by the AmICloseEnoughToPlayer call in
                // the branch above, so this branch runs exactly when that call returned true.
                if (X >= Global.PlayerX)
                {
                    ChangeAnimTo("standLeft");
                    _spriteMap.FlippedX = true;
                }
                else
                {
                    ChangeAnimTo("standRight");
                    _spriteMap.FlippedX = false;
                }
            }
            // When the countdown is spent, drop the target and widen the radius so the next update
            // scans again. If the first scan succeeds, scans then run every 51 updates: 50 counted
            // down, plus the update that resets.
            if (scanAgain <= 0)
            {
                isSeekingTarget = true;
                closestItem = null;
                closestDistanceItem = 1670;
                scanAgain = ScanTimerMax;
            }
            if(scanAgain > 0)
                scanAgain--;
            // Looks for a SIGN-tagged collider at the entity's own position; both this and
            // Global.GetOut must hold before the scene is swapped.
            Collider endGameSign = Collider.Collide(X, Y, Global.Type.SIGN);
            if (endGameSign != null && Global.GetOut == true)
            {
  
                // The current scene is removed before WinScreen is added, so the win screen takes
                // its place instead of stacking on top of it.
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new WinScreen());
            }
        }

        /// <summary>
        /// Picks the nearest Player within the current radius; because of &lt;=, a later player at
        /// the same distance wins a tie. If none qualifies, the entity stays in seeking mode and
        /// scans again next update; otherwise GetDirection locks the heading.
        /// </summary>
        void ScanAllTargets()
        {
            List<Player> listOfPlayers = GetEntities<Player>();

            foreach (Player player in listOfPlayers)
            {
                var distanceItem = Util.Distance(this, player);
                if (distanceItem <= closestDistanceItem)
                {
                    closestDistanceItem = distanceItem;
                    closestItem = player;
                }
            }
            if (closestItem != null)
            {
                isSeekingTarget = false;
                GetDirection();
            }
        }
        /// <summary>
        /// Computes the heading from the chosen target to this entity from integer-truncated
        /// positions, and needs closestItem to be set. Negative angles are wrapped by adding 360
        /// degrees, e.g. -90 becomes 270, which leaves the cosine, the sine and so the step
        /// direction unchanged.
        /// </summary>
        public void GetDirection()
        {
            Point tp = new Point((int)closestItem.X, (int)closestItem.Y);
            Point p = new Point((int)X, (int)Y);
            angleInRadians = Math.Atan2(p.Y - tp.Y, p.X - tp.X);
            float degree = MathHelper.ToDegrees((float)angleInRadians);
            if (degree < 0)
            {
                degree += 360;
                angleInRadians = MathHelper.ToRadians(degree);
            }
        }
        bool _isCloseEnoughToPlayer = false;
        /// <summary>
        /// Measures the distance to the chosen target, not to Global.PlayerX, and treats 20 or less
        /// as close, storing the answer in _isCloseEnoughToPlayer for Update's next branch. Needs
        /// closestItem to be set, which holds in Update because it runs only after a successful
        /// scan.
        /// </summary>
        public bool AmICloseEnoughToPlayer()
        {

            var distanceItem = Util.Distance(this, closestItem);
            var seeRange = 20;

            if (distanceItem <= seeRange)
            {
                _isCloseEnoughToPlayer = true;
                return true;
            }
            else
            {
                _isCloseEnoughToPlayer = false;
                return false;
            }
                
        }

        /// <summary>
        /// Same heading math as GetDirection but from explicit integer points: the angle runs from
        /// the source point toward the destination point and is wrapped into 0 to 360 degrees.
        /// </summary>
        public void GetRealDirection(int destX, int destY, int sourceX, int sourceY)
        {
            Point toPoint = new Point(sourceX, sourceY);
            Point fromPoint = new Point(destX, destY);
            angleInRadians = Math.Atan2(fromPoint.Y - toPoint.Y, fromPoint.X - toPoint.X);
            float degree = MathHelper.ToDegrees((float)angleInRadians);
            if (degree < 0)
            {
                degree += 360;
                angleInRadians = MathHelper.ToRadians(degree);
            }
        }
        public static bool OneTimeGrappleAngle = true;
        float _grappleDragSpeed = 9f;
        Vector2 velocity;
        /// <summary>
        /// Builds a velocity of length 9 along the given heading and keeps its components in _X and
        /// _Y; an angle of 0 gives (9, 0).
        /// </summary>
        void GetVelocity(double originalAngle)
        {

            int Md = (int)MathHelper.ToDegrees((float)originalAngle);

            _X = _grappleDragSpeed * (float)Math.Cos(originalAngle);
            _Y = _grappleDragSpeed * (float)Math.Sin(originalAngle);

            velocity = new Vector2(_X, _Y);
        }

        /// <summary>
        /// Converts degrees to radians, so 180 gives pi.
        /// </summary>
        public double GetAngle(float angle)
        {
            return MathHelper.ToRadians(angle);
        }
        float _X, _Y;

        /// <summary>
        /// Starts an animation only when it differs from the current one, so calling this every
        /// update does not keep restarting it from its first frame.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
                _spriteMap.Play(desiredAnimation, true);
        }
        /// <summary>
        /// Only when both movement flags are false, swaps each walking animation for its matching
        /// standing or shooting pose; any other current animation keeps playing.
        /// </summary>
        public void StopWalkingAnimations()
        {
            if (_hMove == false && _vMove == false)
            {
                switch (_spriteMap.CurrentAnim)
                {
                    case ("walkLeft"):
                        _spriteMap.Play("standLeft", true);
                        break;
                    case ("walkRight"):
                        _spriteMap.Play("standRight", true);
                        break;
                    case ("walkUp"):
                        _spriteMap.Play("standUp", true);
                        break;
                    case ("walkDown"):
                        _spriteMap.Play("standDown", true);
                        break;
                    case ("walkShootLeft"):
                        _spriteMap.Play("shootLeft", true);
                        break;
                    case ("walkShootRight"):
                        _spriteMap.Play("shootRight", true);
                        break;
                    case ("walkShootUp"):
                        _spriteMap.Play("shootUp", true);
                        break;
                    case ("walkShootDown"):
                        _spriteMap.Play("shootDown", true);
                        break;
                }
            }
        }
        /// <summary>
        /// Discards the old spritemap and builds a new one from 100 by 100 frames of the AnneBelle
        /// sheet. It registers every animation, centers the origin and starts standDown before
        /// making it the entity's graphic. Clearing the static flag first stops Update from
        /// rebuilding again on the next frame.
        /// </summary>
        public void LoadCorrectSpritemap()
        {
            isSpritemapChanged = false;
            if (_spriteMap != null)
                _spriteMap.Clear();
            _spriteMap = null;
            _spriteMap = new Spritemap<string>(Assets.ANNEBELLE, 100, 100);

            AddNewSprites();

            _spriteMap.Update();
            _spriteMap.CenterOrigin();
            _spriteMap.Play("standDown", true);
            Graphic = _spriteMap;

        }
        /// <summary>
        /// Registers every animation name that Update and StopWalkingAnimations play, so those
        /// names must match these. Left and right variants share frames, and direction is shown
        /// with FlippedX.
        /// </summary>
        public void AddNewSprites()
        {
            float speedWalking = 3f;
            float speedWalk = 3f;

            _spriteMap.Add("standRight", new int[] { 0 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("standLeft", new int[] { 0 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("standUp", new int[] { 23 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("standDown", new int[] { 9 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkRight", new int[] { 0, 1 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkLeft", new int[] { 0, 1 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkUp", new int[] { 0, 1 }, new float[] { speedWalk, speedWalk });
            _spriteMap.Add("walkDown", new int[] { 0, 1 }, new float[] { speedWalk, speedWalk });
            _spriteMap.Add("shootRight", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("shootLeft", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("shootUp", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("shootDown", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkShootRight", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkShootLeft", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkShootUp", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            _spriteMap.Add("walkShootDown", new int[] { 2 }, new float[] { speedWalking, speedWalking });
            // The death sequence runs nine frames with slower delays of 16.
            _spriteMap.Add("death", new int[] { 1, 2, 1, 3, 1, 2, 14, 1, 0 }, new float[] { 16, 16 });
        }
        

        
        public override void Render()
        {
            base.Render();
        }
        /// <summary>
        /// Takes the entity out of its scene.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }

    }
}
