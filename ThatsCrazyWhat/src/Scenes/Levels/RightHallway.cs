/*
 * Builds the right-hallway hub scene, which connects the hangar, rally, lab and courtyard doors,
 * from its Tiled map. The constructor loads the map's four layers into Otter tilemaps and builds a
 * collider from "Layer 1". It then picks the player's spawn point from the door the player came
 * through and writes at most one objective banner, chosen from the global progress flags. Setting
 * an objective can unlock the matching door flag, and the escape stage fills the hall with agents.
 * Lights, doors, crates and any carried items are added after that. Begin and Update behave as in
 * the other levels: the camera is centred on the player, shared level logic runs while unpaused,
 * and either health reaching zero leads to the lose screen.
 */
using Otter;

using static ThatsCrazyWhat.Global;
using TiledSharp;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.effects;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.objects;

namespace ThatsCrazyWhat.scenes.Levels
{
    class RightHallway : Scene
    {
        public const int _width = 4320;
        public const int _height = 1920;
        bool _addGlobalUI = true;

        public TmxMap tmxMap = new TmxMap(Assets.RIGHTHALLWAY);
        public GridCollider grid = null;
        

        public Tilemap layerOne = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerTwo = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerThree = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerFour = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        /// <summary>
        /// Becomes true once an objective banner is written, so the flags are checked in priority
        /// order: first, second, third and fourth food item, then the escape.
        /// </summary>
        private bool one;

        public RightHallway(string cameFromHere = "") : base()
        {


            // Tiles on "Layer 1" become solid collider cells; the other three layers are only
            // drawn.
            grid = new GridCollider(_width, _height, GRID_WIDTH, GRID_HEIGHT, WALL);
            Entity c = new Entity(0, 0, null, grid, "");

            Add(c);
            // Layers[0] to Layers[3] are read directly, so the hallway map must have at least four
            // layers.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];

                // Any layer not named Layer 1, 2 or 3 is added to layerFour. AddLayer receives
                // Count - i, so earlier layers in the file get larger values.
                if (layer.Name == "Layer 1")
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                else if (layer.Name == "Layer 2")
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                else if (layer.Name == "Layer 3")
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);
                else
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);

                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // The tile index is row-major: for a 100-tile-wide map, column 3 of row 2
                        // is tile 203.
                        int index = y * tmxMap.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            // Zero GIDs are empty cells and are skipped; other GIDs are 1-based,
                            // so GID - 1 selects the tileset frame.
                            if (layer.Tiles[index].Gid != 0)
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);

                            if (layer.Tiles[index].Gid != 0)
                                grid.SetTile(x, y);
                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[index].Gid != 0)
                                layerTwo.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }
                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[index].Gid != 0)
                                layerThree.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                        }
                        else if (layer.Tiles[index].Gid != 0)
                            layerFour.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                    }
                }
            }


            // Tilemaps are added from layerFour down to layerOne, and this order sets how they
            // overlap.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            cam = new ThatsCrazyWhat.Utility.Camera(100, 2.0f);


            // Each door spawns the player just inside it. During the escape the alien appears one
            // pixel beside the player. An empty or unknown value, including "start", uses (720,
            // 760).
            if (cameFromHere == "hangerDoor")
            {
                player = new Player(621, 261);

                if(GetOut)
                Add(new AnneBelle(620, 261));
            }
            else if (cameFromHere == "rallyDoor")
            {
                player = new Player(736, 261);

                if (GetOut)
                    Add(new AnneBelle(737, 261));
            }

            else if (cameFromHere == "labDoor")
            {
                player = new Player(736, 619);

                if (GetOut)
                    Add(new AnneBelle(737, 619));
            }

            else if (cameFromHere == "courtyardDoor")
            {
                player = new Player(621, 619);

                if (GetOut)
                    Add(new AnneBelle(620, 619));
            }
            else
                player = new Player(720, 760);


            Add(player);



            Add(new PlayerHealth(5, 440));
            // Labels are drawn twice, one pixel apart on adjacent layers, in two colours to give
            // an outlined look.
            WriteWord(3, 439, "Health:", Color.Red, 1.0f, -101, this);
            WriteWord(4, 440, "Health:", Color.Black, 1.0f, -100, this);


            Add(new WaterBulletsRemaining(560, 10));
            WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41, 182, 246, 255), 1.0f, -101, this);

            // The first food item wins over every later flag because it sets the one guard first.
            if (FirstFoodItem && !one)
            {
                one = true;
                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);


                WriteWordUI(99, 9, "1 Crate", Color.FromBytes(168, 112, 64, 255), 1.0f, -101, this);
                WriteWordUI(100, 10, "1 Crate", Color.Black, 1.0f, -100, this);
            }

            if (SecondFoodItem && !one)
            {
                one = true;

                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);


                WriteWordUI(99, 9, "1 President", Color.Red, 1.0f, -101, this);
                WriteWordUI(100, 10, "1 President", Color.Black, 1.0f, -100, this);

                // The right door is unlocked only when the president objective is the banner
                // shown.
                RightDoorActive = true;
            }

            if (ThirdFoodItem && !one)
            {
                one = true;
                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);


                WriteWordUI(99, 9, "1 Microwave", Color.Gold, 1.0f, -101, this);
                WriteWordUI(100, 10, "1 Microwave", Color.Black, 1.0f, -100, this);

                // The lower right door is unlocked only when the microwave objective is the banner
                // shown; if an earlier flag is also true, the door flag stays as it was.
                RightLowerDoorActive = true;
            }


            if (FourthFoodItem && !one)
            {
                one = true;
                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);

                WriteWordUI(99, 9, "1 Jet Airplane", Color.White, 1.0f, -101, this);
                WriteWordUI(100, 10, "1 Jet Airplane", Color.Black, 1.0f, -100, this);
            }

          
            // The escape banner shows only if no food-item flag took the banner slot.
            if (GetOut && !one)
            {
                one = true;
                WriteWord(9, 9, "Lead Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Lead Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);

                WriteWordUI(99, 9, "Get Out; Find Her Dropship Zone!", Color.Cyan, 1.0f, -101, this);
                WriteWordUI(100, 10, "Get Out; Find Her Dropship Zone!", Color.Black, 1.0f, -100, this);

                // Spawns 100 agents at random points within x 643 to 759 and y 329 to 564, which
                // is the stretch between the two door columns.
                for (int i = 0; i < 100; i++)
                {
                    Add(new Agent(Rand.Int(643, 759), Rand.Int(329, 564)));
                }

                Add(new CountDownTimerDisplay(350, 10));
            }


            // The alien health bar is shown only after the UFO crash flag is set.
            if(IsUFOCrashed)
            {
                Add(new AnneBelleHealth(300, 440));
                WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);
            }
                

            // Each carried item is recreated at the player's position, already attached, but only
            // while its food-item flag is still set.
            if (PickedUpPresident && SecondFoodItem)
            {
                Add(new President(PlayerX, PlayerY, true));
            }

            if (PickedUpMicrowave && ThirdFoodItem)
            {
                Add(new Microwave(PlayerX, PlayerY,true));
            }

            if (PickedUpPlane && FourthFoodItem)
            {
                Add(new WorstPlaneEver(PlayerX, PlayerY, true));
            }

            // A pushed cart follows the player in beside the hangar-door spawn at (621, 261). The
            // opening "start" entry places the cart mid-hall. Otherwise a remembered position is
            // used for this map, and an X of 0 means no remembered cart.
            if (IsCartBeingPushed)
                Add(new Cart(620, 262));
            else if(cameFromHere == "start")
                Add(new Cart(720, 500));

            else if (MemoryCartX != 0 && CartIsOnThisMap == "RightHallway")
                Add(new Cart(MemoryCartX, MemoryCartY));

            // The spinning lights form two columns, at x 620 and x 785, at the same six heights.
            Add(new SpinningLight(620, 60));
            Add(new SpinningLight(620, 250));
            Add(new SpinningLight(620, 310));
            Add(new SpinningLight(620, 580));
            Add(new SpinningLight(620, 650));
            Add(new SpinningLight(620, 800));

            Add(new SpinningLight(785, 60));
            Add(new SpinningLight(785, 250));
            Add(new SpinningLight(785, 310));
            Add(new SpinningLight(785, 580));
            Add(new SpinningLight(785, 650));
            Add(new SpinningLight(785, 800));

            Add(new LeftDoor(592, 272));
            Add(new RightDoor(768, 272));

            Add(new LeftLowerDoor(592, 608));
            Add(new RightLowerDoor(768, 608));



            Add(new BloomTest(592,172));


            Add(new Crate(680, 60));
            Add(new Crate(700, 70));

            // This third crate is left out once the second food item stage is reached.
            if(!SecondFoodItem)
            Add(new Crate(650, 50));

            Add(cam);
            Add(new ThatsCrazyWhat.entities.PausePerson());
        }

        public override void Begin()
        {
            base.Begin();
            // The camera is aligned only after base.Begin, so it uses the player position in
            // effect at the start of the scene.
            cam.adjustToPlayer(MW, MH, PlayerX, PlayerY);
        }

        public override void Update()
        {
            base.Update();

            if (!IsGroupPaused((int)Group.ToPause))
            {
                if (_addGlobalUI)
                {
                    _addGlobalUI = false;
                }

                ThatsCrazyWhat.Shared.LevelUpdate(GAME.Scene);

                // The lose check runs after shared level logic and only while unpaused; when it
                // fires, this scene is replaced by the lose screen.
                if (Global.AnneBelleHealth <= 0 || Global.PlayerHealth <= 0)
                {
                    GAME.RemoveScene();
                    GAME.AddScene(new LoseScreen());
                }
            }
        }

        public override void Render()
        {
            base.Render();
        }

    }
}
