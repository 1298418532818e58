/*
 * Describes a currency by id, names, unit, country and its current and previous exchange rates;
 * all values are fixed by the internal constructor because every setter is private.
 * AccountInfo.CurrencyInfo and ContractInfo.CurInfo hold references to it, and
 * ContractInfo.PriceUnitName reads CurUnit, falling back to an empty string when no currency is
 * attached.
 */
namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 币种信息
    /// </summary>
    public class CurrencyInfo
    {
        /// <summary>
        /// 币种ID
        /// </summary>
        public string CurId { get; private set; }

        /// <summary>
        /// 币种名称
        /// </summary>
        public string CurName { get; private set; }

        /// <summary>
        /// 币种单位
        /// </summary>
        public string CurUnit { get; private set; }

        /// <summary>
        /// 币种简称
        /// </summary>
        public string CurAb { get; private set; }

        /// <summary>
        /// 国家名
        /// </summary>
        public string Nation { get; private set; }

        /// <summary>
        /// 国家英文简称
        /// </summary>
        public string NationAb { get; private set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public double ExchangeRate { get; private set; }

        /// <summary>
        /// 前一日汇率
        /// </summary>
        public double ExchangeRateLast { get; private set; }

        /// <summary>
        /// Stores the arguments as given, without validation, so null strings and any rate values
        /// are kept.
        /// </summary>
        internal CurrencyInfo(
            string curId, string curName, string curUnit,
            string curAb, string nation, string nationAb,
            double exchangeRate, double exchangeRateLast)
        {
            CurId = curId;
            CurName = curName;
            CurUnit = curUnit;
            CurAb = curAb;
            Nation = nation;
            NationAb = nationAb;
            ExchangeRate = exchangeRate;
            ExchangeRateLast = exchangeRateLast;
        }
    }
}
