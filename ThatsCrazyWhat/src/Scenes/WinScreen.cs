/*
 * Shows the win image and two centred lines of text. On P1Start it resets the stored player state
 * and returns to TitleScreen.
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

namespace ThatsCrazyWhat.Scenes
{
    class WinScreen : Scene
    {

        public Image titleImage = new Image(Assets.WIN_IMAGE);
        /// <summary>
        /// The texts are built when the scene object is created, so they show
        /// Global.AnneBelleHealth as it was at that moment and do not change afterwards.
        /// </summary>
        public Text enterText4 = new Text("WINNER!: " + Global.AnneBelleHealth, 30);

        public Text enterText = new Text("You got her out!: " + Global.AnneBelleHealth, 30);
        public Text enterText2 = new Text("heee!", 30);
        public Text enterText3 = new Text("She had this much health left!: " + Global.AnneBelleHealth, 30);
        

       

        public WinScreen()
            :base(0, 0)
        {



            titleImage.ScaleY = 0.8f;




            AddGraphic(titleImage);

            enterText.OutlineThickness = 12;
           

            // Centring the origin and then setting X to half the game width centres each line
            // horizontally.
            enterText.CenterOrigin();
            enterText.X = Global.GAME.HalfWidth;
            enterText.Y = 230;



            enterText3.OutlineThickness = 12;


            enterText3.CenterOrigin();
            enterText3.X = Global.GAME.HalfWidth;
            enterText3.Y = 200;

            enterText4.OutlineThickness = 12;


            enterText4.CenterOrigin();
            enterText4.X = Global.GAME.HalfWidth;
            enterText4.Y = 180;

            enterText2.OutlineThickness = 12;
         

            enterText2.CenterOrigin();
            enterText2.X = Global.GAME.HalfWidth;
            enterText2.Y = 280;


            AddGraphic(enterText);
            AddGraphic(enterText2);



        }

        public override void Update()
        {
            base.Update();


            // Position, speed, health and animation name are reset before leaving, so the next run
            // starts with health 500 and speed 1 instead of this run's values.
            if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
            {
                Global.PlayerX = 0;
                Global.PlayerY = 0;
                Global.PlayerSpeed = 1;
                Global.PlayerHealth = 500;
                Global.PlayerCurrentAnim = "";

                Global.GAME.RemoveScene();
                Global.GAME.AddScene(new TitleScreen());





            }

        }


    }
}
