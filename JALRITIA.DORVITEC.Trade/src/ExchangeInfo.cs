/*
 * Describes one exchange by id, name, currency id and time id; the matching CurrencyInfo is
 * attached after construction through its internal setter.
 */
namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 交易所信息
    /// </summary>
    public class ExchangeInfo
    {
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 交易所名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 币种编号
        /// </summary>
        public string CurId { get; private set; }

        /// <summary>
        /// 币种信息
        /// </summary>
        public CurrencyInfo CurrencyInfo { get; internal set; }

        /// <summary>
        /// 时段编号
        /// </summary>
        public string TimeId { get; private set; }

        internal ExchangeInfo(string exchangeId, string name, string curId, string timeId)
        {
            ExchangeId = exchangeId;
            Name = name;
            CurId = curId;
            TimeId = timeId;
        }

        /// <summary>
        /// Renders the name followed by the currency name and abbreviation in brackets. It reads
        /// CurrencyInfo, so the call throws while CurrencyInfo is still null.
        /// </summary>
        public override string ToString()
        {
            return this.Name + " [" + CurrencyInfo.CurName + "(" + CurrencyInfo.CurAb + ")]";
        }
    }
}
