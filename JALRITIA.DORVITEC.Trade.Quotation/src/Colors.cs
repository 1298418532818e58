using System.Drawing;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 行情颜色名称
    /// </summary>
    public enum Colors
    {
        White,
        Red,
        Green,
        Gold,
        Price,
        Text,
        Up,
        BalancePirce
    }

    /// <summary>
    /// 行情颜色表
    /// </summary>
    public interface IColors
    {
        Color this[Colors colors] { get; }
    }

    public static class XColors
    {
        /// <summary>
        /// Red above the base price, green below, white when equal or when either is zero (no price).
        /// </summary>
        public static Color Get(IColors colors, long basePrice, long price)
        {
            if (basePrice == 0 || price == 0 || price == basePrice)
                return colors[Colors.White];
            return price > basePrice ? colors[Colors.Red] : colors[Colors.Green];
        }
    }

    /// <summary>
    /// 行情报价表行类型; the same values as Trade.Controls.ContractQuotationEventArgs.RowType, since
    /// the TypeCode is handed over as an int.
    /// </summary>
    public enum RowType
    {
        BUY = 0x1,
        SELL = 0x4,
        NEW = 0x8,
        HIGHEST = 0x10,
        LOWEST = 0x20,
        UP = 0x40,
        DOWN = 0x80,
        AVERAGE = 0x100,
    }

    public static class QuotationLevelString
    {
        /// <summary>
        /// 档位名称, indexed by level (1 gives "一").
        /// </summary>
        public static readonly string[] LevelString = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    }
}
