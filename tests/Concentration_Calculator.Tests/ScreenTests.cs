/*
 * Checks the calculator end to end through Screen. It covers saving and deleting substances in the
 * spinner and the data file, and the fields that one typed value fills. It also covers the status
 * line messages, a Norwegian culture, the stock dilution text and the residual density conversion.
 * Each test begins with a new Screen, which empties the data file. A test passes false only to
 * reopen what it saved.
 */
using System.Globalization;
using System.Linq;
using Xunit;

namespace Concentration_Calculator.Tests
{
    // One data file serves every start, so these run one at a time.
    public class ScreenTests
    {
        [Fact]
        public void SavedSubstancesAreListedAndPickedAgain()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            Assert.Equal("NaCl", screen.Text("spinner1"));
            screen.Save("Acetic", "60.05", Solution.Acetic);
            // Saving a name that already exists replaces that entry, so the reopened list below
            // still holds only two substances.
            screen.Save("NaCl", "58.443", "0 0.9982\n26 1.1972");
            screen = new Screen(false);
            Assert.Equal(new[] { "Substance", "NaCl", "Acetic" }, screen.Rows("spinner1"));
            // Row 0 is the "Substance" heading, so row 1 is the first saved substance.
            screen.Pick("spinner1", 1);
            // The table comes back with \r\n between lines although \n was typed.
            Assert.Equal(new[] { "NaCl", "58.443", "0 0.9982\r\n26 1.1972" }, new[] { screen.Text("editText13"), screen.Text("editText14"), screen.Text("editText15") });
        }

        [Fact]
        public void ADeletedSubstanceLeavesTheFile()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            screen.Save("Acetic", "60.05", Solution.Acetic);
            screen.Pick("spinner1", 1);
            // button2 deletes the picked substance. The spinner falls back to its heading, and a
            // reopened Screen no longer lists the substance.
            screen.Click("button2");
            Assert.Equal("Substance", screen.Text("spinner1"));
            Assert.Equal(new[] { "Substance", "Acetic" }, new Screen(false).Rows("spinner1"));
        }

        static string[] Fields(Screen screen, params int[] fields)
        {
            // Turns each number into an editText name and reads the fields in the order given.
            return fields.Select(i => screen.Text("editText" + i)).ToArray();
        }

        [Fact]
        public void TypingAFieldFillsTheOthers()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            screen.Type("editText1", "10");
            // 10 in field 1 gives 1.0707 in field 4, the value the NaCl table lists after 10.
            Assert.Equal(new[] { "10.707", "1.83214", "1.0707", "1.90129", "0.0331179" }, Fields(screen, 2, 3, 4, 5, 6));
            Assert.Equal(new[] { "Calculation status: OK", "Concentration" }, new[] { screen.Text("textView1"), screen.Text("textView2") });
            screen.Type("editText9", "100");
            Assert.Equal(new[] { "10.707", "0.183214", "107.07" }, Fields(screen, 7, 8, 10));
            // Retyping field 1 keeps the 100 in field 9 and recomputes fields 7 and 10 around it.
            screen.Type("editText1", "5");
            Assert.Equal(new[] { "5.17013", "100", "103.403" }, Fields(screen, 7, 9, 10));
            screen.Save("Acetic", "60.05", Solution.Acetic);
            // The Acetic densities rise and then fall, so 1.06 fits both between 40 and 60 and
            // between 90 and 100. Field 1 takes the first match and textView2 reports the second.
            screen.Type("editText4", "1.06");
            Assert.Equal("53.2917", screen.Text("editText1"));
            Assert.Equal("Double density match:w/w%(2)=94.4443", screen.Text("textView2"));
        }

        [Fact]
        public void TheStatusLineTellsWhatWentWrong()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            // 30 lies past the table's last entry of 26.
            screen.Type("editText1", "30");
            Assert.Equal("Calculation status: OUT OF RANGE", screen.Text("textView1"));
            screen.Type("editText1", "abc");
            Assert.Equal("Calculation status: ILLEGAL NUMBER", screen.Text("textView1"));
            screen.Type("editText1", "10");
            screen.Type("editText9", "x");
            // A bad number in field 9 sets the status but leaves field 1 as it was typed.
            Assert.Equal(new[] { "Calculation status: ILLEGAL NUMBER", "10" }, new[] { screen.Text("textView1"), screen.Text("editText1") });
            // A table of only four numbers is too short to calculate from.
            screen.Save("Two", "58.44", "0 1 10 1.1");
            screen.Type("editText1", "5");
            Assert.Equal("Calculation status: TO FEW POINTS", screen.Text("textView1"));
            // A formula weight that is not a number leaves no usable substance.
            screen.Save("None", "x", Solution.NaCl);
            screen.Type("editText1", "5");
            Assert.Equal("Calculation status: MISSING SUBSTANCE", screen.Text("textView1"));
        }

        [Fact]
        public void ANorwegianStartSpeaksNorwegian()
        {
            var culture = CultureInfo.CurrentCulture;
            // Decimal commas are used for both input and output here. The old culture is put back
            // in finally so later tests parse with their own.
            CultureInfo.CurrentCulture = new CultureInfo("nb-NO");
            try
            {
                var screen = new Screen();
                screen.Save("NaCl", "58,44", "0 0,9982 10 1,0707 26 1,1972");
                screen.Type("editText1", "10");
                Assert.Equal("Beregningsstatus: OK", screen.Text("textView1"));
                Assert.Equal("10,707", screen.Text("editText2"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AStockGivesTheDilutionOrSaysWhyNot()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            screen.Type("editText1", "5");
            screen.Type("editText9", "100");
            screen.Type("editText11", "20");
            // No dilution text appears until a stock unit is picked in spinner2.
            Assert.Equal("", screen.Text("textView3"));
            screen.Pick("spinner2", 3);
            Assert.Contains("add 22.5219 mL NaCl stock conc. Add water until 100 mL", screen.Text("textView3"));
            Assert.Contains("add 25.8506 g NaCl stock conc. Add water until 103.403 g", screen.Text("textView3"));
            screen.Pick("spinner2", 2);
            // Row 2 with 4.2779 gives the same 22.5219 mL as row 3 with 20, so the two rows read
            // the stock in different units.
            screen.Type("editText11", "4.2779");
            Assert.Contains("add 22.5219 mL NaCl", screen.Text("textView3"));
            screen.Pick("spinner2", 3);
            // Each stock value is paired with its exact message: too low, outside the table, not a
            // number, and empty, which clears the text.
            foreach (var (stock, text) in new[] { ("3", "Stock concentration to low!"), ("40", "Stock concentration outside valid range!"), ("x", "Illegal number!"), ("", "") })
            {
                screen.Type("editText11", stock);
                Assert.Equal(text, screen.Text("textView3"));
            }
        }

        [Fact]
        public void AResidualDensityIsConvertedOnItsOwn()
        {
            var screen = new Screen();
            screen.Save("Acetic", "60.05", Solution.Acetic);
            screen.Type("editText1", "50");
            screen.Type("editText12", "1.06");
            // The residual density is converted into textView4 alone; fields 1 and 4 keep what
            // typing 50 gave them.
            Assert.Equal("53.2917", screen.Text("textView4"));
            Assert.Equal(new[] { "50", "1.05758" }, Fields(screen, 1, 4));
            // 1.3 is above every density in the Acetic table, so textView4 is emptied.
            screen.Type("editText12", "1.3");
            Assert.Equal("", screen.Text("textView4"));
        }
    }
}
