/*
 * Writes an amount in capital Chinese numerals. The amount is rounded to cents, the yuan part is
 * written in four-digit groups from the highest down, and jiao and fen follow; 整 closes any amount
 * that has no fen.
 */
using System;
using System.Text;

namespace JALRITIA.Utils
{
    /// <summary>
    /// An amount in upper-case Chinese, e.g. 1005.3 gives "壹仟零伍元叁角整".
    /// </summary>
    public static class MoneyToChinese
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] Small = { "", "拾", "佰", "仟" };
        private static readonly string[] Big = { "", "万", "亿", "万亿" };

        public static string Format(double money)
        {
            // Rounding is half away from zero, so 1005.3 gives 100530 cents, which is 1005 yuan, 3
            // jiao and 0 fen.
            long cents = (long)Math.Round(Math.Abs(money) * 100, MidpointRounding.AwayFromZero);
            long yuan = cents / 100;
            int jiao = (int)(cents / 10 % 10), fen = (int)(cents % 10);
            StringBuilder sb = new StringBuilder();
            bool zero = false;
            for (int group = 3; group >= 0; group--)
            {
                long part = yuan / (long)Math.Pow(10000, group) % 10000;
                if (part == 0)
                {
                    // Zeros only count once something has been written, so leading zeros vanish
                    // and any run of zeros, even across empty groups, gives a single 零 before the
                    // next digit.
                    zero |= sb.Length > 0;
                    continue;
                }
                for (int i = 3; i >= 0; i--)
                {
                    int d = (int)(part / (long)Math.Pow(10, i) % 10);
                    if (d == 0)
                    {
                        zero |= sb.Length > 0;
                        continue;
                    }
                    if (zero)
                        sb.Append('零');
                    zero = false;
                    sb.Append(Digits[d]).Append(Small[i]);
                }
                sb.Append(Big[group]);
            }
            if (sb.Length > 0)
                sb.Append('元');
            if (jiao > 0 || fen > 0)
            {
                // A 零 bridges trailing yuan zeros or a missing jiao, so 1.05 gives 壹元零伍分.
                if (sb.Length > 0 && (zero || jiao == 0))
                    sb.Append('零');
                if (jiao > 0)
                    sb.Append(Digits[jiao]).Append('角');
                if (fen > 0)
                    sb.Append(Digits[fen]).Append('分');
            }
            if (fen == 0)
                sb.Append(sb.Length == 0 ? "零元整" : "整");
            // No 负 is written when the rounded amount is zero.
            return (money < 0 && cents > 0 ? "负" : "") + sb.ToString();
        }
    }
}
