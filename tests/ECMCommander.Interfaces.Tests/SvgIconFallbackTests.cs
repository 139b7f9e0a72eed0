/*
 * Tests SvgIconFallback, which renders icons from an svgRepo folder beside the library assembly.
 * The constructor writes solid-colour test SVGs, red for the folder icon and blue for the file
 * icon, and Dispose deletes the whole folder. Each test therefore sees only the files it writes.
 * Colours are checked by sampling the centre of 16-pixel-wide slots. The tests cover rendering a
 * single icon, null on missing or broken files, the fallback for a reference node, the image
 * list's keys and Tag, and the strip layout with its docLevelOffset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class SvgIconFallbackTests : IDisposable
    {
        // The icons lie in the svgRepo folder beside the library.
        static readonly string SvgRepoPath = Path.Combine(Path.GetDirectoryName(typeof(SvgIconFallback).Assembly.Location), "svgRepo");
        /// <summary>
        /// Only these file names are significant; their contents come from WriteSvg.
        /// </summary>
        const string FolderSvg = "folder-security-svgrepo-com.svg";
        const string FileSvg = "file-svgrepo-com.svg";
        const string ReferenceSvg = "document-csv-svgrepo-com.svg";

        public SvgIconFallbackTests()
        {
            Directory.CreateDirectory(SvgRepoPath);
            WriteSvg(FolderSvg, "red");
            WriteSvg(FileSvg, "blue");
        }

        public void Dispose()
        {
            Directory.Delete(SvgRepoPath, true);
        }

        static void WriteSvg(string name, string colour)
        {
            // A rectangle filling the whole 10x10 viewBox makes every rendered pixel one colour at
            // any output size, so one sampled pixel identifies which file was drawn.
            File.WriteAllText(Path.Combine(SvgRepoPath, name), "<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 10 10\"><rect width=\"10\" height=\"10\" fill=\"" + colour + "\"/></svg>");
        }

        static void AssertColour(Color expected, Bitmap bitmap, int slot = 0)
        {
            // Samples the middle of slot n at x = n*16+8, y = 8; slot 2, for example, is read at
            // (40, 8).
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(slot * 16 + 8, 8).ToArgb());
        }

        [Fact]
        public void RendersOneIconOrNull()
        {
            using (Bitmap icon = SvgIconFallback.RenderSvgToBitmap(FolderSvg))
            {
                Assert.Equal(new Size(16, 16), icon.Size);
                AssertColour(Color.Red, icon);
            }
            Assert.Null(SvgIconFallback.RenderSvgToBitmap("absent.svg"));
            File.WriteAllText(Path.Combine(SvgRepoPath, "broken.svg"), "not an svg");
            // Unparsable content yields null just as a missing file does.
            Assert.Null(SvgIconFallback.RenderSvgToBitmap("broken.svg"));

            // Without the reference icon a reference node gets the plain folder or file icon.
            using (Bitmap reference = SvgIconFallback.RenderGenericNodeIcon(false, true, new Size(32, 32)))
            {
                Assert.Equal(new Size(32, 32), reference.Size);
                // With the first argument false and no reference SVG written, the plain file
                // icon's blue is drawn, scaled to 32x32 and sampled at its centre.
                Assert.Equal(Color.Blue.ToArgb(), reference.GetPixel(16, 16).ToArgb());
            }
        }

        [Fact]
        public void BuildsTheImageListAndTheStrip()
        {
            // Writing the reference icon only in this test lets the next test observe the fallback
            // when it is absent.
            WriteSvg(ReferenceSvg, "lime");

            ImageList list = SvgIconFallback.BuildFallbackImageList();
            // Keys follow the order Type9999, then Type1 and Type254 with variants 0 to 2, and Tag
            // carries the type numbers 1 and 254.
            Assert.Equal(new[] { "Type9999_0", "Type1_0", "Type1_1", "Type1_2", "Type254_0", "Type254_1", "Type254_2" }, list.Images.Keys.Cast<string>());
            Assert.Equal(new[] { 1, 254 }, (int[])list.Tag);
            AssertColour(Color.Lime, (Bitmap)list.Images["Type254_2"]);

            int docLevelOffset;
            Bitmap strip = SvgIconFallback.BuildFallbackIconStrip(out docLevelOffset);
            Assert.Equal(4, docLevelOffset);
            Assert.Equal(new Size(7 * 16, 16), strip.Size);
            // Slots 0-3 use the folder colour and slots 4-6 the file colour, with slots 2 and 6
            // taking the reference icon; docLevelOffset 4 marks where the file-coloured run
            // begins.
            Color[] slots = { Color.Red, Color.Red, Color.Lime, Color.Red, Color.Blue, Color.Blue, Color.Lime };
            for (int slot = 0; slot < slots.Length; slot++)
                AssertColour(slots[slot], strip, slot);
        }

        [Fact]
        public void AbsentFilesLeaveKeysAndSlotsOut()
        {
            // With the folder icon gone, every key that needs it disappears, and Type254_2 shows
            // blue because no reference SVG exists here.
            File.Delete(Path.Combine(SvgRepoPath, FolderSvg));

            ImageList list = SvgIconFallback.BuildFallbackImageList();
            Assert.Equal(new[] { "Type254_0", "Type254_1", "Type254_2" }, list.Images.Keys.Cast<string>());
            AssertColour(Color.Blue, (Bitmap)list.Images["Type254_2"]);

            int docLevelOffset;
            Bitmap strip = SvgIconFallback.BuildFallbackIconStrip(out docLevelOffset);
            // Slot 0 stays fully transparent rather than being removed, so the strip keeps its
            // slot positions while slots 2 and 4 fall back to the file icon.
            Assert.Equal(0, strip.GetPixel(8, 8).A);
            AssertColour(Color.Blue, strip, 2);
            AssertColour(Color.Blue, strip, 4);
        }
    }
}
