/*
 * Supplies a fixed palette: the static constructor builds four colours once, and the instance
 * indexer maps each Colors member to one of them, so every instance returns the same shared
 * values.
 */
using System.Drawing;
namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class DefaultColors : IColors
    {
        public static Color Red { get; private set; }
        public static Color White { get; private set; }
        public static Color Green { get; private set; }
        public static Color Gold { get; private set; }

        static DefaultColors()
        {
            Red = Color.FromArgb(255, 60, 57);  // 红色
            White = Color.FromArgb(231, 231, 231);  // 白色
            Green = Color.FromArgb(0, 231, 0);  // 绿色
            Gold = Color.FromArgb(255, 255, 0);  // 黄色
        }
        public Color this[Colors colors]
        {
            get
            {
                switch (colors)
                {
                    case Colors.Red: return Red;
                    case Colors.White: return White;
                    case Colors.Green: return Green;
                    case Colors.Gold: return Gold;
                    // Any other value, including an undefined integer cast to Colors, falls back
                    // to White rather than throwing.
                    default: return White;
                }
            }
        }
    }
}
