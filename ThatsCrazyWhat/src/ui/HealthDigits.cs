using Otter;
using ThatsCrazyWhat.ui;

namespace ThatsCrazyWhat.Entities
{
    /// <summary>
    /// One digit of a HUD counter such as PlayerHealth; the counter sets c.
    /// </summary>
    public class Health : MovingNumbers
    {
        public Health(float x, float y, string charToDisplay, Color color)
            : base(x, y, charToDisplay, color)
        {
        }
    }

    /// <summary>
    /// One digit of CountDownTimerDisplay.
    /// </summary>
    public class CountdownTimer : MovingNumbers
    {
        public CountdownTimer(float x, float y, string charToDisplay, Color color)
            : base(x, y, charToDisplay, color)
        {
        }
    }
}
