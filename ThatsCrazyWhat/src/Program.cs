/*
 * Entry point: builds the Game and its window, creates the Player and PausePerson sessions and
 * imports and re-exports their data around controller setup, creates the sound manager and starts
 * on the title screen.
 */
using Otter;
using ThatsCrazyWhat.entities.Controllers;
using ThatsCrazyWhat.scenes;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat
{
    class Program
    {
        static void Main(string[] args)
        {
            // Renders at 720 by 480 at 60 frames per second, shown in a 1440 by 960 window, which
            // is a 2x scale.
            Global.GAME = new Game("That's Crazy, What?", 720,480,60);
            Global.GAME.MouseVisible = true;
            Global.GAME.SetWindow(1440,960);
            Global.GAME.WindowX = 420;
            Global.GAME.WindowY = 10;
            Global.GAME.EnableQuitButton = false;

            Global.PlayerSession = Global.GAME.AddSession("Player");
            Global.PausePersonSession = Global.GAME.AddSession("PausePerson");

            Global.PlayerSession.Data.Import("", true);
            Global.PausePersonSession.Data.Import("", true);    

            SetControllerInputs.SetController(Global.PlayerSession, Global.PausePersonSession);

            Global.PlayerSession.Data.Export("");
            Global.PausePersonSession.Data.Export("");

            new SoundManager();

            Global.GAME.FirstScene = new TitleScreen();
            Global.GAME.Start();
        }
    }
}
