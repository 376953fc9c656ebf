/*
 * Builds the future-lab level scene from its Tiled map and places the player, HUD text, objective
 * banner, cart, props and carried items according to global game-state flags. The constructor
 * turns each Tiled layer into one of four Otter tilemaps, and tiles on "Layer 1" also become solid
 * cells in a grid collider. Begin centres the camera on the player once the scene starts. Update
 * defers shared level logic to Shared.LevelUpdate while the ToPause group is unpaused, and swaps
 * to the lose screen when either health value drops to zero.
 */
using Otter;
using System.Collections.Generic;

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
    class FutureLab : Scene
    {
        public const int _width = 4320;
        public const int _height = 1920;
        public bool AddedNextItem { get; private set; }
        bool _addGlobalUI = true;

        /// <summary>
        /// The map is loaded when the field initialisers run, before the constructor body, so the
        /// constructor can read its layers right away.
        /// </summary>
        public TmxMap tmxMap = new TmxMap(Assets.FUTURELAB);
        public GridCollider grid = null;
        /// <summary>
        /// Set once an objective banner is written, so a later true food-item flag cannot draw a
        /// second banner over the first.
        /// </summary>
        private bool one;

        public Tilemap layerOne = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerTwo = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerThree = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);
        public Tilemap layerFour = new Tilemap(Assets.TILEFILE, _width, _height, GRID_WIDTH, GRID_HEIGHT);

        public FutureLab(string doorCameIn = "") : base()
        {
            // The collider spans the whole level in grid-sized cells, and only "Layer 1" tiles
            // mark cells solid; an entity is added to carry it into the scene.
            grid = new GridCollider(_width, _height, GRID_WIDTH, GRID_HEIGHT, WALL);
            Entity c = new Entity(0, 0, null, grid, "");

            Add(c);
            // Indexing Layers[0] to Layers[3] requires the map to have at least four layers, or
            // these lines throw.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;

            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                TmxLayer layer = tmxMap.Layers[i];

                // AddLayer receives Count - i, so with four layers the first one in the file gets
                // 4 and the last gets 1.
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
                        // Tiled stores tiles row by row, so on a 100-tile-wide map cell (3, 2) is
                        // at 2 * 100 + 3 = 203.
                        int index = y * tmxMap.Width + x;
                        if (layer.Name == "Layer 1")
                        {
                            // A GID of 0 is an empty cell in Tiled, and the remaining GIDs are
                            // 1-based, so GID 5 draws tileset frame 4.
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


            // Graphics are added from layerFour to layerOne, which fixes the stacking of the four
            // tilemaps.
            AddGraphic(layerFour);
            AddGraphic(layerThree);
            AddGraphic(layerTwo);
            AddGraphic(layerOne);

            cam = new ThatsCrazyWhat.Utility.Camera(100, 2.0f);


            // Entering through the lower right door places the player at the left edge near that
            // door; any other entry uses the default spot.
            if (doorCameIn == "rightLowerDoor")
                player = new Player(32, 890);
            else
                player = new Player(720, 280);


            Add(player);



            Add(new PlayerHealth(5, 440));
            // Each label is written twice, one pixel apart on adjacent layers, in two colours to
            // give it an outlined look.
            WriteWord(3, 439, "Health:", Color.Red, 1.0f, -101, this);
            WriteWord(4, 440, "Health:", Color.Black, 1.0f, -100, this);


            Add(new WaterBulletsRemaining(560, 10));
            WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41, 182, 246, 255), 1.0f, -101, this);

            // The third item is checked first, so if both flags are set only the microwave banner
            // appears.
            if (ThirdFoodItem && !one)
            {
                one = true;
                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);


                WriteWordUI(99, 9, "1 Microwave", Color.Gold, 1.0f, -101, this);
                WriteWordUI(100, 10, "1 Microwave", Color.Black, 1.0f, -100, this);
            }


            if (FourthFoodItem && !one)
            {
                one = true;
                WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
                WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);

                WriteWordUI(99, 9, "1 Jet Airplane", Color.White, 1.0f, -101, this);
                WriteWordUI(100, 10, "1 Jet Airplane", Color.Black, 1.0f, -100, this);
            }

            // A cart being pushed arrives with the player near the entrance. Otherwise a
            // remembered position is restored only for this map, and an X of 0 counts as no
            // remembered cart.
            if (IsCartBeingPushed)
                Add(new Cart(31, 738));
            else if (MemoryCartX != 0 && CartIsOnThisMap == "FutureLab")
                Add(new Cart(MemoryCartX, MemoryCartY));

            Add(new LabSideDoor(-16, 896));

            // The microwave sits on the table only until it is picked up; after that it is carried
            // with the player.
            if(ThirdFoodItem && !PickedUpMicrowave)
            Add(new Microwave(170, 536));

            Add(new Table(133, 544));

            Add(new AnneBelleHealth(300, 440));
            WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1.0f, -101, this);
            WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1.0f, -100, this);

            if (GetOut)
            {
                // During the escape the alien appears 50 pixels left of the player, and the
                // countdown display is shown.
                Add(new AnneBelle(PlayerX - 50, PlayerY));
                Add(new CountDownTimerDisplay(350, 10));
            }

            if (PickedUpPlane && FourthFoodItem)
            {
                Add(new WorstPlaneEver(PlayerX, PlayerY, true));
            }



            Add(cam);
            Add(new ThatsCrazyWhat.entities.PausePerson());
        }

        public override void Begin()
        {
            base.Begin();
            // The camera is centred only after base.Begin, so it uses the player position in
            // effect at scene start.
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

                // Losing either health pool replaces this scene with the lose screen; the check
                // only runs while the scene is not paused.
                if (Global.AnneBelleHealth <= 0 || Global.PlayerHealth <= 0)
                {
                    GAME.RemoveScene();
                    GAME.AddScene(new LoseScreen());
                }
            }
        }

        /// <summary>
        /// Removes every NumbersUI entity currently in this scene.
        /// </summary>
        public void RemoveText()
        {
            List<NumbersUI> nums = GetEntities<NumbersUI>();

            foreach (NumbersUI num in nums)
            {
                num.RemoveSelf();
            }

        }

        public override void Render()
        {
            base.Render();
        }

    }
}
