/*
 * Plain data holders for quote lookups: ContractInfo pairs an exchange id with a contract code and
 * derives a combined Key, and GoodsInfo pairs a goods id with its display name.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class ContractInfo
    {
        /// <summary>
        /// 交易商品的交易所Id
        /// </summary>
        public String ExchangeId
        {
            get;
            set;
        }

        /// <summary>
        /// 交易商品的合约代码
        /// </summary>
        public String ContractId
        {
            get;
            set;
        }


        /// <summary>
        /// 商品Key为交易所id+合约代码，用于保证合约交易唯一性
        /// </summary>
        public string Key
        {
            // The NUL separator keeps pairs apart that would otherwise join to the same text, e.g.
            // "A"+"BC" and "AB"+"C"; a null part joins as empty text.
            get { return this.ExchangeId + "\0" + this.ContractId; }
        }
    }

    /// <summary>
    /// 商品对应的信息
    /// </summary>
    public class GoodsInfo
    {
        /// <summary>
        /// 品种id
        /// </summary>
        public String GoodsId
        {
            get;
            set;
        }

        /// <summary>
        /// 品种Name
        /// </summary>
        public String GoodsName
        {
            get;
            set;
        }

    }
}
