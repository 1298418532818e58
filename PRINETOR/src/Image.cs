/*
 * Loads a binary resource file into memory and exposes each named entry as a typed view over one
 * shared byte array. ImagesReader reads the whole file and takes a leading int. It then reads a
 * table of 11-byte records, each mapping an ImageNames value to a type tag, an offset and a
 * length, and turns each record into an Image pointing into the same buffer. Image decodes its
 * bytes only when a getter is called: a picture, icon, color or UTF-8 string, or a keyed
 * collection of them. Each getter returns null when the stored type tag does not match the
 * requested kind.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections.Generic;

namespace PRINETOR
{
    /// <summary>
    /// Stored as one byte in each table record. The Key kinds hold a 16-bit count followed by keyed
    /// entries; the others hold one bare value.
    /// </summary>
    public enum ImageTypes : byte
    {
        Color,

        Image,

        String,

        KeyColors,

        KeyImages,

        KeyStrings
    }

    /// <summary>
    /// One table entry; which getter yields data depends on ImageType.
    /// </summary>
    public class Image
    {
        /// <summary>
        /// The whole file buffer, the same array for every entry of one reader.
        /// </summary>
        public byte[] Images { get; set; }

        public ImageTypes ImageType { get; set; }

        /// <summary>
        /// Used as an index straight into Images, so it counts from the start of the file.
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Read only by GetImage, GetIcon and GetString. The keyed getters and GetColor take their
        /// sizes from the payload itself.
        /// </summary>
        public int Length { get; set; }

        public System.Drawing.Image GetImage()
        {
            if (this.ImageType != ImageTypes.Image)
            {
                return null;
            }

            // Decodes bytes Offset to Offset+Length-1; for example Offset 100 and Length 50 reads
            // bytes 100 to 149.
            return System.Drawing.Image.FromStream(new MemoryStream(this.Images, this.Offset, this.Length));
        }

        /// <summary>
        /// Layout: a ushort count, then for each entry an int key, an int byte length and that many
        /// image bytes. With Offset 0, the first key is at 2, its length at 6 and its data at 10.
        /// </summary>
        public Dictionary<int, System.Drawing.Image> GetImages()
        {
            if (this.ImageType == ImageTypes.KeyImages)
            {
                int offset = this.Offset;

                // BitConverter reads in the machine's byte order; the count cannot exceed 65535.
                int n = BitConverter.ToUInt16(this.Images, offset);
                offset += 2;

                Dictionary<int, System.Drawing.Image> images = new Dictionary<int, System.Drawing.Image>();

                for (int i = 0; i < n; ++i)
                {
                    int key = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    int length = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    // A repeated key overwrites the earlier entry.
                    images[key] = System.Drawing.Image.FromStream(new MemoryStream(this.Images, offset, length));

                    // Skips the payload so the next read lands on the following key.
                    offset += length;
                }

                return images;
            }

            return null;
        }

        /// <summary>
        /// Same layout as GetImages. The cast throws if a payload decodes to an image that is not a
        /// Bitmap, such as a metafile.
        /// </summary>
        public Dictionary<int, Icon> GetIcons()
        {
            if (this.ImageType == ImageTypes.KeyImages)
            {
                int offset = this.Offset;

                int n = BitConverter.ToUInt16(this.Images, offset);
                offset += 2;

                Dictionary<int, Icon> images = new Dictionary<int, Icon>();

                for (int i = 0; i < n; ++i)
                {
                    int key = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    int length = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    images[key] = Icon.FromHandle(((Bitmap)System.Drawing.Image.FromStream(new MemoryStream(this.Images, offset, length))).GetHicon());

                    offset += length;
                }

                return images;
            }

            return null;
        }

        /// <summary>
        /// Single-entry counterpart of GetIcons, using Offset and Length.
        /// </summary>
        public Icon GetIcon()
        {
            if (this.ImageType != ImageTypes.Image)
            {
                return null;
            }

            return Icon.FromHandle(((Bitmap)System.Drawing.Image.FromStream(new MemoryStream(this.Images, this.Offset, this.Length))).GetHicon());
        }

        /// <summary>
        /// img is left unchanged when the entry is not an Image.
        /// </summary>
        public bool TryGetImage(ref System.Drawing.Image img)
        {
            System.Drawing.Image image = this.GetImage();

            if (image != null)
            {
                img = image;
            }

            return image != null;
        }

        /// <summary>
        /// Each entry is a fixed 8 bytes (int key, int ARGB) with no length field, so three colors
        /// take 2+24=26 bytes.
        /// </summary>
        public Dictionary<int, System.Drawing.Color> GetColors()
        {
            if (this.ImageType == ImageTypes.KeyColors)
            {
                int offset = this.Offset;

                int n = BitConverter.ToUInt16(this.Images, offset);
                offset += 2;

                Dictionary<int, System.Drawing.Color> colors = new Dictionary<int, System.Drawing.Color>();

                for (int i = 0; i < n; ++i)
                {
                    int key = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    colors[key] = System.Drawing.Color.FromArgb(BitConverter.ToInt32(this.Images, offset));
                    offset += 4;
                }

                return colors;
            }

            return null;
        }

        public System.Drawing.Color? GetColor()
        {
            if (this.ImageType != ImageTypes.Color)
            {
                return null;
            }

            // Reads the 4 bytes at Offset as an ARGB value.
            return System.Drawing.Color.FromArgb(BitConverter.ToInt32(this.Images, this.Offset));
        }

        /// <summary>
        /// color is left unchanged when the entry is not a Color.
        /// </summary>
        public bool TryGetColor(ref System.Drawing.Color color)
        {
            Color? c = this.GetColor();

            if (c != null)
            {
                color = (Color)c;
            }

            return c != null;
        }

        /// <summary>
        /// Same layout as GetImages; lengths are in bytes of UTF-8, not characters.
        /// </summary>
        public Dictionary<int, string> GetStrings()
        {
            if (this.ImageType == ImageTypes.KeyStrings)
            {
                int offset = this.Offset;

                int n = BitConverter.ToUInt16(this.Images, offset);
                offset += 2;

                Dictionary<int, string> strings = new Dictionary<int, string>();

                for (int i = 0; i < n; ++i)
                {
                    int key = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    int length = BitConverter.ToInt32(this.Images, offset);
                    offset += 4;

                    strings[key] = Encoding.UTF8.GetString(this.Images, offset, length);

                    offset += length;
                }

                return strings;
            }

            return null;
        }

        public string GetString()
        {
            if (this.ImageType != ImageTypes.String)
            {
                return null;
            }

            return Encoding.UTF8.GetString(this.Images, this.Offset, this.Length);
        }
    }

    /// <summary>
    /// Written as a 16-bit value in each table record. Values follow declaration order from 0, so
    /// inserting or reordering members changes which name existing files map to.
    /// </summary>
    public enum ImageNames : short
    {
        Logo,
        LoginWindow_TitleImage,
        LoginWindow_CenterBackgroundImage,
        LoginWindow_BackgroundImage,
        LoginWindow_SoftKeyboradImage,
        MainWindow_TitleImage,
        MainWindow_ToolButtonImage,
        MainWindow_ToolButtonImageHight,
        MainWindow_MiniLeftImage,
        MainWindow_MiniRightImage,
        MainWindow_StateBarBackgroundImage,
        MainWindow_PanelLeftBackgroundImage,
        MainWindow_PanelMiddleBackgroundImage,
        QuotationWindow_TabImages,
        RiskReadMe,
        TopWindowBackground,
        MessageBoxBackground,
        Icon,
        BackgroundImage,
        TableBackgroundImage,
        TopWindowBgBackgroundImage,
        LoginWindowIcon,
        SoftKeyIcon,
        TAB皮肤,
        TopWindow_Logo,
        WindowBackground,
        ClientIco,
        RiskStatement,
        Main_Open_Logo,
        TopWindowBackgroundImage,
        StatusBarBackgroundImage,
        MainPageBackgroundImage1,
        MainPageBackgroundImage2,
        MainWindowBarQoutationBackgroundImage1,
        MainWindowBarQoutationBackgroundImage2,
        MainWindowRightShowImage,
        MainWindowRightHideImage,
        清仓合同,
        框架背景,
        BoardIcon,
        BoardTopBackground,
        Logo1x20,
        BackgroundShipList
    }

    /// <summary>
    /// Maps each name to its entry, built once in the constructor from the file's table.
    /// </summary>
    public class ImagesReader : Dictionary<ImageNames, Image>
    {
        #region 变量

        /// <summary>
        /// Used by NewInstance when no path is passed.
        /// </summary>
        public static string FileName = "images.ss";

        private byte[] images;

        /// <summary>
        /// Index of the first byte after the table.
        /// </summary>
        private int imageBegin;

        #endregion

        #region 属性

        /// <summary>
        /// First 4 bytes of the file; stays 0 when the file is missing.
        /// </summary>
        public int ExchangeResourceId { get; private set; }

        #endregion

        #region 构造

        public static ImagesReader NewInstance(string file = null)
        {
            return new ImagesReader(file == null ? ImagesReader.FileName : file);
        }

        private ImagesReader(string file = "images.ss")
        {
            FileInfo fileInfo = new FileInfo(file);
            // A missing file leaves the dictionary empty rather than throwing.
            if (fileInfo.Exists)
            {
                this.images = new byte[fileInfo.Length];
                using (FileStream fs = fileInfo.OpenRead())
                {
                    fs.Read(this.images, 0, this.images.Length);

                    int offset = 0;

                    this.ExchangeResourceId = BitConverter.ToInt32(this.images, offset);
                    offset += 4;

                    // Table size in bytes, measured from just after this field.
                    int tableLength = BitConverter.ToInt32(this.images, offset);
                    offset += 4;

                    this.imageBegin = offset + tableLength;

                    // Records are 2 bytes name, 1 byte type, 4 bytes offset, 4 bytes length. A
                    // tableLength of 22 gives records at 8 and 19 and imageBegin 30.
                    for (; offset < this.imageBegin; offset += 11)
                    {
                        // A repeated name replaces the earlier record. Every Image gets the same
                        // array reference, not a copy.
                        this[(ImageNames)BitConverter.ToInt16(this.images, offset)] = new Image
                        { 
                            Images = images,
                            ImageType = (ImageTypes)this.images[offset + 2],
                            Offset = BitConverter.ToInt32(this.images, offset + 3),
                            Length = BitConverter.ToInt32(this.images, offset + 7)
                        };
                    }
                }
            }
        }

        #endregion
    }
}
