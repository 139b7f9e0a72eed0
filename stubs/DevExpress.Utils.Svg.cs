// Stand-in for DevExpress.Utils and DevExpress.Utils.Svg, a commercial SVG renderer that can't be
// had here. It hands on to the Svg package and holds only the members that the library calls.
using System.Drawing;
using System.IO;
using Svg;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default,
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// A parsed SVG document.
    /// </summary>
    public class SvgImage
    {
        internal SvgDocument m_document;

        public static SvgImage FromStream(Stream stream)
        {
            return new SvgImage() { m_document = SvgDocument.Open<SvgDocument>(stream) };
        }
    }

    /// <summary>
    /// Renders an SvgImage into bitmaps.
    /// </summary>
    public class SvgBitmap
    {
        SvgImage m_image;

        public static SvgBitmap Create(SvgImage image)
        {
            return new SvgBitmap() { m_image = image };
        }

        /// <summary>
        /// Draws the image scaled to size. The palette and the two options are not applied by
        /// this stand-in.
        /// </summary>
        public Image Render(Size size, object palette, DefaultBoolean option1, DefaultBoolean option2)
        {
            return m_image.m_document.Draw(size.Width, size.Height);
        }
    }
}
