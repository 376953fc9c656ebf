/*
 * A large plane prop with a SOLID hitbox that can follow the player once carried, and that is
 * retagged from SOLID to ISPLANE the first time Global.IsPlaneActive turns on.
 */
using System;
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.effects;


namespace ThatsCrazyWhat.objects
{
    class WorstPlaneEver : Entity
    {
        Spritemap<string> _spriteMap;
        bool once = false;
        public bool PickedUp = false;
        public WorstPlaneEver(float x, float y, bool hasBeenPickedUp = false)
        {
            X = x;
            Y = y;
            PickedUp = hasBeenPickedUp;
            SetHitbox(100, 100, Global.Type.SOLID);
            // The 100 by 100 box starts 40 units into the 200 by 200 sprite, so it covers 40 to
            // 140 on each axis.
            Collider.X = 40;
            Collider.Y = 40;
            _spriteMap = new Spritemap<string>(Assets.WORSTPLANEEVER, 200, 200);
            _spriteMap.Add("main", new int[] { 0 }, new float[] { 7f, 7f });
            _spriteMap.Play("main", true);
            Graphic = _spriteMap;
            Layer = 2;
        }
        public override void Update()
        {
            base.Update();
            if(PickedUp == true && Global.FourthFoodItem == true)
            {
                // While carried, it sits 50 units up and left of the player and moves to layer -2,
                // off the layer 2 it otherwise shares with other scenery.
                X = Global.PlayerX - 50;
                Y = Global.PlayerY - 50;
                Layer = -2;
            }
            if(Global.IsPlaneActive == true && once == false)
            {
                // Runs once: it no longer counts as SOLID and can be found by the ISPLANE tag
                // instead; replaying main keeps the same single-frame image.
                once = true;
                _spriteMap.Play("main", true);
                Collider.RemoveTag(Global.Type.SOLID);
                Collider.AddTag(Global.Type.ISPLANE);

            }
        }
        public override void Render()
        {
            base.Render();
        }

    }
}
