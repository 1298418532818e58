/*
 * Holds values only: exchange, member and contract identifiers, two boolean flags and six long
 * price and quantity fields, all with public setters and no logic.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class PositionExchangeInfo
    {
        public String ExchangeId { get; set; }
        public String MemberId { get; set; }
        public String ContractId { get; set; }
        public bool BuyDirection { get; set; }
        public bool DepositWay { get; set; }
        public long Price { get; set; }
        public long Avlb { get; set; }
        public long ReceiptQtt { get; set; }
        public long PosAvlbQtt { get; set; }
        public long ExchangeQtt { get; set; }
    }
}
