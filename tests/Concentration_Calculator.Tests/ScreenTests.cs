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
            screen.Save("NaCl", "58.443", "0 0.9982\n26 1.1972");
            screen = new Screen(false);
            Assert.Equal(new[] { "Substance", "NaCl", "Acetic" }, screen.Rows("spinner1"));
            screen.Pick("spinner1", 1);
            Assert.Equal(new[] { "NaCl", "58.443", "0 0.9982\r\n26 1.1972" }, new[] { screen.Text("editText13"), screen.Text("editText14"), screen.Text("editText15") });
        }

        [Fact]
        public void ADeletedSubstanceLeavesTheFile()
        {
            var screen = new Screen();
            screen.Save("NaCl", "58.44", Solution.NaCl);
            screen.Save("Acetic", "60.05", Solution.Acetic);
            screen.Pick("spinner1", 1);
            screen.Click("button2");
            Assert.Equal("Substance", screen.Text("spinner1"));
            Assert.Equal(new[] { "Substance", "Acetic" }, new Screen(false).Rows("spinner1"));
        }
    }
}
