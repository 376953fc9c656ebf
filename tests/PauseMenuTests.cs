/*
 * Drives the pause menu by pressing inputs one frame at a time. It then checks the printed sound
 * paths, the menu entities in the current scene, the bindings in the player session and the .dat
 * files, and how far the player walks. Every test begins with Room, which runs Program.Main afresh
 * through TestGame and enters RightHallway. Menu rows are reached by counting Up presses from row
 * 0, and Up from row 0 wraps to the last row, 9.
 */
using System.IO;
using System.Linq;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.ui.PauseMenu;
using Xunit;

namespace ThatsCrazyWhat.Tests
{
    public class PauseMenuTests
    {
        /// <summary>
        /// The game prints these sound paths when the pause menu opens and closes, so tests detect
        /// pausing and resuming by finding them in what Press returns.
        /// </summary>
        const string Open = "sound assets/sfx/open.ogg", Close = "sound assets/sfx/Close.ogg";

        /// <summary>The program started and in RightHallway, its entities joined.</summary>
        static Player Room()
        {
            TestGame.Start();
            RightHallway room = TestGame.Enter(new RightHallway("start"));
            // The frame after entering lets the room add its entities; Single then fails the test
            // unless exactly one Player is present.
            TestGame.Step(1);
            return room.GetEntities<Player>().Single();
        }

        /// <summary>Each input pressed for a frame, then an empty frame; returns all printed.</summary>
        static string[] Press(params string[] inputs) =>
            inputs.SelectMany(input => TestGame.Step(1, input).Concat(TestGame.Step(1))).ToArray();

        /// <summary>How far up the player walks from rest holding the input for 5 frames.</summary>
        static float WalkUp(Player player, string input)
        {
            // An idle frame first, so the start Y is read with nothing held.
            TestGame.Step(1);
            float y = player.Y;
            TestGame.Step(5, input);
            // Y shrinks going up, so start minus end is the upward distance; the 30 asserted later
            // for 5 held frames means 6 px a frame.
            return y - player.Y;
        }

        /// <summary>
        /// Looks only in the current scene; counting the menu's entities is how tests tell which
        /// parts of the menu are open.
        /// </summary>
        static int Count<T>() where T : Otter.Entity => Global.GAME.Scene.GetEntities<T>().Count;

        /// <summary>
        /// Saved files are read as key=value lines, e.g. "P1Up=Key.W" gives "Key.W"; matching key
        /// plus "=" keeps "P1Up" from matching a longer key, and Single fails if the key is absent
        /// or repeated.
        /// </summary>
        static string Saved(string file, string key) =>
            File.ReadAllLines(file).Single(line => line.StartsWith(key + "=")).Substring(key.Length + 1);

        [Fact]
        public void RebindingUpToWSavesItAndWMovesThePlayerAfterResuming()
        {
            Player player = Room();
            // Escape pauses, the first Return opens the control options panel, the second starts
            // waiting for a new Up binding, and W is taken as that binding.
            Press("Escape", "Return", "Return", "W");
            Assert.Equal("Key.W", Global.PlayerSession.Data.GetString("P1Up"));
            Assert.Equal("Key.W", Saved("Player.dat", "P1Up"));
            Assert.Equal(0, Count<PressKeyMessage>());

            Assert.Contains(Close, Press("Escape"));
            Assert.True(WalkUp(player, "W") > 0);
            // The old Up key no longer walks him, so the new binding replaces the old one rather
            // than adding to it.
            Assert.Equal(0, WalkUp(player, "Up"));
        }

        [Fact]
        public void RebindingEscapeTakesTheEscapePressAndKeepsTheMenuOpen()
        {
            Room();
            Press("Escape", "Return", "Up", "Up", "Up", "Return"); // row 7: Escape
            Assert.True(PauseMenuBubble.IsChangingEscape);

            // While the Escape row is being rebound, the Escape press is taken as the new key, so
            // the menu neither closes nor unpauses.
            string[] printed = Press("Escape");
            Assert.DoesNotContain(Close, printed);
            Assert.True(Global.IsGamePaused);
            Assert.Equal(1, Count<PauseMenuBubble>());
            Assert.Equal(1, Count<PauseMenuControlOptions>());
            Assert.Equal(0, Count<PressKeyMessage>());
            Assert.False(PauseMenuBubble.IsChangingEscape);
            Assert.Equal("Key.Escape", Saved("Player.dat", "P1Escape"));

            // With the binding done, the same key closes the menu as usual.
            Assert.Contains(Close, Press("Escape"));
            Assert.False(Global.IsGamePaused);
        }

        [Fact]
        public void RebindingEscapeToPMakesPThePauseKey()
        {
            Room();
            Press("Escape", "Return", "Up", "Up", "Up", "Return", "P");
            Assert.Equal("Key.P", Saved("Player.dat", "P1Escape"));
            // The pause key is written to two files under different keys, and both must hold the
            // new key.
            Assert.Equal("Key.P", Saved("PausePerson.dat", "PPEscape"));

            // Once P is the pause key, Escape no longer closes the menu.
            Assert.DoesNotContain(Close, Press("Escape"));
            Assert.True(Global.IsGamePaused);
            Assert.Contains(Close, Press("P"));
            // P closes the whole menu at once, the control panel included, and a second P opens it
            // again.
            Assert.Equal(0, Count<PauseMenuControlOptions>());
            Assert.Contains(Open, Press("P"));
            Assert.True(Global.IsGamePaused);
        }

        [Fact]
        public void SetP1ToDefaultsRestoresUpAndThePlayerWalksWithItAgain()
        {
            Player player = Room();
            Press("Escape", "Return", "Return", "W");
            Press("Up", "Up", "Return"); // row 8: Set P1 to Defaults
            Assert.Equal("Key.Up", Global.PlayerSession.Data.GetString("P1Up"));
            Assert.Equal("Key.Up", Saved("Player.dat", "P1Up"));

            Press("Escape");
            Assert.True(WalkUp(player, "Up") > 0);
            // W walks him no more once the defaults are back.
            Assert.Equal(0, WalkUp(player, "W"));
        }

        [Fact]
        public void SetP1ToDefaultsGivesThePauseKeyBackToEscape()
        {
            Room();
            Press("Escape", "Return", "Up", "Up", "Up", "Return", "P");
            // The cursor stays on the Escape row after binding, so a single Down reaches row 8.
            Press("Down", "Return"); // row 8
            Assert.Equal("Key.Escape", Saved("PausePerson.dat", "PPEscape"));
            Assert.Contains(Close, Press("Escape"));
        }

        [Fact]
        public void GoBackClosesThePanelAndTheBubbleStaysUntilEscape()
        {
            Room();
            Press("Escape", "Return", "Up", "Return"); // Up from row 0 wraps to row 9: Go Back
            Assert.Equal(0, Count<PauseMenuControlOptions>());
            Assert.Equal(0, Count<PauseMenuNumbers>());
            Assert.Equal(1, Count<PauseMenuBubble>());
            // Go Back removes the panel and its number entities but leaves the bubble, and the
            // game stays paused.
            Assert.True(Global.IsGamePaused);

            Press("Escape");
            Assert.Equal(0, Count<PauseMenuBubble>());
            Assert.Equal(0, Count<PauseMenuBackground>());
        }

        [Fact]
        public void AfterGoBackReturnOpensThePanelAgainAndItStays()
        {
            Room();
            // The final Return, pressed after Go Back, opens the panel again.
            Press("Escape", "Return", "Up", "Return", "Return");
            Assert.Equal(1, Count<PauseMenuControlOptions>());
            Assert.True(Count<PauseMenuNumbers>() > 0);
        }

        [Fact]
        public void PausingStopsThePlayerAndResumingLetsHimWalk()
        {
            Player player = Room();
            Assert.Contains(Open, Press("Escape"));
            Assert.Equal(1, Count<PauseMenuBubble>());
            Assert.Equal(1, Count<PauseMenuBackground>());
            // While paused, holding Up moves him not at all.
            Assert.Equal(0, WalkUp(player, "Up"));

            Assert.Contains(Close, Press("Escape"));
            Assert.Equal(0, Count<PauseMenuBubble>());
            Assert.Equal(0, Count<PauseMenuBackground>());
            // After resuming, 5 held frames give 30 px, 6 a frame.
            Assert.Equal(30, WalkUp(player, "Up"));
        }

        [Fact]
        public void EscapeWhileWaitingForAnotherBindingResumesAndBindsNothing()
        {
            Room();
            Press("Escape", "Return", "Return"); // waiting for Up
            // Escape during a wait for another binding closes the menu instead of becoming the new
            // key, unlike when the Escape row itself is being rebound.
            Assert.Contains(Close, Press("Escape"));
            Assert.Equal("Key.Up", Saved("Player.dat", "P1Up"));
            Assert.Equal(0, Count<PressKeyMessage>());
            Assert.Equal(0, Count<PauseMenuControlOptions>());
        }

        // Fails: Player.cs re-adds the rebuilt axis after BasicMovement, so movement lags a frame.
        [Fact]
        public void AfterARebindThePlayerStartsAndStopsWithTheKeyAsBefore()
        {
            Player player = Room();
            Press("Escape", "Return", "Return", "W", "Escape");
            // Exactly 30 px means he moves on the first held frame, and the frame after release
            // must leave Y unchanged.
            Assert.Equal(30, WalkUp(player, "W"));
            float y = player.Y;
            TestGame.Step(1);
            Assert.Equal(y, player.Y);
        }

        [Theory]
        [InlineData("Mouse:Right", "Mouse.Right")]
        [InlineData("Joy:3", "Joy.3")]
        public void AMouseOrJoystickButtonCanBeBoundAndWalksThePlayer(string input, string binding)
        {
            Player player = Room();
            Press("Escape", "Return", "Return", input);
            // TestGame takes these inputs as "Mouse:Right" and "Joy:3", and the game saves them as
            // "Mouse.Right" and "Joy.3".
            Assert.Equal(binding, Saved("Player.dat", "P1Up"));

            Press("Escape");
            Assert.True(WalkUp(player, input) > 0);
        }
    }
}
