/*
 * Tracks one open position lot and keeps its quantity buckets in step as closes, freezes,
 * deliveries and deposit-receipt exchanges are applied. The held quantity is LeftQtt plus the
 * specific and risk freezes; delivery freezes, locked quantity and delivered quantity sit outside
 * that sum. Several handlers move an amount between LeftQtt and one freeze bucket. Deposit and
 * balance figures come from TradingUtils using the quantity at the moment of the call, so the
 * order of update and computation inside each method decides which quantity is used.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 持仓明细
    /// </summary>
    public class PositionDetail
    {
        /// <summary>
        /// 持仓流水号
        /// </summary>
        public string DetailSeq { get; private set; }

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
        /// 开仓价
        /// </summary>
        public Int64 OpenPrice { get; private set; }

        /// <summary>
        /// 持仓均价
        /// </summary>
        public Int64 PositionPrice { get; private set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public Int64 DealQtt { get; private set; }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public Int64 LeftQtt { get; private set; }

        /// <summary>
        /// 存款费率
        /// </summary>
        public Int64 DepositRate { get; private set; }

        /// <summary>
        /// 存款是否按比例收取
        /// </summary>
        public bool DepositRatio { get; private set; }

        /// <summary>
        /// 担保方式
        /// </summary>
        public DepositCountType Type { get; private set; }

        /// <summary>
        /// 当日建仓
        /// </summary>
        public bool TodayPosition { get; private set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public DateTime DealTime { get; private set; }

        /// <summary>
        /// 特殊数量冻结
        /// </summary>
        public Int64 FrzSpecify { get; private set; }

        /// <summary>
        /// 减仓冻结
        /// </summary>
        public Int64 FrzRisk { get; private set; }

        /// <summary>
        /// 交收申请冻结
        /// </summary>
        public Int64 FrzDelivery { get; private set; }

        /// <summary>
        /// 上次平仓盈亏
        /// </summary>
        public Int64 LastBalance { get; private set; }

        /// <summary>
        /// 本次平仓盈亏
        /// </summary>
        public Int64 Balance { get; private set; }

        /// <summary>
        /// 已交收实物数量
        /// </summary>
        public Int64 DeliveriedQtt { get; private set; }

        /// <summary>
        /// 交收锁定
        /// </summary>
        public Int64 LockQtt { get; private set; }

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
        /// 持有天数
        /// </summary>
        public int PositionDays { get; private set; }

        /// <summary>
        /// 0仓,平仓判断依据
        /// </summary>
        public Int64 NetQtt
        {
            get
            {
                // Returns the same sum as PositionQtt: remaining plus risk-frozen plus
                // specific-frozen quantity, without delivery freezes or locked quantity.
                return LeftQtt + FrzRisk + FrzSpecify;
            }
        }

        /// <summary>
        /// Stores every value as given; LastBalance, Balance and DeliveriedQtt are not arguments
        /// and start at 0.
        /// </summary>
        internal PositionDetail(string detailSeq,
            string clientId,
            string clearingClientId,
            string exchangeId,
            string contractId,
            bool buyDirection,
            bool depositWay,
            Int64 openPrice,
            Int64 positionPrice,
            Int64 dealQtt,
            Int64 leftQtt,
            Int64 depositRate,
            bool depositRatio,
            DepositCountType type,
            bool todatPosition,
            DateTime dealTime,
            Int64 frzSpecify,
            Int64 frzRisk,
            Int64 frzDirvery, 
            double exchangeRate,
            Int64 lockQtt,
            string oppMemberId, 
            string deliveryPlace,
            int positionDays)
        {
            DetailSeq = detailSeq;
            ClientId = clientId;
            ClearingClientId = clearingClientId;
            ExchangeId = exchangeId;
            ContractId = contractId;
            BuyDirection = buyDirection;
            DepositWay = depositWay;
            OpenPrice = openPrice;
            PositionPrice = positionPrice;
            DealQtt = dealQtt;
            LeftQtt = leftQtt;
            DepositRate = depositRate;
            DepositRatio = depositRatio;
            Type = type;
            TodayPosition = todatPosition;
            DealTime = dealTime;
            FrzSpecify = frzSpecify;
            FrzRisk = frzRisk;
            FrzDelivery = frzDirvery;
            ExchangeRate = exchangeRate;
            LockQtt = lockQtt;
            OppMemberId = oppMemberId;
            DeliveryPlace = deliveryPlace;
            PositionDays = positionDays;
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public Int64 PositionQtt
        {
            get
            {
                // Example: LeftQtt 6, FrzSpecify 1 and FrzRisk 3 give 10.
                return LeftQtt + FrzSpecify + FrzRisk;
            }
        }

        /// <summary>
        /// Applies a closing trade and reports whether the lot is used up. Example: LeftQtt 5, no
        /// freezes and FrzDelivery 0, closing 5, returns true; with FrzDelivery 2 the same close
        /// returns false.
        /// </summary>
        internal bool OnCloseDeal(Int64 dealPrice, Int64 dealQtt, bool isT5)
        {
            LeftQtt -= dealQtt;
            // When isT5 is set, the closed quantity is also added to LockQtt. LockQtt is not part
            // of the return test, so locked quantity never keeps a lot open.
            if(isT5)
                LockQtt += dealQtt;
            return (PositionQtt + FrzDelivery == 0);
        }

        internal void OnCloseDealVirtual(Int64 dealQtt)
        {
            LockQtt += dealQtt;
        }

        internal Int64 OnBalancePriceChanged(Int64 balancePrice, double exchangeRate)
        {
            // Saves the old Balance before overwriting it, so LastBalance holds the value from the
            // previous call, or 0 before the first.
            LastBalance = this.Balance;
            // Uses PositionQtt, so quantity frozen by the specific and risk freezes is valued
            // along with LeftQtt.
            Balance = TradingUtils.Balance(PositionPrice, balancePrice, PositionQtt, BuyDirection, exchangeRate);
            return Balance;
        }

        /// <summary>
        /// Moves qtt between FrzRisk and LeftQtt: a positive qtt releases frozen quantity and a
        /// negative qtt freezes it. PositionQtt is unchanged because both buckets are in the sum;
        /// for example, qtt 3 turns LeftQtt 5 and FrzRisk 3 into 8 and 0.
        /// </summary>
        internal void OnFrzOrUn(Int64 qtt)
        {
            LeftQtt += qtt;
            FrzRisk -= qtt;
        }

        /// <summary>
        /// Makes the same move between FrzDelivery and LeftQtt. FrzDelivery is outside PositionQtt,
        /// so this move does change PositionQtt, by qtt.
        /// </summary>
        internal void OnDeliveryApply(Int64 qtt)
        {
            LeftQtt += qtt;
            FrzDelivery -= qtt;
        }

        /// <summary>
        /// Moves qtt from FrzDelivery to LeftQtt first, then takes the deposit for |qtt| units as
        /// TradingUtils.Deposit at the new PositionQtt minus Deposit at that quantity less |qtt|,
        /// and the cost as PositionPrice times |qtt|. Example: qtt -2 lowers LeftQtt by 2, raises
        /// FrzDelivery by 2 and gives a cost of PositionPrice*2.
        /// </summary>
        internal void OnDeliveryStateChanged(bool rollback, bool ahead, Int64 qtt, out Int64 deposit, out Int64 cost, double exchangeRate)
        {
            LeftQtt += qtt;
            FrzDelivery -= qtt;
            if (qtt < 0)
                qtt *= -1;
            deposit = TradingUtils.Deposit(OpenPrice, PositionPrice, PositionQtt, DepositRate, DepositRatio, Type, exchangeRate)
                - TradingUtils.Deposit(OpenPrice, PositionPrice, PositionQtt - qtt, DepositRate, DepositRatio, Type, exchangeRate);
            cost = PositionPrice * qtt;
        }

        /// <summary>
        /// Moves opposite amounts: FrzDelivery rises by qtt and DeliveriedQtt falls by qtt, so qtt
        /// -3 lowers FrzDelivery by 3 and raises DeliveriedQtt by 3.
        /// </summary>
        internal void OnDeliveryOver(Int64 qtt)
        {
            FrzDelivery += qtt;
            DeliveriedQtt -= qtt;
        }

        /// <summary>
        /// Computes deposit and cost before reducing LeftQtt, so the deposit difference runs from
        /// the pre-change PositionQtt down to PositionQtt - qtt. Returns true when nothing is held
        /// afterwards; unlike OnCloseDeal, the test ignores FrzDelivery.
        /// </summary>
        internal bool OnDepositReceiptExchange(Int64 qtt, out Int64 deposit, out Int64 cost, double exchangeRate)
        {
            deposit = TradingUtils.Deposit(OpenPrice, PositionPrice, PositionQtt, DepositRate, DepositRatio, Type, exchangeRate)
                - TradingUtils.Deposit(OpenPrice, PositionPrice, PositionQtt - qtt, DepositRate, DepositRatio, Type, exchangeRate);
            cost = qtt * PositionPrice;
            LeftQtt -= qtt;
            return PositionQtt == 0;
        }

        /// <summary>
        /// Adds the other lot's LeftQtt to this one; the other lot's fields are not changed here,
        /// and its freezes are not carried over.
        /// </summary>
        internal void OnDepositReceiptExchange(PositionDetail detail)
        {
            LeftQtt += detail.LeftQtt;
        }
    }
}
