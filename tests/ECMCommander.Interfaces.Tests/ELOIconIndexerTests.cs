/*
 * Checks that ELOIconIndexer cuts a horizontal strip into 16x16 icons by index while keeping
 * per-pixel alpha. The strip holds three coloured 16-pixel columns, each with a transparent last
 * pixel column, plus 5 extra pixels, and it must yield exactly three icons.
 */
using System.Drawing;
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class ELOIconIndexerTests
    {
        [Fact]
        public void CutsSixteenPixelIconsOutOfTheStripKeepingTransparency()
        {
            Color[] colours = { Color.Red, Color.FromArgb(128, 0, 255, 0), Color.Blue };
            // A partial last column of 5 pixels is not an icon.
            Bitmap strip = new Bitmap(16 * colours.Length + 5, 16);
            // Pixel column x belongs to icon x / 16, and x % 16 == 15 is each icon's last column;
            // for example, x = 31 is the transparent edge of icon 1.
            for (int x = 0; x < 16 * colours.Length; x++)
                for (int y = 0; y < 16; y++)
                    strip.SetPixel(x, y, x % 16 == 15 ? Color.Transparent : colours[x / 16]);

            using (ELOIconIndexer indexer = new ELOIconIndexer(strip))
            {
                // The strip is 16 * 3 + 5 = 53 pixels wide, and 53 / 16 gives 3 whole icons.
                Assert.Equal(3, indexer.GetIconCount());
                using (Bitmap icon = indexer.GetIconByIndex(1))
                {
                    Assert.Equal(new Size(16, 16), icon.Size);
                    // Icon 1 is half-transparent green, so a matching ARGB value shows its alpha
                    // of 128 is kept, not flattened.
                    Assert.Equal(colours[1].ToArgb(), icon.GetPixel(0, 7).ToArgb());
                    Assert.Equal(colours[1].ToArgb(), icon.GetPixel(14, 0).ToArgb());
                    Assert.Equal(0, icon.GetPixel(15, 7).A);
                }
            }
        }
    }
}
