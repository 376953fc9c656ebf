/*
 * Shows a prompt box asking for a new key or button, with a border and label in the colour of
 * player 1 to 4. Text is written on the first Update as PressKeyNumbers entities, and the box
 * follows the camera. On PPEscape, or when IsDestroy is set, Destroy removes the box and every
 * PressKeyNumbers in the scene.
 */
using System.Collections.Generic;

using Otter;
using ThatsCrazyWhat.Scenes;
using ThatsCrazyWhat.entities;

namespace ThatsCrazyWhat.ui.PauseMenu
{
    class PressKeyMessage : Entity
    {

        public static bool IsDestroy = false;
        bool _one = true;
        int _player = 0;
        string _keyBeingChanged = "";

        public PressKeyMessage(int player, string keyBeingChanged)
            :base(0, 0)
        {

            _player = player;
            _keyBeingChanged = keyBeingChanged;

            // Both rectangles sit at the entity's origin, and the black one is added second. The
            // 402 by 242 coloured one therefore shows only as a two-pixel strip along the right
            // and bottom edges. A player number outside 1 to 4 gets no coloured rectangle.
            if (player == 1)
            {

                AddGraphic(Image.CreateRectangle(402, 242, Color.Green));
            }
            else if (player == 2)
            {
                AddGraphic(Image.CreateRectangle(402, 242, Color.Cyan));
            }
            else if (player == 3)
            {
                AddGraphic(Image.CreateRectangle(402, 242, Color.Magenta));
            }
            else if (player == 4)
            {
                AddGraphic(Image.CreateRectangle(402, 242, Color.Orange));
            }
            
            AddGraphic(Image.CreateRectangle(400, 240, Color.Black));


            Layer = -10;
            Group = 100;

        }

        public override void Update()
        {
            base.Update();

            X = Scene.CameraX + 150;
            Y = Scene.CameraY + 100;

            if (!PauseMenuBubble.IsChangingEscape)
            if (Global.PausePersonSession.Controller.Button("PPEscape").Pressed || IsDestroy)
            {
                Destroy();
            }

            if (_one)
            {


                _one = false;

                WriteWord(250, 200, "Press any Key or Button: ", Color.White, 1, -10);

                // For a player number outside 1 to 4 only the prompt is written, without the key
                // name.
                if (_player == 1)
                WriteWord(300, 150, _keyBeingChanged, Color.Green, 1, -10);
                else if (_player == 2)
                WriteWord(300, 150, _keyBeingChanged, Color.Cyan, 1, -10);
                else if (_player == 3)
                WriteWord(300, 150, _keyBeingChanged, Color.Magenta, 1, -10);
                else if (_player == 4)
                WriteWord(300, 150, _keyBeingChanged, Color.Orange, 1, -10);


            }


        }

        public void WriteWord(float x, float y, string word, Color color, float scale, int layer)
        {
            int move = 0;



            for (int i = 0; i < word.Length; i++)
            {
                Scene.Add<PressKeyNumbers>(new PressKeyNumbers(x + move, y, word[i].ToString(), color, scale, layer));
      
                move += 8;



            }
        }
        public void Destroy()
        {

            List<PressKeyNumbers> all = Scene.GetEntities<PressKeyNumbers>();




            foreach (PressKeyNumbers e in all)
                e.RemoveSelf();

            // Reset so the next prompt is not destroyed on its first Update.
            IsDestroy = false;
     
          
            RemoveSelf();
        }
    }
}
