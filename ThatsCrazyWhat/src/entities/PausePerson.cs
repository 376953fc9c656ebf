/*
 * Reads the pause controller's escape button to toggle pausing of the Global.Group.ToPause group,
 * opening the pause menu and playing open or close sounds. While Global.IsGamePaused is set, the
 * menu buttons only play feedback sounds here.
 */
using Otter;
using ThatsCrazyWhat.ui.PauseMenu;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.entities
{
    class PausePerson : Entity
    {
        public static bool IsJoystickAxisActive = false;

        public PausePerson()
        {
            // This entity must keep updating while paused to catch the escape press that resumes
            // the game, so its group has to differ from Global.Group.ToPause.
            Group = 100;
        }

        public override void Update()
        {
            base.Update();

            Controller controller = Global.PausePersonSession.Controller;

            // Escape is ignored while PauseMenuBubble.IsChangingEscape is set. Resuming here does
            // not remove the menu entities that were added when pausing.
            if (!PauseMenuBubble.IsChangingEscape && controller.Button("PPEscape").Pressed)
            {
                if (!Global.IsGamePaused)
                {
                    Scene.PauseGroup((int)Global.Group.ToPause);
                    Scene.Add(new PauseMenuBackground(100, 100));
                    // The bubble is placed 260, 198 from the camera, so it appears at the same
                    // screen spot wherever the camera is.
                    Scene.Add(new PauseMenuBubble(Scene.CameraX + 260, Scene.CameraY + 198));
                    SoundManager.PlayRequestedSound("_open", 1f);
                }
                else
                {
                    Scene.ResumeGroup((int)Global.Group.ToPause);
                    SoundManager.PlayRequestedSound("_close", 1f);
                }

                // The flag flips after the branch, so the branch sees the state from before this
                // press.
                Global.IsGamePaused = !Global.IsGamePaused;
            }

            if (Global.IsGamePaused)
            {
                if (controller.Button("PPUp").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPDown").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPLeft").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPRight").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPFire").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPJump").Pressed)
                {
                    SoundManager.PlayRequestedSound("_blip", 1f);
                }

                if (controller.Button("PPStart").Pressed)
                {
                    SoundManager.PlayRequestedSound("_tone", 1f);
                }
            }
        }
    }
}
