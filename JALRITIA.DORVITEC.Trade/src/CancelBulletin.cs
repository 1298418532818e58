/*
 * A plain data holder with public setters and no behaviour. It carries a cancelled order's fields,
 * from identity, direction and quantities through the deposit and poundage rates to the cancel's
 * operator, time and address, and nothing in it checks or derives a value.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 撤单简讯: the cancelled order as the exchange reports it, with the fields of OrderInfo.
    /// </summary>
    public class CancelBulletin
    {
        public string OrderId { get; set; }
        public string ExchangeId { get; set; }
        public string ContractId { get; set; }
        public string ClientId { get; set; }
        public string ClearingClientId { get; set; }
        public bool BuyDirection { get; set; }
        public OffsetFlag OffsetFlag { get; set; }
        public OrderType OrderType { get; set; }
        public string OrderWay { get; set; }
        public string DetailSeq { get; set; }
        public bool DepositWay { get; set; }
        public long OrderPrice { get; set; }
        public long OrderQtt { get; set; }
        public long LeftQtt { get; set; }
        public long DepositRate { get; set; }
        public bool DepositRatio { get; set; }
        public DepositCountType DepositType { get; set; }
        public long PoundageRate { get; set; }
        public bool PoundageRatio { get; set; }
        public float TaxRate { get; set; }
        /// <summary>
        /// Validity, OrderTime and CancelTime are nullable, so a bulletin may lack any of them and
        /// readers must test for null first.
        /// </summary>
        public DateTime? Validity { get; set; }
        public long Operator { get; set; }
        public DateTime? OrderTime { get; set; }
        public string OrderIp { get; set; }
        public OrderState State { get; set; }
        public string CancelOrderId { get; set; }
        /// <summary>
        /// CancelOperator is nullable while Operator is not, so only the cancel side may arrive
        /// without an operator.
        /// </summary>
        public long? CancelOperator { get; set; }
        public DateTime? CancelTime { get; set; }
        public string CancelIp { get; set; }
        public string Remark { get; set; }
    }
}
