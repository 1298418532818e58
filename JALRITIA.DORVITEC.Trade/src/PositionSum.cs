/*
 * Holds one aggregated position for a client, contract and direction as a snapshot: totals,
 * available quantities, freezes, delivery and locked quantities and balance all arrive as
 * constructor values, and no method changes them afterwards.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 持仓总和
    /// </summary>
    public class PositionSum
    {
        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// 结算客户号
        /// </summary>
        public string ClearingClientId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 合约编号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public bool BuyDirection { get; private set; }

        /// <summary>
        /// 存款方式
        /// </summary>
        public bool DepositWay { get; private set; }

        /// <summary>
        /// 总数量
        /// </summary>
        public Int64 TotalQtt { get; private set; }

        /// <summary>
        /// 当日总数量
        /// </summary>
        public Int64 TodayTotalQtt { get; private set; }

        /// <summary>
        /// 总成本
        /// </summary>
        public Int64 TotalCost { get; private set; }

        /// <summary>
        /// 可用数量
        /// </summary>
        public Int64 AvlbQtt { get; private set; }

        /// <summary>
        /// 当日可用数量
        /// </summary>
        public Int64 AvlbQttToday { get; private set; }

        /// <summary>
        /// 存款总额
        /// </summary>
        public Int64 DepositSum { get; private set; }

        /// <summary>
        /// 特殊数量冻结
        /// </summary>
        public Int64 FrzTransfer { get; private set; }

        /// <summary>
        /// 交收申请冻结
        /// </summary>
        public Int64 FrzDelivery { get; private set; }

        /// <summary>
        /// 减仓冻结
        /// </summary>
        public Int64 FrzRisk { get; private set; }

        /// <summary>
        /// 本日数冻
        /// </summary>
        public Int64 FrzToday { get; private set; }

        /// <summary>
        /// 隔日冻
        /// </summary>
        public Int64 FrzOld { get; private set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public Int64 Balance { get; private set; }

        /// <summary>
        /// 实物交收量
        /// </summary>
        public Int64 DeliveryQtt { get; private set; }

        /// <summary>
        /// 交收锁定
        /// </summary>
        public Int64 LockQtt { get; private set; }

        /// <summary>
        /// 可用数量人民币现货费率
        /// </summary>
        public Int64 AvlbQttT5 { get; private set; }

        /// <summary>
        /// 交收调整
        /// </summary>
        public Int64 TransDeliveryQtt { get; private set; }

        /// <summary>
        /// 现货存量
        /// </summary>
        public Int64 SpotAvlbQtt { get; private set; }

        /// <summary>
        /// The constructor is public, so code outside the assembly can build a sum. It stores its
        /// 23 arguments one to one without checking that they agree with each other.
        /// </summary>
        public PositionSum(string clientId,
            string clearingClientId,
            string exchangeId,
            string contractId,
            bool buyDirection,
            bool depositWay,
            Int64 totalQtt,
            Int64 todayTotalQtt,
            Int64 totalCost,
            Int64 avlbQtt,
            Int64 avlbQttToday,
            Int64 depositSum,
            Int64 frzTransfer,
            Int64 frzDelivery,
            Int64 frzRisk,
            Int64 frzToday,
            Int64 frzOld,
            Int64 balance,
            Int64 deliveryQtt,
            Int64 lockQtt,
            Int64 avlbQttT5, 
            Int64 transDeliveryQtt,
            Int64 spotAvlbQtt)
        {
            ClientId = clientId;
            ClearingClientId = clearingClientId;
            ExchangeId = exchangeId;
            ContractId = contractId;
            BuyDirection = buyDirection;
            DepositWay = depositWay;
            // TotalQtt and TodayTotalQtt are independent inputs; nothing checks that today's
            // amount fits inside the total.
            TotalQtt = totalQtt;
            TodayTotalQtt = todayTotalQtt;
            TotalCost = totalCost;
            // Available quantities are taken as given rather than derived from TotalQtt minus the
            // freezes, so they can disagree with the freeze fields.
            AvlbQtt = avlbQtt;
            AvlbQttToday = avlbQttToday;
            DepositSum = depositSum;
            // The five freeze figures are stored separately and no total freeze is kept, so a
            // reader sums the ones it needs.
            FrzTransfer = frzTransfer;
            FrzDelivery = frzDelivery;
            FrzRisk = frzRisk;
            FrzToday = frzToday;
            FrzOld = frzOld;
            // Balance is a fixed input here; unlike PositionDetail, nothing recomputes it when the
            // balance price moves.
            Balance = balance;
            DeliveryQtt = deliveryQtt;
            // LockQtt, AvlbQttT5, TransDeliveryQtt and SpotAvlbQtt are stored as independent
            // figures; none is derived from DeliveryQtt or from the others.
            LockQtt = lockQtt;
            AvlbQttT5 = avlbQttT5;
            TransDeliveryQtt = transDeliveryQtt;
            SpotAvlbQtt = spotAvlbQtt;
        }
    }
}
