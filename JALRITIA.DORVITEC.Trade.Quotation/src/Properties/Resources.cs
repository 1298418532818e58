using System.Drawing;

namespace JALRITIA.DORVITEC.Trade.Quotation.Properties
{
    /// <summary>
    /// Images of the quotation panel's small buttons. The original pictures are not in the
    /// repository, so each is a blank placeholder of the size the buttons use.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static Bitmap MiniLeft { get { return Blank(5, 35); } }
        internal static Bitmap MiniRight { get { return Blank(5, 35); } }
        internal static Bitmap Bold { get { return Blank(16, 16); } }
        internal static Bitmap B { get { return Blank(16, 16); } }
        internal static Bitmap Small { get { return Blank(16, 16); } }
        internal static Bitmap Narrow { get { return Blank(16, 16); } }
        internal static Bitmap Expand { get { return Blank(16, 16); } }
        internal static Bitmap Enlarge { get { return Blank(16, 16); } }
    }
}
