/*
 * Shows the title image and builds the title text on the first unpaused Update, then starts the
 * game in RightHallway with the "start" entry when P1Start is pressed. Each character is its own
 * entity, so the spacing is set by hand to suit each line's scale.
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
    class TitleScreen : Scene
    {

        /// <summary>
        /// Set on the first unpaused Update so the text entities are added only once.
        /// </summary>
        public bool once = false;
        public Image titleImage = new Image(Assets.TITLE_IMAGE);

        public TitleScreen() : base (0, 0)
        {



            titleImage.ScaleY = 0.8f;



            AddGraphic(titleImage);

            Add(new Title(150, -460));
            Add(new PausePerson());
        }

        public override void Update()
        {
            base.Update();

            // While the ToPause group is paused, neither the text nor the start button is handled.
            if (!IsGroupPaused((int)Global.Group.ToPause))
            {

                if (!once)
                {
                    once = true;

                    string text = "That's Crazy, What?";
                    string text2 = "By Renrovan";
                    string text3 = "Press Enter to Start!";
                    string text4 = "Muh hahahahaha";

                    int move = 0;
                    int move2 = 0;
                    int move3 = 0;
                    int move4 = 0;


                    // The title uses scale 2 and 20-pixel steps, so its 19 characters run from x
                    // 150 to x 510.
                    for (int i = 0; i < text.Length; i++)
                    {
                        Add(new StaticNumbers(150 + move, 170, text[i].ToString(), Color.Orange, 2, 1));

                        move += 20;



                    }

                    for (int i = 0; i < text2.Length; i++)
                    {
                        Add(new StaticNumbers(250 + move2, 370, text2[i].ToString(), Color.White, 1, 1));

                        move2 += 10;



                    }

                    for (int i = 0; i < text3.Length; i++)
                    {
                        Add(new StaticNumbers(240 + move3, 420, text3[i].ToString(), Color.White, 1, 1));

                        move3 += 10;



                    }
                    for (int i = 0; i < text4.Length; i++)
                    {
                        // The last line uses the smaller SmallNumbers entity with 5-pixel steps.
                        Add(new SmallNumbers(500 + move4, 460, text4[i].ToString(), Color.Blue, 1, 1));

                        move4 += 5;



                    }

 
                }

                // The title scene is removed before RightHallway is added, so the level replaces
                // it.
                if (Global.PlayerSession.Controller.Button("P1Start").Pressed)
                {
                    Global.GAME.RemoveScene();

                    Global.GAME.AddScene(new RightHallway("start"));
                }
            }





        }




    }
}
