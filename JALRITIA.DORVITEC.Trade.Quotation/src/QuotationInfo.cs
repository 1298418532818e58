/*
 * Holds one quote as the quotation side receives it: prices, volumes, depth levels and contract
 * details, every one of them settable. Buy and Sell hold one row per depth level, and each row is
 * a price followed by a quantity. DeliveryMonth is the only computed member. It reads nothing but
 * ContractId, so it follows ContractId as soon as that is set.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 行情信息（行情端，可写）
    /// </summary>
    public class QuotationInfo
    {
        /// <summary>顺序号</summary>
        public Int64 Sequence { get; set; }
        /// <summary>日期时间</summary>
        public int DateTime { get; set; }
        /// <summary>日期时间(毫秒)</summary>
        public Int64 DateTimeTicks { get; set; }
        /// <summary>合约编号</summary>
        public string ContractId { get; set; }
        /// <summary>交易所编号</summary>
        public string ExchangeId { get; set; }
        /// <summary>开盘价</summary>
        public Int64 Open { get; set; }
        /// <summary>最高价</summary>
        public Int64 High { get; set; }
        /// <summary>最低价</summary>
        public Int64 Low { get; set; }
        /// <summary>最新价</summary>
        public Int64 New { get; set; }
        /// <summary>上日收盘价</summary>
        public Int64 LastClose { get; set; }
        /// <summary>均价</summary>
        public Int64 Average { get; set; }
        /// <summary>成交数量</summary>
        public Int64 Volume { get; set; }
        /// <summary>成交金额</summary>
        public Int64 Amount { get; set; }
        /// <summary>持仓量</summary>
        public Int64 Position { get; set; }
        /// <summary>现手</summary>
        public Int64 Qtt { get; set; }
        /// <summary>跌幅板</summary>
        public Int64 DownLimit { get; set; }
        /// <summary>涨幅板</summary>
        public Int64 UpLimit { get; set; }
        /// <summary>中间价</summary>
        public Int64 BalancePrice { get; set; }
        /// <summary>合约名称</summary>
        public string ContractName { get; set; }
        /// <summary>基价</summary>
        public Int64 BasePrice { get; set; }
        /// <summary>昨持仓量</summary>
        public Int64 LastPosition { get; set; }
        /// <summary>委买档位 [档][价格, 数量]</summary>
        public Int64[][] Buy { get; set; }
        /// <summary>委卖档位 [档][价格, 数量]</summary>
        public Int64[][] Sell { get; set; }
        /// <summary>合约小数位</summary>
        public int PriceDecimalPlaces { get; set; }
        /// <summary>合约是否属于本券商（可下单）</summary>
        public bool IsBelongBroker { get; set; }
        /// <summary>行情表中显示的名称</summary>
        public string Name { get; set; }

        /// <summary>
        /// 交割月: the last four characters of ContractId read as year and month, "cu2409" gives "24年09月".
        /// </summary>
        public string DeliveryMonth
        {
            // The value is worked out afresh from ContractId on every read, and nothing is cached.
            get
            {
                // A null id, or one shorter than four characters, gives an empty string, because a
                // negative start index would make Substring throw ArgumentOutOfRangeException.
                if (string.IsNullOrEmpty(ContractId) || ContractId.Length < 4)
                    return string.Empty;
                // Both pairs are counted from the end, however long the prefix is: "x2501" has
                // length 5, so Substring(1, 2) gives "25" and Substring(3, 2) gives "01", which
                // makes "25年01月".
                return string.Format("{0}年{1}月", ContractId.Substring(ContractId.Length - 4, 2), ContractId.Substring(ContractId.Length - 2, 2));
            }
        }
    }
}
