/*
 * Renders SVG files from an svgRepo folder beside the assembly into bitmaps and assembles them as
 * fallback node icons, either as a keyed ImageList or as one horizontal strip. Every path goes
 * through RenderSvgToBitmap, which returns null instead of throwing when a file is missing or
 * cannot be rendered, so callers must expect absent icons. Both builders render their own folder,
 * file and reference bitmaps and reuse the file bitmap when the reference icon fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using log4net;

namespace ECMCommander.Interfaces
{
    internal static class SvgIconFallback
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Size of every ImageList image and of each strip slot; the overload without a size
        /// renders at this size.
        /// </summary>
        private static readonly Size IconSize = new Size(16, 16);
        private const string FolderSvgName = "folder-security-svgrepo-com.svg";
        private const string FileSvgName = "file-svgrepo-com.svg";
        private const string ReferenceSvgName = "document-csv-svgrepo-com.svg";

        private static string SvgRepoPath
        {
            get
            {
                // The svgRepo folder beside this library, wherever the client is installed.
                return Path.Combine(Path.GetDirectoryName(typeof(SvgIconFallback).Assembly.Location), "svgRepo");
            }
        }

        public static Bitmap RenderSvgToBitmap(string svgFileName)
        {
            return RenderSvgToBitmap(svgFileName, IconSize);
        }

        public static Bitmap RenderSvgToBitmap(string svgFileName, Size size)
        {
            try
            {
                // Files are looked up in the svgRepo folder; if a file is absent, the result is
                // null and nothing is logged.
                string svgPath = Path.Combine(SvgRepoPath, svgFileName);
                if (!File.Exists(svgPath))
                    return null;

                // The whole file is read into a read-only memory stream, so the file itself is not
                // held open while the SVG is parsed.
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(svgPath), false))
                {
                    SvgImage svgImage = SvgImage.FromStream(stream);
                    if (svgImage == null)
                        return null;

                    SvgBitmap svgBitmap = SvgBitmap.Create(svgImage);
                    Image image = svgBitmap.Render(size, null, DefaultBoolean.False, DefaultBoolean.True);
                    // When Render returns an Image that is not a Bitmap, it is copied into a new
                    // Bitmap of the requested size.
                    return image as Bitmap ?? new Bitmap(image, size);
                }
            }
            catch (Exception ex)
            {
                // Parse and render failures are logged with the file name and become null, the
                // same result as a missing file.
                if (log.IsWarnEnabled) log.Warn("Could not render fallback SVG icon '" + svgFileName + "': " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// For references the reference icon is tried first. For example, isFolder true and
        /// isReference true with the reference file missing gives the folder icon. The result can
        /// still be null.
        /// </summary>
        public static Bitmap RenderGenericNodeIcon(bool isFolder, bool isReference, Size size)
        {
            if (isReference)
            {
                Bitmap rendered = RenderSvgToBitmap(ReferenceSvgName, size);
                if (rendered == null)
                    rendered = RenderSvgToBitmap(isFolder ? FolderSvgName : FileSvgName, size);

                return rendered;
            }

            return RenderSvgToBitmap(isFolder ? FolderSvgName : FileSvgName, size);
        }

        /// <summary>
        /// Builds a 32-bit ImageList keyed as Type&lt;number&gt;_&lt;suffix&gt;. Each icon that
        /// fails to render leaves its keys out instead of failing the build.
        /// </summary>
        public static ImageList BuildFallbackImageList()
        {
            ImageList imageList = new ImageList();
            imageList.ImageSize = IconSize;
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            Bitmap folder = RenderSvgToBitmap(FolderSvgName);
            Bitmap folderClosed = RenderSvgToBitmap(FolderSvgName);
            Bitmap file = RenderSvgToBitmap(FileSvgName);
            // Falling back to the file bitmap keeps the _2 keys present when only the reference
            // SVG fails.
            Bitmap reference = RenderSvgToBitmap(ReferenceSvgName) ?? file;

            if (folder != null)
                imageList.Images.Add("Type9999_0", folder);

            if (folderClosed != null)
            {
                imageList.Images.Add("Type1_0", folderClosed);
                imageList.Images.Add("Type1_1", folderClosed);

                if (reference != null)
                    imageList.Images.Add("Type1_2", reference);
            }

            if (file != null)
            {
                imageList.Images.Add("Type254_0", file);
                imageList.Images.Add("Type254_1", file);

                if (reference != null)
                    imageList.Images.Add("Type254_2", reference);
            }

            // Tag holds the numeric prefixes 1 and 254 used by the Type keys added above.
            imageList.Tag = new int[]{1, 254};
            return imageList;
        }

        /// <summary>
        /// The strip holds seven 16-pixel slots: folder, closed folder, reference, closed folder,
        /// file, file, reference. docLevelOffset is 4, the first slot of the file group.
        /// </summary>
        public static Bitmap BuildFallbackIconStrip(out int docLevelOffset)
        {
            docLevelOffset = 4;

            // The rendered icons are only drawn into the strip, so they are disposed on return.
            using Bitmap folder = RenderSvgToBitmap(FolderSvgName);
            using Bitmap folderClosed = RenderSvgToBitmap(FolderSvgName);
            using Bitmap file = RenderSvgToBitmap(FileSvgName);
            using Bitmap reference = RenderSvgToBitmap(ReferenceSvgName) ?? file;

            Bitmap strip = new Bitmap(IconSize.Width * 7, IconSize.Height);
            using (Graphics g = Graphics.FromImage(strip))
            {
                DrawIcon(g, folder, 0);
                DrawIcon(g, folderClosed, 1);
                DrawIcon(g, reference, 2);
                DrawIcon(g, folderClosed, 3);
                DrawIcon(g, file, 4);
                DrawIcon(g, file, 5);
                DrawIcon(g, reference, 6);
            }

            return strip;
        }

        /// <summary>
        /// The icon is placed at x = slot * 16, so slot 4 starts at x 64. A null icon leaves its
        /// slot undrawn, and the other slots keep their positions.
        /// </summary>
        private static void DrawIcon(Graphics g, Bitmap icon, int slot)
        {
            if (icon == null)
                return;

            g.DrawImage(icon, slot * IconSize.Width, 0, IconSize.Width, IconSize.Height);
        }
    }
}
