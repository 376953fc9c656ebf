using Otter;

namespace ThatsCrazyWhat.ui.PauseMenu
{
    /// <summary>
    /// A letter of PauseMenuControlOptions; in group 100, so it shows while the game is paused.
    /// </summary>
    public class PauseMenuNumbers : MovingNumbers
    {
        public PauseMenuNumbers(float x, float y, string charToDisplay, Color color, float scale, int layer)
            : base(x, y, charToDisplay, color, scale, layer)
        {
            Group = 100;
        }
    }

    /// <summary>
    /// A letter of PressKeyMessage, in group 100 like PauseMenuNumbers.
    /// </summary>
    public class PressKeyNumbers : MovingNumbers
    {
        public PressKeyNumbers(float x, float y, string charToDisplay, Color color, float scale, int layer)
            : base(x, y, charToDisplay, color, scale, layer)
        {
            Group = 100;
        }
    }

    /// <summary>
    /// Shades the screen behind the pause menu, x and y in from its edges, until the game resumes.
    /// </summary>
    public class PauseMenuBackground : Entity
    {
        private float _screenX;
        private float _screenY;

        public PauseMenuBackground(float x, float y)
        {
            _screenX = x;
            _screenY = y;
            Graphic = Image.CreateRectangle(Global.GAME.Width - 2 * (int)x, Global.GAME.Height - 2 * (int)y, Color.Black);
            Graphic.Alpha = 0.5f;
            Layer = -9;
            Group = 100;
        }

        public override void Update()
        {
            base.Update();
            X = Scene.CameraX + _screenX;
            Y = Scene.CameraY + _screenY;
            if (!Global.IsGamePaused)
                RemoveSelf();
        }
    }
}
