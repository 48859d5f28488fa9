/*
 * Exercises the records file with the same slot layout as MainActivity's filerecord. Records are
 * separated by lines holding a backslash, each field sits on its own CRLF line, and a line break
 * inside a field is stored as a bell character and turned back into CRLF on reading. Modus 2
 * inserts after a record, 1 before it, 0 reads, -2 searches, 3 replaces and -1 deletes.
 */
using System.Linq;
using Concentration_Calculations;
using Xunit;

namespace Concentration_Calculator.Tests
{
    public class RecordFileTests
    {
        // Fields on lines 2 to 4 of each record, as the app keeps a substance.
        static string Call(int modus, string file, int record, string[] p, int[] slots)
        {
            slots[1] = 2; slots[2] = 3; slots[3] = 4; slots[4] = -1;
            slots[11] = record;
            // The record count is taken again for each call, as fillsubstancelist does after each
            // save.
            slots[12] = concentrationcalculator.createfilecontentlistS(file, new string[file.Length + 1]);
            slots[13] = slots[14] = -1;
            return concentrationcalculator.iinsertstringinfilestringholderS(modus, 4, file, p, slots);
        }

        static string[] Names(string file)
        {
            var list = new string[file.Length + 1];
            return list.Take(concentrationcalculator.createfilecontentlistS(file, list)).ToArray();
        }

        [Fact]
        public void RecordsAreInsertedReadReplacedFoundAndDeleted()
        {
            var slots = new int[20];
            string file = Call(2, "", 0, new[] { "", "NaCl", "58.44", "0 0.9982\r\n26 1.1972" }, slots);
            Assert.Equal("\\\r\nNaCl\r\n58.44\r\n0 0.9982\a26 1.1972\r\n\\", file);
            file = Call(2, file, 0, new[] { "", "Acetic", "60.05", "0 0.9982" }, slots);
            file = Call(1, file, 0, new[] { "", "Water", "18.0153", "0 0.9982" }, slots);
            Assert.Equal(new[] { "Water", "NaCl", "Acetic" }, Names(file));
            // Slot 19 is positive once every record has the expected line count.
            Assert.True(slots[19] > 0);

            var p = new string[20];
            Call(0, file, 1, p, slots);
            Assert.Equal(new[] { "NaCl", "58.44", "0 0.9982\r\n26 1.1972" }, p.Skip(1).Take(3));

            p[0] = "\r\nAcetic\r\n";
            Call(-2, file, 0, p, slots);
            // Acetic is the third record, so the 1-based search result is 3; an unknown name gives
            // -1.
            Assert.Equal(3, slots[17]);
            p[0] = "\r\nSugar\r\n";
            Call(-2, file, 0, p, slots);
            Assert.Equal(-1, slots[17]);

            file = Call(3, file, 1, new[] { "", "NaCl", "58.443", "0 1" }, slots);
            Call(0, file, 1, p, slots);
            Assert.Equal("58.443", p[2]);

            file = Call(-1, file, 0, p, slots);
            file = Call(-1, file, 1, p, slots);
            Assert.Equal(new[] { "NaCl" }, Names(file));
            // Deleting the only record leaves an empty file text.
            Assert.Equal("", Call(-1, file, 0, p, slots));
        }

        [Fact]
        public void ARecordWithTheWrongLineCountMakesSlot19Negative()
        {
            var slots = new int[20];
            // The second record lacks its density line.
            Call(0, "\\\r\nNaCl\r\n58.44\r\n0 1\r\n\\\r\nAcetic\r\n60.05\r\n\\", 0, new string[20], slots);
            Assert.True(slots[19] < 0);
        }
    }
}
