/*
 * Checks that CustomAdapter draws the hint row disabled and grey on light cyan, and other rows
 * enabled and black.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;
using Xunit;

namespace Concentration_Calculator.Tests
{
    public class CustomAdapterTests
    {
        [Fact]
        public void TheHintRowIsDisabledAndGrey()
        {
            var adapter = new CustomAdapter(null, Android.Resource.Layout.SimpleSpinnerItem, new List<string> { "Substance", "NaCl" });
            Assert.False(adapter.IsEnabled(0));
            Assert.True(adapter.IsEnabled(1));
            // Row 0 is the hint that both spinners put first.
            var hint = (TextView)adapter.GetDropDownView(0, null, null);
            Assert.Equal(("Substance", Color.Gray, Color.LightCyan), (hint.Text, hint.TextColor, hint.BackgroundColor));
            // A recycled hint row turns black again.
            var row = (TextView)adapter.GetDropDownView(1, hint, null);
            Assert.Equal(("NaCl", Color.Black, Color.LightCyan), (row.Text, row.TextColor, row.BackgroundColor));
        }
    }
}
