/*
 * Carries a click on one depth level of a quote: the contract's identifiers, that level's price
 * and quantity, its side and level number, and the whole quote.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 摘牌: a click on a depth level's button, with that level's price and quantity.
    /// </summary>
    public class DelistingEventArgs : EventArgs
    {
        public string ExchangeId { get; private set; }
        public string ContractId { get; private set; }
        public long Price { get; private set; }
        public long Qtt { get; private set; }
        public bool BuyDirection { get; private set; }
        public int Level { get; private set; }
        public QuotationInfo Info { get; private set; }

        /// <summary>
        /// lots becomes Qtt, buysell becomes BuyDirection, index becomes Level and quo becomes
        /// Info; every value is stored as given.
        /// </summary>
        public DelistingEventArgs(string exchangeId, string contractId, long price, long lots, bool buysell, int index, QuotationInfo quo)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            Price = price;
            Qtt = lots;
            BuyDirection = buysell;
            Level = index;
            Info = quo;
        }
    }
}
