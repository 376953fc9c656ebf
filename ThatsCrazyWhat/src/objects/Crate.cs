/*
 * A carryable crate with a 48 by 32 hitbox tagged CRATE; once PickedUp is set and
 * Global.FirstFoodItem is on, it follows the player on every update.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.objects
{
    class Crate : Entity
    {
        Spritemap<string> _spriteMap;
        public bool PickedUp = false;
        public Crate(float x, float y, bool hasBeenPickedUp = false)
        {
            X = x;
            Y = y;
            PickedUp = hasBeenPickedUp;
            SetHitbox(48, 32, Global.Type.CRATE);
            _spriteMap = new Spritemap<string>(Assets.CRATE, 48, 32);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            Layer = 2;
        }

        public override void Update()
        {
            base.Update();
            if(PickedUp == true && Global.FirstFoodItem == true)
            {
                // Held 5 units right of and 5 above the player's position; recomputing this each
                // update makes it track the player's movement.
                X = Global.PlayerX + 5f;
                Y = Global.PlayerY - 5f;
            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
