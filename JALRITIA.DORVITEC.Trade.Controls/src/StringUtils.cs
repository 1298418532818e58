/*
 * Converts money between stored integers and displayed doubles using a shared conversion factor.
 * It also turns money, prices, fees, deposits, dates and nullable values into strings, with
 * EMPTY_FILL standing in for null. Setting MONEY_CONVERSION_FACTOR rebuilds MONEY_NFORMAT and
 * passes the factor on to ContractInfo. Setting TIME_FORMAT or DATE_FORMAT rebuilds
 * DATE_TIME_FORMAT, and the static constructor gives all of these their starting values.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public static class StringUtils
    {
        public static string MONEY_NFORMAT { get; private set; }

        private static int money_conversion_factor;
        public static int MONEY_CONVERSION_FACTOR
        {
            get { return StringUtils.money_conversion_factor; }
            set
            {
                StringUtils.money_conversion_factor = value;
                // The number of decimals is log10 of the factor, rounded by Convert.ToInt32, so a
                // factor of 1000 gives "{0:n3}".
                MONEY_NFORMAT = "{0:n" + Convert.ToInt32(Math.Log(value, 10)) + "}";

                ContractInfo.MONEY_CONVERSION_FACTOR = value;
            }
        }

        public static string EMPTY_FILL { get; set; }

        private static string timeFormat;
        public static string TIME_FORMAT
        {
            get { return timeFormat; }
            set
            {
                timeFormat = value;
                // Each half rebuilds the combined format from the current value of the other half,
                // so both must be set before DATE_TIME_FORMAT is complete.
                DATE_TIME_FORMAT = DATE_FORMAT + " " + value;
            }
        }

        private static string dateFormat;
        public static string DATE_FORMAT
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                DATE_TIME_FORMAT = value + " " + TIME_FORMAT;
            }
        }

        public static string DATE_TIME_FORMAT { get; private set; }

        static StringUtils()
        {
            MONEY_CONVERSION_FACTOR = 1000;
            EMPTY_FILL = "-";

            // Until DATE_FORMAT is set on the next line, dateFormat is still null and
            // DATE_TIME_FORMAT is just " HH:mm:ss".
            TIME_FORMAT = "HH:mm:ss";
            DATE_FORMAT = "yyyy-MM-dd";
        }

        public static long DisplayToStorage(double display)
        {
            display *= MONEY_CONVERSION_FACTOR;
            // Rounds half away from zero, and the extra 0.0000001 lifts values that sit just under
            // .5 because of floating-point error. For example, 1.2345 becomes 1234.5 and then
            // 1235, and -1.2345 becomes -1235. An input of zero takes the negative branch, but
            // -0.5000001 truncates back to 0.
            return (long)((Math.Abs(display) + 0.5000001) * (display > 0 ? 1 : -1));
        }

        public static double StorageToDisplay(long storage)
        {
            // Multiplying by 1.0 forces floating-point division, so with a factor of 1000 a stored
            // 1234 becomes 1.234.
            return 1.0 * storage / MONEY_CONVERSION_FACTOR;
        }

        public static string FeeAsMoney(long Fee)
        {
            // Fees use their own scale, TradingUtils.FeeFixedDigit, not MONEY_CONVERSION_FACTOR,
            // and the decimal count is log10 of that scale.
            double v = 1.0 * Fee / TradingUtils.FeeFixedDigit;
            string fee = "{0:n" + Convert.ToInt32(Math.Log(TradingUtils.FeeFixedDigit, 10)) + "}";
            return string.Format(fee, v);
        }
        public static string FeeAsRate(long Fee)
        {
            // The value is multiplied by 100 to show a percentage, and the decimal count drops by
            // two to match. With a RateDigit of 10000, a Fee of 25 shows as "0.25%".
            double v = 1.0 * Fee * 100 / TradingUtils.FeeRateDigit;
            string fee = "{0:n" + Convert.ToInt32(Math.Log(TradingUtils.FeeRateDigit / 100, 10)) + "}%";
            return string.Format(fee, v);
        }
        public static string DespositAsMoney(long Desposit)
        {
            // Deposits follow the same scheme as fees, using the TradingUtils deposit scales.
            double v = 1.0 * Desposit / TradingUtils.DespositFixedDigit;
            string Deposit = "{0:n" + Convert.ToInt32(Math.Log(TradingUtils.DespositFixedDigit, 10)) + "}";
            return string.Format(Deposit, v);
        }
        public static string DespositAsRate(long Desposit)
        {
            double v = 1.0 * Desposit * 100 / TradingUtils.DespositRateDigit;
            string Deposit = "{0:n" + Convert.ToInt32(Math.Log(TradingUtils.DespositRateDigit / 100, 10)) + "}%";
            return string.Format(Deposit, v);
        }


        public static string AsMoney(this long money)
        {
            return string.Format(MONEY_NFORMAT, StringUtils.StorageToDisplay(money));
        }

        public static string AsMoney(this long? money)
        {
            return money == null ? EMPTY_FILL : AsMoney(money.Value);
        }

        public static long FromMoney(string money)
        {
            // double.Parse reads the text using the current culture and throws on text it cannot
            // parse.
            return DisplayToStorage(double.Parse(money));
        }

        public static string AsPrice(this long? price, int decimalPlaces)
        {
            return price == null ? EMPTY_FILL : AsPrice(price.Value, decimalPlaces);
        }

        public static string AsPrice(this long price, int decimalPlaces)
        {
            double p = StorageToDisplay(price);
            // Unlike AsMoney, the number of decimals here comes from the caller and not from the
            // conversion factor.
            string format = "{0:n" + decimalPlaces + "}";
            return string.Format(format, p);
        }

        public static string AsString(this object obj)
        {
            return obj == null ? EMPTY_FILL : obj.ToString();
        }

        public static string AsTime(this DateTime date)
        {
            return date.ToString(TIME_FORMAT);
        }

        public static string AsTime(this DateTime? date)
        {
            return date == null ? EMPTY_FILL : AsTime(date.Value);
        }

        public static string AsDate(this DateTime date)
        {
            return date.ToString(DATE_FORMAT);
        }

        public static string AsDate(this DateTime? date)
        {
            return date == null ? EMPTY_FILL : AsDate(date.Value);
        }

        public static string AsDateTime(this DateTime date)
        {
            return date.ToString(DATE_TIME_FORMAT);
        }

        public static string AsDateTime(this DateTime? date)
        {
            return date == null ? EMPTY_FILL : AsDateTime(date.Value);
        }

        public static string MemberIdFormatDisplay(string memberId)
        {
            string m = memberId;
            // Null strings, empty strings and strings of four or fewer characters come back
            // unchanged.
            if (!string.IsNullOrEmpty(memberId) && memberId.Length > 4)
            {
                int l = memberId.Length;
                // Only the third- and fourth-last characters stay visible, so "12345678" becomes
                // "****56**".
                m = string.Empty.PadLeft(l - 4, '*') + memberId.Substring(l - 4, 2) + string.Empty.PadRight(2, '*');
            }
            return m;
        }
    }
}
