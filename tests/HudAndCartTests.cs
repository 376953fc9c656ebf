/*
 * Runs the game headlessly to check the HUD, the cart and the mop. The HUD checks cover the digit
 * displays for health, water, AnneBelleHealth and the countdown, and labels that stay fixed on
 * screen as the camera scrolls. The cart is grabbed and let go with E, is carried through doors,
 * rolls to a stop, and keeps its place in each room; the mop throws water drops on a left click.
 * The helpers Hallway, Grab and WalkThroughDoor chain TestGame steps, where a step may hold key
 * names, "@x,y" mouse positions and "Mouse:Left". The tests set and read Global fields directly
 * and find sounds by the lines the steps print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otter;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.bullets;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.ui;
using Xunit;

namespace ThatsCrazyWhat.Tests
{
    public class HudAndCartTests
    {
        /// <summary>
        /// These match the "sound " + path line that Sound.Play prints, so a test can look for them
        /// in a step's output.
        /// </summary>
        const string Rolling = "sound assets/sfx/heute/rollingCart.ogg";
        const string Sploosh = "sound assets/sfx/heute/SplooshRechargeMop.ogg";

        /// <summary>RightHallway from the title's "start", its cart rolled to a stop at (825, 500).</summary>
        static RightHallway Hallway()
        {
            TestGame.Start();
            var room = TestGame.Enter(new RightHallway("start"));
            TestGame.Step(20);
            return room;
        }

        /// <summary>
        /// Single also checks that the room holds exactly one cart, throwing on none or on several.
        /// </summary>
        static Cart CartIn(Scene room) => room.GetEntities<Cart>().Single();

        /// <summary>Puts the player on the cart and grabs it with E.</summary>
        static Cart Grab(Scene room)
        {
            Cart cart = CartIn(room);
            Global.player.X = cart.X;
            Global.player.Y = cart.Y;
            TestGame.Step(1, "E");
            // This empty frame lets E go, so the next step that holds E counts as a new press:
            // Pressed needs the key to be up in the frame before.
            TestGame.Step(1);
            return cart;
        }

        /// <summary>Holds the key until the top scene changes; returns the new scene.</summary>
        static Scene WalkThroughDoor(string key)
        {
            Scene before = Global.GAME.Scene;
            // The loop stops on the first frame the top scene differs, and after 60 frames it
            // gives up, leaving NotSame to fail the test.
            for (int i = 0; i < 60 && Global.GAME.Scene == before; i++)
                TestGame.Step(1, key);
            Assert.NotSame(before, Global.GAME.Scene);
            TestGame.Step(1);
            return Global.GAME.Scene;
        }

        /// <summary>
        /// GetEntities&lt;T&gt; also returns subclasses of T, so the type filter keeps only T
        /// itself, and Single then requires exactly one such entity.
        /// </summary>
        static T Exactly<T>(Scene room) where T : Entity => room.GetEntities<T>().Single(e => e.GetType() == typeof(T));

        /// <summary>
        /// string.Concat treats a null place as empty, so a blank leading place adds nothing, and
        /// 1000 reads as "1000".
        /// </summary>
        static string Shown(PlayerHealth d) =>
            string.Concat(new[] { d.place_tenThousands, d.place_thousands, d.place_hundreds, d.place_tens, d.place_units }.Select(p => p.c));

        static string Shown(CountDownTimerDisplay d) =>
            string.Concat(new[] { d.place_tenThousands, d.place_thousands, d.place_hundreds, d.place_tens, d.place_units }.Select(p => p.c));

        [Fact]
        public void HealthWaterAndAlienDigitsReadTheCurrentValues()
        {
            TestGame.Start();
            Global.IsUFOCrashed = true;
            var room = TestGame.Enter(new RightHallway("start"));
            TestGame.Step(1);
            // Full health after the first frame reads 1000.
            Assert.Equal("1000", Shown(Exactly<PlayerHealth>(room)));

            Global.PlayerHealth = 730;
            Global.WaterBullets = 7;
            Global.AnneBelleHealth = 4210;
            TestGame.Step(1);

            // A shorter number blanks the places it no longer fills.
            Assert.Equal("730", Shown(Exactly<PlayerHealth>(room)));
            Assert.Equal("7", Shown(Exactly<WaterBulletsRemaining>(room)));
            Assert.Equal("4210", Shown(Exactly<AnneBelleHealth>(room)));
        }

        [Fact]
        public void CountdownDigitsFollowTheTimerWhichCountsOnlyWhileGettingOut()
        {
            TestGame.Start();
            Global.GetOut = true;
            Global.TimerForGoodSpaceShip = 1002;
            var room = TestGame.Enter(new RightHallway("start"));
            TestGame.Step(3);

            // Each frame shows the timer, then lowers it by one.
            var display = room.GetEntities<CountDownTimerDisplay>().Single();
            Assert.Equal("999", Shown(display));
            Assert.Equal(998, Global.TimerForGoodSpaceShip);

            // With GetOut off, the timer stays at 998 while the display, still reading every
            // frame, catches up from 999 to 998.
            Global.GetOut = false;
            TestGame.Step(2);
            Assert.Equal(998, Global.TimerForGoodSpaceShip);
            Assert.Equal("998", Shown(display));
        }

        [Fact]
        public void AHudLetterKeepsItsPlaceOnScreenWhileTheCameraScrolls()
        {
            TestGame.Start();
            var room = TestGame.Enter(new RightHallway("start"));
            TestGame.Step(1);
            // The type filter leaves out NumbersUI letters, so this takes the first plain label
            // letter W.
            MovingNumbers letter = room.GetEntities<MovingNumbers>().First(l => l.GetType() == typeof(MovingNumbers) && l.c == "W");
            float cameraX = room.CameraX, cameraY = room.CameraY;

            TestGame.Step(40, "Left", "Up");

            Assert.NotEqual(cameraX, room.CameraX);
            Assert.NotEqual(cameraY, room.CameraY);
            // Screen position is world position minus camera, so (549, 9) after the scroll means
            // the letter moved exactly with the camera.
            Assert.Equal(549, letter.X - room.CameraX);
            Assert.Equal(9, letter.Y - room.CameraY);
        }

        [Fact]
        public void ALabelsLettersStandTenApartSoFeedHerEndsLeftOfTheCrate()
        {
            TestGame.Start();
            Global.FirstFoodItem = true;
            var room = TestGame.Enter(new RightHallway("start"));
            TestGame.Step(1);

            // The top-left row: "Feed Her:" from x 9, then "1 Crate" from x 99.
            var row = room.GetEntities<MovingNumbers>()
                .Where(l => l.Y - room.CameraY == 9 && l.X - room.CameraX < 300)
                .ToLookup(l => l is NumbersUI, l => l.X - room.CameraX);
            // Nine places from x 9 at 10 apart put the colon at 9 + 8 × 10 = 89, counting the
            // space, and seven places from 99 end at 99 + 60 = 159.
            Assert.Equal((89f, 99f, 159f), (row[false].Max(), row[true].Min(), row[true].Max()));
        }

        [Fact]
        public void AGrabbedCartGoesWithThePlayerThroughADoor()
        {
            Grab(Hallway());
            Assert.True(Global.IsCartBeingPushed);

            // Beside the hangar door, then left through it.
            Global.player.X = 621;
            Global.player.Y = 261;
            var hanger = Assert.IsType<Hanger>(WalkThroughDoor("Left"));

            Cart carried = CartIn(hanger);
            TestGame.Step(5, "Up");
            // The carried cart keeps the player's X and sits 15 px above the player after five
            // frames of walking up.
            Assert.Equal(Global.player.X, carried.X);
            Assert.Equal(Global.player.Y - 15, carried.Y);
        }

        [Fact]
        public void ALetGoCartRollsWithASoundAndSlowsToAStop()
        {
            var room = Hallway();
            Cart cart = Grab(room);
            float start = cart.X;

            // E is a fresh press here because Grab's last frame left it up.
            string[] printed = TestGame.Step(1, "E");
            Assert.Contains(Rolling, printed);
            Assert.False(Global.IsCartBeingPushed);

            // 10 + 9.5 + ... + 0.5 = 105 px to the right, then still.
            TestGame.Step(25);
            // The 20 decreasing steps take 20 frames, within the 26 stepped since the release, so
            // the speed is 0 by this check.
            Assert.Equal(0f, Global.CartSpeed);
            Assert.Equal(start + 105, cart.X);
            // Five more frames leave X where it was, so the cart has stopped rather than just
            // slowed.
            TestGame.Step(5);
            Assert.Equal(start + 105, cart.X);
        }

        [Fact]
        public void ACartRollingIntoAWallStopsThere()
        {
            var room = Hallway();
            Cart cart = Grab(room);
            Global.player.X = 60;
            TestGame.Step(1, "Left");
            TestGame.Step(1);
            TestGame.Step(1, "E");
            TestGame.Step(10);
            float stopped = cart.X;

            TestGame.Step(10);
            // X no longer changes, so the cart has stopped, and the range 0 to 16 spans the left
            // edge wall tiles.
            Assert.Equal(stopped, cart.X);
            Assert.InRange(stopped, 0, 16);
        }

        [Fact]
        public void ACartLeftInTheHallwayIsThereAgainOnReturn()
        {
            Hallway();
            Global.player.X = 621;
            Global.player.Y = 261;
            WalkThroughDoor("Left");
            var back = Assert.IsType<RightHallway>(WalkThroughDoor("Right"));

            Cart cart = CartIn(back);
            // (825, 500) is where the hallway's cart came to rest before the player left, so the
            // returned hallway holds its cart at that spot.
            Assert.Equal((825f, 500f), (cart.X, cart.Y));
        }

        [Fact]
        public void ACartLeftInTheCourtyardIsThereAgainOnReturn()
        {
            Grab(Hallway());
            // Beside the lower-left door, then through it with the cart.
            Global.player.X = 621;
            Global.player.Y = 619;
            var courtyard = Assert.IsType<Courtyard>(WalkThroughDoor("Left"));
            // The player walks left pushing the cart, lets it go, and waits 30 frames so it is
            // still before its place is read.
            TestGame.Step(10, "Left");
            TestGame.Step(1, "E");
            TestGame.Step(30);
            Cart cart = CartIn(courtyard);
            var parked = (cart.X, cart.Y);

            WalkThroughDoor("Right");
            var again = Assert.IsType<Courtyard>(WalkThroughDoor("Left"));

            Cart restored = CartIn(again);
            // The cart found on the second visit stands exactly where it was parked.
            Assert.Equal(parked, (restored.X, restored.Y));
        }

        [Fact]
        public void TheMopThrowsDropsTowardTheMouseUntilTheWaterRunsOut()
        {
            var room = Hallway();
            Grab(room);
            TestGame.Step(1, "Space");
            Assert.True(Global.UsingMop);

            // The mouse is at (100, 100) on screen, and the click throws one drop, taking the
            // water from 50 to 49.
            TestGame.Step(1, "@100,100", "Mouse:Left");
            Assert.Equal(49, Global.WaterBullets);
            WaterDrop drop = room.GetEntities<WaterDrop>().Single();
            float x = drop.X, y = drop.Y;
            TestGame.Step(1);
            double dx = drop.X - x, dy = drop.Y - y;
            double tx = room.MouseX - x, ty = room.MouseY - y;
            // Over one frame the drop moves 6 px; the third argument compares to 3 decimal places.
            Assert.Equal(6, Math.Sqrt(dx * dx + dy * dy), 3);
            // This is the cosine between the drop's step and the line to the mouse in scene
            // coordinates, and above 0.99 means within about 8 degrees of it.
            Assert.True((dx * tx + dy * ty) / (6 * Math.Sqrt(tx * tx + ty * ty)) > 0.99);

            var drops = new HashSet<WaterDrop> { drop };
            // Clicks alternate with empty frames so each one is a fresh press, and each new drop
            // is collected right after its click, before it can leave the scene.
            for (int i = 0; i < 50; i++)
            {
                TestGame.Step(1, "Mouse:Left");
                drops.UnionWith(room.GetEntities<WaterDrop>());
                TestGame.Step(1);
            }
            Assert.Equal(0, Global.WaterBullets);
            // The first drop plus 49 more uses the water from 49 to 0, so the last click throws
            // nothing and 50 distinct drops were seen.
            Assert.Equal(50, drops.Count);
        }

        [Fact]
        public void WithoutPushingTheCartJumpTakesNoMopAndFireThrowsNothing()
        {
            var room = Hallway();
            Cart cart = CartIn(room);
            Global.player.X = cart.X;
            Global.player.Y = cart.Y;

            TestGame.Step(1, "Space");
            TestGame.Step(1, "Mouse:Left");
            TestGame.Step(1);

            Assert.False(Global.UsingMop);
            Assert.Empty(room.GetEntities<WaterDrop>());
            // Standing on the cart without having grabbed it, Space takes no mop, the click throws
            // nothing and the water stays at 50.
            Assert.Equal(50, Global.WaterBullets);
        }

        [Fact]
        public void JumpAtTheCartPutsTheMopBackAndRefillsTheWater()
        {
            var room = Hallway();
            Grab(room);
            TestGame.Step(1, "Space");
            TestGame.Step(1);
            TestGame.Step(1, "Mouse:Left");
            TestGame.Step(1);
            Assert.Equal(49, Global.WaterBullets);

            // The empty frame before this one lets Space go, so this press counts at the cart and
            // puts the mop back.
            string[] printed = TestGame.Step(1, "Space");

            Assert.False(Global.UsingMop);
            Assert.Equal(50, Global.WaterBullets);
            Assert.Contains(Sploosh, printed);
        }

        [Fact]
        public void AwayFromTheCartJumpKeepsTheMopOut()
        {
            var room = Hallway();
            Grab(room);
            TestGame.Step(1, "Space");
            TestGame.Step(1);
            TestGame.Step(1, "E");
            TestGame.Step(25);
            // After 25 frames of rolling the cart is far to the right, so x 400 is away from it,
            // and a low water count shows no refill.
            Global.player.X = 400;
            Global.WaterBullets = 3;

            string[] printed = TestGame.Step(1, "Space");

            Assert.True(Global.UsingMop);
            Assert.Equal(3, Global.WaterBullets);
            Assert.DoesNotContain(Sploosh, printed);
        }

        [Fact]
        public void AWaterDropLeavesAtAWallOrTheMapEdgeAndFliesOnElsewhere()
        {
            TestGame.Start();
            var room = TestGame.Enter(new RightHallway("start"));
            // Angle 0 flies left, pi flies right.
            var intoWall = room.Add(new WaterDrop(30, 500, 0));
            var offMap = room.Add(new WaterDrop(1450, 500, Math.PI));
            var open = room.Add(new WaterDrop(700, 400, 0));

            TestGame.Step(3);

            // Only the drop fired into open floor is still in the scene, because the drops at the
            // wall and at the map edge have left.
            var left = room.GetEntities<WaterDrop>();
            Assert.DoesNotContain(intoWall, left);
            Assert.DoesNotContain(offMap, left);
            Assert.Contains(open, left);
        }
    }
}
