/*
 * Holds the game's asset file paths as string constants, so every sprite, Tiled map and sound is
 * named in one place and code refers to it by constant rather than by a literal path. The paths
 * are relative and use forward slashes; images are PNG, maps are TMX and sounds are OGG. Being
 * const, each value is fixed at compile time, so changing a path means rebuilding. The string must
 * match the file on disk exactly, including letter case on case-sensitive file systems.
 */
namespace ThatsCrazyWhat
{
    /// <summary>
    /// Declared with no access modifier, so it is internal to the assembly; it has no instance
    /// members, only constants.
    /// </summary>
    class Assets
    {
        //Player Spritesheet
        public const string WIN_IMAGE = "assets/gfx/menus/WinImage.png";
        /// <summary>
        /// Menu, sprite sheet, item and UI images. Several sit in folders other than their constant
        /// names suggest, such as CIVILLIAN and AGENT under bullets, so go by the path when moving
        /// files.
        /// </summary>
        public const string TITLE_IMAGE = "assets/gfx/menus/TitleScreen.png";
        public const string PLAYER = "assets/gfx/player/Player-sheet.png";
        public const string PERSONOFINTEREST = "assets/gfx/POI/AnneBell.png";
        public const string PRESIDENT = "assets/gfx/POI/Johnny.png"; 
        public const string ANNEBELLE = "assets/gfx/items/AnnebellFree.png";
        public const string TITLE = "assets/gfx/ui/title.png";
        public const string NUMBERS = "assets/gfx/ui/WhiteNumbers.png";
        public const string SMALLNUMBERS = "assets/gfx/ui/SmallWhiteNumbers.png";
        public const string MENUBUBBLE = "assets/gfx/ui/menububble.png";
        public const string GAMEOVER = "assets/gfx/ui/GameOver.png";
        public const string CIVILLIAN = "assets/gfx/bullets/Civillian.png";
        public const string AGENT = "assets/gfx/bullets/Agent.png";
        public const string WATERDROP = "assets/gfx/bullets/WaterDrop.png";
        public const string BULLET = "assets/gfx/bullets/bullet.png";
        public const string CART = "assets/gfx/items/cart.png";
        public const string SPINNINGLIGHT = "assets/gfx/items/SpinningLight.png";
        public const string LEFTDOOR = "assets/gfx/items/LeftDoor.png";
        public const string BLOOMTEST = "assets/gfx/items/BloomTest.png";
        public const string LIGHTINGFORHANGER = "assets/gfx/items/LightingForHanger.png";
        public const string WORSTPLANEEVER = "assets/gfx/items/worstPlaneEver.png";
        public const string SPACESHIP = "assets/gfx/items/SpaceShip.png";
        public const string HANGERSIDEDOOR = "assets/gfx/items/HangerDoor.png";
        public const string RALLYSIDEDOOR = "assets/gfx/items/RallyDoor.png";
        public const string LABDOOR = "assets/gfx/items/LabDoor.png";
        public const string FUTURELABDOOR = "assets/gfx/items/FutureLabDoor.png";
        public const string CRATE = "assets/gfx/items/crate.png";
        public const string PODIUM = "assets/gfx/items/Podium.png";
        public const string TABLE = "assets/gfx/items/table.png";
        public const string MICROWAVE = "assets/gfx/items/Microwave.png";
        public const string GOODSPACESHIP = "assets/gfx/items/GoodSpaceShip.png";

        //Scenes
        public const string LEVELONE = "assets/gfx/maps/LevelOne.tmx";
        /// <summary>
        /// Tiled map files. A TMX file names its tileset images by relative path inside the file,
        /// so moving map or tileset files can mean editing the maps as well as these constants.
        /// </summary>
        public const string RIGHTHALLWAY = "assets/gfx/maps/RightHallway.tmx";
        public const string RALLY = "assets/gfx/maps/Rally.tmx";
        public const string FUTURELAB = "assets/gfx/maps/FutureLab.tmx";
        public const string COURTYARD = "assets/gfx/maps/Courtyard.tmx";

        //Tiles
        public const string TILES = "assets/gfx/player/Player.png";
        /// <summary>
        /// TILES above points into the player folder at Player.png, a different file from the
        /// PLAYER sheet; the image in the maps folder is this TILEFILE.
        /// </summary>
        public const string TILEFILE = "assets/gfx/maps/Tiles.png";
        //SFX
        public const string SFX_BLIP = "assets/sfx/blip.ogg";
        /// <summary>
        /// Sound effects in the top sfx folder. Each of the three open sounds maps to its own file,
        /// with SFX_OPEN2 and SFX_OPEN3 on the jumpOrOpen files.
        /// </summary>
        public const string SFX_CLOSE = "assets/sfx/Close.ogg";
        public const string SFX_OPEN2 = "assets/sfx/jumpOrOpen.ogg";
        public const string SFX_OPEN3 = "assets/sfx/jumpOrOpen2.ogg";
        public const string SFX_OPEN = "assets/sfx/open.ogg";
        public const string SFX_TONE = "assets/sfx/singleTone.ogg";

        //New SFX
        public const string SFX_AGENTDEATH1 = "assets/sfx/heute/agentDeath1.ogg";
        /// <summary>
        /// Sounds in the heute subfolder. Numbered sets such as agent deaths 1 to 8 and deaths 1 to
        /// 10 are separate constants, so choosing one at random means listing them in code.
        /// </summary>
        public const string SFX_AGENTDEATH2 = "assets/sfx/heute/agentDeath2.ogg";
        public const string SFX_AGENTDEATH3 = "assets/sfx/heute/agentDeath3.ogg";
        public const string SFX_AGENTDEATH4 = "assets/sfx/heute/agentDeath4.ogg";
        public const string SFX_AGENTDEATH5 = "assets/sfx/heute/agentDeath5.ogg";
        public const string SFX_AGENTDEATH6 = "assets/sfx/heute/agentDeath6.ogg";
        public const string SFX_AGENTDEATH7 = "assets/sfx/heute/agentDeath7.ogg";
        public const string SFX_AGENTDEATH8 = "assets/sfx/heute/agentDeath8.ogg";
        public const string SFX_AGENTDEATHLONG = "assets/sfx/heute/agentDeathLong.ogg";
        public const string SFX_ALIENAAAHHH = "assets/sfx/heute/alienAAAHHH.ogg";
        /// <summary>
        /// SFX_ALIENAAAHHH and this constant point at two different files whose names differ in
        /// case and spelling: alienAAAHHH.ogg and AlienAahhh.ogg.
        /// </summary>
        public const string SFX_ALIEN_AAAHHH = "assets/sfx/heute/AlienAahhh.ogg";
        public const string SFX_ALIENEAT1 = "assets/sfx/heute/AlienEat1.ogg";
        public const string SFX_ALIENEAT4 = "assets/sfx/heute/AlienEat4.ogg";
        /// <summary>
        /// The file names for eat sounds 2 and 3 are spelled AlientEat, unlike 1 and 4. The path
        /// strings, not the constant names, are what must match the disk.
        /// </summary>
        public const string SFX_ALIENEAT2 = "assets/sfx/heute/AlientEat2.ogg";
        public const string SFX_ALIENEAT3 = "assets/sfx/heute/AlientEat3.ogg";
        public const string SFX_DEATH1 = "assets/sfx/heute/death1.ogg";
        public const string SFX_DEATH10 = "assets/sfx/heute/death10.ogg";
        public const string SFX_DEATH2 = "assets/sfx/heute/death2.ogg";
        public const string SFX_DEATH3 = "assets/sfx/heute/death3.ogg";
        public const string SFX_DEATH4 = "assets/sfx/heute/death4.ogg";
        public const string SFX_DEATH5 = "assets/sfx/heute/death5.ogg";
        public const string SFX_DEATH6 = "assets/sfx/heute/death6.ogg";
        public const string SFX_DEATH7 = "assets/sfx/heute/death7.ogg";
        public const string SFX_DEATH8 = "assets/sfx/heute/death8.ogg";
        public const string SFX_DEATH9 = "assets/sfx/heute/death9.ogg";
        public const string SFX_DEATHLOUD = "assets/sfx/heute/deathLoud.ogg";
        public const string SFX_EH = "assets/sfx/heute/eh.ogg";
        public const string SFX_GUNSHOT = "assets/sfx/heute/gunshot.ogg";
        public const string SFX_HELPME = "assets/sfx/heute/helpMe.ogg";
        public const string SFX_HURT = "assets/sfx/heute/hurt.ogg";
        public const string SFX_PICKUPCRATE = "assets/sfx/heute/PickUpCrate.ogg";
        public const string SFX_ROLLINGCART = "assets/sfx/heute/rollingCart.ogg";
        public const string SFX_RUNNINGTHINGY = "assets/sfx/heute/runningthingy.ogg";
        public const string SFX_SOFTPUNCH = "assets/sfx/heute/softPunch.ogg";
        public const string SFX_SPLASHSHOT = "assets/sfx/heute/SplashShot.ogg";
        public const string SFX_SPLOOSHRECHARGEMOP = "assets/sfx/heute/SplooshRechargeMop.ogg";
        public const string SFX_WALKING = "assets/sfx/heute/Walking.ogg";
        public const string SFX_WALKING2 = "assets/sfx/heute/walking2.ogg";
        public const string SFX_WATERHIT = "assets/sfx/heute/waterHit.ogg";
        public const string SFX_WEIRDSHIPSOUND = "assets/sfx/heute/weirdShipSound.ogg";
        public const string SFX_MICROWAVEBEEP = "assets/sfx/heute/microWaveBeep.ogg";
    }
}
