/*
 * Holds one substance's calculator state and runs the concentration library on it without the
 * Android screen. The constructor first clears all arrays. It then parses the table into xy and
 * builds the derived arrays when there are at least two points, and finally makes the density
 * call. Type and Output must come after the constructor, since they pass the same arrays back to
 * the library.
 */
using Concentration_Calculations;

namespace Concentration_Calculator.Tests
{
    // A substance's tables and the calculator's state, set up as picking the substance does.
    class Solution
    {
        public const string NaCl = "0 0.9982 1 1.0053 2 1.0125 4 1.0268 6 1.0413 8 1.0559 10 1.0707 12 1.0857 14 1.1009 16 1.1162 18 1.1319 20 1.1478 22 1.1640 24 1.1804 26 1.1972";
        public const string Acetic = "0 0.9982 20 1.0256 40 1.0488 60 1.0642 70 1.0685 80 1.0700 90 1.0661 100 1.0498";

        public double fw;
        public int npts;
        /// <summary>
        /// Every array stays in this instance between library calls, so later calls see what
        /// earlier ones left.
        /// </summary>
        public double[,] xy = new double[2, 403], fwtod = new double[2, 403], fmtod = new double[2, 403], fwvtod = new double[2, 403];
        public double[,] cubw = new double[4, 403], cubm = new double[4, 403], cubwv = new double[4, 403];
        public double[] f = new double[20];
        public int[] change = new int[3], err = new int[20];
        public string[] outtxt = new string[11], errtxt = new string[3], dilution = { "", "NaCl" };

        public Solution(double fw, string table)
        {
            this.fw = fw;
            concentrationcalculator.iconscalcclearvarS(1, outtxt, errtxt, new string[20], new string[20], new string[20], dilution, 0, change, err, f,
                new double[2, 403], xy, fwtod, fmtod, fwvtod, cubw, cubm, cubwv);
            npts = concentrationcalculator.itxttotwodimentionaldoublearR(null, table, xy);
            // With fewer than two parsed points the derived arrays stay as cleared.
            if (npts >= 2)
                concentrationcalculator.iconcentrationcalculatorcreatespinearrayS(npts, fw, xy, fwtod, cubw, fmtod, cubm, fwvtod, cubwv);
            concentrationcalculator.iconscalcdensitY(1, npts, 0, 0, fw, fwtod, cubw, f);
        }

        // Typing into field i.
        public int Type(int i, string text)
        {
            // Field i is marked as last changed before its value is calculated.
            concentrationcalculator.iconscalclastchanged(i, change, err, f);
            // Fields 1 to 6 go to the concentration calculation and higher fields go to the amount
            // calculation. The result code is kept in err[i] for Output.
            if (i <= 6)
                err[i] = concentrationcalculator.iconscalcconcentrationS(text, 1, i, npts, change, fw, fwtod, fmtod, fwvtod, cubw, cubm, cubwv, f);
            else
                err[i] = concentrationcalculator.iconscalcamountS(text, i, npts, change, err, fw, fwtod, fmtod, fwvtod, cubw, cubm, cubwv, f);
            return err[i];
        }

        public int Output(int ilanguage, int iselected)
        {
            return concentrationcalculator.iconscalctextoutpuT(dilution, errtxt, outtxt, ilanguage, iselected, npts, change, err, fw, fwtod, fmtod, fwvtod, cubw, cubm, cubwv, f);
        }

        public string G6(int i)
        {
            // Six significant digits in the current culture, as in the screen's fields, for
            // example 1.83214.
            return string.Format("{0:G6}", f[i]);
        }
    }
}
