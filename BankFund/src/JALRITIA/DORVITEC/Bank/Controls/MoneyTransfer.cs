/*
 * Converts amounts between display form (a double with two decimals) and stored form (a long
 * scaled by CONVERSION_FACTOR 100). Parsers first strip '¥' and ',', and formatters produce
 * currency or group-separated text.
 */
namespace JALRITIA.DORVITEC.Bank.Controls
{
    /// <summary>
    /// 火速出金<=>运营平台金额转换 工具
    /// </summary>
    static class MoneyTransfer
    {
        /// <summary>
        /// 转换比例数：以火速的出金数值表示乘以2个零得到的数便是账户存储金额
        /// </summary>
        public const long CONVERSION_FACTOR = 100;
        /// <summary>
        /// 火速出金界面保留2位小数
        /// </summary>
        public const int DECIMAL_NUM = 2;
        /// <summary>
        /// 通过火速界面的出金设置的金额数获取可存储到账户中的账户金额数
        /// </summary>
        /// <param name="display">输入金额</param>
        /// <returns></returns>
        public static long DisplayToStorage(double display)
        {
            display *= CONVERSION_FACTOR;
            // Scaling is followed by rounding half away from zero. For example, 0.125 becomes
            // 12.5, then 13.0000001, then 13, and -0.125 becomes -13. The extra 0.0000001 lifts
            // values like 1.005, whose scaled double sits just below 100.5, up to 101. Zero takes
            // the negative branch but -0.5000001 truncates to 0.
            return (long)((System.Math.Abs(display) + 0.5000001) * (display > 0 ? 1 : -1));
        }
        /// <summary>
        /// 通过账户里的以精度处理后的金额得到火速界面显示的数字
        /// </summary>
        /// <param name="storage">账户内储存金额</param>
        /// <returns></returns>
        public static double StorageToDisplay(long storage)
        {
            // Plain division with no rounding: 12345 gives 123.45, as closely as a double allows.
            return 1D * storage / CONVERSION_FACTOR;
        }
        /// <summary>
        /// 通过火速的出金设置得到的数值得到账户存储金额
        /// </summary>
        /// <param name="display"></param>
        /// <returns></returns>
        public static long DisplayToStorage(string display)
        {
            // double.Parse uses the current culture and throws on text it cannot parse; no symbols
            // are stripped here.
            return DisplayToStorage(double.Parse(display));
        }
        /// <summary>
        /// 通过账户里存储的金额获取显示的金额数
        /// </summary>
        /// <param name="storage"></param>
        /// <returns></returns>
        public static string StorageToDisplayAsMoneyString(long storage)
        {
            // Uses the current culture's currency format with three decimals, unlike the two
            // places used by StorageToAccountDisplay.
            return string.Format("{0:c3}", StorageToDisplay(storage));
        }
        /// <summary>
        /// 火速界面的出金设置的金额数转换为Double类型
        /// </summary>
        /// <param name="Display"></param>
        /// <returns></returns>
        public static double MoneyDisplayToDouble(string Display)
        {
            // Only '¥' and ',' are removed before parsing; any other symbol makes Parse throw.
            return double.Parse(Display.Replace("¥", "").Replace(",", ""));
        }
        /// <summary>
        /// 尝试将火速界面的出金设置的金额数转换为Double类型
        /// </summary>
        /// <param name="Display"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryMoneyDisplayToDouble(string Display, out double value)
        {
            return double.TryParse(Display.Replace("¥", "").Replace(",", ""), out value);
        }
        /// <summary>
        /// 火速界面的出金设置的金额数转换为存储的数值
        /// </summary>
        /// <param name="Display"></param>
        /// <returns></returns>
        public static long MoneyDisplayToStorage(string Display)
        {
            return DisplayToStorage(MoneyDisplayToDouble(Display));
        }
        /// <summary>
        /// 尝试将火速界面的出金设置的金额数转换为存储的数值
        /// </summary>
        /// <param name="Display"></param>
        /// <returns></returns>
        public static bool TryMoneyDisplayToStorage(string Display, out long value)
        {
            // value stays 0 when parsing fails.
            value = 0;
            double temp;
            if (TryMoneyDisplayToDouble(Display, out temp))
            {
                value = DisplayToStorage(temp);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通过账户里存储的金额获取显示的金额数(转化)，保留2位小数
        /// </summary>
        /// <param name="storage"></param>
        /// <returns></returns>
        public static string StorageToAccountDisplay(long storage)
        {
            // Math.Round defaults to banker's rounding, and N2 adds group separators, so 123456 is
            // shown as 1,234.56 in an en-US style culture.
            double fixedDouble = System.Math.Round(1D * storage / CONVERSION_FACTOR, DECIMAL_NUM);
            return string.Format("{0:N" + DECIMAL_NUM.ToString() + "}", fixedDouble);
        }
        /// <summary>
        /// 通过账户里存储的金额获取显示的金额数
        /// </summary>
        /// <param name="storage"></param>
        /// <returns></returns>
        public static string StorageToAccountDisplay(long storage, int? decimalNum)
        {
            // A null decimalNum falls back to 2. Fewer places round away stored cents to even:
            // with 0 places, 12350 gives 123.5 and then 124, while 12250 gives 122. Values outside
            // 0 to 15 make Math.Round throw.
            double fixedDouble = System.Math.Round(1D * storage / CONVERSION_FACTOR, decimalNum.HasValue ? decimalNum.Value : DECIMAL_NUM);
            return string.Format("{0:N" + (decimalNum.HasValue ? decimalNum.Value : DECIMAL_NUM).ToString() + "}", fixedDouble);
        }
        /// <summary>
        /// 运营平台界面的出金设置的金额数（含千位分隔符）
        /// </summary>
        public static long AccountDisplayToStorage(string display)
        {
            // Strips group commas, then parses and rounds like DisplayToStorage(string), so
            // "1,234.56" becomes 123456.
            return DisplayToStorage(display.Replace(",", ""));
        }
    }
}
