/*
 * Builds icon images from the index server's sord types. The constructor checks out every sord
 * type with its icon, without locking. It counts folder types and tracks the highest folder and
 * document type ids. For each type with icon data it renders three 16x16 variants keyed
 * "Type{id}_{level}". GetIconBitmap lays these images side by side in the order they were added,
 * 16 pixels per slot, giving the strip layout that ELOIconIndexer cuts up. GetDocLevelOffset
 * reserves three slots per counted folder type. Dispose frees the stored images.
 */
using System;
using System.Collections.Generic;
using EloixClient.IndexServer;
using System.IO;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using System.Drawing.Imaging;
using System.Drawing;

namespace ECMCommander.Interfaces
{
    public class ELOIconRegistry : IDisposable
    {
        ELOIXWrapper m_ixWrapper;
        System.Drawing.Size m_iconSize;
        int m_folderLevelCount;
        int m_maxFolderType;
        int m_maxDocType;
        /// <summary>
        /// Keys compare case-insensitively. Values are drawn and disposed as either Image or Icon.
        /// </summary>
        Dictionary<string, object> m_icons = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Keeps insertion order for the strip. A key is appended even when the dictionary already
        /// has it, so a repeated key yields a repeated slot.
        /// </summary>
        List<string> m_imageKeys = new List<string>();

        public ELOIconRegistry(ELOIXWrapper ixWrapper)
        {
            this.m_ixWrapper = ixWrapper;
            this.m_iconSize = new System.Drawing.Size(16, 16);

            // HINWEIS: checkoutSordTypes mit LockC.NO: kein Sperren zum Abruf der Icons nötig
            foreach (EloixClient.IndexServer.SordType st in ((IXServicePortIFAuth)ixWrapper.IndexServer).checkoutSordTypes(null, SordTypeC.mbAllICO, LockC.NO))
            {
                EloixClient.IndexServer.FileData fileData = st.icon;
                // A type is a folder when its id is 9999 or below 254, so 253 is a folder and 254
                // is a document. ELORepositoryNodeUIHelper uses the same rule.
                bool isFolder = st.id == 9999 || st.id < 254;
                if (isFolder)
                {
                    this.m_folderLevelCount++;
                    // Type 9999 is counted as a folder level but never becomes MaxFolderType.
                    if (st.id != 9999)
                        if (st.id > m_maxFolderType)
                            m_maxFolderType = st.id;
                }
                else if (st.id > m_maxDocType)
                    m_maxDocType = st.id;
                // Types without icon data still affect the counts and maxima but add no images or
                // keys.
                if (fileData != null && fileData.data != null)
                {
                    // The Icon constructor picks the image in the icon data closest to 16x16.
                    using (MemoryStream ms = new MemoryStream(fileData.data))
                    using(Icon fileIcon = new Icon(ms, this.m_iconSize))
                    using (Bitmap iconBitmap = fileIcon.ToBitmap())
                        //Draw default icon
                        for (int iconLevel = 0; iconLevel <= 2; iconLevel++)
                        {
                            // Type 12 at level 1 gives the key "Type12_1".
                            string imgKey = "Type" + st.id.ToString() + "_" + iconLevel.ToString();
                            Point iconLocation = new Point(0, 0);
                            Bitmap imgCanvas = new Bitmap(this.m_iconSize.Width, this.m_iconSize.Height);
                            using (Graphics imgDraw = Graphics.FromImage(imgCanvas))
                            {
                                imgDraw.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                                imgDraw.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                            
                                imgDraw.FillRectangle(Brushes.Transparent, new Rectangle(0, 0, this.m_iconSize.Width, this.m_iconSize.Height));

                                // Level 1 is drawn with alpha scaled by 0.65, so a pixel of alpha
                                // 200 becomes 130.
                                if (iconLevel == 1) //Draw a grayish icon
                                {
                                    using ImageAttributes imgAttrs = new ImageAttributes();

                                    //matrix[3][3] = alpha
                                    ColorMatrix matrix = new ColorMatrix(
                                        new float[][]{
                                            new float[] {1, 0, 0, 0, 0},
                                            new float[] {0, 1, 0, 0, 0},
                                            new float[] {0, 0, 1, 0, 0},
                                            new float[] {0, 0, 0, .65f, 0},
                                            new float[] {0, 0, 0, 0, 1}
                                        }                                
                                        );
                                    imgAttrs.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                                    imgDraw.DrawImage(iconBitmap, new Rectangle(0, 0, this.m_iconSize.Width, this.m_iconSize.Height),0,0,this.m_iconSize.Width, this.m_iconSize.Height,GraphicsUnit.Pixel, imgAttrs);
                                }
                                else if (isFolder) //Draw a shadowed icon for less max level
                                {
                                    using ImageAttributes imgAttrs = new ImageAttributes();

                                    //matrix[3][3] = alpha
                                    ColorMatrix matrix = new ColorMatrix(
                                        new float[][]{
                                            new float[] {1, 0, 0, 0, 0},
                                            new float[] {0, 1, 0, 0, 0},
                                            new float[] {0, 0, 1, 0, 0},
                                            new float[] {0, 0, 0, .9f, 0},
                                            new float[] {0, 0, 0, 0, 0}
                                        }
                                        );
                                    // Folder icons at levels 0 and 2 are drawn with alpha scaled
                                    // by 0.9, so alpha 200 becomes 180. Document icons at those
                                    // levels are drawn unchanged.
                                    imgAttrs.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                                    imgDraw.DrawImage(iconBitmap, new Rectangle(0, 0, this.m_iconSize.Width, this.m_iconSize.Height), 0, 0, this.m_iconSize.Width, this.m_iconSize.Height, GraphicsUnit.Pixel, imgAttrs);
                                }
                                else //draw normal icon
                                    imgDraw.DrawIcon(fileIcon, iconLocation.X, iconLocation.Y);
                            }
                            
                            // The key order here decides the slot order in GetIconBitmap.
                            m_imageKeys.Add(imgKey);
                            // On a repeated key the first stored image is kept.
                            if (m_icons.ContainsKey(imgKey) == false)
                                m_icons[imgKey] = imgCanvas;
                        }
                }
            }
        }

        public int GetDocLevelOffset()
        {
            // Five counted folder types give an offset of 15.
            return m_folderLevelCount * 3;
        }

        public Bitmap GetIconBitmap()
        {
            // Thirty keys give a 480x16 strip.
            Bitmap bmp = new Bitmap(this.m_iconSize.Width * m_imageKeys.Count, this.m_iconSize.Height);
            using (Graphics gbmp = Graphics.FromImage(bmp))
            {
                //Clear img
                gbmp.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // With SourceCopy each slot takes the icon's pixels, transparency included,
                // instead of blending them onto the white fill.
                gbmp.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                gbmp.FillRectangle(Brushes.White, new Rectangle(0, 0, bmp.Width, bmp.Height));

                for (int idx = 0; idx < m_imageKeys.Count; idx++)
                {
                    // Slot 4 starts at x = 64.
                    int thumbLoc = idx * this.m_iconSize.Width;
                    string key = this.m_imageKeys[idx];

                    //draw the img; the clip keeps SourceCopy inside the slot, as libgdiplus
                    //would otherwise clear the rest of the strip
                    gbmp.SetClip(new Rectangle(thumbLoc, 0, this.m_iconSize.Width, this.m_iconSize.Height));
                    // The constructor stores only Bitmaps, but the public Icons dictionary lets
                    // callers add Icon values. Those are drawn with DrawIcon.
                    if (this.m_icons[key] is Image)
                        gbmp.DrawImage((Image)this.m_icons[key], new Point(thumbLoc, 0));
                    else
                        gbmp.DrawIcon((Icon)this.m_icons[key], thumbLoc, 0);
                }
            }
            return bmp;
        }

        /// <summary>
        /// Returns the live dictionary. Changes made through it affect GetIconBitmap, HasIcons and
        /// Dispose.
        /// </summary>
        public Dictionary<string, object> Icons
        {
            get { return this.m_icons; }
        }

        /// <summary>
        /// Stays 0 when no folder type other than 9999 has a positive id.
        /// </summary>
        public int MaxFolderType
        {
            get { return m_maxFolderType; }
        }

        public int MaxDocType
        {
            get { return m_maxDocType; }
        }

        public bool HasIcons
        {
            // True once at least one rendered image is stored.
            get { 
                if (m_icons != null && m_icons.Count > 0)
                    return true;
                return false;
            }
        }

        public void Dispose()
        {
            //Dispose all icons inside
            foreach (var kvp in m_icons)
            {
                if (kvp.Value is Image)
                    ((Image)kvp.Value).Dispose();
                else if (kvp.Value is Icon)
                    ((Icon)kvp.Value).Dispose();
            }

            // Only the dictionary is emptied. m_imageKeys keeps its entries.
            m_icons.Clear();
        }
    }
}
