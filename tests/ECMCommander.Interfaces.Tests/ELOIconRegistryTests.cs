/*
 * Checks ELOIconRegistry as built from a repository's sord types. IcoFile writes a minimal
 * one-colour icon file, and Type wraps it in a SordType or leaves the icon null. The test reads
 * the type maxima, the document offset, the icon keys and the composed strip with its alpha
 * levels. It then reads the document icon back through ELOIconIndexer and verifies that Dispose
 * leaves no icons.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ECMCommander.Interfaces;
using EloixClient.IndexServer;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class ELOIconRegistryTests
    {
        /// <summary>
        /// A 16x16 icon file of one opaque colour: one 32-bit DIB entry with an empty mask.
        /// </summary>
        static byte[] IcoFile(Color colour)
        {
            MemoryStream ico = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ico);
            // The image size is a 40-byte info header, 16 * 16 * 4 = 1024 pixel bytes and a 16-row
            // mask of 4 bytes per row (64), which totals 1128.
            int imageSize = 40 + 16 * 16 * 4 + 16 * 4;
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)16); w.Write((byte)16); w.Write((byte)0); w.Write((byte)0);
            // The image data starts at offset 22: the 6-byte file header plus one 16-byte
            // directory entry.
            w.Write((short)1); w.Write((short)32); w.Write(imageSize); w.Write(22);
            // The height is written as 32 because an icon's bitmap height counts the colour rows
            // and the mask rows together.
            w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32);
            w.Write(0); w.Write(16 * 16 * 4 + 16 * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
            for (int i = 0; i < 16 * 16; i++)
                w.Write(colour.ToArgb());
            w.Write(new byte[16 * 4]);
            return ico.ToArray();
        }

        static SordType Type(int id, Color? colour)
        {
            return new SordType() { id = id, icon = colour == null ? null : new FileData() { data = IcoFile(colour.Value) } };
        }

        [Fact]
        public void BuildsTheStripOfTheRepositorysTypesForTheIndexer()
        {
            ELOIXWrapper repository = new ELOIXWrapper("admin", 12, "Main");
            // Types 1 and 9999 are folders by the sord type rule, and 254 is a document. Type 300
            // has no icon at all.
            repository.IndexServer.SordTypes.AddRange(new SordType[] {
                Type(1, Color.Red), Type(9999, Color.Lime), Type(254, Color.Blue), Type(300, null) });

            ELOIconRegistry registry = new ELOIconRegistry(repository);

            // Type 9999 does not raise MaxFolderType. Type 300 raises MaxDocType even though it
            // contributes no icons.
            Assert.Equal(1, registry.MaxFolderType);
            Assert.Equal(300, registry.MaxDocType);
            // The offset 6 equals the number of folder icons: 2 folder types times 3 levels.
            Assert.Equal(6, registry.GetDocLevelOffset());
            Assert.True(registry.HasIcons);
            // A SortedSet with ordinal order makes the comparison independent of the dictionary's
            // order, and ordinal order puts "Type254" before "Type9999".
            Assert.Equal(new List<string> { "Type1_0", "Type1_1", "Type1_2", "Type254_0", "Type254_1", "Type254_2", "Type9999_0", "Type9999_1", "Type9999_2" },
                new SortedSet<string>(registry.Icons.Keys, System.StringComparer.Ordinal));

            Bitmap strip = registry.GetIconBitmap();
            Assert.Equal(new Size(9 * 16, 16), strip.Size);
            // Folder levels 0 and 2 scale alpha by 0.9, level 1 by 0.65; document icons stay opaque.
            Assert.InRange(strip.GetPixel(0 * 16 + 8, 8).A, 225, 235);
            Assert.InRange(strip.GetPixel(1 * 16 + 8, 8).A, 160, 170);
            Assert.InRange(strip.GetPixel(7 * 16 + 8, 8).A, 160, 170);
            Assert.Equal(255, strip.GetPixel(8 * 16 + 8, 8).A);

            // The icon at the document offset must be the blue icon of type 254.
            using (ELOIconIndexer indexer = new ELOIconIndexer(strip))
            using (Bitmap documentIcon = indexer.GetIconByIndex(registry.GetDocLevelOffset()))
                Assert.Equal(Color.Blue.ToArgb(), documentIcon.GetPixel(8, 8).ToArgb());

            // After Dispose the registry reports no icons, and building the strip throws
            // KeyNotFoundException.
            registry.Dispose();
            Assert.False(registry.HasIcons);
            Assert.Throws<KeyNotFoundException>(() => registry.GetIconBitmap());
        }
    }
}
