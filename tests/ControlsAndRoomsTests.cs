/*
 * Runs the game headlessly through TestGame and checks four things: held keys move the player, the
 * controls file Player.dat is written and read back, saved binding strings convert to numbers, and
 * hallway doors lead to rooms and back. Most tests call TestGame.Start, sometimes enter a scene
 * directly, then step frames with key names held. They check either Global.player's position or
 * the lines beginning "scene " among those the steps print, which mark a change of scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Otter;
using ThatsCrazyWhat.scenes.Levels;
using Xunit;
using static ThatsCrazyWhat.entities.Controllers.Controllers;

namespace ThatsCrazyWhat.Tests
{
    public class ControlsAndRoomsTests
    {
        /// <summary>
        /// A float tuple, so Assert.Equal compares the position exactly, with no tolerance.
        /// </summary>
        static (float, float) PlayerSpot => (Global.player.X, Global.player.Y);

        static string[] SceneLines(IEnumerable<string> lines) => lines.Where(line => line.StartsWith("scene ")).ToArray();

        [Fact]
        public void ReturnOnTheTitleThenHeldArrowsWalkThePlayerSixPixelsAFrame()
        {
            TestGame.Start();
            TestGame.Step(1, "Return");
            // The switch to the hallway shows up in the lines of the frame after Return, not in
            // the Return frame itself.
            Assert.Equal(new[] { "scene RightHallway" }, SceneLines(TestGame.Step(1)));
            Assert.Equal((720f, 760f), PlayerSpot);

            // Five frames of Up at 6 px a frame take Y from 760 to 730.
            TestGame.Step(5, "Up");
            Assert.Equal((720f, 730f), PlayerSpot);
            // Five frames of Left take X from 720 to 690.
            TestGame.Step(5, "Left");
            Assert.Equal((690f, 730f), PlayerSpot);
            // With both keys held, each axis moves the full 6 px a frame, so three frames give 690
            // + 18 = 708 and 730 + 18 = 748.
            TestGame.Step(3, "Down", "Right");
            Assert.Equal((708f, 748f), PlayerSpot);
        }

        [Fact]
        public void AFirstRunSavesEveryBindingAndAnEditedBindingWalksOnTheNextRun()
        {
            TestGame.Start();
            string[] saved = File.ReadAllLines("Player.dat");
            // The keys are sorted with an ordinal comparison so the expected order does not depend
            // on culture, and a repeated key would add an element and fail the check.
            Assert.Equal(
                new[] { "P1Down", "P1Escape", "P1Fire", "P1GrabCart", "P1JoystickNumber", "P1Jump", "P1Left", "P1Right", "P1Start", "P1Testing", "P1Testing2", "P1Up" },
                saved.Select(line => line.Split('=')[0]).OrderBy(key => key, StringComparer.Ordinal));
            Assert.Contains("P1Up=Key.Up", saved);

            // Up is rebound to W by editing the saved line, so the rerun must take its bindings
            // from this file.
            File.WriteAllLines("Player.dat", saved.Select(line => line == "P1Up=Key.Up" ? "P1Up=Key.W" : line));
            TestGame.Run("", keepSavedData: true);
            TestGame.Enter(new RightHallway("start"));

            TestGame.Step(5, "Up");
            // Up now leaves the player at the start spot, while five frames of W move Y from 760
            // to 730.
            Assert.Equal((720f, 760f), PlayerSpot);
            TestGame.Step(5, "W");
            Assert.Equal((720f, 730f), PlayerSpot);
        }

        [Fact]
        public void SavedBindingStringsTranslateToTheirIntsAndOthersThrow()
        {
            Assert.Equal((int)Key.W, TranslateInputKeysForInts("Key.W"));
            // A joystick binding converts to its button number itself, while key and mouse
            // bindings convert to their enum values.
            Assert.Equal(3, TranslateInputKeysForInts("Joy.3"));
            Assert.Equal((int)MouseButton.Right, TranslateInputKeysForInts("Mouse.Right"));

            // An unknown prefix and a joystick button that is not a number must throw
            // FormatException, while an unknown key name must throw ArgumentException.
            Assert.Throws<FormatException>(() => TranslateInputKeysForInts("Pad.A"));
            Assert.Throws<ArgumentException>(() => TranslateInputKeysForInts("Key.NoSuchKey"));
            Assert.Throws<FormatException>(() => TranslateInputKeysForInts("Joy.X"));
        }

        [Fact]
        public void PressHoldsAButtonDownForItsFramesThenReleasesIt()
        {
            TestGame.Start();
            Button button = Global.PlayerSession.Controller.Button("P1Jump");
            var seen = new List<string>();

            // The watcher starts after Press, so each frame it sees the button as Press left it.
            Global.GAME.Coroutine.Start(button.Press(3));
            Global.GAME.Coroutine.Start(Watch(button, seen, 5));
            TestGame.Step(5);

            // Press(3) gives one pressed frame, two held frames, then the release on the fourth
            // frame and nothing on the fifth.
            Assert.Equal(new[] { "pressed", "down", "down", "released", "up" }, seen);
        }

        static IEnumerator Watch(Button button, List<string> seen, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // Yielding before each read lets Press run first in every frame.
                yield return null;
                // Pressed is tested before Down because a newly pressed button is also down, and
                // Released is reached only when the button is not down.
                seen.Add(button.Pressed ? "pressed" : button.Down ? "down" : button.Released ? "released" : "up");
            }
        }

        /// <summary>
        /// From the hallway spot beside a door, walk through it; arrive beside the far room's door;
        /// walk back through that and arrive at the same hallway spot, where the player stays.
        /// </summary>
        [Theory]
        [InlineData("Hanger", 621, 261, "Left", 1, 1375, 339, "Right", 1)]
        [InlineData("Rally", 736, 261, "Right", 1, 31, 339, "Left", 4)]
        [InlineData("FutureLab", 736, 619, "Right", 1, 32, 890, "Left", 4)]
        [InlineData("Courtyard", 621, 619, "Left", 1, 1375, 339, "Right", 1)]
        public void EachHallwayDoorLeadsToItsRoomAndBackBesideTheSameDoor(
            string room, float hallX, float hallY, string outKey, int outFrames,
            float roomX, float roomY, string backKey, int backFrames)
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            Global.player.X = hallX;
            Global.player.Y = hallY;

            // The scene line may come from the door frame or the one after it, so both frames'
            // lines are joined before filtering.
            var lines = TestGame.Step(outFrames, outKey).Concat(TestGame.Step(1));
            Assert.Equal(new[] { "scene " + room }, SceneLines(lines));
            // Each room's class name matches the room string in the data.
            Assert.Equal(room, Global.GAME.Scene.GetType().Name);
            Assert.Equal((roomX, roomY), PlayerSpot);

            lines = TestGame.Step(backFrames, backKey).Concat(TestGame.Step(1));
            Assert.Equal(new[] { "scene RightHallway" }, SceneLines(lines));
            Assert.Equal((hallX, hallY), PlayerSpot);

            // Ten idle frames with no scene line show that the arrival spot beside the door does
            // not send the player back through it.
            Assert.Empty(SceneLines(TestGame.Step(10)));
            Assert.IsType<RightHallway>(Global.GAME.Scene);
        }

        [Fact]
        public void TheEdgeWallsOfLayer1StopThePlayer()
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            Global.player.X = 100;
            Global.player.Y = 100;

            // The hitbox starts at X+19, Y+13 and the wall tiles end at 16.
            TestGame.Step(40, "Left", "Up");
            // The player stops where the hitbox meets the wall: 16 − 19 = −3 on X and 16 − 13 = 3
            // on Y.
            Assert.Equal((-3f, 3f), PlayerSpot);
        }
    }
}
