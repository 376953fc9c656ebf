using Otter;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities.bullets
{
    /// <summary>
    /// A drop from the mop, flying at Global.PlayerFiredWaterSpeed; it takes out the first agent it
    /// reaches.
    /// </summary>
    class WaterDrop : Bullet
    {
        public WaterDrop(float x, float y, double angle)
            : base(x, y, angle, Global.PlayerFiredWaterSpeed, Global.Type.WATERDROP, Assets.WATERDROP)
        {
        }

        public override void Added()
        {
            base.Added();
            SoundManager.PlayRequestedSound("_splashShot");
        }

        protected override void Hit()
        {
            Collider agent = Collider.Collide(X, Y, Global.Type.AGENT);
            if (agent == null)
                return;
            agent.Entity.RemoveSelf();
            RemoveSelf();
            SoundManager.PlayRequestedSound("_agentDeath" + Rand.Int(1, 9));
        }
    }
}
