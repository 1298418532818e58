using System.Drawing;
using System.Drawing.Drawing2D;

namespace JALRITIA.DORVITEC.Trade.Controls.Properties {
    /// <summary>
    /// Images of the controls library. The library ships no image files, so each is drawn here.
    /// </summary>
    internal static class Resources {
        /// <summary>
        /// The "loading" mark shown while a contract downloads: an open grey ring.
        /// </summary>
        internal static Bitmap loading {
            get {
                Bitmap bitmap = new Bitmap(32, 32);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(Color.Gray, 4)) {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(pen, 4, 4, 24, 24, 0, 270);
                }
                return bitmap;
            }
        }
    }
}
