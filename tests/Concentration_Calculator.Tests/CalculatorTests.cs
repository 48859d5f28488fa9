/*
 * Checks the concentration calculations through the Solution helper: Type enters a text in a field
 * and returns the error code, f holds the values by slot, G6 formats one, and Output builds the
 * status, second-line and dilution texts. Cases cover the density spline, table parsing,
 * conversion between the six concentration fields, a density with two matching w/w% values,
 * amounts that follow the typed base, each error code in both languages, and dilutions from a
 * stock in every unit.
 */
using System;
using System.Text.RegularExpressions;
using Concentration_Calculations;
using Xunit;

namespace Concentration_Calculator.Tests
{
    public class CalculatorTests
    {
        /// <summary>
        /// 10 w/w% NaCl in fields 1 to 6: w/w%, w/v% (10 × 1.0707), mol/L (107.07 / 58.44),
        /// density, mol/kg (0.171116 mol in 0.09 kg) and mole fraction (0.171116 / (0.171116 + 90 /
        /// 18.0153)).
        /// </summary>
        static readonly double[] nacl10 = { 0, 10, 10.707, 1.83214, 1.0707, 1.90129, 0.0331179 };

        /// <summary>
        /// Relative tolerance of 1e-4, so an expected 0 needs an exact match.
        /// </summary>
        static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= Math.Abs(expected) * 1e-4, expected + " != " + actual);
        }

        [Fact]
        public void TheSplineMeetsItsPoints()
        {
            // Three collinear points, so the spline must give the straight-line densities 1.5 at 5
            // and 2.5 at 15.
            var line = new Solution(58.44, "0 1 10 2 20 3");
            line.Type(1, "5");
            Near(1.5, line.f[4]);
            line.Type(1, "15");
            Near(2.5, line.f[4]);
            var nacl = new Solution(58.44, Solution.NaCl);
            for (int i = 1; i < nacl.npts; i++)
            {
                nacl.Type(1, nacl.xy[0, i].ToString());
                Near(nacl.xy[1, i], nacl.f[4]);
            }
        }

        [Fact]
        public void TheWholeTableIsRead()
        {
            var xy = new double[2, 403];
            // All pairs are read, not just the first two; the same array is reused and its first
            // pairs are overwritten.
            Assert.Equal(3, concentrationcalculator.itxttotwodimentionaldoublearR(null, "0 0.9982 10 1.0707 26 1.1972", xy));
            Assert.Equal(1.1972, xy[1, 2]);
            Assert.Equal(2, concentrationcalculator.itxttotwodimentionaldoublearR(null, "0 1 5 2", xy));
            Assert.Equal(new[] { 5.0, 2.0 }, new[] { xy[0, 1], xy[1, 1] });
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        public void EachFieldConvertsToTheOthers(int field)
        {
            var s = new Solution(58.44, Solution.NaCl);
            Assert.Equal(0, s.Type(field, nacl10[field].ToString()));
            for (int i = 1; i <= 6; i++)
                Near(nacl10[i], s.f[i]);
        }

        [Fact]
        public void ADensityOnBothSidesOfAPeakMatchesTwice()
        {
            // The acetic acid density rises to 1.07 and falls again, so 1.06 is reached at 53.29
            // and at 94.44 w/w%; slot 18 keeps the second and Output reports it, while NaCl leaves
            // slot 18 at -1.
            var s = new Solution(60.05, Solution.Acetic);
            Near(0.9982, s.f[16]);
            Near(1.07, s.f[17]);
            Assert.Equal(0, s.Type(4, "1.06"));
            Assert.Equal("53.2917", s.G6(1));
            Assert.Equal("94.4443", s.G6(18));
            s.Output(44, -1);
            Assert.Equal("Double density match:w/w%(2)=94.4443", s.errtxt[1]);
            var nacl = new Solution(58.44, Solution.NaCl);
            nacl.Type(4, "1.0707");
            Assert.Equal("10", nacl.G6(1));
            Assert.Equal(-1, nacl.f[18]);
        }

        [Fact]
        public void AmountsFollowTheBaseThatWasTypedBefore()
        {
            // Trace: 10 w/w% at density 1.0707 and 100 mL give 107.07 g of solution, 10.707 g of
            // NaCl and 10.707 / 58.44 = 0.183214 mol.
            var s = new Solution(58.44, Solution.NaCl);
            s.Type(1, "10");
            s.Type(9, "100");
            Assert.Equal(new[] { "10.707", "0.183214", "107.07" }, new[] { s.G6(7), s.G6(8), s.G6(10) });
            // w/w% typed after the volume keeps the volume as the base.
            s.Type(1, "5");
            Assert.Equal(9, s.change[0]);
            // 5 w/w% sits at density 1.03403: 100 mL weigh 103.403 g, 5% of which is 5.17013 g.
            Assert.Equal(new[] { "5.17013", "100", "103.403" }, new[] { s.G6(7), s.G6(9), s.G6(10) });
            // The mass typed after the volume gives the concentration through mol/L.
            s = new Solution(58.44, Solution.NaCl);
            s.Type(9, "100");
            Assert.Equal(0, s.Type(7, "10.707"));
            Near(10, s.f[1]);
            Near(107.07, s.f[10]);
            // The amount typed after the solution's mass gives it through w/w%.
            s = new Solution(58.44, Solution.NaCl);
            // 0.1 mol is 5.844 g, which in 100 g of solution is 5.844 w/w%; the volume is then
            // mass over density.
            s.Type(10, "100");
            s.Type(8, "0.1");
            Assert.Equal("5.844", s.G6(1));
            Near(100 / s.f[4], s.f[9]);
        }

        [Fact]
        public void WvKeepsItsValueForTheAmounts()
        {
            // w/v% is grams per 100 mL, so 10.707 w/v% in 100 mL gives 10.707 g directly.
            var s = new Solution(58.44, Solution.NaCl);
            s.Type(2, "10.707");
            s.Type(9, "100");
            Assert.Equal(new[] { "10.707", "10.707", "107.07" }, new[] { s.G6(2), s.G6(7), s.G6(10) });
        }

        [Fact]
        public void EachErrorCodeHasItsStatusLine()
        {
            // Codes 1 and 2 are both out of range, 105 w/w% for acetic acid and 30 w/w% for NaCl;
            // 3 comes from a zero formula weight, 4 from text that is no number, 5 from a
            // two-point table.
            var cases = new[]
            {
                (new Solution(60.05, Solution.Acetic), 1, "105", 1, "OUT OF RANGE", "UTENFOR BEREGNINGSOMRÅDE"),
                (new Solution(58.44, Solution.NaCl), 1, "30", 2, "OUT OF RANGE", "UTENFOR BEREGNINGSOMRÅDE"),
                (new Solution(0, Solution.NaCl), 1, "10", 3, "MISSING SUBSTANCE", "MANGLENDE FORBINDELSE"),
                (new Solution(58.44, Solution.NaCl), 1, "abc", 4, "ILLEGAL NUMBER", "UGYLDIG TALL"),
                (new Solution(58.44, "0 1 10 1.1"), 1, "5", 5, "TO FEW POINTS", "FOR FÅ PUNKTER"),
                (new Solution(58.44, Solution.NaCl), 1, "10", 0, "OK", "OK"),
            };
            foreach (var (s, field, text, code, english, norwegian) in cases)
            {
                Assert.Equal(code, s.Type(field, text));
                s.Output(44, -1);
                Assert.Equal("Calculation status: " + english, s.errtxt[0]);
                s.Output(47, -1);
                Assert.Equal("Beregningsstatus: " + norwegian, s.errtxt[0]);
            }
        }

        static Solution Target()
        {
            // Target: 5 w/w% NaCl in 100 mL, needing 5.17013 g of NaCl.
            var s = new Solution(58.44, Solution.NaCl);
            s.Type(1, "5");
            s.Type(9, "100");
            return s;
        }

        /// <summary>
        /// Each value is 20 w/w% NaCl at density about 1.1478 in another unit: 20 × 1.1478 = 22.956
        /// w/v% and 229.56 / 58.44 = 3.9281 mol/L; 5.17013 g at 20 w/w% needs 25.8506 g of stock,
        /// and 25.8506 / 1.1478 = 22.5219 mL.
        /// </summary>
        [Theory]
        [InlineData(0, 3.9281)]
        [InlineData(1, 4.2779)]
        [InlineData(2, 20)]
        [InlineData(3, 22.956)]
        [InlineData(4, 0.071553)]
        public void EachStockUnitGivesTheSameDilution(int iselected, double stock)
        {
            var s = Target();
            s.f[12] = stock;
            Assert.Equal(0, s.Output(44, iselected));
            var volume = Regex.Match(s.dilution[0], @"add (\S+) mL NaCl stock conc\. Add water until 100 mL");
            Near(22.5219, double.Parse(volume.Groups[1].Value));
            if (iselected == 2)
                Assert.Contains("add 25.8506 g NaCl stock conc. Add water until 103.403 g", s.dilution[0]);
        }

        [Fact]
        public void AStockThatCannotServeSaysWhy()
        {
            // 3 w/w% is weaker than the 5 w/w% target and 40 w/w% lies past the valid range; the
            // two float.MaxValue signs follow stockchanged, with no number giving 3 and no stock
            // giving 0 and no text.
            var cases = new[]
            {
                (3.0, 2, "Stock concentration to low!"),
                (40.0, 1, "Stock concentration outside valid range!"),
                ((double)-float.MaxValue, 3, "Illegal number!"),
                ((double)float.MaxValue, 0, ""),
            };
            foreach (var (stock, code, text) in cases)
            {
                var s = Target();
                s.f[12] = stock;
                Assert.Equal(code, s.Output(44, 2));
                Assert.Equal(text, s.dilution[0]);
            }
        }
    }
}
