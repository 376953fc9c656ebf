namespace ThatsCrazyWhat.entities
{
    /// <summary>
    /// The tags Player collides with, each the tag that the thing it stands for carries.
    /// </summary>
    enum Enums
    {
        WALL = (int)Global.Type.SOLID,
        CART = (int)Global.Type.CART,
        //RightHallway's doors: LeftDoor to the Hanger, RightDoor to the Rally, RightLowerDoor to the
        //FutureLab and LeftLowerDoor to the Courtyard, once opened.
        HALLWAYRIGHT = (int)Global.Type.LEFTDOOR,
        BOSS2 = (int)Global.Type.ISRIGHTDOOR,
        HALLWAYRIGHTLOWERDOOR = (int)Global.Type.ISRIGHTLOWERDOOR,
        HALLWAYLEFT = (int)Global.Type.ISLEFTLOWERDOOR,
        //The doors back to RightHallway.
        SECONDHANGER = (int)Global.Type.HANGERSIDEDOOR,
        SECONDRALLY = (int)Global.Type.RALLYSIDEDOOR,
        SECONDFUTURE = (int)Global.Type.FUTURELABSIDEDOOR,
        BACKTORIGHTHALLWAY = (int)Global.Type.COURTYARDDOOR,
        //The food items.
        AGREEMENT = (int)Global.Type.CRATE,
        PERSISTANCE = (int)Global.Type.PRESIDENT,
        TERROR = (int)Global.Type.MICROWAVE,
        CORRUPTION = (int)Global.Type.ISPLANE
    }
}
