/*
 * Builds a playable level from a Tiled map and keeps its objective text in step with shared game
 * flags. The constructor reads each map layer into one of four tilemaps and turns the non-empty
 * tiles of "Layer 1" into wall cells of a grid collider. It then places the player by the door
 * name passed in and adds enemies, HUD readouts and any carried item, all driven by fields on
 * Global. Begin moves the camera to the player. Update runs the shared level logic, switches to
 * LoseScreen when either health reaches zero, and rewrites the objective text once per flag after
 * RemoveText clears NumbersUI entities.
 */
using System.Collections.Generic;
using System.Linq;

using Otter;
using ThatsCrazyWhat.scenes;
using ThatsCrazyWhat.scenes.Levels;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.entities.enemies;
using ThatsCrazyWhat.Utility;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.objects;
using TiledSharp;


namespace ThatsCrazyWhat.scenes.Levels
{
    /// <summary>
    /// Everything is set up in the constructor, so a fresh Courtyard is built on each entry, and
    /// the once-only flags below start false again on every visit.
    /// </summary>
    class Courtyard : Scene
    {

        public const int _width = 4320;   //Width of the map
        public const int _height = 1920; //Height of the map

        /// <summary>
        /// The map file is parsed when the scene object is created, before the constructor body
        /// runs, so its layers can be read there.
        /// </summary>
        public TmxMap tmxMap = new TmxMap(Assets.COURTYARD);

        /// <summary>
        /// Assigned in the constructor. Its cells use the Global grid size, so with 16-pixel cells
        /// the 4320 by 1920 map would be 270 by 120 cells.
        /// </summary>
        public GridCollider grid = null;   // colliders for things

        

        /// <summary>
        /// All four tilemaps share the tileset and the full map size. In the constructor, each one
        /// is filled from the Tiled layer chosen by name.
        /// </summary>
        public Tilemap layerOne = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerTwo = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerThree = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);
        public Tilemap layerFour = new Tilemap(Assets.TILEFILE, _width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT);


        /// <summary>
        /// Guards the opening "Feed Her" text in the constructor.
        /// </summary>
        bool once = false;
        /// <summary>
        /// Set the first time the UFO-crash branch of Update runs, so that branch acts only once
        /// per scene.
        /// </summary>
        bool _addHealth = false;
        bool _addGlobalUI = true;

        /// <summary>
        /// Each flag below records that the matching Global flag has already been acted on in this
        /// scene, so its text is written and its door or plane switched on in only one frame.
        /// </summary>
        bool _activateFirstFoodItem = false;
        bool _addedSecondFoodItem = false;
        bool _addedThirdFoodItem = false;
        bool _addedExitStrategy = false;
        bool _addedFourthFoodItem = false;


        /// <summary>
        /// doorCameIn picks the spawn point. Only "leftLowerDoor" is checked; any other value,
        /// including the default empty string, puts the player at 720, 280.
        /// </summary>
        public Courtyard(string doorCameIn = "")
            : base(0, 0)
        {




            // Cells set true below collide under the Global.WALL tag. The collider sits on an
            // entity at the origin, so its cells line up with map pixels.
            grid = new GridCollider(_width, _height, Global.GRID_WIDTH, Global.GRID_HEIGHT, Global.WALL); //Add collider to area; set collider for walls
            Entity _mapCollides = new Entity(0, 0, null, grid, "");


            Add(_mapCollides);


            // Default layer names are taken from the map layers in reverse index order. The
            // tilemap that receives a layer's tiles is still decided by name in the loop below.
            layerOne.DefaultLayerName = tmxMap.Layers[3].Name; //Name of specific layer
            layerTwo.DefaultLayerName = tmxMap.Layers[2].Name; //Name of specific layer
            layerThree.DefaultLayerName = tmxMap.Layers[1].Name; //Name of specific layer
            layerFour.DefaultLayerName = tmxMap.Layers[0].Name; //Name of specific layer



            // Each layer's depth value is the layer count minus its index, so in a four-layer map
            // index 0 gets 4 and index 3 gets 1. Any layer not named "Layer 1" to "Layer 3" falls
            // to layerFour, so any extra layers all share it.
            for (int i = 0; i < tmxMap.Layers.Count; i++)
            {
                // Grabs layer from the Tile Map file 
                TmxLayer layer = tmxMap.Layers[i];

                // Adds layers


                if (layer.Name == "Layer 1")

                    layerOne.AddLayer(layer.Name, tmxMap.Layers.Count - i);

                else if (layer.Name == "Layer 2")
                    layerTwo.AddLayer(layer.Name, tmxMap.Layers.Count - i);

                else if (layer.Name == "Layer 3")
                    layerThree.AddLayer(layer.Name, tmxMap.Layers.Count - i);


                else
                    layerFour.AddLayer(layer.Name, tmxMap.Layers.Count - i);



                // Basic formula for making a two dimentional array   
                for (int x = 0; x < tmxMap.Width; x++)
                {
                    for (int y = 0; y < tmxMap.Height; y++)
                    {
                        // Tiled stores tiles row by row, so the flat index is row times width plus
                        // column. In a map 10 tiles wide, the tile at x 3, y 2 is index 23.
                        int tile = y * tmxMap.Width + x;


                        // Checks to see what Layer is being Edited. First layer. Sets the tile if it is not Empty.  
                        if (layer.Name == "Layer 1")
                        {
                            // A gid of 0 marks an empty cell. Gids start at 1, so subtracting one
                            // gives the zero-based tileset index.
                            if (layer.Tiles[tile].Gid != 0)


                                layerOne.SetTile(x, y, layer.Tiles[tile].Gid - 1, layer.Name);   //Sets tile for visual display



                            // Only Layer 1 tiles become solid; tiles on the other layers are drawn
                            // but never block movement.
                            if (layer.Tiles[tile].Gid != 0)
                                grid.SetTile(x, y, true); //Sets Colliders for First Layer




                        }
                        else if (layer.Name == "Layer 2")
                        {
                            if (layer.Tiles[tile].Gid != 0)


                                layerTwo.SetTile(x, y, layer.Tiles[tile].Gid - 1, layer.Name);    //Sets tile for visual display







                        }

                        else if (layer.Name == "Layer 3")
                        {
                            if (layer.Tiles[tile].Gid != 0)


                                layerThree.SetTile(x, y, layer.Tiles[tile].Gid - 1, layer.Name); //Sets tile for visual display







                        }

                        else if (layer.Tiles[tile].Gid != 0)
                        {
                            // Reached for any layer name other than the three above, and only for
                            // non-empty tiles.
                            layerFour.SetTile(x, y, layer.Tiles[tile].Gid - 1, layer.Name); //Sets tile for visual display




                        }




                    }
                }
            }

            //Runs through each layer and adds and display all of them

            AddGraphic(layerFour);  
            AddGraphic(layerThree);  
            AddGraphic(layerTwo);  
            // The graphics are added in the reverse of the field order, so layerOne, which holds
            // the colliding tiles, is added last.
            AddGraphic(layerOne);


         



            // A new camera is stored in Global.cam on every entry. It is added to the scene near
            // the end of the constructor and positioned in Begin.
            Global.cam = new Camera(100, 2);


            if (doorCameIn == "leftLowerDoor")
            {
                
                Global.player = new Player(1375, 339);
                // With Global.GetOut set, entering through this door starts the escape phase. The
                // alien spawns on the player, 400 Agents are scattered at coordinates from
                // Rand.Int(64, 1376) and Rand.Int(64, 896), and a ship and a countdown display are
                // added.
                if (Global.GetOut)
                {
                    Add(new AnneBelle(1375, 339));

                    for (int i = 0; i < 400; i++)
                    {
                        Add(new Agent(Rand.Int(64,1376), Rand.Int(64, 896)));
                    }

                    Add(new GoodSpaceShip(720, -210));
                    Add(new CountDownTimerDisplay(350, 10));
                }
            }
            else
            Global.player = new Player(720, 280);
            Add(Global.player);

            Add(new PlayerHealth(5, 440));
            // Each label is written twice, one pixel apart, in different colours and with layer
            // arguments -101 and -100, so the two copies overlap with an offset.
            Global.WriteWord(3, 439, "Health:", Color.Red, 1, -101, this, 0, 10);
            Global.WriteWord(4, 440, "Health:", Color.Black, 1, -100, this, 0, 10);


            Add(new WaterBulletsRemaining(560, 10));
            Global.WriteWord(549, 9, "WaterDrops:", Color.FromBytes(41, 182, 246, 255), 1, -101, this, 0, 10);

            // When the first food objective is already active on entry, its text is written here
            // instead of waiting for the crash branch of Update.
            if (Global.FirstFoodItem)
            {

                if (!once)
                {

                    once = true;
                    Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                    Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);
                    Global.WriteWordUI(99, 9, "1 Crate", Color.FromBytes(168, 112, 64, 255), 1, -101, this, 0, 10);
                    Global.WriteWordUI(100, 10, "1 Crate", Color.Black, 1, -100, this, 0, 10);
                }

            }

            // A pushed cart comes in with the player; otherwise a remembered cart is restored only
            // if its saved map is "Courtyard" and its x is not zero.
            if (Global.IsCartBeingPushed)
                Add(new Cart(1375, 339));
            else if (Global.MemoryCartX != 0 && Global.CartIsOnThisMap == "Courtyard")
                Add(new Cart(Global.MemoryCartX, Global.MemoryCartY));

            Add(new CourtyardDoor(1408, 352));
            

            // Eight planes are placed at fixed points with false as the third argument, unlike the
            // carried plane added further down with true.
            Add(new WorstPlaneEver(100, 100, false));
            Add(new WorstPlaneEver(400, 100, false));
            Add(new WorstPlaneEver(900, 100, false));
            Add(new WorstPlaneEver(1200, 100, false));
            Add(new WorstPlaneEver(100, 400, false));
            Add(new WorstPlaneEver(100, 650, false));
            Add(new WorstPlaneEver(850, 450, false));
            Add(new WorstPlaneEver(950, 700, false));





            // In the escape phase the alien health bar is added here at construction, which is why
            // the crash branch in Update skips it when GetOut is set.
            if (Global.GetOut)
            {

                Add(new AnneBelleHealth(300, 440));
                Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);

            }

            // A carried item is rebuilt at the shared position Global.PlayerX, Global.PlayerY, but
            // only while its own objective flag is still set.
            if (Global.PickedUpCrate && Global.FirstFoodItem)
            {
                Add(new Crate(Global.PlayerX, Global.PlayerY, true));
            }

            if (Global.PickedUpPresident && Global.SecondFoodItem)
            {
                Add(new President(Global.PlayerX, Global.PlayerY, true));
            }

            if (Global.PickedUpMicrowave && Global.ThirdFoodItem)
            {
                Add(new Microwave(Global.PlayerX, Global.PlayerY, true));
            }
            if (Global.PickedUpPlane && Global.FourthFoodItem)
            {
                Add(new WorstPlaneEver(Global.PlayerX, Global.PlayerY, true));
            }






            // The camera is added after the entities; Begin then aligns it with the player.
            Add(Global.cam);

            Add(new PausePerson());
        }
        /// <summary>
        /// Runs when the scene starts, after the constructor has made the camera, and moves it
        /// using Global.MW, Global.MH and the stored player position.
        /// </summary>
        public override void Begin()
        {
            base.Begin();


            Global.cam.adjustToPlayer(Global.MW, Global.MH, Global.PlayerX, Global.PlayerY);
        }


        /// <summary>
        /// Level logic and the loss check run only while the ToPause group is unpaused. The flag
        /// checks after that block run every frame, paused or not.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (!IsGroupPaused((int)Global.Group.ToPause))
            {


                if (_addGlobalUI == true)
                {


                    _addGlobalUI = false;



                   
                }

                // Shared.LevelUpdate receives the game's current scene, which is this one while it
                // is active.
                Shared.LevelUpdate(Global.GAME.Scene);





                // Either health at zero or below ends the level. This scene is removed first, so
                // LoseScreen replaces it instead of being stacked over it.
                if (Global.AnneBelleHealth <= 0 || Global.PlayerHealth <= 0)
                {
                    Global.GAME.RemoveScene();
                    Global.GAME.AddScene(new LoseScreen());
                }


            }



            // Acts at most once per Courtyard instance after the UFO crash. In the escape phase
            // the health bar already exists from the constructor, so nothing is added.
            if (Global.IsUFOCrashed)
            {

                if (!_addHealth)

                {
                    if (!Global.GetOut)
                    {
                        if (Global.FirstFoodItem && !_activateFirstFoodItem)
                        {
                            _activateFirstFoodItem = true;
                            Global.FirstFoodItem = true;
                        }

                        _addHealth = true;



                        Add(new AnneBelleHealth(300, 440));
                        Global.WriteWord(259, 439, "Alien Health:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                        Global.WriteWord(260, 440, "Alien Health:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);



                        // Writes the first objective's text once the crash has happened, so it
                        // shows even when the constructor did not write it.
                        if (Global.FirstFoodItem)
                        {

                            Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                            Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);

                            Global.WriteWordUI(99, 9, "1 Crate", Color.FromBytes(168, 112, 64, 255), 1, -101, this, 0, 10);
                            Global.WriteWordUI(100, 10, "1 Crate", Color.Black, 1, -100, this, 0, 10);
                        }
                    }
                }


            }

            // Each objective block runs once per scene instance, guarded by its own field. Each
            // starts with RemoveText so that earlier NumbersUI text does not stay under the new
            // objective.
            if (Global.SecondFoodItem && !_addedSecondFoodItem)
            {
                _addedSecondFoodItem = true;

                RemoveText();


                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);
                Global.WriteWordUI(99, 9, "1 President", Color.Red, 1, -101, this, 0, 10);
                Global.WriteWordUI(100, 10, "1 President", Color.Black, 1, -100, this, 0, 10);

                // Reaching the second or third objective switches on the right door through the
                // shared flag.
                Global.RightDoorActive = true;

            }

            if (Global.ThirdFoodItem && !_addedThirdFoodItem)
            {
                _addedThirdFoodItem = true;

                RemoveText();


                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);
                Global.WriteWordUI(99, 9, "1 Microwave", Color.Gold, 1, -101, this, 0, 10);
                Global.WriteWordUI(100, 10, "1 Microwave", Color.Black, 1, -100, this, 0, 10);

                Global.RightDoorActive = true;

            }

            if (Global.FourthFoodItem && !_addedFourthFoodItem)
            {
                _addedFourthFoodItem = true;

                RemoveText();


                Global.WriteWord(9, 9, "Feed Her:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                Global.WriteWord(10, 10, "Feed Her:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);
                Global.WriteWordUI(99, 9, "1 Jet Airplane", Color.White, 1, -101, this, 0, 10);
                Global.WriteWordUI(100, 10, "1 Jet Airplane", Color.Black, 1, -100, this, 0, 10);

                // The fourth objective sets Global.IsPlaneActive instead of a door flag.
                Global.IsPlaneActive = true;

            }

            // The escape phase replaces the feeding text with the defend message, whose second
            // part is written at x 179 and 180 to fit its longer label. It also opens the lower
            // left door.
            if (Global.GetOut && !_addedExitStrategy)
            {
                _addedExitStrategy = true;

                RemoveText();

                Global.WriteWord(9, 9, "Keep Her Alive:", Color.FromBytes(216, 169, 224, 255), 1, -101, this, 0, 10);
                Global.WriteWord(10, 10, "Keep Her Alive:", Color.FromBytes(162, 207, 110, 255), 1, -100, this, 0, 10);

                Global.WriteWordUI(179, 9, "Defend the Dropship Zone!", Color.Cyan, 1, -101, this, 0, 10);
                Global.WriteWordUI(180, 10, "Defend the Dropship Zone!", Color.Black, 1, -100, this, 0, 10);

                Global.LeftLowerDoorActive = true;
                

            }


        }
        /// <summary>
        /// Removes every NumbersUI entity in the scene, whichever code added it. The objective
        /// blocks in Update call it before writing new text.
        /// </summary>
        public void RemoveText()
        {
            List<NumbersUI> all = this.GetEntities<NumbersUI>();




            foreach (NumbersUI e in all)
                e.RemoveSelf();
        }
        public override void Render()
        {
            base.Render();

        }




    }
}
