/*
 * Holds one executed deal as a fixed record: the internal constructor takes every value and each
 * property has a private setter, so code outside this assembly can read a deal but never build or
 * change one. Prices, quantities and money amounts are Int64 and the exchange rate is a double.
 * The class does no scaling, rounding or conversion between these values, so any unit convention
 * belongs to whoever fills it.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 成交
    /// </summary>
    public class DealInfo
    {
        /// <summary>
        /// 成交编号
        /// </summary>
        public string DealId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 合约编号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// 结算客户号
        /// </summary>
        public string ClearingClientId { get; private set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public bool BuyDirection { get; private set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public OffsetFlag OffsetFlag { get; private set; }

        /// <summary>
        /// 成交类型
        /// </summary>
        public OrderType DealType { get; private set; }

        /// <summary>
        /// 成交方式
        /// </summary>
        public OperateType OperateType { get; private set; }

        /// <summary>
        /// 成交价
        /// </summary>
        public Int64 DealPrice { get; private set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public Int64 DealQtt { get; private set; }

        /// <summary>
        /// 存款金额
        /// </summary>
        public Int64 Deposit { get; private set; }

        /// <summary>
        /// 人民币金额
        /// </summary>
        public Int64 Receipt { get; private set; }

        /// <summary>
        /// 手续费
        /// </summary>
        public Int64 Poundage { get; private set; }

        /// <summary>
        /// 成本
        /// </summary>
        public Int64 OpenCost { get; private set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public Int64 Balance { get; private set; }

        /// <summary>
        /// 价差
        /// </summary>
        public Int64 Spread { get; private set; }

        /// <summary>
        /// 持仓流水号
        /// </summary>
        public string DetailSeq { get; private set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public DateTime DealTime { get; private set; }

        /// <summary>
        /// 本方订单号
        /// </summary>
        public string OrderId { get; private set; }

        /// <summary>
        /// 对方订单号
        /// </summary>
        public string OppOrderId { get; private set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public double ExchangeRate { get; private set; }

        /// <summary>
        /// 对方会员号
        /// </summary>
        public string OppMemberId { get; private set; }

        /// <summary>
        /// 交收地点
        /// </summary>
        public string DeliveryPlace { get; private set; }

        /// <summary>
        /// Copies each of its 24 arguments into the matching property, one to one, with no checks:
        /// null strings, zero or negative amounts and a default DealTime are all stored as given.
        /// </summary>
        internal DealInfo(string dealId,
            string exchangeId,
            string contractId,
            string clientId,
            string clearingClientId,
            bool buyDirection,
            OffsetFlag offsetFlag,
            OrderType dealType,
            OperateType operateType,
            Int64 dealPrice,
            Int64 dealQtt,
            Int64 deposit,
            Int64 receipt,
            Int64 poundage,
            Int64 openCost,
            Int64 balance,
            Int64 spread,
            string detailSeq,
            DateTime dealTime,
            string orderId,
            string oppOrderId,
            double exchangeRate,
            string oppMemberId, 
            string deliveryPlace)
        {
            DealId = dealId;
            ExchangeId = exchangeId;
            ContractId = contractId;
            ClientId = clientId;
            ClearingClientId = clearingClientId;
            BuyDirection = buyDirection;
            OffsetFlag = offsetFlag;
            // The deal type uses the same OrderType enum as OrderInfo.OrderType, so a deal and its
            // order can be compared with the same values.
            DealType = dealType;
            OperateType = operateType;
            // DealPrice and DealQtt are stored separately and no product of them is kept, so a
            // reader who needs the deal's value has to compute it.
            DealPrice = dealPrice;
            DealQtt = dealQtt;
            // Deposit, Receipt, Poundage, OpenCost, Balance and Spread arrive already computed;
            // none is derived from price or quantity here, so setting one never updates the
            // others.
            Deposit = deposit;
            Receipt = receipt;
            Poundage = poundage;
            OpenCost = openCost;
            Balance = balance;
            Spread = spread;
            // DetailSeq is kept as a plain string and is not resolved to a PositionDetail here.
            DetailSeq = detailSeq;
            DealTime = dealTime;
            OrderId = orderId;
            OppOrderId = oppOrderId;
            // ExchangeRate is a double while every amount is Int64; the record applies the rate to
            // none of them.
            ExchangeRate = exchangeRate;
            OppMemberId = oppMemberId;
            DeliveryPlace = deliveryPlace;
        }
    }
}
