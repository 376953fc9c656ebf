/*
 * Shows Global.TimerForGoodSpaceShip as up to five right-aligned cyan digits and counts it down.
 * Added puts one CountdownTimer entity per decimal place into the current scene. Update redraws
 * only when the timer differs from the last value shown. The length of the timer's decimal string
 * picks a layout method, which sets which places are in use and which character each place shows.
 * While Global.GetOut is set, the same Update also lowers the timer by one per call.
 */
using Otter;
using ThatsCrazyWhat.Entities;

namespace ThatsCrazyWhat.ui
{
    class CountDownTimerDisplay : Entity
    {
        public CountdownTimer place_units;
        public CountdownTimer place_tens;
        public CountdownTimer place_hundreds;
        public CountdownTimer place_thousands;
        public CountdownTimer place_tenThousands;
        /// <summary>
        /// The last value shown. Because it starts at 0, a timer of 0 never triggers a redraw, and
        /// the units place keeps the "0" it was created with.
        /// </summary>
        public long holdingNumber = 0;
        private int startingPositionX;
        private int startingPositionY;
        public int size = 0;
        /// <summary>
        /// Marks which places are in use for the current length. The offsets below give the index
        /// of each place's character in the decimal string.
        /// </summary>
        public bool isUnit = false, isTens = false, isHundreds = false, isThousands = false, isTenThousands = false;
        private int unitsStart = 0;
        private int tensStart = 0;
        private int hunStart = 0;
        private int thouStart = 0;
        private int tenThouStart = 0;

        public CountDownTimerDisplay(int spX, int spY)
        {
            startingPositionX = spX;
            startingPositionY = spY;
        }

        /// <summary>
        /// The place fields stay null until this runs, and Update dereferences them.
        /// </summary>
        public override void Added()
        {
            base.Added();
            var scene = Global.GAME.Scene;
            // Units sits at +112 and each higher place 8 pixels further left, so the last digit
            // stays put as the number grows or shrinks. Only units starts with a visible
            // character.
            scene.Add(place_units = new CountdownTimer(startingPositionX + 112, startingPositionY, "0", Color.Cyan));
            scene.Add(place_tens = new CountdownTimer(startingPositionX+104, startingPositionY, " ", Color.Cyan));
            scene.Add(place_hundreds = new CountdownTimer(startingPositionX+96, startingPositionY, " ", Color.Cyan));
            scene.Add(place_thousands = new CountdownTimer(startingPositionX+88, startingPositionY, " ", Color.Cyan));
            scene.Add(place_tenThousands = new CountdownTimer(startingPositionX+80, startingPositionY, " ", Color.Cyan));
        }

        public override void Update()
        {
            base.Update();
            if (holdingNumber != Global.TimerForGoodSpaceShip)
            {
                // A length outside 1 to 5 calls no layout method, so the previous flags and
                // offsets are reused. A minus sign counts toward the length: -5 has length 2, and
                // the tens place gets "-".
                size = Global.TimerForGoodSpaceShip.ToString().Length;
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

                // For example, 345 has length 3, so Hundreds sets offsets 0, 1 and 2 for hundreds,
                // tens and units, which show "3", "4" and "5". Thousands and ten-thousands get "",
                // which clears any digit left from a longer value.
                if (isUnit)
                    place_units.c = Global.TimerForGoodSpaceShip.ToString().Substring(unitsStart, 1);
                else
                    place_units.c = "";
                if (isTens)
                    place_tens.c = Global.TimerForGoodSpaceShip.ToString().Substring(tensStart, 1);
                else
                    place_tens.c = "";
                if (isHundreds)
                    place_hundreds.c = Global.TimerForGoodSpaceShip.ToString().Substring(hunStart, 1);
                else
                    place_hundreds.c = "";
                if (isThousands)
                    place_thousands.c = Global.TimerForGoodSpaceShip.ToString().Substring(thouStart, 1);
                else
                    place_thousands.c = "";
                if (isTenThousands)
                    place_tenThousands.c = Global.TimerForGoodSpaceShip.ToString().Substring(tenThouStart, 1);
                else
                    place_tenThousands.c = "";
                holdingNumber = Global.TimerForGoodSpaceShip;
            }
            // The decrement runs after the redraw, so the new value appears on the next Update.
            if (Global.GetOut)
                Global.TimerForGoodSpaceShip--;
        }

        /// <summary>
        /// Every layout method sets all five flags and turns off the places above the length, which
        /// is how stale digits get cleared. The units offset is always the length minus one.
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
