/*
 * Plays through the Hanger quest, the escape through the Courtyard, agent chases and shots, water
 * drops, the rolling cart and losing, all through TestGame. Tests assert on Global flags, the
 * entities of the current scene, and the sound paths and "scene" lines the game prints. The
 * feeding tests chain helpers: HangerWithHer sets the post-crash flags and enters the Hanger. Feed
 * then drops an item onto the player, waits through AwaitCalm for a quiet moment, moves the player
 * down, and lets Until count the frames until the next quest flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otter;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.bullets;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.objects;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.ui;
using Xunit;

namespace ThatsCrazyWhat.Tests
{
    public class QuestAndAgentsTests
    {
        /// <summary>
        /// The game prints sound effects as paths under this folder, so tests look for Sfx plus a
        /// file name among the printed lines.
        /// </summary>
        const string Sfx = "sound assets/sfx/heute/";

        /// <summary>Goes to the scene and returns what the frame that brings it in printed.</summary>
        static string[] Go(Scene scene)
        {
            // Unlike TestGame.Enter, this captures what the entering frame prints, so sounds
            // played on arrival can be checked.
            Global.GAME.RemoveScene();
            Global.GAME.AddScene(scene);
            return TestGame.Step(1);
        }

        static List<T> All<T>() where T : Entity => Global.GAME.Scene.GetEntities<T>();
        static T Add<T>(T entity) where T : Entity => Global.GAME.Scene.Add(entity);
        /// <summary>
        /// Casts the graphic to Spritemap&lt;string&gt;, so it throws for an entity with any other
        /// kind of graphic.
        /// </summary>
        static string Anim(Entity e) => ((Spritemap<string>)e.Graphic).CurrentAnim;

        /// <summary>Steps until done (at most max frames); returns the frames taken and what they printed.</summary>
        static (int Frames, List<string> Lines) Until(Func<bool> done, int max)
        {
            var lines = new List<string>();
            int frames = 0;
            while (!done() && frames++ < max) lines.AddRange(TestGame.Step(1));
            // done is checked before counting, so it returns 0 if already done; on timeout the
            // last failed comparison still increments, so max 500 returns 501.
            return (frames, lines);
        }

        /// <summary>The Hanger after the crash, with the alien waiting for her first item.</summary>
        static PersonOfInterest HangerWithHer()
        {
            TestGame.Start();
            // Setting both flags before entering makes the Hanger start after the crash with the
            // alien already out.
            Global.IsUFOCrashed = Global.FirstFoodItem = true;
            TestGame.Enter(new Hanger());
            return All<PersonOfInterest>().Single();
        }

        /// <summary>Waits out one pain wink, after which she does not wink again for at least 39 frames.</summary>
        static void AwaitCalm(Entity her)
        {
            Until(() => Anim(her).StartsWith("painWink"), 300);
            // Waiting for a wink to finish, rather than for any frame without one, starts the walk
            // at the longest quiet spell.
            Until(() => !Anim(her).StartsWith("painWink"), 30);
        }

        /// <summary>The player, standing clear of her, picks the item up; then, at a calm moment, walks it to her.</summary>
        static int Feed(PersonOfInterest her, Entity item, Func<bool> pickedUp, Func<bool> stepDone)
        {
            // Placing the player on the item's spot lets him pick it up within the 3 frames that
            // follow.
            Global.player.X = 720; Global.player.Y = 280;
            Add(item);
            TestGame.Step(3);
            Assert.True(pickedUp());
            AwaitCalm(her);
            // Moving the player down to 420 brings the carried item to her.
            Global.player.Y = 420;
            // A timeout returns 501, which falls outside every range the callers accept.
            return Until(stepDone, 500).Frames;
        }

        [Fact]
        public void InTheHangerTheShipDriftsInCrashesAndTheAlienComesOut()
        {
            TestGame.Start();
            // For 800 frames the ship only drifts with its sound and no alien; within the next 80
            // it crashes, she screams, and FirstFoodItem is set.
            var drift = Go(new Hanger()).Concat(TestGame.Step(800));
            Assert.Contains(Sfx + "weirdShipSound.ogg", drift);
            Assert.Empty(All<PersonOfInterest>());
            Assert.False(Global.FirstFoodItem);

            Assert.Contains(Sfx + "alienAAAHHH.ogg", TestGame.Step(80));
            Assert.Single(All<PersonOfInterest>());
            Assert.True(Global.FirstFoodItem);
        }

        [Fact]
        public void BackInTheHangerAfterTheCrashTheWreckDoesNotCrashAgain()
        {
            HangerWithHer();
            var lines = TestGame.Step(100);
            Assert.DoesNotContain(Sfx + "alienAAAHHH.ogg", lines);
            Assert.DoesNotContain(Sfx + "weirdShipSound.ogg", lines);
            Assert.Single(All<PersonOfInterest>());
        }

        [Fact]
        public void CarryingHerEachItemInTurnFeedsHerAndFreesHer()
        {
            var her = HangerWithHer();

            int frames = Feed(her, new Crate(720, 280), () => Global.PickedUpCrate, () => Global.SecondFoodItem);
            Assert.InRange(frames, 76, 80); // to the last of the 4 eating frames, 25 each
            // Health climbs from 5000 by 2000, 3000, 4000 and 5000 over the four items, and each
            // meal clears the flag of the item before it.
            Assert.Equal((7000, false), (Global.AnneBelleHealth, Global.FirstFoodItem));

            frames = Feed(her, new President(720, 280), () => Global.PickedUpPresident, () => Global.ThirdFoodItem);
            Assert.InRange(frames, 101, 105);
            Assert.Equal((10000, false), (Global.AnneBelleHealth, Global.SecondFoodItem));

            frames = Feed(her, new Microwave(720, 280), () => Global.PickedUpMicrowave, () => Global.FourthFoodItem);
            Assert.InRange(frames, 76, 80);
            Assert.Equal((14000, false), (Global.AnneBelleHealth, Global.ThirdFoodItem));

            frames = Feed(her, new WorstPlaneEver(700, 250), () => Global.PickedUpPlane, () => Global.GetOut);
            Assert.InRange(frames, 326, 330);
            Assert.Equal((19000, false), (Global.AnneBelleHealth, Global.FourthFoodItem));
            // One more frame lets her be replaced by AnneBelle once GetOut is set.
            TestGame.Step(1);
            Assert.Empty(All<PersonOfInterest>());
            Assert.Single(All<AnneBelle>());
        }

        [Fact]
        public void AnItemThatReachesHerWhileSheWincesIsStillEaten()
        {
            var her = HangerWithHer();
            Until(() => Anim(her).StartsWith("painWink"), 300); // its switch back, 10 frames on, must not end the meal
            // The crate is set just above and left of her, so it reaches her with no help from the
            // player.
            Add(new Crate(her.X - 12, her.Y - 20));
            Until(() => Global.SecondFoodItem, 300);
            Assert.True(Global.SecondFoodItem);
        }

        [Fact]
        public void AtNoHealthDuringTheFeedingSheDiesAndTheGameIsLost()
        {
            var her = HangerWithHer();
            Global.AnneBelleHealth = 0;
            TestGame.Step(1);
            Assert.Equal("death", Anim(her));
            // At zero health the death animation shows on the next frame, and the lose scene comes
            // on the frame after.
            Assert.Contains("scene LoseScreen", TestGame.Step(1));
        }

        [Fact]
        public void BackInTheHangerDuringTheEscapeSheFollowsThePlayer()
        {
            TestGame.Start();
            // With GetOut set, the Hanger enters escape mode: AnneBelle follows him and the
            // countdown is shown.
            Global.IsUFOCrashed = Global.GetOut = true;
            TestGame.Enter(new Hanger());
            TestGame.Step(1);
            var her = All<AnneBelle>().Single();
            Assert.Single(All<CountDownTimerDisplay>());
            float far = Util.Distance(her, Global.player);
            TestGame.Step(20);
            Assert.InRange(far - Util.Distance(her, Global.player), 39.9f, 40.1f); // 2 px a frame
        }

        [Fact]
        public void ThroughTheLowerLeftDoorTheDropshipLandsAtZeroAndTakingHerAboardWins()
        {
            TestGame.Start();
            Global.IsUFOCrashed = Global.GetOut = true;
            // A small timer lets the ship come down within the test's frame budget.
            Global.TimerForGoodSpaceShip = 30;
            TestGame.Enter(new RightHallway("courtyardDoor"));
            // Holding Left from the courtyard door spawn moves the player through the door within
            // two frames.
            Assert.Contains("scene Courtyard", TestGame.Step(2, "Left"));
            foreach (var agent in All<Agent>()) agent.RemoveSelf(); // not what this is about

            var ship = All<GoodSpaceShip>().Single();
            int timer = Global.TimerForGoodSpaceShip;
            TestGame.Step(5);
            // Over these 5 frames the timer drops by one a frame while the ship stays at Y -210.
            Assert.Equal((timer - 5, -210f), (Global.TimerForGoodSpaceShip, ship.Y));
            Until(() => ship.Y > 480, 400);
            // The ship comes down past 480 and stops by 482, which counts as landed.
            Assert.InRange(ship.Y, 480.5f, 482);

            Global.player.X = 800; Global.player.Y = 560; // she follows the player onto the landing zone
            Assert.Contains("scene WinScreen", Until(() => Global.GAME.Scene is ThatsCrazyWhat.Scenes.WinScreen, 600).Lines);
            TestGame.Step(1, "Return");
            // Return on the win screen leads to the title screen on the following frame.
            Assert.Contains("scene TitleScreen", TestGame.Step(1));
        }

        [Fact]
        public void AgentsCloseInOnThePlayerAtTroopSpeed()
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            var agent = Add(new Agent(Global.PlayerX - 200, Global.PlayerY - 150));
            TestGame.Step(1);
            // Re-measures the straight-line distance to the player's position each time it is
            // called.
            float Gap() => (float)Math.Sqrt(Math.Pow(agent.X - Global.PlayerX, 2) + Math.Pow(agent.Y - Global.PlayerY, 2));
            float gap = Gap();
            TestGame.Step(30);
            // Over 30 frames the gap shrinks by troopSpeed a frame, within 0.01.
            Assert.InRange(gap - Gap(), 30 * Global.troopSpeed - 0.01f, 30 * Global.troopSpeed + 0.01f);
        }

        [Theory]
        [InlineData(0, 150, true)]
        [InlineData(-500, 0, false)]
        public void AnAgentShootsOnlyWithinItsRange(int dx, int dy, bool shoots)
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            // dy is subtracted, so the first case sets the agent 150 above the player and the
            // second 500 to his left.
            Add(new Agent(Global.PlayerX + dx, Global.PlayerY - dy));
            var lines = TestGame.Step(420); // a shot within 360 frames, 50 more to arrive
            Assert.Equal(shoots, lines.Contains(Sfx + "gunshot.ogg"));
            // Health below its starting 1000 shows that a shot reached him.
            Assert.Equal(shoots, Global.PlayerHealth < 1000);
            // Each shot that reaches him hurts, with a sound, by Bullet.Damage.
            Assert.Equal(1000 - Global.PlayerHealth, lines.Count(l => l == Sfx + "hurt.ogg") * Bullet.Damage);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AShotThatReachesTheAlienHurtsHer(bool freed)
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            // The captive and the freed alien both draw on AnneBelleHealth, which starts at 5000.
            Entity her = Add(freed ? (Entity)new AnneBelle(300, 300) : new PersonOfInterest(300, 300));
            Add(new Bullet(her.X + 40, her.Y, 0));
            TestGame.Step(20);
            Assert.Equal(5000 - Bullet.Damage, Global.AnneBelleHealth);
            Assert.Equal(1000, Global.PlayerHealth);
            // The bullet is removed when it hits, and the player is not hurt.
            Assert.Empty(All<Bullet>());
        }

        [Fact]
        public void AWaterDropThatHitsAnAgentTakesBothOut()
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start"));
            Add(new Agent(300, 300));
            // The drop starts 100 right of and 20 below the agent.
            Add(new WaterDrop(400, 320, 0));
            var lines = TestGame.Step(20);
            Assert.Empty(All<Agent>());
            Assert.Empty(All<WaterDrop>());
            Assert.Contains(lines, line => line.StartsWith(Sfx + "agentDeath"));
        }

        [Fact]
        public void TheRollingCartRunsOverACivilianAndLeavesHimWhereHeStood()
        {
            TestGame.Start();
            TestGame.Enter(new RightHallway("start")); // the cart starts rolling right
            var cart = All<Cart>().Single();
            var civilian = Add(new Civilian(cart.X + 40, cart.Y));
            (float X, float Y) stood = default;
            // stood is refreshed every frame the civilian is still in the scene, so after his
            // removal it holds where he last stood, and the dead body must appear exactly there.
            var lines = Until(() => { if (civilian.Scene != null) stood = (civilian.X, civilian.Y); return civilian.Scene == null; }, 10).Lines;
            var dead = All<DeadCivilian>().Single();
            Assert.Equal(stood, (dead.X, dead.Y));
            Assert.Empty(All<Civilian>());
            Assert.Contains(lines, line => line.StartsWith(Sfx + "death"));
        }

        [Theory]
        [InlineData("RightHallway")]
        [InlineData("Hanger")]
        [InlineData("Rally")]
        [InlineData("FutureLab")]
        [InlineData("Courtyard")]
        public void ThePlayerAtNoHealthLosesAndReturnGoesBackToTheTitle(string room)
        {
            TestGame.Start();
            // Casting one arm to Scene gives the switch expression a common type for all five
            // rooms.
            TestGame.Enter(room switch
            {
                "RightHallway" => new RightHallway("start"),
                "Hanger" => new Hanger(),
                "Rally" => new Rally(),
                "FutureLab" => (Scene)new FutureLab(),
                _ => new Courtyard(),
            });
            Global.PlayerHealth = 0;
            // Zero health brings the lose scene within two frames in every room.
            Assert.Contains("scene LoseScreen", TestGame.Step(2));
            TestGame.Step(1, "Return");
            Assert.Contains("scene TitleScreen", TestGame.Step(1));
        }
    }
}
