/*
 * Cuts 16x16 icons out of a horizontal strip bitmap, where icon n covers x from 16n to 16n+15. The
 * indexer owns the strip and disposes it in Dispose or the finalizer. The document-level start
 * index lives in a static field, so a docLevelIndex passed to any constructor changes
 * DOCUMENT_LEVEL_INDEX for every instance.
 */
using System.Drawing;
using System;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Struct for ELO icon indexes (16x16 digital office icons) 
    /// </summary>
    public class ELOIconIndexer : IDisposable
    {
        public const int STRUCTURE_LEVEL_INDEX = 3;
        public const int DOCUMENT_LEVEL_INDEX_CONST = 762;
        static int m_docLevelIndex = DOCUMENT_LEVEL_INDEX_CONST;

        private Bitmap m_iconBitmap = null;
        
        public ELOIconIndexer(Bitmap iconBitmap, int? docLevelIndex = null)
        {
            if (docLevelIndex != null)
                m_docLevelIndex = docLevelIndex.Value;
            this.m_iconBitmap = iconBitmap;
        }

        public static int DOCUMENT_LEVEL_INDEX
        {
            get { return m_docLevelIndex; }
        }

        public void Dispose()
        {
            if (m_iconBitmap != null)
            {
                m_iconBitmap.Dispose();
                m_iconBitmap = null;
            }
        }

        ~ELOIconIndexer()
        {
            this.Dispose();
        }

        public int GetIconCount()
        {
            // Integer division drops a partial icon, so a 170-pixel strip counts 10 icons.
            return m_iconBitmap.Width / 16;
        }

        public Bitmap GetIconByIndex(int index)
        {
            // Index 3 starts at x = 48.
            int srcX = index * 16;
            var rect = new Rectangle(srcX, 0, 16, 16);
            
            var g = Graphics.FromImage(m_iconBitmap);

            // The new bitmap takes its resolution from a Graphics over the strip.
            var destImage = new Bitmap(16, 16, g);
            var dest = Graphics.FromImage(destImage);

            // SourceCopy copies the strip pixels with their alpha instead of blending them onto
            // the new bitmap.
            dest.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            dest.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
            dest.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            dest.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            dest.DrawImage(this.m_iconBitmap, 0, 0, rect, GraphicsUnit.Pixel);
            dest.Dispose();

            g.Dispose();
            // The caller owns the returned bitmap and must dispose it.
            return destImage;
        }
    }
}
