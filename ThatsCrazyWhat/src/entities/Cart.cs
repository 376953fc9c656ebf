/*
 * Moves a cart that the player either pushes or lets roll, and removes civilians it touches. Each
 * frame Update copies the cart's position into Global. While Global says the player has the cart,
 * Update either places it beside the player on the side it faces or rolls it forward at a decaying
 * Global.CartSpeed. U, D, L and R pick one of sixteen animations from the facing and the Global
 * tool flags, and the current animation name is the only record of facing that Update reads back.
 */
using Otter;
using ThatsCrazyWhat.entities.enemies;

namespace ThatsCrazyWhat.entities
{
    class Cart : Entity
    {
        /// <summary>
        /// The current animation name stores both facing and load state; Update compares it against
        /// lists of names to decide direction, so a new animation needs matching checks there.
        /// </summary>
        private Spritemap<string> _spriteMap;

        public Cart(float x, float y)
        {
            X = x;
            Y = y;
            SetHitbox(30, 30, Global.Type.CART);
            Collider.X = 23;
            Collider.Y = 27;
            // Centering after the offset puts the 30 by 30 box's centre at 23, 27 from the entity
            // position.
            Collider.CenterOrigin();

            // Frames are 50 by 50, and the frame index is the load state times four plus the
            // direction in the order Up, Left, Right, Down; for example, mopRight is 2*4+2 = 10.
            _spriteMap = new Spritemap<string>(Assets.CART, 50, 50);
            _spriteMap.Add("emptyUp", new int[] { 0 }, 3, 3);
            _spriteMap.Add("emptyLeft", new int[] { 1 }, 3, 3);
            _spriteMap.Add("emptyRight", new int[] { 2 }, 3, 3);
            _spriteMap.Add("emptyDown", new int[] { 3 }, 3, 3);

            _spriteMap.Add("broomUp", new int[] { 4 }, 3, 3);
            _spriteMap.Add("broomLeft", new int[] { 5 }, 3, 3);
            _spriteMap.Add("broomRight", new int[] { 6 }, 3, 3);
            _spriteMap.Add("broomDown", new int[] { 7 }, 3, 3);

            _spriteMap.Add("mopUp", new int[] { 8 }, 3, 3);
            _spriteMap.Add("mopLeft", new int[] { 9 }, 3, 3);
            _spriteMap.Add("mopRight", new int[] { 10 }, 3, 3);
            _spriteMap.Add("mopDown", new int[] { 11 }, 3, 3);

            _spriteMap.Add("fullUp", new int[] { 12 }, 3, 3);
            _spriteMap.Add("fullLeft", new int[] { 13 }, 3, 3);
            _spriteMap.Add("fullRight", new int[] { 14 }, 3, 3);
            _spriteMap.Add("fullDown", new int[] { 15 }, 3, 3);

            // Every animation is one of these sixteen, so one of the facing checks in Update
            // always matches.
            _spriteMap.Play("fullRight", true);
            Graphic = _spriteMap;

            Layer = 1;
        }
        
        public override void Update()
        {
            base.Update();

            Global.CartX = X;
            Global.CartY = Y;

            if (Global.DoesPlayerHaveCart)
            {
                // pushing or pulling logic :O
                Controller pC = Global.PlayerSession.Controller;

                if (Global.IsCartBeingPushed)
                {
                    // When one direction is released while another is still held, the cart turns
                    // to the held one, checked in the order listed; for example, releasing Left
                    // with Up and Right held turns it up.
                    if (pC.Button("P1Left").Released)
                    {
                        if (pC.Button("P1Up").Down) U();
                        else if (pC.Button("P1Down").Down) D();
                        else if (pC.Button("P1Right").Down) R();
                    }
                    else if (pC.Button("P1Right").Released)
                    {
                        if (pC.Button("P1Up").Down) U();
                        else if (pC.Button("P1Down").Down) D();
                        else if (pC.Button("P1Left").Down) L();
                    }
                    else if (pC.Button("P1Up").Released)
                    {
                        if (pC.Button("P1Right").Down) R();
                        else if (pC.Button("P1Left").Down) L();
                        else if (pC.Button("P1Down").Down) D();
                    }
                    else if (pC.Button("P1Down").Released)
                    {
                        if (pC.Button("P1Right").Down) R();
                        else if (pC.Button("P1Left").Down) L();
                        else if (pC.Button("P1Up").Down) U();
                    }

                    // Each line turns the cart toward a held button or reapplies its current
                    // facing, which changes nothing unless the tool flags changed and swap the
                    // load variant. Later lines win, so with Left and Right both held the cart
                    // ends facing right. A held button beats the old facing because each facing
                    // test only matches before the turn.
                    if (pC.Button("P1Left").Down || _spriteMap.CurrentAnim == "emptyLeft" || _spriteMap.CurrentAnim == "broomLeft" || _spriteMap.CurrentAnim == "mopLeft" || _spriteMap.CurrentAnim == "fullLeft") L();
                    if (pC.Button("P1Up").Down || _spriteMap.CurrentAnim == "emptyUp" || _spriteMap.CurrentAnim == "broomUp" || _spriteMap.CurrentAnim == "mopUp" || _spriteMap.CurrentAnim == "fullUp") U();
                    if (pC.Button("P1Down").Down || _spriteMap.CurrentAnim == "emptyDown" || _spriteMap.CurrentAnim == "broomDown" || _spriteMap.CurrentAnim == "mopDown" || _spriteMap.CurrentAnim == "fullDown") D();
                    if (pC.Button("P1Right").Down || _spriteMap.CurrentAnim == "emptyRight" || _spriteMap.CurrentAnim == "broomRight" || _spriteMap.CurrentAnim == "mopRight" || _spriteMap.CurrentAnim == "fullRight") R();

                    // The cart sits 15 px from the player on the facing side, and 2 px lower when
                    // facing left or right; facing down uses layer -1 instead of 2, which changes
                    // the draw order against the player.
                    if (_spriteMap.CurrentAnim == "emptyRight" || _spriteMap.CurrentAnim == "broomRight" || _spriteMap.CurrentAnim == "mopRight" || _spriteMap.CurrentAnim == "fullRight")
                    {
                        X = Global.PlayerX + 15;
                        Y = Global.PlayerY + 2;
                        Layer = 2;
                    }
                    else if (_spriteMap.CurrentAnim == "emptyLeft" || _spriteMap.CurrentAnim == "broomLeft" || _spriteMap.CurrentAnim == "mopLeft" || _spriteMap.CurrentAnim == "fullLeft")
                    {
                        X = Global.PlayerX - 15;
                        Y = Global.PlayerY + 2;
                        Layer = 2;
                    }
                    else if (_spriteMap.CurrentAnim == "emptyUp" || _spriteMap.CurrentAnim == "broomUp" || _spriteMap.CurrentAnim == "mopUp" || _spriteMap.CurrentAnim == "fullUp")
                    {
                        X = Global.PlayerX;
                        Y = Global.PlayerY - 15;
                        Layer = 2;
                    }
                    else if (_spriteMap.CurrentAnim == "emptyDown" || _spriteMap.CurrentAnim == "broomDown" || _spriteMap.CurrentAnim == "mopDown" || _spriteMap.CurrentAnim == "fullDown")
                    {
                        X = Global.PlayerX;
                        Y = Global.PlayerY + 15;
                        Layer = -1;
                    }
                }
                else
                {
                    // Touching a solid, or having X outside 0 to 1376, leaves the rolling cart
                    // where it is this frame.
                    Collider collideWall = Collider.Collide(X, Y, Global.Type.SOLID);
                    if (collideWall != null || X > 1376 || X < 0)
                    {
                        X += 0;
                        Y += 0;
                    }
                    else
                    {
                        if (_spriteMap.CurrentAnim == "emptyDown" || _spriteMap.CurrentAnim == "broomDown" || _spriteMap.CurrentAnim == "mopDown" || _spriteMap.CurrentAnim == "fullDown") Y += Global.CartSpeed;
                        else if (_spriteMap.CurrentAnim == "emptyLeft" || _spriteMap.CurrentAnim == "broomLeft" || _spriteMap.CurrentAnim == "mopLeft" || _spriteMap.CurrentAnim == "fullLeft") X -= Global.CartSpeed;
                        else if (_spriteMap.CurrentAnim == "emptyUp" || _spriteMap.CurrentAnim == "broomUp" || _spriteMap.CurrentAnim == "mopUp" || _spriteMap.CurrentAnim == "fullUp") Y -= Global.CartSpeed;
                        else if (_spriteMap.CurrentAnim == "emptyRight" || _spriteMap.CurrentAnim == "broomRight" || _spriteMap.CurrentAnim == "mopRight" || _spriteMap.CurrentAnim == "fullRight") X += Global.CartSpeed;

                        // Speed drops by CartDecay on each moving frame while it is above zero;
                        // for example, speed 5 with decay 1 moves the cart 5, 4, 3, 2 and 1 px,
                        // then 0.
                        if (Global.CartSpeed > 0) Global.CartSpeed -= Global.CartDecay;
                    }
                }
            }

            // This runs whether or not the player has the cart, at the position truncated to whole
            // pixels. A plain civilian is chosen over a running one when both touch, and only a
            // hit whose entity is a Civilian is destroyed.
            Collider collideCiviliand = Collider.Collide((int)X, (int)Y, Global.Type.CIVILIAN);
            Collider collideRunningd = Collider.Collide((int)X, (int)Y, Global.Type.RUNNINGCIVILIAN);
            if (collideCiviliand != null || collideRunningd != null)
            {
                Collider collideHit = collideCiviliand ?? collideRunningd;
                Civilian civilian = collideHit.Entity as Civilian;
                if (civilian != null) civilian.Destroy();
            }
        }

        /// <summary>
        /// The tool flags are tested in this order, so the first true flag picks the variant, and
        /// with none set the full variant plays; D, L and R follow the same pattern.
        /// </summary>
        public void U()
        {
            if (Global.UsingMop) ChangeAnimTo("broomUp");
            else if (Global.UsingBroom) ChangeAnimTo("mopUp");
            else if (Global.UsingMopAndBroom) ChangeAnimTo("emptyUp");
            else ChangeAnimTo("fullUp");
        }

        public void D()
        {
            if (Global.UsingMop) ChangeAnimTo("broomDown");
            else if (Global.UsingBroom) ChangeAnimTo("mopDown");
            else if (Global.UsingMopAndBroom) ChangeAnimTo("emptyDown");
            else ChangeAnimTo("fullDown");
        }

        public void L()
        {
            if (Global.UsingMop) ChangeAnimTo("broomLeft");
            else if (Global.UsingBroom) ChangeAnimTo("mopLeft");
            else if (Global.UsingMopAndBroom) ChangeAnimTo("emptyLeft");
            else ChangeAnimTo("fullLeft");
        }

        public void R()
        {
            if (Global.UsingMop) ChangeAnimTo("broomRight");
            else if (Global.UsingBroom) ChangeAnimTo("mopRight");
            else if (Global.UsingMopAndBroom) ChangeAnimTo("emptyRight");
            else ChangeAnimTo("fullRight");
        }

        public void ChangeAnimTo(string desiredAnimation)
        {
            // Update calls the turn methods every frame, so playing only on a change keeps the
            // animation from restarting each frame.
            if (_spriteMap.CurrentAnim != desiredAnimation) _spriteMap.Play(desiredAnimation, true);
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
