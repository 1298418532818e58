using System.Drawing;

namespace JALRITIA.DORVITEC.LiveUpdate.Properties
{
    /// <summary>
    /// The updater window's skin. The original images are not in the repository: blank placeholders of the window's sizes stand in.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Skin_TopWindowBar { get { return Blank(500, 29, Color.FromArgb(255, 90, 90, 90)); } }

        internal static Bitmap Skin_Favorites { get { return Blank(500, 8, Color.FromArgb(255, 139, 139, 139)); } }

        internal static Icon Logo { get { return Icon.FromHandle(Blank(32, 32, Color.SteelBlue).GetHicon()); } }

        private static Bitmap Blank(int width, int height, Color color)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(color);
            return image;
        }
    }
}
