/*
 * Builds the hangar level from a Tiled map, then updates its objective prompts frame by frame. The
 * constructor loads the map's layers into four tilemaps and a wall grid. It also places the player
 * by entry door, adds the HUD, restores a pushed or remembered cart, and picks the spaceship and
 * alien setup from the Global story flags. Update runs the shared level logic while the pause
 * group is running and switches to the lose screen when either health reaches zero. It also
 * watches Global flags to rewrite the "Feed Her" or "Lead Her" prompt and open doors, once per
 * stage. Most state lives in Global, so this scene reads and writes the same flags as Rally.
 */
using Otter;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.effects;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.objects;

namespace ThatsCrazyWhat.scenes.Levels
{
    class Hanger : Scene
    {
        /// <summary>
        /// Level size in pixels; it sizes the wall grid and all four tilemaps, so it must cover the
        /// Tiled map's cell count times the grid cell size.
        /// </summary>
        public const int _width = 4320;
        public const int _height = 1920;

        /// <summary>
        /// Parsed when the scene is built; the constructor indexes Layers[0] to Layers[3] directly,
        /// so the map needs at least four layers.
        /// </summary>
        public TiledSharp.TmxMap tmxMap = new TiledSharp.TmxMap(Assets.LEVELONE);
        public GridCollider grid = null;
        public Tilemap layerOne = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerTwo = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerThree = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerFour = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        bool _addGlobalUI = true;
        bool one;
        bool _addHealth;
        /// <summary>
        /// Per-instance one-shot flags: each gates a block in Update so it runs on a single frame,
        /// and a new Hanger starts them false again, so prompts are rebuilt on each entry.
        /// </summary>
        bool activateFirstFoodItem;
        bool _addedSecondFoodItem;
        bool _addedThirdFoodItem;
        bool _addedExitStrategy;
        bool _addedFourthFoodItem;

        public Hanger(string doorCameIn = "") : base(0, 0)
        {

            // The wall grid uses the same cell size as the tilemaps, so tile x, y maps straight to
            // grid cell x, y; it sits on a bare entity so it is part of the scene.
            grid = new GridCollider(_width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT, Global.WALL);
            Entity gridEnt = new Entity(0, 0, null, grid);
            Add(gridEnt);

            //Layers
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // Each Tiled layer is routed by name: "Layer 1" to "Layer 3" fill the matching
            // tilemaps and any other name goes into layerFour. The depth passed to AddLayer is
            // Count - z, so with four layers the first gets 4 and the last gets 1. The default
            // names above are taken by fixed index in reverse order.
            for (int z = 0; z < tmxMap.Layers.Count; z++)
            {
                TiledSharp.TmxLayer layer = tmxMap.Layers[z];

                if (layer.Name == "Layer 1")
                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - z);
                else if (layer.Name == "Layer 2")
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - z);
                else if (layer.Name == "Layer 3")
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - z);
                else
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - z);

                for (int x = 0; x < tmxMap.Width; x ++)
                {
                    for (int y = 0; y < tmxMap.Height; y ++)
                    {
                        // Tiled stores tiles row by row, so cell (x, y) sits at y * Width + x;
                        // with a width of 10, cell (3, 2) is index 23.
                        int index = y * tmxMap.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            // Gid 0 is Tiled's empty cell, so it is skipped; other Gids are
                            // shifted down by one before use as the tile index.
                            if (layer.Tiles[index].Gid != 0)
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
                            // Every filled cell on Layer 1 also becomes a solid wall cell, so
                            // collision follows that layer's art exactly; the other layers are
                            // only drawn.
                            if (layer.Tiles[index].Gid != 0)
                                //Collidable Walls Gid
                                grid.SetTile(x, y, true);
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

            //these layers control index
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            Global.cam = new Camera(100, 2);
            // Entry via "leftDoor" spawns the player at 1375, 339, near the side door at 1408,
            // 352; any other value, including the default empty string, uses 720, 280.
            if (doorCameIn == "leftDoor")
                Global.player = new Player(1375, 339);
            else
                Global.player = new Player(720, 280);
            Add(Global.player);
            Add(new PlayerHealth(5, 440));
            // Each label is written twice, one pixel apart at depths -101 and -100, once in color
            // and once in black; the same pairing is used for each HUD label below.
            Global.WriteWord(3, 439, "Health:", Color.Red, 1, -101, this);
            Global.WriteWord(4, 440, "Health:", Color.Black, 1, -100, this);
            Add(new WaterBulletsRemaining(560, 10));
            Global.WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41, 182, 246, 255), 1, -101, this);
            Global.WriteWord(550, 10, "WaterDrops:", Color.Black, 1, -100, this);

            // one is always false at this point, since fields start false, so this runs whenever
            // the first food stage is active.
            if (Global.FirstFoodItem == true && one == false)
            {
                one = true;
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 Crate", Color.FromBytes(168, 112, 64, 255), 1, -101, this);
                Global.WriteWordUI(100, 10, "1 Crate", Color.Black, 1, -100, this);
            }

            // A cart being pushed follows the player through the door and appears at the leftDoor
            // spawn point; otherwise a cart left on this map is restored at its remembered
            // position, with a MemoryCartX of 0 read as no stored cart.
            if (Global.IsCartBeingPushed)
                Add(new Cart(1375, 339));
            else if (Global.MemoryCartX != 0 && Global.CartIsOnThisMap == "Hanger")
                Add(new Cart(Global.MemoryCartX, Global.MemoryCartY));


            // Lights every 100 pixels across the first 1440 pixels: x = 0, 100, ..., 1400, fifteen
            // in all.
            for (int i = 0; i < 1440; i += 100)
            {
                Add(new LightingInHangar(i, 0));
            }

            Add(new HangerSideDoor(1408, 352));

            Add(new WorstPlaneEver(100, 100, false));
            Add(new WorstPlaneEver(400, 100, false));
            Add(new WorstPlaneEver(900, 100, false));
            Add(new WorstPlaneEver(1200, 100, false));
            Add(new WorstPlaneEver(100, 400, false));
            Add(new WorstPlaneEver(100, 650, false));
            Add(new WorstPlaneEver(850, 450, false));
            Add(new WorstPlaneEver(950, 700, false));

            // Three story states: before the crash the ship starts at 1440, -50. After the crash
            // and before GetOut, the ship sits at 626, 388 with the PersonOfInterest and the alien
            // health bar. Once GetOut is set, AnneBelle appears at the side door with the
            // countdown display at 400, 10.
            if (!Global.IsUFOCrashed)
                Add(new SpaceShip(1440, -50));
            else if (!Global.GetOut)
            {
                Add(new SpaceShip(626, 388));
                Add(new PersonOfInterest(736, 448));
                // Marks the health bar as added, so the crash block in Update does not add a
                // second one.
                _addHealth = true;
                Add(new AnneBelleHealth(300, 440));
                Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
            }
            else
            {
                Add(new AnneBelle(1375, 339));
                Add(new CountDownTimerDisplay(400, 10));
            }

            // Each picked-up item whose stage is active is re-created at the player's stored
            // position, passing true where the placed planes above pass false.
            if (Global.PickedUpCrate == true && Global.FirstFoodItem == true)
            {
                Add(new Crate(Global.PlayerX, Global.PlayerY, true));
            }
            if (Global.PickedUpPresident == true && Global.SecondFoodItem == true)
            {
                Add(new President(Global.PlayerX, Global.PlayerY, true));
            }
            if (Global.PickedUpMicrowave == true && Global.ThirdFoodItem == true)
            {
                Add(new Microwave(Global.PlayerX, Global.PlayerY, true));
            }
            if (Global.PickedUpPlane == true && Global.FourthFoodItem == true)
            {
                Add(new WorstPlaneEver(Global.PlayerX, Global.PlayerY, true));
            }

            Add(Global.cam);
            Add(new PausePerson());
        }

        public override void Begin()
        {
            base.Begin();
            // Runs after base.Begin, so the camera, already added in the constructor, is moved to
            // the stored player position before the first update.
            Global.cam.adjustToPlayer(Global.MW, Global.MH, Global.PlayerX, Global.PlayerY);
        }

        public override void Update()
        {
            base.Update();

            // Level logic and the lose check only run while the ToPause group is running, so a
            // paused game cannot trigger a loss; either health at zero or below removes this scene
            // and adds LoseScreen.
            if (!IsGroupPaused((int)Global.Group.ToPause))
            {
                if (_addGlobalUI == true)
                {
                    _addGlobalUI = false;
                }

                Shared.LevelUpdate(Global.GAME.Scene);

                if (Global.AnneBelleHealth <= 0 || Global.PlayerHealth <= 0)
                {
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new LoseScreen());
                }
            }

            // Handles a crash that happens while in the hangar: the constructor only sets
            // _addHealth in its crashed branch. This block therefore adds the alien health bar
            // and, in the first food stage, the crate prompt, exactly once.
            if (Global.IsUFOCrashed == true && _addHealth == false && Global.GetOut == false)
            {
                if (Global.FirstFoodItem == true && activateFirstFoodItem == false)
                {
                    activateFirstFoodItem = true;
                    Global.FirstFoodItem = true;
                }

                _addHealth = true;
                Add(new AnneBelleHealth(300, 440));
                Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                if (Global.FirstFoodItem == true)
                {
                    Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                    Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                    Global.WriteWordUI(99, 9, "1 Crate", Color.FromBytes(168, 112, 64, 255), 1, -101, this);
                    Global.WriteWordUI(100, 10, "1 Crate", Color.Black, 1, -100, this);
                }
            }

            // Each later stage fires once per Hanger instance. If several stage flags are already
            // true on entry, all their blocks run on the first frame in order, and the last one's
            // prompt remains, since each calls RemoveText first. The second and third stages open
            // the right door; the fourth sets IsPlaneActive.
            if (Global.SecondFoodItem == true & _addedSecondFoodItem == false)
            {
                _addedSecondFoodItem = true;
                RemoveText();
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 President", Color.Red, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 President", Color.Black, 1, -100, this);
                Global.RightDoorActive = true;
            }
            if (Global.ThirdFoodItem == true & _addedThirdFoodItem == false)
            {
                _addedThirdFoodItem = true;
                RemoveText();
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 Microwave", Color.Gold, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 Microwave", Color.Black, 1, -100, this);
                Global.RightDoorActive = true;
            }
            if (Global.FourthFoodItem == true & _addedFourthFoodItem == false)
            {
                _addedFourthFoodItem = true;
                RemoveText();
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 Jet Airplane", Color.White, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 Jet Airplane", Color.Black, 1, -100, this);
                Global.IsPlaneActive = true;
            }
            // Leave phase: switches the prompt to leading her out and opens the lower left door.
            if (Global.GetOut == true && _addedExitStrategy == false)
            {
                _addedExitStrategy = true;
                RemoveText();
                Global.WriteWord(9, 9, "Lead Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Lead Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "Get Out; Find Her Dropship Zone!", Color.Cyan, 1, -101, this);
                Global.WriteWordUI(100, 10, "Get Out; Find Her Dropship Zone!", Color.Black, 1, -100, this);
                Global.LeftLowerDoorActive = true;
                // One added on entry during the leave phase, at x 400, is kept; each would count down.
                if (GetEntities<CountDownTimerDisplay>().Count == 0)
                    Add(new CountDownTimerDisplay(350, 10));
            }
        }

        /// <summary>
        /// Called before each new prompt is written; removes every NumbersUI entity in the scene,
        /// whichever code added it.
        /// </summary>
        public void RemoveText()
        {
            var text = GetEntities<ThatsCrazyWhat.ui.NumbersUI>();
            foreach (ThatsCrazyWhat.ui.NumbersUI entity in text)
            {
                entity.RemoveSelf();
            }
        }

        public override void Render()
        {
            base.Render();
        }
    }
}
