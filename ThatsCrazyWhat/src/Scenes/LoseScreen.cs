/*
 * Shows the loss screen: two lines of text made of one StaticNumbers entity per character, the
 * same health, water and alien health readouts as the level, and a countdown display when
 * Global.GetOut is set. Pressing P1Start replaces this scene with TitleScreen.
 */
using Otter;
using ThatsCrazyWhat.scenes;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.objects;
using TiledSharp;

namespace ThatsCrazyWhat.scenes
{
    class LoseScreen : Scene
    {


        public LoseScreen() : base (0, 0)
        {


            Global.cam = new Camera(100, 2);

            AddLine();
            AddLine2();
          

            Add(Global.cam);

            Add(new PlayerHealth(5, 440));
            Global.WriteWord(3, 439, "Health:", Color.Red, 1, -101, this, 0, 10);
            Global.WriteWord(4, 440, "Health:", Color.Black, 1, -100, this, 0, 10);


            Add(new WaterBulletsRemaining(560, 10));
            Global.WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41,182,246,255), 1, -101, this, 0, 10);
            // As with the other labels, a second WaterDrops copy is drawn in black, one pixel
            // right and down.
            Global.WriteWord(550, 10, "WaterDrops:", Color.Black, 1, -100, this, 0, 10);


            Add(new AnneBelleHealth(300, 440));
            Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
            Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);

            if (Global.GetOut)
                Add(new CountDownTimerDisplay(350, 10));


        }

        public override void Update()
        {
            base.Update();

   
                    // The scene is removed before the title screen is added, so it is replaced
                    // rather than left underneath.
                    if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
                    {


                        Global.GAME.RemoveScene();
                        Global.GAME.AddScene(new TitleScreen());
              

                    }


        }

        /// <summary>
        /// Characters are placed 8 pixels apart from x 300, so the nine characters of "You Lost!"
        /// run from x 300 to x 364 at y 110.
        /// </summary>
        public void AddLine ()
        {
            string phrase = "You Lost!";
            int move = 0;



            for (int i = 0; i < phrase.Length; i++)
            {
                Add(new StaticNumbers(300 + move, 110, phrase[i].ToString(), Color.White, 1, 1));

                move += 8;



            }
        }

        /// <summary>
        /// Same layout as AddLine but at y 310; the ten characters end at x 372.
        /// </summary>
        public void AddLine2()
        {
            string phrase = "PUSH START";
            int move = 0;



            for (int i = 0; i < phrase.Length; i++)
            {
                Add(new StaticNumbers(300 + move, 310, phrase[i].ToString(), Color.White, 1, 1));

                move += 8;



            }
        }




    }
}
