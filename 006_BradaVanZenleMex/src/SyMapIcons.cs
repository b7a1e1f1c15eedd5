/*
 * Builds colored map icon files from named images and rewrites bitmap bytes in place. ProduceIcons
 * names each file from the image key and color index and asks CheckToProceed whether every file
 * the listed map types need already exists. Only when one is missing does it render a 30 by 30
 * bitmap, writing a .bmp for MapPoint maps and a .png for the other map types. MakeTransparentGif
 * edits a GIF byte stream so one palette color turns transparent. The ConvertColor methods recolor
 * non-white pixels with a palette color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BradaVan.Global.Tools;
using BradaVan.Common.Visual.Images;
using System.IO;
using System.Drawing.Imaging;

namespace BradaVan.ZenleMex
{
    public class SyMapIcons
    {
        /// <summary>
        /// This function generates the icon images from the svg file.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="imageName">The svg image name in resource</param>
        /// <param name="colorIndex">The color index. 0 means (transparent/keep original the image color)</param>
        /// <param name="lstMapTypes">all the mapTypes that is supported in this build</param>
        public static void ProduceIcons(object obj, string imageName, int colorIndex, List<SyMapType> lstMapTypes)
        {
            // The file stem is the icon folder, the image key, a dash and the color index, for
            // example "home2_1-5", which matches SyPushpinOptions.IconStr. The extension is added
            // when saving.
            string path = SyMapFiles.FpIcons + imageName;

            path += "-" + colorIndex.ToString();

            // True means every needed file exists, so nothing is rendered; an empty list also
            // gives true.
            if (CheckToProceed(path, lstMapTypes))
            {
                return;
            }

            try
            {
                Bitmap bmp;
                // Only indexes 1 to 39 recolor the image; 0 or any value outside the palette keeps
                // the original colors.
                if (colorIndex > 0 && colorIndex < 40)
                {
                    bmp = BradaVanImages.ConvertSvgColor(imageName, SyMapColors.GetColors()[colorIndex], 30, 30, 1.0);
                }
                else
                {
                    bmp = BradaVanImages.GetBitmap(imageName, 30, 30, 1.0);
                }
                //check to see if it is indeed a good image(some times the scene not loaded well)
                var t = bmp.GetPixel(0, 0);
                // An exception from the pixel probe or from saving is caught and logged below. A
                // failed render then leaves no file, so the next call tries again.
                if (lstMapTypes.Contains(SyMapType.MapPointMaps))
                {
                    bmp.MakeTransparent();
                    bmp.Save(path + ".bmp", ImageFormat.Bmp);
                }
                // When the list holds MapPoint and another type, both formats are written from the
                // same bitmap, each after a MakeTransparent call.
                if (lstMapTypes.Contains(SyMapType.BingMaps)
                    || lstMapTypes.Contains(SyMapType.GoogleMaps)
                    || lstMapTypes.Contains(SyMapType.GoogleEarth)
                    || lstMapTypes.Contains(SyMapType.EsriMaps)
                    || lstMapTypes.Contains(SyMapType.CustomMaps)
                    )
                {
                    bmp.MakeTransparent();

                    bmp.Save(path + ".png", ImageFormat.Png);
                }

            }
            catch (Exception ex)
            {
                Log.WriteException("SyMapDefintions//SyMapIcons", ex);
            }
        }

        public static void SaveAlternateBmp(object obj, string imageKey, string path)
        {
            try
            {
                BradaVanImages.GetBitmap(imageKey, 16,0,1).Save(path + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
            }
            catch (Exception ex)
            {
                Log.WriteException("SyMapDefintions//SyMapIcons", ex);
            }
        }

        /// <summary>
        /// Returns false at the first listed type whose file is missing: .bmp for MapPoint, .png
        /// for the others. Types without a case are ignored. [BingMaps, MapPointMaps] with only the
        /// .png present returns false.
        /// </summary>
        public static bool CheckToProceed(string path,  List<SyMapType> lstMapTypes)
        {
            foreach (SyMapType schk in lstMapTypes)
            {
                switch (schk)
                {
                    case SyMapType.MapPointMaps:
                        if (!File.Exists(path + ".bmp")) return false;
                        break;

                    case SyMapType.BingMaps:
                    case SyMapType.GoogleMaps:
                    case SyMapType.GoogleEarth:
                    case SyMapType.EsriMaps:
                    case SyMapType.CustomMaps:
                        if (!File.Exists(path + ".png")) return false;
                        break;

                    default:
                        break;
                }

            }
            return true;
        }

        /// <summary>
        /// Re-encodes the bitmap as a GIF in memory and copies that stream byte by byte. Only the
        /// graphic control extension changes, so the palette entry matching the given RGB turns
        /// transparent. Returns null when the stream lacks the GIF signature or a sub-block is
        /// short.
        /// </summary>
        public static System.Drawing.Bitmap MakeTransparentGif(System.Drawing.Bitmap bitmap, Color color)
        {
            byte bTransparentRed = color.R;
            byte bTransparentGreen = color.G;
            byte bTransparentBlue = color.B;

            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);

                using (MemoryStream outStream = new MemoryStream((int)ms.Length))
                {

                    // Variables
                    int nRead = 0;
                    byte[] bBuffer = new byte[256];
                    byte bTransparentIndex = 0;

                    // The 13 bytes read next are the 6-byte signature and the 7-byte logical
                    // screen descriptor. nRead keeps that count, which lets the final copy loop
                    // start.
                    ms.Seek(0, SeekOrigin.Begin);

                    // Discard the header
                    nRead = ms.Read(bBuffer, 0, 13);

                    // Check the header ('GIF87a' or 'GIF89a')
                    if (bBuffer[0] != 71 || bBuffer[1] != 73 || bBuffer[2] != 70)
                    {
                        return null;
                    }

                    // Write the header
                    outStream.Write(bBuffer, 0, 13);

                    // Discard or write the global color table
                    int nTableSize = 0;

                    // Bit 0x80 of the packed byte flags a global color table of 2^(n+1) entries,
                    // with n taken from the low three bits. Only a 256-entry table is walked; any
                    // other size leaves nTableSize at 0.
                    if ((bBuffer[10] & 0x80) > 0)
                    {
                        nTableSize = ((1 << ((bBuffer[10] & 0x07) + 1)) == 256) ? 256 : 0;
                    }

                    while (nTableSize > 0)
                    {
                        ms.Read(bBuffer, 0, 3);

                        if (bBuffer[0] == bTransparentRed && bBuffer[1] == bTransparentGreen && bBuffer[2] == bTransparentBlue)
                        {
                            // Entries count down from 256, so the first entry is index 0 and the
                            // last is 255. If several entries match, the last one wins, and with
                            // no match the index stays 0.
                            bTransparentIndex = (byte)(256 - nTableSize);
                        }

                        outStream.Write(bBuffer, 0, 3);
                        nTableSize--;
                    }

                    // Traverse the extension blocks
                    bool bGCEFound = false;

                    // Each extension starts with 0x21 and a label byte, and 0xF9 labels the
                    // graphic control extension. The first other byte is already copied when it
                    // ends the loop, and everything after it is copied unchanged.
                    while (true)
                    {
                        // Write the block ID
                        ms.Read(bBuffer, 0, 1);
                        outStream.Write(bBuffer, 0, 1);

                        // Check the block ID
                        if (bBuffer[0] != 0x21)
                        {
                            break;
                        }

                        ms.Read(bBuffer, 0, 1);
                        outStream.Write(bBuffer, 0, 1);

                        // Check if this is the GCE
                        bGCEFound = (bBuffer[0] == 0xF9);

                        // Write all data in the block
                        while (true)
                        {
                            ms.Read(bBuffer, 0, 1);
                            outStream.Write(bBuffer, 0, 1);

                            if (bBuffer[0] == 0)
                            {
                                break;
                            }

                            int bBufferSize = bBuffer[0];

                            if (ms.Read(bBuffer, 0, bBufferSize) != bBufferSize)
                                return null;

                            // The 4-byte body holds the packed flags (bit 0 enables transparency),
                            // a two-byte delay and, last, the transparent color index.
                            if (bGCEFound && bBufferSize == 4)
                            {
                                // Activate transparent flag
                                bBuffer[0] |= 0x01;

                                // Set the color
                                bBuffer[3] = bTransparentIndex;
                            }

                            outStream.Write(bBuffer, 0, bBufferSize);
                        }
                    }

                    // Copy all remaining bytes
                    while (nRead > 0)
                    {
                        nRead = ms.Read(bBuffer, 0, 1);
                        outStream.Write(bBuffer, 0, 1);
                    }

                    ms.Close();

                    outStream.Flush();

                    outStream.Seek(0, SeekOrigin.Begin);
                    using (Bitmap gifBitmap = new Bitmap(outStream))
                    {
                        // The copy detaches the result from outStream. A Bitmap built on a stream
                        // needs that stream to stay open, and outStream is disposed on return.
                        return new Bitmap(gifBitmap);
                    }

                }
            }
        }

        public static void FixedCamIcons()
        {
        }

        public static void DoProduceIcon(MemoryStream m,int colorIndex, int width)
        {
            ConvertColor(m, colorIndex, width);
        }

        /// <summary>
        /// Treats everything after a 54-byte header as 4-byte pixels in B, G, R, A order and
        /// rewrites each pixel that is not opaque white in place. Trailing bytes short of a whole
        /// pixel are left alone, and an index outside 0 to 39 throws.
        /// </summary>
        public static void ConvertColor(MemoryStream m, int colorIndex, int width)
        {
            Color col = SyMapColors.GetColors()[colorIndex];
            m.Seek(54, System.IO.SeekOrigin.Begin);
            for (int i = 54; i + 4 <= m.Length; i += 4)
            {
                int b = m.ReadByte();
                int g = m.ReadByte();
                int r = m.ReadByte();
                int alpha = m.ReadByte();

                if (g != 255 || r != 255 || b != 255 || alpha != 255)
                {

                    // The new alpha comes from the old blue channel, so b 128 gives alpha 128 and
                    // a black pixel with b 0 becomes fully transparent.
                    double ratio = (double)b / 255;

                    // image must not be the background color of 255,255,255, with alpha 255
                    m.Seek(-4, System.IO.SeekOrigin.Current);
                    // Stepping back four bytes before writing keeps the stream position in step
                    // with the loop counter i.
                    m.WriteByte(col.B);
                    m.WriteByte(col.G);
                    m.WriteByte(col.R);
                    m.WriteByte((byte)((double)255 * ratio));// alpha
                }
            }
        }

        /// <summary>
        /// Same walk as ConvertColor, but each rewritten pixel takes the palette color's own alpha.
        /// Palette entries come from FromArgb(r, g, b), so every non-white pixel ends up fully
        /// opaque.
        /// </summary>
        public static void ConvertColorWithBlackToWhite(System.IO.MemoryStream m, int colorIndex, int width)
        {
            Color col = SyMapColors.GetColors()[colorIndex];
            m.Seek(54, System.IO.SeekOrigin.Begin);
            for (int i = 54; i + 4 <= m.Length; i += 4)
            {
                int b = m.ReadByte();
                int g = m.ReadByte();
                int r = m.ReadByte();
                int alpha = m.ReadByte();

                if (g != 255 || r != 255 || b != 255 || alpha != 255)
                {
                   // image must not be the background color of 255,255,255, with alpha 255
                    m.Seek(-4, System.IO.SeekOrigin.Current);
                    m.WriteByte(col.B);
                    m.WriteByte(col.G);
                    m.WriteByte(col.R);
                    m.WriteByte(col.A);
                }
            }
        }

        /// <summary>
        /// The icon folder plus the name as given, with no color suffix or extension.
        /// </summary>
        public static string GetImagePath(string img)
        {
            return SyMapFiles.FpIcons + img;
        }

    }
}
