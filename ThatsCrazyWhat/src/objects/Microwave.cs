/*
 * Represents the microwave food item, a 25×25 sprite with a 20×20 hitbox typed MICROWAVE. Once
 * picked up, and while the third food item is active, it is moved to the player's position on
 * every update so it appears to be carried.
 */
using Otter;
using static ThatsCrazyWhat.Global;

namespace ThatsCrazyWhat.objects
{
    class Microwave : Entity
    {
        Spritemap<string> _spriteMap;
        public bool PickedUp;

        /// <summary>
        /// Scenes pass true to recreate a microwave that is already being carried.
        /// </summary>
        public Microwave(float x, float y, bool hasBeenPickedUp = false):base()
        {
            X = x;
            Y = y;
            PickedUp = hasBeenPickedUp;
         

            SetHitbox(20, 20, Type.MICROWAVE);
            // The 20×20 box is inset by 5 pixels, so it stays inside the sprite only at the top
            // and left.
            Collider.X = 5;
            Collider.Y = 5;

            _spriteMap = new Spritemap<string>(Assets.MICROWAVE, 25, 25);
            _spriteMap.Add("main", new int[] { 0}, 7f, 7f);
            _spriteMap.Play("main");
            Graphic = _spriteMap;

            Layer = 1;
        }

        public override void Update()
        {
            base.Update();

            // Once picked up, the microwave follows the player: for a player at (400, 300) it is
            // placed at (405, 295).
            if(PickedUp && ThirdFoodItem)
            {
                X = PlayerX + 5;
                Y = PlayerY - 5;
            }
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
