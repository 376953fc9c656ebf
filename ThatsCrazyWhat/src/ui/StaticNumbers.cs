/*
 * Draws one character as a cell of a bitmap font sheet and keeps it in step with the public string
 * c. The constructor cuts the font into square cells and registers one single-frame animation per
 * cell index from 0 to 51, each named by its index. It then starts on cell 12, the cell an empty
 * or space string shows. After c is changed, the next Update maps it to a cell name and plays that
 * cell.
 */
using Otter;
using ThatsCrazyWhat.Entities;
using ThatsCrazyWhat.Utility;

namespace ThatsCrazyWhat.ui
{
    public class StaticNumbers : Entity
    {
        private Spritemap<string> sprite;
        /// <summary>
        /// One character, or one of the word keys cc, backslash and quote. Matching is exact, so
        /// any other longer string matches nothing.
        /// </summary>
        public string c = "";
        private float x_ = 0;
        /// <summary>
        /// Only the sprite's Scale and Color change here; the cell size stays that of the font,
        /// 10x10 unless another font is given, whatever scale is given.
        /// </summary>
        public StaticNumbers(float x, float y, string charToDisplay, Color color, float scale = 1, int layer = 1, string font = Assets.NUMBERS, int cellSize = 10)
            : base(0, 0)
        {
            // Position is set here because the base constructor is given 0, 0.
            X = x;
            Y = y;
            c = charToDisplay;
            this.x_ = x;
            // The hitbox is fixed at 16 by 16 and tagged NUMBERS; neither cellSize nor scale
            // changes it.
            this.SetHitbox(16, 16, Global.Type.NUMBERS);
            // cellSize is used for both width and height, so the font's cells must be square.
            this.sprite = new Spritemap<string>(font, cellSize, cellSize);
            // Animations must be registered before the Play call below, which looks one up by
            // name.
            this.addSprites();
            // Starts on the same cell that an empty or space string plays, until the first Update
            // picks one from c.
            this.sprite.Play("12");
            this.sprite.Color = new Color(color);
            this.sprite.Scale = scale;
            // Assigning Graphic is what makes the entity draw this sprite.
            this.Graphic = this.sprite;
            this.Layer = layer;
        }

        /// <summary>
        /// The ifs are independent, but each compares c with a different string, so at most one
        /// Play runs per Update. A value with no branch, such as "@", plays nothing, and the
        /// previous cell stays on screen.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (c == "")
                sprite.Play("12");
            if (c == " ")
                sprite.Play("12");
            // Each digit from 0 to 9 uses the cell with the same number.
            if (c == "0")
                sprite.Play("0");
            if (c == "1")
                sprite.Play("1");
            if (c == "2")
                sprite.Play("2");
            if (c == "3")
                sprite.Play("3");
            if (c == "4")
                sprite.Play("4");
            if (c == "5")
                sprite.Play("5");
            if (c == "6")
                sprite.Play("6");
            if (c == "7")
                sprite.Play("7");
            if (c == "8")
                sprite.Play("8");
            if (c == "9")
                sprite.Play("9");
            // cc and & share cell 10. Further down, backslash and % share 46, and quote and `
            // share 50.
            if (c == "cc")
                sprite.Play("10");
            if (c == "&")
                sprite.Play("10");
            if (c == "!")
                sprite.Play("11");
            // Letters ignore case and run in alphabet order from a on 13 to z on 38, so the cell
            // is 13 plus the letter's position. For example, m is 13 + 12 = 25.
            if (c == "a")
                sprite.Play("13");
            if (c == "A")
                sprite.Play("13");
            if (c == "b")
                sprite.Play("14");
            if (c == "B")
                sprite.Play("14");
            if (c == "c")
                sprite.Play("15");
            if (c == "C")
                sprite.Play("15");
            if (c == "d")
                sprite.Play("16");
            if (c == "D")
                sprite.Play("16");
            if (c == "e")
                sprite.Play("17");
            if (c == "E")
                sprite.Play("17");
            if (c == "f")
                sprite.Play("18");
            if (c == "F")
                sprite.Play("18");
            if (c == "g")
                sprite.Play("19");
            if (c == "G")
                sprite.Play("19");
            if (c == "h")
                sprite.Play("20");
            if (c == "H")
                sprite.Play("20");
            if (c == "i")
                sprite.Play("21");
            if (c == "I")
                sprite.Play("21");
            if (c == "j")
                sprite.Play("22");
            if (c == "J")
                sprite.Play("22");
            if (c == "k")
                sprite.Play("23");
            if (c == "K")
                sprite.Play("23");
            if (c == "l")
                sprite.Play("24");
            if (c == "L")
                sprite.Play("24");
            if (c == "m")
                sprite.Play("25");
            if (c == "M")
                sprite.Play("25");
            if (c == "n")
                sprite.Play("26");
            if (c == "N")
                sprite.Play("26");
            if (c == "o")
                sprite.Play("27");
            if (c == "O")
                sprite.Play("27");
            if (c == "p")
                sprite.Play("28");
            if (c == "P")
                sprite.Play("28");
            if (c == "q")
                sprite.Play("29");
            if (c == "Q")
                sprite.Play("29");
            if (c == "r")
                sprite.Play("30");
            if (c == "R")
                sprite.Play("30");
            if (c == "s")
                sprite.Play("31");
            if (c == "S")
                sprite.Play("31");
            if (c == "t")
                sprite.Play("32");
            if (c == "T")
                sprite.Play("32");
            if (c == "u")
                sprite.Play("33");
            if (c == "U")
                sprite.Play("33");
            if (c == "v")
                sprite.Play("34");
            if (c == "V")
                sprite.Play("34");
            if (c == "w")
                sprite.Play("35");
            if (c == "W")
                sprite.Play("35");
            if (c == "x")
                sprite.Play("36");
            if (c == "X")
                sprite.Play("36");
            if (c == "y")
                sprite.Play("37");
            if (c == "Y")
                sprite.Play("37");
            if (c == "z")
                sprite.Play("38");
            if (c == "Z")
                sprite.Play("38");
            // Punctuation follows the letters, starting at 39 here.
            if (c == ".")
                sprite.Play("39");
            if (c == ",")
                sprite.Play("40");
            if (c == ":")
                sprite.Play("41");
            if (c == ";")
                sprite.Play("42");
            if (c == ">")
                sprite.Play("43");
            if (c == "<")
                sprite.Play("44");
            if (c == "/")
                sprite.Play("45");
            if (c == "backslash")
                sprite.Play("46");
            if (c == "%")
                sprite.Play("46");
            if (c == "-")
                sprite.Play("47");
            if (c == "=")
                sprite.Play("48");
            if (c == "'")
                sprite.Play("49");
            if (c == "quote")
                sprite.Play("50");
            if (c == "`")
                sprite.Play("50");
            // ? is on cell 51, the highest index addSprites registers.
            if (c == "?")
                sprite.Play("51");
        }

        /// <summary>
        /// Each animation's name is its own cell index, so the names Update plays are cell numbers.
        /// The index used as the name here and the frame number must stay equal for that mapping to
        /// hold.
        /// </summary>
        public void addSprites()
        {
            this.sprite.Add("0", new[] { 0 });
            this.sprite.Add("1", new[] { 1 });
            this.sprite.Add("2", new[] { 2 });
            this.sprite.Add("3", new[] { 3 });
            this.sprite.Add("4", new[] { 4 });
            this.sprite.Add("5", new[] { 5 });
            this.sprite.Add("6", new[] { 6 });
            this.sprite.Add("7", new[] { 7 });
            this.sprite.Add("8", new[] { 8 });
            this.sprite.Add("9", new[] { 9 });
            this.sprite.Add("10", new[] { 10 });
            this.sprite.Add("11", new[] { 11 });
            this.sprite.Add("12", new[] { 12 });
            this.sprite.Add("13", new[] { 13 });
            this.sprite.Add("14", new[] { 14 });
            this.sprite.Add("15", new[] { 15 });
            this.sprite.Add("16", new[] { 16 });
            this.sprite.Add("17", new[] { 17 });
            this.sprite.Add("18", new[] { 18 });
            this.sprite.Add("19", new[] { 19 });
            this.sprite.Add("20", new[] { 20 });
            this.sprite.Add("21", new[] { 21 });
            this.sprite.Add("22", new[] { 22 });
            this.sprite.Add("23", new[] { 23 });
            this.sprite.Add("24", new[] { 24 });
            this.sprite.Add("25", new[] { 25 });
            this.sprite.Add("26", new[] { 26 });
            this.sprite.Add("27", new[] { 27 });
            this.sprite.Add("28", new[] { 28 });
            this.sprite.Add("29", new[] { 29 });
            this.sprite.Add("30", new[] { 30 });
            this.sprite.Add("31", new[] { 31 });
            this.sprite.Add("32", new[] { 32 });
            this.sprite.Add("33", new[] { 33 });
            this.sprite.Add("34", new[] { 34 });
            this.sprite.Add("35", new[] { 35 });
            this.sprite.Add("36", new[] { 36 });
            this.sprite.Add("37", new[] { 37 });
            this.sprite.Add("38", new[] { 38 });
            this.sprite.Add("39", new[] { 39 });
            this.sprite.Add("40", new[] { 40 });
            this.sprite.Add("41", new[] { 41 });
            this.sprite.Add("42", new[] { 42 });
            this.sprite.Add("43", new[] { 43 });
            this.sprite.Add("44", new[] { 44 });
            this.sprite.Add("45", new[] { 45 });
            this.sprite.Add("46", new[] { 46 });
            this.sprite.Add("47", new[] { 47 });
            this.sprite.Add("48", new[] { 48 });
            this.sprite.Add("49", new[] { 49 });
            this.sprite.Add("50", new[] { 50 });
            this.sprite.Add("51", new[] { 51 });
        }

        /// <summary>
        /// Takes the entity out of its scene through RemoveSelf and does no other cleanup.
        /// </summary>
        public void Destroy()
        {
            RemoveSelf();
        }
    }
}
