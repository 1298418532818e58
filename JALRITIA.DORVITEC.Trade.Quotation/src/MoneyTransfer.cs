/*
 * Converts money between display form, a double in whole units, and storage form, a long count of
 * hundredths, and formats stored values as strings; the public methods parse or format through the
 * private conversions.
 */
using System;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Quotation {
    public static class MoneyTransfer {

        /**
         * 在存储中，金额以分的整型值保存
         */
        public const long CONVERSION_FACTOR = 100;

        /**
         * 标准数据格式，两位小数
         */
        public const String NFORMAT = "{0:n2}";

        /**
         * 呈现数据与存储数据间进行转换
         * 
         * @param display
         * @return
         */
        private static long DisplayToStorage (double display) {
            display *= CONVERSION_FACTOR;
            // Rounds half away from zero; the tiny excess over 0.5 absorbs binary error, e.g.
            // 1.005 scales to 100.49999999999999, plus 0.5000001 truncates to 101.
            return (long) ((Math.Abs (display) + 0.5000001) * (display > 0 ? 1 : -1));
        }

        /**
         * 存储数据向呈现数据转换
         * 
         * @param storage
         * @return
         */
        private static double StorageToDisplay (long storage) {
            return (1.0 * storage) / CONVERSION_FACTOR;
        }

        /**
         * 呈现数据向存储数据转换
         * 
         * @param display
         * @return
         */
        public static long DisplayToStorage (String display) {
            // Double.Parse reads the text in the current culture and throws on null or non-numeric
            // input.
            return DisplayToStorage (Double.Parse (display));
        }

        /**
         * 存储数据向有千分位分隔的标准货币格式转换
         * 
         * @param storage
         * @return
         */
        public static String StorageToDisplayAsMoneyString (long storage) {
            return String.Format (NFORMAT, StorageToDisplay (storage));
        }

        /**
         * 存储数据向中文标准货币格式转换
         * 
         * @param storage
         * @return
         */
        public static String StorgeToDisplayAsMoneyChinese(long storage)
        {
            return MoneyToChinese.Format(StorageToDisplay(storage));
        }

        /**
         * 呈现价格
         * @param storage
         * @return
         */
        public static String AsPrice (long storage, int priceDecimalPlaces) {
            // The decimal count is spliced into the format string, e.g. 3 gives {0:n3}, so 12345
            // shows as 123.450.
            return String.Format ("{0:n" + priceDecimalPlaces + "}", StorageToDisplay (storage));
        }
    }
}
