/*
 * Builds the rally level from its own Tiled map in the same way as Hanger: four tilemaps are fed
 * by layer name, and Layer 1 tiles also mark wall cells. The constructor reads the Global story
 * flags to place the player by entry door and show the current food prompt. It also restores the
 * cart, adds the president at the podium, and adds crowds of agents and civilians. Update only
 * runs the shared level logic and the lose check; unlike Hanger, it does not react to flags
 * changing while the scene is open.
 */
using Otter;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.effects;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.objects;

namespace ThatsCrazyWhat.scenes.Levels
{
    class Rally : Scene
    {
        public const int _width = 4320;
        public const int _height = 1920;

        public TiledSharp.TmxMap tmxMap = new TiledSharp.TmxMap(Assets.RALLY);
        public GridCollider grid = null;
        public Tilemap layerOne = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerTwo = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerThree = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerFour = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        bool _addGlobalUI = true;
        bool one;
        public bool AddedNextItem { get; private set; }

        public Rally(string doorCameIn = "") : base(0, 0)
        {

            grid = new GridCollider(_width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT, Global.WALL);
            Entity gridEnt = new Entity(0, 0, null, grid);
            Add(gridEnt);

            //Layers
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name;
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name;
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name;
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name;
            // Layers are routed by name, with any unlisted name going into layerFour, and given
            // depth Count - z; the index y * Width + x follows Tiled's row-by-row order.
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

                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        int index = y * tmxMap.Width + x;

                        if (layer.Name == "Layer 1")
                        {
                            // Gid 0 is an empty cell and is skipped; filled Layer 1 cells are both
                            // drawn and made solid.
                            if (layer.Tiles[index].Gid != 0)
                                layerOne.SetTile(x, y, layer.Tiles[index].Gid - 1, layer.Name);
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
            // Coming in from "rightDoor" puts the player at 31, 339 on the left edge, near
            // RallySideDoor at -16, 352; in the leave phase, AnneBelle arrives at the same spot
            // with a countdown at 350, 10.
            if (doorCameIn == "rightDoor")
            {
                Global.player = new Player(31, 339);
                if (Global.GetOut == true)
                {
                    Add(new AnneBelle(31, 339));
                    Add(new CountDownTimerDisplay(350, 10));
                }
            }
            else
                Global.player = new Player(720, 280);
            Add(Global.player);
            Add(new PlayerHealth(5, 440));
            Global.WriteWord(3, 439, "Health:", Color.Red, 1, -101, this);
            Global.WriteWord(4, 440, "Health:", Color.Black, 1, -100, this);
            Add(new WaterBulletsRemaining(560, 10));
            Global.WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41, 182, 246, 255), 1, -101, this);

            // one makes these prompts exclusive: only the first active stage in the order second,
            // third, fourth is written. For example, with both SecondFoodItem and ThirdFoodItem
            // true, only the President prompt shows and RightLowerDoorActive is left unchanged.
            if (Global.SecondFoodItem == true && one == false)
            {
                one = true;
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 President", Color.Red, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 President", Color.Black, 1, -100, this);
            }
            if (Global.ThirdFoodItem == true && one == false)
            {
                one = true;
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 Microwave", Color.Gold, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 Microwave", Color.Black, 1, -100, this);
                Global.RightLowerDoorActive = true;
            }
            if (Global.FourthFoodItem == true && one == false)
            {
                one = true;
                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);
                Global.WriteWordUI(99, 9, "1 Jet Airplane", Color.White, 1, -101, this);
                Global.WriteWordUI(100, 10, "1 Jet Airplane", Color.Black, 1, -100, this);
            }

            // A pushed cart arrives at 31, 338, beside the player; otherwise a cart remembered on
            // Rally is restored, with a MemoryCartX of 0 treated as none.
            if (Global.IsCartBeingPushed)
                Add(new Cart(31, 338));
            else if (Global.MemoryCartX != 0 && Global.CartIsOnThisMap == "Rally")
                Add(new Cart(Global.MemoryCartX, Global.MemoryCartY));

            Add(new RallySideDoor(-16, 352));
            // Unlike Hanger, the alien health bar is added on every entry, whatever the story
            // flags.
            Add(new AnneBelleHealth(300, 440));
            Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this);
            Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this);

            // Agents spawn only in the leave phase and only when no food prompt was written above;
            // fifty are placed at random between x 39 and 322 and y 244 and 380.
            if (Global.GetOut == true && one == false)
            {
                one = false;
                for (int i = 0; i < 50; i++)
                {
                    Add(new Agent(Rand.Int(39, 322), Rand.Int(244, 380)));
                }
            }

            // The president stands at the podium during the second stage; in the fourth stage a
            // picked-up plane is re-created at the player's stored position.
            if (Global.SecondFoodItem == true)
                Add(new President(220, 240, false));

            Add(new Podium(220, 270));

            if (Global.PickedUpPlane == true && Global.FourthFoodItem == true)
            {
                Add(new WorstPlaneEver(Global.PlayerX, Global.PlayerY, true));
            }

            //Civilians
            for (int i = 0; i < 200; i++)
            {
                // Two hundred civilians are placed at random between x 38 and 311 and y 480 and
                // 800, so their positions differ on each entry.
                Add(new Civilian(Rand.Int(38, 311), Rand.Int(480, 800)));
            }

            Add(Global.cam);
            Add(new PausePerson());
        }

        public override void Begin()
        {
            base.Begin();
            // As in Hanger, the camera is moved to the stored player position once the scene is
            // active.
            Global.cam.adjustToPlayer(Global.MW, Global.MH, Global.PlayerX, Global.PlayerY);
        }

        public override void Update()
        {
            base.Update();

            // While not paused, runs the shared level logic and switches to LoseScreen when the
            // alien or player health is zero or less; no prompt or door changes happen here.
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
        }

        /// <summary>
        /// Same as Hanger.RemoveText: removes every NumbersUI entity in this scene.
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
