using Otter;

namespace ThatsCrazyWhat.ui
{
    /// <summary>
    /// A HUD letter: x and y are its place on screen, which it keeps while the camera scrolls. A
    /// destructionTimer above 0 removes it after that many updates; 0 keeps it.
    /// </summary>
    public class MovingNumbers : StaticNumbers
    {
        private float _screenX;
        private float _screenY;
        private int _destructionTimer;

        public MovingNumbers(float x, float y, string charToDisplay, Color color, float scale = 1, int layer = 1, int destructionTimer = 0)
            : base(x, y, charToDisplay, color, scale, layer)
        {
            _screenX = x;
            _screenY = y;
            _destructionTimer = destructionTimer;
        }

        public override void Update()
        {
            base.Update();
            X = Scene.CameraX + _screenX;
            Y = Scene.CameraY + _screenY;
            if (_destructionTimer > 0 && --_destructionTimer == 0)
                RemoveSelf();
        }
    }

    /// <summary>
    /// The letters of WriteWordUI, which the rooms remove with RemoveText.
    /// </summary>
    public class NumbersUI : MovingNumbers
    {
        public NumbersUI(float x, float y, string charToDisplay, Color color, float scale, int layer, int destructionTimer)
            : base(x, y, charToDisplay, color, scale, layer, destructionTimer)
        {
        }
    }

    public class Numbers : MovingNumbers
    {
        public Numbers(float x, float y, string charToDisplay, Color color, float scale, int layer)
            : base(x, y, charToDisplay, color, scale, layer)
        {
        }
    }

    /// <summary>
    /// A letter of the small 5x5 font.
    /// </summary>
    public class SmallNumbers : StaticNumbers
    {
        public SmallNumbers(float x, float y, string charToDisplay, Color color, float scale, int layer)
            : base(x, y, charToDisplay, color, scale, layer, Assets.SMALLNUMBERS, 5)
        {
        }
    }

    /// <summary>
    /// The title art, sliding down from where it starts until its top reaches the screen's.
    /// </summary>
    public class Title : Entity
    {
        public Title(float x, float y)
            : base(x, y, new Image(Assets.TITLE))
        {
        }

        public override void Update()
        {
            base.Update();
            if (Y < 0)
                Y += 4;
        }
    }
}
