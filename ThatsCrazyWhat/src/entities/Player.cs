/*
 * Lets the player walk, push a cart, fire a mop and change rooms. The constructor turns the saved
 * direction bindings into an Axis that drives a BasicMovement component, which moves the hitbox
 * and stops it at walls. Each frame UpdateFirst keeps the camera on the player inside a 1440x960
 * area. Update then shares the position and animation through Global, fires water, picks walk or
 * stand animations, toggles the cart and mop, and swaps scenes at door colliders. It also flags
 * pickups, spawns Agents once, and rebuilds the Axis when Global.IsPlayerOneAxisReset is set.
 */
using System;
using Otter;
using ThatsCrazyWhat;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.Controllers;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.entities.bullets;
using ThatsCrazyWhat.objects;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.Utility;


namespace ThatsCrazyWhat.entities
{
    class Player : Entity
    {
        /// <summary>
        /// Sprite sheet of 50x50 frames; every animation that AddNewSprites registers plays from
        /// it, and its CurrentAnim is copied to Global each frame.
        /// </summary>
        Spritemap<string> _spriteMap;

        public static int IsJoystickAxisActive = 0;
        public static bool RefreshAxisButtons = false;

        /// <summary>
        /// Moves the entity from the Axis input and stops it against WALL colliders, using the
        /// player's own hitbox for the check.
        /// </summary>
        BasicMovement movement;
        /// <summary>
        /// Holds the four direction bindings; it is replaced as a whole when the bindings change.
        /// </summary>
        Axis _axis;

        /// <summary>
        /// Shifts the horizontal camera target so the view sits 10 px off centre while the player
        /// is away from the edges.
        /// </summary>
        float xoffset = 10;

        /// <summary>
        /// Record the last newly pressed direction; only IsR is read, to pick which way the
        /// standing mop pose faces when fire is released.
        /// </summary>
        bool IsL;
        bool IsR;
        bool IsU;
        bool IsD;
        /// <summary>
        /// Last angle computed by GetDirection, kept in the range 0 to 2π.
        /// </summary>
        double angleInRadians;

        /// <summary>
        /// Whether a horizontal or vertical direction button is held this frame;
        /// StopWalkingAnimations switches to a standing pose only when both are false.
        /// </summary>
        private bool _hMove = true, _vMove = true;

        /// <summary>
        /// Set by the first President, Microwave or Plane pickup that spawns Agents, so this Player
        /// instance spawns a wave at most once.
        /// </summary>
        bool agents;
        /// <summary>
        /// Scene flags filled in by scanning Global.GAME.Scenes during a pickup; once set they are
        /// never cleared.
        /// </summary>
        bool isInFutureLab;
        bool isInHanger;
        bool isInRightHallway;
        bool isInCourtYard;
        bool isInRally;
        /// <summary>
        /// One-shot flags so the crate and microwave pickup sounds play once per Player instance,
        /// even though the overlap is seen on many frames.
        /// </summary>
        bool onez;
        bool one3;

        public Player(float x, float y)
            : base(0, 0)
        {
            // The player is created at 0,0 and moved to x,y afterward, so the hitbox and
            // components are set up before the real position is assigned.
            movement = new BasicMovement(400, 400, 400);
            _axis = new Axis();
            X = x;
            Y = y;
            // The 13x25 box is offset by 19,13 inside the 50x50 sprite frame, so it covers only
            // the body and not the transparent margin. Agents' shots find it by its PLAYER tag.
            SetHitbox(13, 25, Global.Type.PLAYER);
            Collider.X = 19;
            Collider.Y = 13;

            movement.Axis = _axis;
            // Each saved binding is matched by substring: "Joy" binds a joystick button on the
            // joystick numbered in P1JoystickNumber, "Key" binds a keyboard key, and "Mouse" binds
            // a mouse button. A binding that contains none of these leaves that direction unbound.
            // int.Parse throws if P1JoystickNumber is not a number, but only when a joystick
            // binding is present.
            string up = Global.PlayerSession.Data.GetString("P1Up");
            string right = Global.PlayerSession.Data.GetString("P1Right");
            string down = Global.PlayerSession.Data.GetString("P1Down");
            string left = Global.PlayerSession.Data.GetString("P1Left");
            if (right.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
            else if (right.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT);
            else if (right.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT);
            if (left.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(left)), Direction.LEFT, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
            else if (left.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)Controllers.Controllers.TranslateInputKeysForInts(left), Direction.LEFT);
            else if (left.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(left)), Direction.LEFT);
            if (down.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
            else if (down.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN);
            else if (down.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN);
            if (up.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
            else if (up.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP);
            else if (up.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP);
            // SpeedScale multiplies the movement values given to BasicMovement.
            movement.SpeedScale = 150;

            movement.AddCollision(Enums.WALL);
            // Movement tests walls with the player's offset hitbox rather than a collider of its
            // own.
            movement.Collider = Collider;

            // Both must be components so the Axis reads input each frame before BasicMovement
            // consumes it.
            AddComponents(_axis, movement);
            Layer = 1;
            _spriteMap = new Spritemap<string>(Assets.PLAYER, 50, 50);

            // Animations are registered before the first Update, because Update plays them by
            // name.
            AddNewSprites();
            Graphic = _spriteMap;
        }

        /// <summary>
        /// Centres the camera on the player and clamps it to a 1440x960 area. For example, with a
        /// scene 480 wide (HalfWidth 240) and X = 600, X lies between 230 and 1190, so CameraX =
        /// 600 - 240 + 10 = 370. Near the left edge CameraX is 0. Once X reaches 1440 - 480 = 960
        /// or more and is past the middle range, CameraX is held at 960. Y works the same way, with
        /// no offset, against 960.
        /// </summary>
        public override void UpdateFirst()
        {
            base.UpdateFirst();


            // The middle band follows the player; the two else branches pin the camera to an edge
            // of the area.
            if (X > Scene.HalfWidth - xoffset && X < 240 * 6 - Scene.HalfWidth - xoffset)
                Scene.CameraX = X - Scene.HalfWidth + xoffset;
            else if (X <= Scene.HalfWidth - xoffset) Scene.CameraX = 0;
            else if (X >= 240 * 6 - Scene.HalfWidth * 2) Scene.CameraX = 240 * 6 - Scene.HalfWidth * 2;

            // The vertical range is 160 * 6 = 960; there is no offset, so the player stays exactly
            // mid-height in the middle band.
            if (Y > Scene.HalfHeight && Y < 160 * 6 - Scene.HalfHeight)
                Scene.CameraY = Y - Scene.HalfHeight;
            else if (Y <= Scene.HalfHeight) Scene.CameraY = 0;
            else if (Y >= 160 * 6 - Scene.HalfHeight * 2) Scene.CameraY = 160 * 6 - Scene.HalfHeight * 2;
        }

        public override void Update()
        {
            // Runs the base update first, so the positions published to Global below are the ones
            // the components already updated this frame.
            base.Update();
            Controller controller = Global.PlayerSession.Controller;

            // Publishes the position for other code, which reads it from Global instead of holding
            // a reference to the player.
            Global.PlayerX = X;
            Global.PlayerY = Y;

            Global.PlayerCurrentAnim = _spriteMap.CurrentAnim;
            //Testing tools
            if (controller.Button("P1Testing").Pressed)
            {
                // Writes the mouse position in scene coordinates to the console.
                Console.WriteLine("MouseX: {0} MouseY: {1}", Scene.MouseX, Scene.MouseY);
            }
            //Testing tools

            if (controller.Button("P1Testing2").Pressed)
            {
                // Spawns a President 30 px right of the mouse and marks it as already picked up.
                Global.PickedUpPresident = true;
                Scene.Add(new President(Scene.MouseX + 30, Scene.MouseY, true));
            }
            // Fire works only while the mop is held. The "fire" pose plays on every press, even
            // when out of water, but a WaterDrop is spawned and a bullet spent only while
            // WaterBullets is above zero.
            if (controller.Button("P1Fire").Pressed && Global.UsingMop == true)
            {
                ChangeAnimTo("fire");
                if (Global.WaterBullets > 0)
                {
                    // The drop starts 20 px into the 50x50 frame. GetDirection gets the player's
                    // position as its destination and the mouse as its source.
                    Scene.Add(new WaterDrop(X + 20, Y + 20, GetDirection((int)X, (int)Y, (int)Scene.MouseX, (int)Scene.MouseY)));
                    Global.WaterBullets -= 1;
                }
            }
            // When fire is released the mop pose returns to standing; any last direction other
            // than right gives the left-facing pose.
            if (controller.Button("P1Fire").Released && (Global.UsingMop == true))
            {
                if (IsR)
                    ChangeAnimTo("standMopRight");
                else
                    ChangeAnimTo("standMopLeft");
            }

            // PressKeysForAnimation runs before the _hMove/_vMove update and
            // StopWalkingAnimations. On a frame where the last held key is released, it keeps the
            // walk animation, and StopWalkingAnimations then swaps it for the matching stand pose.
            // For example, releasing Right alone leaves walkRight, then sets both flags false,
            // then plays standRight.
            if (Global.UsingMop)
                PressKeysForAnimation(controller, "walkMopLeft", "walkMopRight", "walkMopUp", "walkMopDown");
            else PressKeysForAnimation(controller, "walkLeft", "walkRight", "walkUp", "walkDown");

            // update isMoving
            if (controller.Button("P1Left").Down) _hMove = true;
            else if (controller.Button("P1Right").Down) _hMove = true;
            else _hMove = false;
            if (controller.Button("P1Up").Down) _vMove = true;
            else if (controller.Button("P1Down").Down) _vMove = true;
            else _vMove = false;

            StopWalkingAnimations();

            // Cart and mop actions work only while the hitbox overlaps a CART collider at the
            // current position.
            Collider c = Collider.Collide(X, Y, Enums.CART);
            if (c != null)
            {
                // GrabCart toggles pushing. Releasing the cart sets it rolling at MaxCartSpeed,
                // and the else-if keeps one press from toggling twice in the same frame.
                if (controller.Button("P1GrabCart").Pressed && Global.IsCartBeingPushed)
                {
                    Global.IsCartBeingPushed = false;
                    Global.CartSpeed = Global.MaxCartSpeed;
                    SoundManager.PlayRequestedSound("_rollingCart");
                    // DoesPlayerHaveCart is set here the first time the cart is let go, and
                    // nothing in this class clears it.
                    if (!Global.DoesPlayerHaveCart)
                    {
                        //This is the first time Player has "had" cart.
                        Global.DoesPlayerHaveCart = true;
                    }
                }
                else if (controller.Button("P1GrabCart").Pressed && !Global.IsCartBeingPushed)
                {
                    // Grabbing the cart clears its remembered map and position, because from now
                    // on it moves with the player.
                    Global.IsCartBeingPushed = true;
                    SetCartVariablesToZero();
                }
                // Jump is checked after the grab toggle, so it sees the push state from this
                // frame. Taking the mop needs the cart to be pushed. Putting the mop back needs
                // only the overlap, and it refills WaterBullets to 50.
                if (controller.Button("P1Jump").Pressed && Global.IsCartBeingPushed && Global.UsingMop == false)
                {
                    Global.UsingMop = true;
                }
                else if (controller.Button("P1Jump").Pressed && Global.UsingMop)
                {
                    Global.UsingMop = false;
                    Global.WaterBullets = 50;
                    SoundManager.PlayRequestedSound("_splooshRechargeMop");
                }
            }


            // Each door collider type maps to one destination scene and an entry-door name that
            // the new scene receives. CheckIfPlayerHasCart runs first so the cart state is saved
            // before the current scene is removed.
            Collider lobbyDoor = Collider.Collide(X, Y, Enums.HALLWAYRIGHT);
            if (lobbyDoor != null)
            {
                // The string given is the map name stored as the cart's location if the cart is
                // left behind here.
                CheckIfPlayerHasCart("RightHallway");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new Hanger("leftDoor"));
            }

            Collider rallyDoor = this.Collider.Collide(X, Y, Enums.BOSS2);
            if (rallyDoor != null)
            {
                CheckIfPlayerHasCart("RightHallway");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new Rally("rightDoor"));
            }

            Collider labDoor = Collider.Collide(X, Y, Enums.HALLWAYRIGHTLOWERDOOR);
            if (labDoor != null)
            {
                CheckIfPlayerHasCart("RightHallway");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new FutureLab("rightLowerDoor"));
            }

            Collider h2Door = Collider.Collide(X, Y, Enums.SECONDHANGER);
            if (h2Door != null)
            {
                // These return doors all lead to RightHallway; the entry name tells it which door
                // the player came through.
                CheckIfPlayerHasCart("Hanger");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new RightHallway("hangerDoor"));
            }

            Collider r2Door = Collider.Collide(X, Y, Enums.SECONDRALLY);
            if (r2Door != null)
            {
                CheckIfPlayerHasCart("Rally");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new RightHallway("rallyDoor"));
            }

            Collider lab2Door = Collider.Collide(X, Y, Enums.SECONDFUTURE);
            if (lab2Door != null)
            {
                CheckIfPlayerHasCart("FutureLab");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new RightHallway("labDoor"));
            }

            Collider cyDoor = Collider.Collide(X, Y, Enums.HALLWAYLEFT);
            if (cyDoor != null)
            {
                CheckIfPlayerHasCart("RightHallway");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new Courtyard("leftLowerDoor"));
            }

            Collider c3Door = Collider.Collide(X, Y, Enums.BACKTORIGHTHALLWAY);
            if (c3Door != null)
            {
                CheckIfPlayerHasCart("Courtyard");
                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new RightHallway("courtyardDoor"));
            }



            //Pickup up Items Collision
            Collider foodCrate = Collider.Collide(X, Y, Enums.AGREEMENT);
            if (foodCrate != null)
            {
                if (Global.FirstFoodItem == true)
                {
                    Crate fc = (Crate)foodCrate.Entity;
                    fc.PickedUp = true;
                    Global.PickedUpCrate = true;
                    // The sound plays once, even though the pickup flags are set again on every
                    // overlapping frame.
                    if (onez == false)
                    {
                        onez = true;
                        SoundManager.PlayRequestedSound("_pickupCrate");
                    }
                }
            }

            Collider foodPres = Collider.Collide(X, Y, Enums.PERSISTANCE);
            if (foodPres != null)
            {
                if (Global.SecondFoodItem == true)
                {
                    President fp = (President)foodPres.Entity;
                    fp.PickedUp = true;
                    Global.PickedUpPresident = true;
                    // Only the first of the President, Microwave or Plane pickups spawns Agents,
                    // because all three share the agents flag.
                    if (agents == false)
                    {
                        agents = true;
                        // Each scene in the game's list is compared with the instance that
                        // GetScene returns for each type, to learn which areas are loaded.
                        foreach (Scene scene in Global.GAME.Scenes)
                        {
                            if (scene == Global.GAME.GetScene<FutureLab>())
                            {
                                isInFutureLab = true;
                            }
                            if (scene == Global.GAME.GetScene<Hanger>())
                            {
                                isInHanger = true;
                            }
                            if (scene == Global.GAME.GetScene<RightHallway>())
                            {
                                isInRightHallway = true;
                            }
                            if (scene == Global.GAME.GetScene<Courtyard>())
                            {
                                isInCourtYard = true;
                            }
                            if (scene == Global.GAME.GetScene<Rally>())
                            {
                                isInRally = true;
                            }
                            // The rally check runs inside the loop. Once isInRally is set, 50
                            // Agents are added for that scene and for each scene listed after it,
                            // inside x 39 to 322 and y 244 to 380.
                            if (isInRally)
                            {
                                for (int i = 0; i < 50; i++)
                                    Scene.Add(new Agent(Rand.Int(39, 322), Rand.Int(244, 380)));
                            }
                        }
                    }
                }
            }
            Collider foodMicro = Collider.Collide(X, Y, Enums.TERROR);
            if (foodMicro != null)
            {
                if (Global.ThirdFoodItem == true)
                {
                    Microwave fm = (Microwave)foodMicro.Entity;
                    fm.PickedUp = true;
                    Global.PickedUpMicrowave = true;
                    if (one3 == false)
                    {
                        one3 = true;
                        SoundManager.PlayRequestedSound("_microwaveBeep");
                    }
                    // Spawning happens after the scan, and the first matching flag wins:
                    // FutureLab, then Hanger, then RightHallway, then Courtyard. The wave is 100
                    // Agents, or 200 in Courtyard, and goes into the player's current Scene.
                    if (agents == false)
                    {
                        agents = true;
                        foreach (Scene scene in Global.GAME.Scenes)
                        {
                            if (scene == Global.GAME.GetScene<FutureLab>())
                            {
                                isInFutureLab = true;
                            }
                            if (scene == Global.GAME.GetScene<Hanger>())
                            {
                                isInHanger = true;
                            }
                            if (scene == Global.GAME.GetScene<RightHallway>())
                            {
                                isInRightHallway = true;
                            }
                            if (scene == Global.GAME.GetScene<Courtyard>())
                            {
                                isInCourtYard = true;
                            }
                        }
                        if (isInFutureLab)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(39, 322), Rand.Int(644, 780)));
                        }
                        else if (isInHanger)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(39, 322), Rand.Int(644, 780)));
                        }
                        else if (isInRightHallway)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(643, 759), Rand.Int(329, 564)));
                        }
                        else if (isInCourtYard)
                        {
                            for (int i = 0; i < 200; i++)
                                Scene.Add(new Agent(Rand.Int(64, 1376), Rand.Int(64, 896)));
                        }
                    }
                }
            }
            Collider foodPlane = Collider.Collide(X, Y, Enums.CORRUPTION);
            if (foodPlane != null)
            {
                if (Global.FourthFoodItem == true)
                {
                    WorstPlaneEver fpl = (WorstPlaneEver)foodPlane.Entity;
                    fpl.PickedUp = true;
                    Global.PickedUpPlane = true;
                    // Same one-time spawn as the Microwave pickup, with the same order of
                    // precedence; here the Hanger wave uses the area 64 to 1376 by 64 to 896.
                    if (agents == false)
                    {
                        agents = true;
                        foreach (Scene scene in Global.GAME.Scenes)
                        {
                            if (scene == Global.GAME.GetScene<FutureLab>())
                            {
                                isInFutureLab = true;
                            }
                            if (scene == Global.GAME.GetScene<Hanger>())
                            {
                                isInHanger = true;
                            }
                            if (scene == Global.GAME.GetScene<RightHallway>())
                            {
                                isInRightHallway = true;
                            }
                            if (scene == Global.GAME.GetScene<Courtyard>())
                            {
                                isInCourtYard = true;
                            }
                        }
                        if (isInFutureLab)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(39, 322), Rand.Int(644, 780)));
                        }
                        else if (isInHanger)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(64, 1376), Rand.Int(64, 896)));
                        }
                        else if (isInRightHallway)
                        {
                            for (int i = 0; i < 100; i++)
                                Scene.Add(new Agent(Rand.Int(643, 759), Rand.Int(329, 564)));
                        }
                        else if (isInCourtYard)
                        {
                            for (int i = 0; i < 200; i++)
                                Scene.Add(new Agent(Rand.Int(64, 1376), Rand.Int(64, 896)));
                        }
                    }
                }
            }

            ///If a user reassigned button mappings, we need to reload all that so the controls reflect the changes.
            if (Global.IsPlayerOneAxisReset)
            {
                // The flag is cleared first so the rebuild runs only once for each reset request.
                Global.IsPlayerOneAxisReset = false;
                //grab the data again.
                string up = Global.PlayerSession.Data.GetString("P1Up");
                string right = Global.PlayerSession.Data.GetString("P1Right");
                string down = Global.PlayerSession.Data.GetString("P1Down");
                string left = Global.PlayerSession.Data.GetString("P1Left");
                // The old Axis component is detached and a new one is built, so the old bindings
                // are no longer attached to the entity and BasicMovement reads only the new ones.
                RemoveComponent(_axis);
                _axis = new Axis();
                movement.Axis = _axis;
                if (right.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
                else if (right.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT);
                else if (right.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(right)), Direction.RIGHT);
                if (left.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(left)), Direction.LEFT, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
                else if (left.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)Controllers.Controllers.TranslateInputKeysForInts(left), Direction.LEFT);
                else if (left.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(left)), Direction.LEFT);
                if (down.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
                else if (down.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN);
                else if (down.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(down)), Direction.DOWN);
                if (up.Contains(@"Joy")) movement.Axis = _axis.AddButton((Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP, int.Parse(Global.PlayerSession.Data.GetString("P1JoystickNumber")));
                else if (up.Contains(@"Key")) movement.Axis = _axis.AddKey((Key)(Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP);
                else if (up.Contains(@"Mouse")) movement.Axis = _axis.AddMouseButton((MouseButton)(Controllers.Controllers.TranslateInputKeysForInts(up)), Direction.UP);
                // The new Axis is attached only after all four directions are bound.
                AddComponent(_axis);

            }
        }
        /// <summary>
        /// Returns the angle from the source point to the destination point in radians, in the
        /// range 0 to 2π, and also stores it in angleInRadians. Atan2 gives a value from -π to π,
        /// so negative angles get 360 degrees added. For example, dest (0,0) and source (10,10)
        /// give atan2(-10,-10) = -135°, which becomes 225°, about 3.93 rad.
        /// </summary>
        public double GetDirection(int destX, int destY, int sourceX, int sourceY)
        {
            Point deltaP1 = new Point(sourceX, sourceY);
            Point deltaP2 = new Point(destX, destY);
            angleInRadians = Math.Atan2(deltaP2.Y - deltaP1.Y, deltaP2.X - deltaP1.X);
            float angleInDegrees = MathHelper.ToDegrees((float)angleInRadians);
            if (angleInDegrees < 0)
            {
                angleInDegrees += 360;
                angleInRadians = MathHelper.ToRadians(angleInDegrees);
            }
            return angleInRadians;
        }

        /// <summary>
        /// Saves where an unpushed cart was left. A pushed cart travels with the player, so its
        /// memory is cleared. Otherwise the position and map are stored only when none is
        /// remembered yet, so later exits never overwrite where the cart was first left. Grabbing
        /// the cart again clears the memory.
        /// </summary>
        public void CheckIfPlayerHasCart(string map)
        {
            if (Global.IsCartBeingPushed)
            {
                SetCartVariablesToZero();
            }
            else
            {
                if (Global.CartIsOnThisMap == "")
                {
                    //This is the first time we have entered this scene with "unpickedup" cart.
                    Global.MemoryCartX = Global.CartX;
                    Global.MemoryCartY = Global.CartY;
                    Global.CartIsOnThisMap = map;
                }
            }
        }
        /// <summary>
        /// An empty CartIsOnThisMap marks that no left-behind cart position is stored; the next
        /// CheckIfPlayerHasCart may then record one.
        /// </summary>
        public void SetCartVariablesToZero()
        {
            Global.MemoryCartX = 0;
            Global.MemoryCartY = 0;
            Global.CartIsOnThisMap = "";
        }

        /// <summary>
        /// Chooses a walk animation from the given names. A new press wins in the order Left,
        /// Right, Up, Down and sets the facing flags. Left and Up flip the sprite. A release is
        /// handled only once per frame, in the order Left, Right, Up, Down, and switches to another
        /// direction that is still held. The facing flags are not updated on a release.
        /// </summary>
        public void PressKeysForAnimation(Controller cn, string l, string r, string u, string d)
        {
            if (cn.Button("P1Left").Pressed)
            {
                Shared.ChangeAnimTo(l, _spriteMap);
                _spriteMap.FlippedX = true;
                IsL = true;
                IsR = false;
                IsU = false;
                IsD = false;
            }
            else if (cn.Button("P1Right").Pressed)
            {
                Shared.ChangeAnimTo(r, _spriteMap);
                _spriteMap.FlippedX = false;
                IsL = false;
                IsR = true;
                IsU = false;
                IsD = false;
            }
            else if (cn.Button("P1Up").Pressed)
            {
                Shared.ChangeAnimTo(u, _spriteMap);
                _spriteMap.FlippedX = true;
                IsL = false;
                IsR = false;
                IsU = true;
                IsD = false;
            }
            else if (cn.Button("P1Down").Pressed)
            {
                Shared.ChangeAnimTo(d, _spriteMap);
                _spriteMap.FlippedX = false;
                IsL = false;
                IsR = false;
                IsU = false;
                IsD = true;
            }
            //left or right released.
            if (cn.Button("P1Left").Released)
            {
                if (cn.Button("P1Up").Down)
                {
                    Shared.ChangeAnimTo(u, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
                else if (cn.Button("P1Down").Down)
                {
                    Shared.ChangeAnimTo(d, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
                else if (cn.Button("P1Right").Down)
                {
                    Shared.ChangeAnimTo(r, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
            }
            else if (cn.Button("P1Right").Released)
            {
                if (cn.Button("P1Up").Down)
                {
                    Shared.ChangeAnimTo(u, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
                else if (cn.Button("P1Down").Down)
                {
                    Shared.ChangeAnimTo(d, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
                else if (cn.Button("P1Left").Down)
                {
                    Shared.ChangeAnimTo(l, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
            }
            //down or up released.
            else if (cn.Button("P1Up").Released)
            {
                if (cn.Button("P1Right").Down)
                {
                    Shared.ChangeAnimTo(r, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
                else if (cn.Button("P1Left").Down)
                {
                    Shared.ChangeAnimTo(l, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
                else if (cn.Button("P1Down").Down)
                {
                    Shared.ChangeAnimTo(d, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
            }
            else if (cn.Button("P1Down").Released)
            {
                if (cn.Button("P1Right").Down)
                {
                    Shared.ChangeAnimTo(r, _spriteMap);
                    _spriteMap.FlippedX = false;
                }
                else if (cn.Button("P1Left").Down)
                {
                    Shared.ChangeAnimTo(l, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
                else if (cn.Button("P1Up").Down)
                {
                    Shared.ChangeAnimTo(u, _spriteMap);
                    _spriteMap.FlippedX = true;
                }
            }
        }
        /// <summary>
        /// Runs only when no direction is held, and maps each walk animation to its stand pose and
        /// flip. Any other animation, such as fire or an existing stand pose, is left playing.
        /// </summary>
        public void StopWalkingAnimations()
        {
            if (_hMove == false && _vMove == false)
            {
                switch (_spriteMap.CurrentAnim)
                {
                    case "walkLeft":
                        _spriteMap.Play("standLeft");
                        _spriteMap.FlippedX = true;
                        break;

                    case "walkRight":
                        _spriteMap.Play("standRight");
                        _spriteMap.FlippedX = false;
                        break;

                    case "walkUp":
                        _spriteMap.Play("standUp");
                        _spriteMap.FlippedX = true;
                        break;

                    case "walkDown":
                        _spriteMap.Play("standDown");
                        _spriteMap.FlippedX = false;
                        break;
                    case "walkMopLeft":
                        _spriteMap.Play("standMopLeft");
                        _spriteMap.FlippedX = true;
                        break;

                    case "walkMopRight":
                        _spriteMap.Play("standMopRight");
                        _spriteMap.FlippedX = false;
                        break;

                    case "walkMopUp":
                        _spriteMap.Play("standMopUp");
                        _spriteMap.FlippedX = false;
                        break;

                    case "walkMopDown":
                        _spriteMap.Play("standMopDown");
                        _spriteMap.FlippedX = false;
                        break;

                }
            }
        }

        /// <summary>
        /// Play is called only when the animation changes, so calling this each frame does not
        /// restart the animation that is already running.
        /// </summary>
        public void ChangeAnimTo(string desiredAnimation)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
                _spriteMap.Play(desiredAnimation);
        }

        /// <summary>
        /// Frame numbers index the 50x50 sheet. The four stand poses share frame 0 (frame 2 with
        /// the mop), and the facing is shown only through FlippedX. Each walk cycle alternates two
        /// frames. Most animations use speed 3, and the death, bubble and pop animations use 10.
        /// </summary>
        public void AddNewSprites()
        {
            float speed = 3;
            _spriteMap.Add("standRight", new[] { 0 }, speed, speed);
            _spriteMap.Add("standLeft", new[] { 0 }, speed, speed);
            _spriteMap.Add("standUp", new[] { 0 }, speed, speed);
            _spriteMap.Add("standDown", new[] { 0 }, speed, speed);

            _spriteMap.Add("walkRight", new[] { 0, 1 }, speed, speed);
            _spriteMap.Add("walkLeft", new[] { 0, 1 }, speed, speed);
            _spriteMap.Add("walkUp", new[] { 0, 1 }, speed, speed);
            _spriteMap.Add("walkDown", new[] { 0, 1 }, speed, speed);

            _spriteMap.Add("standMopRight", new[] { 2 }, speed, speed);
            _spriteMap.Add("standMopLeft", new[] { 2 }, speed, speed);
            _spriteMap.Add("standMopUp", new[] { 2 }, speed, speed);
            _spriteMap.Add("standMopDown", new[] { 2 }, speed, speed);

            _spriteMap.Add("walkMopRight", new[] { 2, 3 }, speed, speed);
            _spriteMap.Add("walkMopLeft", new[] { 2, 3 }, speed, speed);
            _spriteMap.Add("walkMopUp", new[] { 2, 3 }, speed, speed);
            _spriteMap.Add("walkMopDown", new[] { 2, 3 }, speed, speed);

            _spriteMap.Add("fire", new[] { 4 }, speed, speed);


            _spriteMap.Add("jumpRight", new[] { 3 }, speed, speed);
            _spriteMap.Add("jumpLeft", new[] { 2 }, speed, speed);

            _spriteMap.Add("fallRight", new[] { 7, 8 }, speed, speed);
            _spriteMap.Add("fallLeft", new[] { 18, 19 }, speed, speed);
            _spriteMap.Add("deathRight", new[] { 10, 11, 12, 13, 10, 11, 12, 13, 25, 26 }, 10, 10);
            _spriteMap.Add("deathLeft", new[] { 21, 22, 23, 24, 21, 22, 23, 24, 25, 26 }, 10, 10);
            _spriteMap.Add("deathBubble", new[] { 27, 28 }, 10, 10);
            _spriteMap.Add("pop", new[] { 26, 25 }, 10, 10);
        }

        /// <summary>
        /// Adds nothing to the base rendering, which draws the spritemap set as Graphic.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }
        /// <summary>
        /// Removes the player from its scene through RemoveSelf.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
