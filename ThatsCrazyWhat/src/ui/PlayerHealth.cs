/*
 * Shows a number as up to five right-aligned red digits. The number is Global.PlayerHealth unless
 * a subclass overrides Value. Added puts one Health entity per decimal place into the current
 * scene, 8 pixels apart, with units rightmost. Update works only when Value differs from the last
 * value shown. The length of Value's decimal string picks a layout method, which marks the places
 * in use and the character each one takes; places above the length are set to "". Nothing in this
 * class changes the value it shows.
 */
using Otter;
using ThatsCrazyWhat.Entities;

namespace ThatsCrazyWhat.ui
{
    class PlayerHealth : Entity
    {
        public Health place_units;
        public Health place_tens;
        public Health place_hundreds;
        public Health place_thousands;
        public Health place_tenThousands;
        /// <summary>
        /// The last value shown. Because it starts at 0, a health of 0 at the start never redraws,
        /// and the units place keeps its initial "0".
        /// </summary>
        public long holdingNumber = 0;
        private int startingPositionX;
        private int startingPositionY;
        public int size = 0;
        /// <summary>
        /// Flags for the places in use, each paired with an offset below that indexes that place's
        /// character in the decimal string.
        /// </summary>
        public bool isUnit = false, isTens = false, isHundreds = false, isThousands = false, isTenThousands = false;
        private int unitsStart = 0;
        private int tensStart = 0;
        private int hunStart = 0;
        private int thouStart = 0;
        private int tenThouStart = 0;

        /// <summary>
        /// The number shown; WaterBulletsRemaining and AnneBelleHealth show theirs the same way.
        /// </summary>
        protected virtual int Value => Global.PlayerHealth;

        public PlayerHealth(int spX, int spY)
        {
            startingPositionX = spX;
            startingPositionY = spY;
        }

        public override void Added()
        {
            base.Added();
            var scene = Global.GAME.Scene;
            // The place entities exist only after this runs, and Update dereferences them. Units
            // is at +112 and each higher place 8 pixels further left.
            scene.Add(place_units = new Health(startingPositionX+112, startingPositionY, "0", Color.Red));
            scene.Add(place_tens = new Health(startingPositionX+104, startingPositionY, " ", Color.Red));
            scene.Add(place_hundreds = new Health(startingPositionX+96, startingPositionY, " ", Color.Red));
            scene.Add(place_thousands = new Health(startingPositionX+88, startingPositionY, " ", Color.Red));
            scene.Add(place_tenThousands = new Health(startingPositionX+80, startingPositionY, " ", Color.Red));
        }

        public override void Update()
        {
            base.Update();
            // Value is read again at every use in this block, so an override that computes its
            // result runs once per read.
            if (holdingNumber != Value)
            {
                // A length outside 1 to 5 calls no layout method and reuses the previous flags and
                // offsets. A negative value such as -3 has length 2, and its tens place shows "-".
                size = Value.ToString().Length;
                if (size == 1)
                    Units();
                if (size == 2)
                    Tens();
                if (size == 3)
                    Hundreds();
                if (size == 4)
                    Thousands();
                if (size == 5)
                    TenThousands();

                // For example, going from 100 to 95 changes the length from 3 to 2. Tens then
                // clears isHundreds, so the hundreds place gets "" instead of keeping its old "1",
                // while tens and units show "9" and "5".
                if (isUnit)
                    place_units.c = Value.ToString().Substring(unitsStart, 1);
                else 
                    place_units.c = ""; 
                if(isTens)
                    place_tens.c = Value.ToString().Substring(tensStart, 1);
                else 
                    place_tens.c = ""; 
                if (isHundreds)
                    place_hundreds.c = Value.ToString().Substring(hunStart, 1);
                else 
                    place_hundreds.c = ""; 
                if(isThousands)
                    place_thousands.c = Value.ToString().Substring(thouStart, 1); 
                else 
                    place_thousands.c = ""; 
                if (isTenThousands) 
                    place_tenThousands.c = Value.ToString().Substring(tenThouStart, 1); 
                else 
                    place_tenThousands.c = ""; 
                holdingNumber = Value;
            }
        }

        /// <summary>
        /// Each layout method sets all five flags, and the units offset always equals the length
        /// minus one.
        /// </summary>
        public void Units()
        {
            isUnit = true;
            unitsStart = 0;
            isTens = false;
            isHundreds = false;
            isThousands = false;
            isTenThousands = false;
        }
        public void Tens()
        {
            isUnit = true;
            unitsStart = 1;
            isTens = true;
            tensStart = 0;
            isHundreds = false;
            isThousands = false;
            isTenThousands = false;
        }
        public void Hundreds()
        {
            isUnit = true;
            unitsStart = 2;
            isTens = true;
            tensStart = 1;
            isHundreds = true;
            hunStart = 0;
            isThousands = false;
            isTenThousands = false;
        }
        public void Thousands()
        {
            isUnit = true;
            unitsStart = 3;
            isTens = true;
            tensStart = 2;
            isHundreds = true;
            hunStart = 1;
            isThousands = true;
            thouStart = 0;
            isTenThousands = false;
        }
        public void TenThousands()
        {
            isUnit = true;
            unitsStart = 4;
            isTens = true;
            tensStart = 3;
            isHundreds = true;
            hunStart = 2;
            isThousands = true;
            thouStart = 1;
            isTenThousands = true;
            tenThouStart = 0;
        }
 
    }
}
