/*
 * Keeps the game's shared state in static fields that scenes, entities and the camera read and
 * write directly: the Game instance and its sessions, controllers, the player and pause entities,
 * and flags and tuning numbers for the player, cart, doors and enemies. Type gives the integer
 * tags used for colliders, and Group names what PausePerson pauses. Nothing in this class resets
 * these values, so they carry over between scenes until other code changes them. The helpers at
 * the end draw text as one entity per character and flash an entity between two colours.
 */
using Otter;
using TiledSharp;
using ThatsCrazyWhat.entities;
using ThatsCrazyWhat.ui;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat;

internal class Global
{
    /// <summary>
    /// Null until Program.Main creates the game, so reading it earlier fails.
    /// </summary>
    public static Game GAME = null;
    public static Session PlayerSession;
    public static Session PausePersonSession;

    public static Session LBD1;
    public static ControllerXbox360 xBoxController;
    public static ControllerXbox360 xBoxController2;
    public static ControllerXbox360 xBoxController3;
    public static ControllerXbox360 xBoxController4;
    public static Music music;
    public static Player player = null;
    public static PausePerson pausePerson = null;
    /// <summary>
    /// Created with offset 0 and speed 0; followPlayer replaces the speed with the player speed it
    /// is passed. As an Otter entity, its Scene is only set once it is added to a scene, which must
    /// happen before Shared.LevelUpdate uses it.
    /// </summary>
    public static Camera cam = new Camera(0, 0);
    /// <summary>
    /// MW and MH are the map size that Shared.LevelUpdate passes to the camera as its scroll
    /// limits. They are twice the 720 by 480 game size set in Program.
    /// </summary>
    public const int MW = 1440, MH = 960, GRID_WIDTH = 16, GRID_HEIGHT = 16, AIRGRID_WIDTH = 16, AIRGRID_HEIGHT = 16;

    //Game State
    public static bool DoesPlayerHaveCart = true;
    public static bool PlayerOneHighScoreSet = false;
    public static bool PlayerOneHighScoreIsSet = false;
    public static string PlayerOneHighScoreName = "";
    public static string PlayerOneOldHighScoreName = "";
    public static bool UsingMop = false;
    public static bool UsingBroom = false;
    public static bool UsingMopAndBroom = false;

    public static bool RightDoorActive = true;
    public static bool LeftLowerDoorActive = true;
    public static bool RightLowerDoorActive = true;
    public static bool IsPlaneActive = true;
    public static bool IsCartBeingPushed = false;
    public static bool PickedUpCrate = false;
    public static bool PickedUpPresident = false;
    public static bool PickedUpMicrowave = false;
    public static bool PickedUpPlane = false;
    public static bool IsUFOCrashed = false;
    public static bool GetOut = false;

    public static bool IsGamePaused = false;
    public static bool IsPlayerOneAxisReset = false;

    //PLAYER
    public static float PlayerX = 0f, PlayerY = 0;
    public static float PlayerSpeed = 1;
    public static int PlayerLives = 0;
    public static int PlayerExtraLifeThreshold = 30000;
    public static int PlayerHealth = 1000;
    public static string PlayerCurrentAnim = "";
    public static long Score = 0;
    public static float PlayerFiredWaterSpeed = 6;
    public static int WaterBullets = 50;

    //CART
    public static float CartSpeed = 10;
    public static float MaxCartSpeed = 10;
    public static float CartDecay = .5f;
    public static int TimerForGoodSpaceShip = 5000;
    public static float CartX = 0, CartY = 0;
    public static float MemoryCartX = 0, MemoryCartY = 0;
    public static string CartIsOnThisMap = "";

    //Enemies
    public static int AnneBelleHealth = 5000;
    public static Speed AnneBelleSpeed = new Speed(.5f);
    public static bool FirstFoodItem = false;
    public static bool SecondFoodItem = false;
    public static bool ThirdFoodItem = false;
    public static bool FourthFoodItem = false;

    //AI
    public static float civilianSpeed = .1f;
    public static float troopSpeed = .1f;
    /// <summary>
    /// Tag values are the enum's integers, counting up from 0 in declaration order, so inserting a
    /// member shifts every later value. The aliases at the end reuse existing values rather than
    /// adding new ones.
    /// </summary>
    public enum Type
    {
        PLAYER,
        SOLID,
        NUMBERS,
        MENUBUBBLE,
        PASSWORDLETTERS,
        CURSOR,
        CURSOR2,
        CURSOR3,
        CURSOR4,
        ROWSCANNER,
        ROWSCANNER2,
        ROWSCANNER3,
        ROWSCANNER4,
        LETTERSELECTOR,
        LETTERSELECTOR2,
        LETTERSELECTOR3,
        LETTERSELECTOR4,
        PAUSEMENUNUMBERS,
        PRESSKEYNUMBERS,
        SMALLNUMBERS,
        CART,
        LEFTDOOR,
        RIGHTDOOR,
        LEFTLOWERDOOR,
        RIGHTLOWERDOOR,
        WORSTPLANEEVER,
        HANGERSIDEDOOR,
        PERSONOFINTEREST,
        CRATE,
        RALLYSIDEDOOR,
        PRESIDENT,
        FUTURELABSIDEDOOR,
        MICROWAVE,
        ANNEBELLE,
        COURTYARDDOOR,
        WATERDROP,
        AGENT,
        CIVILIAN,
        BULLET,
        RUNNINGCIVILIAN,
        GOODSPACESHIP,
        COUNTDOWNNUMBER,
        PLAYERHEALTH,
        // What the doors and the plane are tagged with once opened, and what AnneBelle is hit on
        // and must reach, are the same things as above under other names.
        ISRIGHTDOOR = RIGHTDOOR,
        ISLEFTLOWERDOOR = LEFTLOWERDOOR,
        ISRIGHTLOWERDOOR = RIGHTLOWERDOOR,
        ISPLANE = WORSTPLANEEVER,
        HIT = ANNEBELLE,
        SIGN = GOODSPACESHIP
    }

    /// <summary>
    /// The group that PausePerson pauses.
    /// </summary>
    public enum Group
    {
        ToPause
    }

    //PersonOfInterest: her hitbox tag, her 24x40 box placed on her centred sprite, and the walls.
    public const int CAPONE = (int)Type.PERSONOFINTEREST;
    public const int WALL = (int)Type.SOLID;
    public const float ANNE_HITBOX_X = -12, ANNE_HITBOX_Y = -20;
    public const float MOVE_TO_PLAYER_SPEED_SCALE = 150;

    public static bool IsScreenShake = false;

    /// <summary>
    /// Done counts finished shake bursts and CameraTimer counts the frames left in the current one.
    /// Shared.ShakeScreen stops once Done reaches 4, so a new shake needs Done brought back below 4
    /// before IsScreenShake is set again.
    /// </summary>
    public static int Done = 0;
    public static int CameraTimer = 3;
    /// <summary>
    /// Direction of the current shake burst; ShakeScreen moves the camera only for values 1 to 4.
    /// </summary>
    public static int Drection = Rand.Int(1, 5);

    public static float enemyBulletSpeed = 3f;
    private static bool _isColor = false;
    private static int _colorChanger = 3;

    /// <summary>
    /// Alternates colours every rateOfChange calls. From the starting state with the default 3,
    /// calls 1 to 3 show _secondColor and calls 4 to 6 show _firstColor. The counter and toggle are
    /// static, so every entity flashed through here shares one phase and each call advances it. A
    /// new rate takes effect only at the next swap; once the rate is 0, the colour swaps on every
    /// call.
    /// </summary>
    public static void ColorChanger(Entity _flash, Color _firstColor, Color _secondColor, int rateOfChange = 3)
    {
        if (_colorChanger <= 0)
        {
            if (_isColor) _isColor = false;
            else _isColor = true;
            _colorChanger = rateOfChange;
        }
        if (_isColor) _flash.Graphic.Color = _firstColor;
        else _flash.Graphic.Color = _secondColor;
        if (_colorChanger > 0) _colorChanger--;
    }

    /// <summary>
    /// Adds one MovingNumbers entity per character, spaced spacer pixels apart. For example, "ABC"
    /// at x=10 with spacer 10 gives x = 10, 20 and 30. An empty word adds nothing.
    /// </summary>
    public static void WriteWord(float x, float y, string word, Color color, float scale, int layer, Scene scene, int destructionTimer = 0, int spacer = 10)
    {
        int c = 0;

        for (int i = 0; i < word.Length; i++)
        {
            scene.Add<MovingNumbers>(new MovingNumbers(x + c, y, word[i].ToString(), color, scale, layer, destructionTimer));
            c += spacer;
        }

    }

    /// <summary>
    /// Works like WriteWord but adds NumbersUI entities instead of MovingNumbers; a null word
    /// throws on word.Length.
    /// </summary>
    public static void WriteWordUI(float x, float y, string word, Color color, float scale, int layer, Scene scene, int destructionTimer = 0, int spacer = 10)
    {
        int c = 0;

        for (int i = 0; i < word.Length; i++)
        {
            scene.Add<NumbersUI>(new NumbersUI(x + c, y, word[i].ToString(), color, scale, layer, destructionTimer));
            c += spacer;
        }

    }
}
