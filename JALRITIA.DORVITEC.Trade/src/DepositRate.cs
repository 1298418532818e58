/*
 * Holds one deposit rate setting with separate buy and sell rates, each flagged as either a ratio
 * or a fixed value, and renders it for display.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 存款费率
    /// </summary>
    public class DepositRate
    {
        /// <summary>
        /// 存款费率编号
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 品种顺序号
        /// </summary>
        public int Seq { get; private set; }

        /// <summary>
        /// 买入费率
        /// </summary>
        public int Buy { get; private set; }

        /// <summary>
        /// 是否买入按比例收
        /// </summary>
        public bool BuyRatio { get; private set; } 

        /// <summary>
        /// 卖出费率
        /// </summary>
        public int Sell { get; private set; }

        /// <summary>
        /// 是否卖出按比例收
        /// </summary>
        public bool SellRatio { get; private set; }

        /// <summary>
        /// 担保方式
        /// </summary>
        public DepositCountType Type { get; private set; }

        /// <summary>
        /// Stores every argument unchanged; the buy and sell rates are not checked against their
        /// ratio flags.
        /// </summary>
        internal DepositRate(long id, string name, int seq, int buy, bool buyRatio, int sell, bool sellRatio, DepositCountType type)
        {
            Id = id;
            Name = name;
            Seq = seq;
            Buy = buy;
            BuyRatio = buyRatio;
            Sell = sell;
            SellRatio = sellRatio;
            Type = type;
        }

        /// <summary>
        /// Each side is formatted by its own flag. A ratio rate is divided by 100 and gets a
        /// percent sign, so Buy 250 with BuyRatio set shows 2.5%, while a fixed Buy 250 shows 250.
        /// The double is formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Name:{0} Seq:{1} Buy:{2} Sell:{3} type:{4}",
                Name,
                Seq,
                BuyRatio ? (Buy / 100d).ToString() + "%" : Buy.ToString(),
                SellRatio ? (Sell / 100d).ToString() + "%" : Sell.ToString(),
                Type.ToString());
        }
    }
}
