namespace ThatsCrazyWhat.ui
{
    /// <summary>
    /// Shows Global.WaterBullets the way PlayerHealth shows health.
    /// </summary>
    class WaterBulletsRemaining : PlayerHealth
    {
        protected override int Value => Global.WaterBullets;

        public WaterBulletsRemaining(int spX, int spY) : base(spX, spY)
        {
        }
    }

    /// <summary>
    /// Shows Global.AnneBelleHealth, the alien's health, the way PlayerHealth shows health.
    /// </summary>
    class AnneBelleHealth : PlayerHealth
    {
        protected override int Value => Global.AnneBelleHealth;

        public AnneBelleHealth(int spX, int spY) : base(spX, spY)
        {
        }
    }
}
