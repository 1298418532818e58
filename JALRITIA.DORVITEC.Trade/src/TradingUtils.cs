/*
 * Computes money values on scaled longs: deposit, fee, profit, cost, price limits and step
 * rounding, using scale factors from TradingUtilsConfig. The config is built once when
 * TradingUtils is first used: it sets defaults, then overrides them from a Utils properties file
 * in the home folder if one exists. RateValue, Balance and Cost round half away from zero by
 * adding 0.5000001 to the absolute value, truncating, and restoring the sign.
 */
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace JALRITIA.DORVITEC.Trade
{
    public static class TradingUtils
    {
        static TradingUtilsConfig UtilsConfig = new TradingUtilsConfig();

        public static long MoneyDigit { get { return UtilsConfig.MoneyDigit; } }

        public static long DespositRateDigit { get { return UtilsConfig.DespositRateDigit; } }

        public static long DespositFixedDigit { get { return UtilsConfig.DespositFixedDigit; } }

        public static long FeeRateDigit { get { return UtilsConfig.FeeRateDigit; } }

        public static long FeeFixedDigit { get { return UtilsConfig.FeeFixedDigit; } }

        /// <summary>
        /// With ratio true, rate is a proportion scaled by digit; with ratio false, it is an amount
        /// per unit scaled to money units by MoneyDigit. E.g. ratio: price 5000, qtt 2, rate 50000,
        /// digit 1000000 gives 500; fixed: rate 300, qtt 2, digit 10000 gives 6.
        /// </summary>
        private static long RateValue(long price, long qtt, long rate, bool ratio, long digit, double exchangeRate)
        {
            if (ratio)
            {
                double fv = 1.0 * price * qtt * rate * exchangeRate / digit;
                // 2.5 becomes 3 and -2.5 becomes -3; a zero result stays 0.
                return (long)(Math.Abs(fv) + 0.5000001) * (fv > 0 ? 1 : -1);
            }
            else
            {
                double fv = 1.0 * rate * qtt * UtilsConfig.MoneyDigit * exchangeRate / digit;
                return (long)(Math.Abs(fv) + 0.5000001) * (fv > 0 ? 1 : -1);
            }
        }

        /// <summary>
        /// Same formulas as Deposit, but this returns the double shifted 0.5000001 away from zero
        /// without truncating; the fixed branch ignores exchangeRate.
        /// </summary>
        public static double DepositDouble(long price, long qtt, long rate, bool ratio, double exchangeRate)
        {
            if (ratio)
            {
                double fv = 1.0 * price * qtt * rate * exchangeRate / UtilsConfig.DespositRateDigit;
                return (Math.Abs(fv) + 0.5000001) * (fv > 0 ? 1 : -1);
            }
            else
            {
                double fv = 1.0 * rate * qtt * UtilsConfig.MoneyDigit / UtilsConfig.DespositFixedDigit;
                return (Math.Abs(fv) + 0.5000001) * (fv > 0 ? 1 : -1);
            }
        }

        public static long Deposit(long price, long qtt, long rate, bool ratio, double exchangeRate)
        {
            // Fixed-rate deposits pass exchangeRate 1, so only proportional deposits are
            // converted.
            return ratio ? RateValue(price, qtt, rate, ratio, UtilsConfig.DespositRateDigit, exchangeRate) : RateValue(price, qtt, rate, ratio, UtilsConfig.DespositFixedDigit, 1);
        }

        public static long Deposit(long openPrice, long positionPrice, long qtt, long rate, bool ratio, DepositCountType type, double exchangeRate)
        {
            // OpenPrice uses openPrice; every other DepositCountType value uses positionPrice.
            return type == DepositCountType.OpenPrice ? Deposit(openPrice, qtt, rate, ratio, exchangeRate) : Deposit(positionPrice, qtt, rate, ratio, exchangeRate);
        }

        public static long Poundage(long price, long qtt, long rate, bool ratio)
        {
            return ratio ? RateValue(price, qtt, rate, ratio, UtilsConfig.FeeRateDigit, 1) : RateValue(price, qtt, rate, ratio, UtilsConfig.FeeFixedDigit, 1);
        }

        public static void CountFuseUpDown(long basePrice, int fuse, long minDiffPrice, out long up, out long down)
        {
            // The offset is basePrice*fuse/10000 truncated to whole minDiffPrice steps. E.g. base
            // 10000, fuse 500, step 3: 500/3 truncates to 166, so the offset is 498, up is 10498
            // and down is 9502.
            long fuseOffset = (long)(1.0 * basePrice * fuse / 10000.0 / minDiffPrice) * minDiffPrice;
            up = basePrice + fuseOffset;
            down = basePrice - fuseOffset;
        }

        public static long Balance(long price, long destPrice, long qtt,  bool buyDirection, double exchangeRate)
        {
            // A buy gains on (dest - price)*qtt and a sell on (price - dest)*qtt; e.g. price 100,
            // dest 110, qtt 3, rate 1 gives 30 for a buy and -30 for a sell.
            double rt = exchangeRate * (buyDirection ? (destPrice - price) * qtt : (price - destPrice) * qtt);
            return (long)(Math.Abs(rt) + 0.5000001) * (rt > 0 ? 1 : -1);
        }

        public static long RoundBy(double price, long basePrice, long minDiffPrice)
        {
            // Truncation toward zero snaps toward basePrice: base 100, step 5, price 112 gives
            // 110, and price 88 gives 90.
            return basePrice + (long)((price - basePrice) / minDiffPrice) * minDiffPrice;
        }

        public static long RoundBy(double qtt, long minDiffQtt)
        {
            return (long)(qtt / minDiffQtt) * minDiffQtt;
        }

        public static long Cost(long price, long qtt, double exchangeRate)
        {
            double rt = exchangeRate * price * qtt;
            return (long)(Math.Abs(rt) + 0.5000001) * (rt > 0 ? 1 : -1);
        }
    }

    public class TradingUtilsConfig
    {
        private const string CONFIG_PATH = "Utils";

        private const string DESPOSIT_RATE_DIDIT = "DespositRateDigit";

        private const string DESPOSIT_FIXED_DIDIT = "DespositFixedDigit";

        private const string FEE_RATE_DIGIT = "FeeRateDigit";

        private const string FEE_FIXED_DIGIT = "FeeFixedDigit";

        public long MoneyDigit { get; private set; }

        public long DespositRateDigit { get; private set; }

        public long DespositFixedDigit { get; private set; }

        public long FeeRateDigit { get; private set; }

        public long FeeFixedDigit { get; private set; }

        public TradingUtilsConfig()
        {
            // Defaults apply when the file or a key is missing or a value is not a long;
            // MoneyDigit is never read from the file.
            DespositRateDigit = 1000000;
            DespositFixedDigit = 10000;
            FeeRateDigit = 1000000;
            FeeFixedDigit = 10000;
            MoneyDigit = 100;
            GetConfig();
        }

        private void GetConfig()
        {
            // HOME and Utils are joined with no separator, so HOME must end with one.
            var file = new FileInfo(UserConfig.HOME + CONFIG_PATH);
            if (!file.Exists)
                return;
            var prop = new Properities();
            prop.ReLoad(UserConfig.HOME + CONFIG_PATH);
            foreach (var item in prop)
            {
                long longValue;
                // Keys compare ordinal and case-sensitive; unknown keys and non-integer values are
                // skipped.
                if(long.TryParse(item.Value, out longValue))
                {
                    if (DESPOSIT_RATE_DIDIT.Equals(item.Key))
                        DespositRateDigit = longValue;
                    else if (DESPOSIT_FIXED_DIDIT.Equals(item.Key))
                        DespositFixedDigit = longValue;
                    else if (FEE_RATE_DIGIT.Equals(item.Key))
                        FeeRateDigit = longValue;
                    else if (FEE_FIXED_DIGIT.Equals(item.Key))
                        FeeFixedDigit = longValue;
                }
            }
        }
    }
    
    
    public class DataUtils
    {
        /// <summary>
        /// Delivery place names in display order, shared by all callers through a static field.
        /// </summary>
        public static List<string> DeliveryPlace = new List<string>() { "通用", "无锡", "上海", "佛山" };
    }
}
