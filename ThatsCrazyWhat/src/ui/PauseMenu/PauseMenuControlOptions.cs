/*
 * Draws a black pause-menu panel listing Player 1's key bindings, read from the player session's
 * data. It removes itself and its text on PPEscape, or when other code sets IsDestroy. The panel
 * follows the camera every Update. The text is written once, on the first Update, as separate
 * PauseMenuNumbers entities that Destroy later finds in the scene by type.
 */
using System.Collections.Generic;

using Otter;
using ThatsCrazyWhat.Scenes;
using ThatsCrazyWhat.entities;

namespace ThatsCrazyWhat.ui.PauseMenu
{
    public class PauseMenuControlOptions : Entity
    {

        Session _app = Global.PlayerSession;
        Session _pp = Global.PausePersonSession;
        /// <summary>
        /// Static, so any code can close the open panel. Destroy sets it back to false so the next
        /// panel is not closed on its first update.
        /// </summary>
        public static bool IsDestroy = false;
        bool _one = true;

        public PauseMenuControlOptions(float x, float y)
            :base(0, 0)
        {
            this.AddGraphic(Image.CreateRectangle(675, 300, Color.Black));

            Layer = -10;
            Group = 100;
            // Both sessions' data are imported here, before the first Update reads binding names
            // from _app.
            Global.PlayerSession.Data.Import("", true);
            Global.PausePersonSession.Data.Import("", true);

        }
        public override void Update()
        {
            base.Update();

            X = Scene.CameraX + 20;
            Y = Scene.CameraY + 100;

            // While PauseMenuBubble.IsChangingEscape is set, neither the escape button nor
            // IsDestroy closes the panel.
            if (!PauseMenuBubble.IsChangingEscape)
            if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
            {
                Destroy();
            }

            if (_one)
            {
     

                _one = false;

                WriteWord(275, 110, "Controller Options: ", Color.White, 1, -10);




                WriteWord(25, 150, "Player 1 Controls:", Color.Green, 1, -10);

                WriteWord(25, 170, "Up:   " + _app.Data.GetStringOrDefault("P1Up"), Color.Green, 1, -10);

                WriteWord(25, 190, "Down: " + _app.Data.GetStringOrDefault("P1Down"), Color.Green, 1, -10);

                WriteWord(25, 210, "Left: " + _app.Data.GetStringOrDefault("P1Left"), Color.Green, 1, -10);

                WriteWord(25, 230, "Right:" + _app.Data.GetStringOrDefault("P1Right"), Color.Green, 1, -10);

                WriteWord(25, 250, "Jump: " + _app.Data.GetStringOrDefault("P1Jump"), Color.Green, 1, -10);

                WriteWord(25, 270, "Fire: " + _app.Data.GetStringOrDefault("P1Fire"), Color.Green, 1, -10);

                WriteWord(25, 290, "Start:" + _app.Data.GetStringOrDefault("P1Start"), Color.Green, 1, -10);

                WriteWord(25, 310, "Escape:" + _app.Data.GetStringOrDefault("P1Escape"), Color.Green, 1, -10);

                WriteWord(25, 350, "Set P1 to Defaults", Color.Green, 1, -10);


                WriteWord(325, 370, "Go Back", Color.White, 1, -10);



            }

 
        }

        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            int move = 0;



            for (int i = 0; i < word.Length; i++)
            {
                // Letters go to the scene, not to this entity, 8 pixels apart, so "Go Back" at x
                // 325 ends with its last letter at x 373.
                Scene.Add<PauseMenuNumbers>(new PauseMenuNumbers(x + move, y, word[i].ToString(), color, scale, layer));

                move += 8;



            }
        }
        public void Destroy()
        {

            // Removes every PauseMenuNumbers in the scene, not only the ones this panel wrote.
            List<PauseMenuNumbers> all = Scene.GetEntities<PauseMenuNumbers>();




            foreach (PauseMenuNumbers e in all)
                e.RemoveSelf();

            IsDestroy = false; 
            RemoveSelf();
        }
    }
}
