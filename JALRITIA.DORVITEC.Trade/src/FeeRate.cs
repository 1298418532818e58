/*
 * Holds one fee rate for a charged item: separate buy and sell rates, each marked as a ratio or a
 * fixed value, plus a value and a unit. Unlike DepositRate, every property has an internal setter,
 * so code in this assembly can change a rate after it is built.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 手续费费率
    /// </summary>
    public class FeeRate
    {
        /// <summary>
        /// 费率编号
        /// </summary>
        public long Id { get; internal set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// 收取项目
        /// </summary>
        public ItemId ItemId { get; internal set; }

        /// <summary>
        /// 买入费率
        /// </summary>
        public int Buy { get; internal set; }

        /// <summary>
        /// 买入是否按比例收取
        /// </summary>
        public bool BuyRatio { get; internal set; }

        /// <summary>
        /// 卖出费率
        /// </summary>
        public int Sell { get; internal set; }

        /// <summary>
        /// 卖出是否按比例收取
        /// </summary>
        public bool SellRatio { get; internal set; }

        /// <summary>
        /// 具体值
        /// </summary>
        public Int64 Value { get; internal set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; internal set; }

        /// <summary>
        /// Assigns the nine arguments as given; value and unit are stored apart from the buy and
        /// sell rates and are never combined with them.
        /// </summary>
        internal FeeRate(long id, string name, ItemId itemId, int buy, bool buyRatio, int sell, bool sellRatio, long value, string unit)
        {
            Id = id;
            Name = name;
            ItemId = itemId;
            Buy = buy;
            BuyRatio = buyRatio;
            Sell = sell;
            SellRatio = sellRatio;
            Value = value;
            Unit = unit;
        }
        /// <summary>
        /// Formats each side by its ratio flag: a ratio Sell of 5 prints as 0.05% and a fixed Sell
        /// of 5 prints as 5. Value and Unit are printed raw.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Name:{0} ItemId:{1} Buy:{2} Sell:{3} Value:{4} Unit:{5}",
                Name,
                ItemId.ToString(),
                BuyRatio ? (Buy / 100d).ToString() + "%" : Buy.ToString(),
                SellRatio ? (Sell / 100d).ToString() + "%" : Sell.ToString(),
                Value,
                Unit);
        }
    }
}
