/*
 * Per-level helpers. LevelUpdate moves the shared camera after the player each frame and, while
 * Global.IsScreenShake is set, runs a screen shake driven by counters kept in Global.
 */
using Otter;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.ui;

namespace ThatsCrazyWhat
{
    class Shared
    {
        public static void LevelUpdate(Scene scene)
        {
            // The player position is shifted by 100 on both axes before the camera's edge tests,
            // and MW by MH are the scroll limits.
            Global.cam.followPlayer(Global.MW, Global.MH, Global.PlayerX + 100, Global.PlayerY + 100, Global.PlayerSpeed);
            if (Global.IsScreenShake) ShakeScreen(scene);
        }

        private static void DisplayText(float x, float y, string text, Color color, Scene scene)
        {
            int c = 0;


            for (int i = 0; i < text.Length; i++)
            {
                scene.Add<Numbers>(new Numbers(x + c, y, text[i].ToString(), color, 1, 1));
                c += 8;
            }
        }

        /// <summary>
        /// Play is only called when the name differs, so calling this every frame leaves the
        /// current animation running instead of triggering it again.
        /// </summary>
        public static void ChangeAnimTo(string desiredAnimation, Spritemap<string> _spriteMap)
        {
            if (_spriteMap.CurrentAnim != desiredAnimation)
                _spriteMap.Play(desiredAnimation);
        }

        /// <summary>
        /// Runs four shake bursts. With CameraTimer at 3, the camera is nudged on three calls, but
        /// on the third the timer reaches 0 and the same call snaps the camera to 0,0, picks a new
        /// direction and increments Done. Each burst therefore shows two nudged frames. After the
        /// fourth burst, Done is 4 and that same call clears IsScreenShake.
        /// </summary>
        public static void ShakeScreen(Scene scene) 
        {
            if (Global.CameraTimer > 0 && Global.Done < 4)
            {
                if (Global.Drection == 1)
                {
                    scene.CameraX += Rand.Int(0, 5);
                    scene.CameraY += Rand.Int(0, 5);
                }

                if (Global.Drection == 2)
                {
                    scene.CameraX -= Rand.Int(0, 5);
                    scene.CameraY += Rand.Int(0, 5);
                }

                if (Global.Drection == 3)
                {
                    scene.CameraX += Rand.Int(0, 5);
                    scene.CameraY -= Rand.Int(0, 5);
                }

                if (Global.Drection == 4)
                {
                    scene.CameraX -= Rand.Int(0, 5);
                    scene.CameraY -= Rand.Int(0, 5);
                }
                Global.CameraTimer--;
            }

            if (Global.CameraTimer <= 0 && Global.Done < 4)
            {
                Global.Drection = Rand.Int(1, 5);
                Global.CameraTimer = 3;
                scene.CameraX = 0;
                scene.CameraY = 0;
                Global.Done++;
            }

            if (Global.Done >= 4)
            {
                scene.CameraX = 0;
                scene.CameraY = 0;
                Global.IsScreenShake = false;
            }

        }
    }
}
