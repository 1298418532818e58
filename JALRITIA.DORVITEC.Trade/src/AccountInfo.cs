/*
 * Keeps one member's fund figures for one currency as long amounts and updates them in place
 * through the internal handler methods for trades, deposits, withdrawals, financing and delivery.
 * Most handlers move an amount between AvlbFund and the bucket the event concerns, such as
 * FrzOrder, FundOnWay or FrzRisk. The open, close and receipt-exchange handlers credit the old
 * PositionOccpReal back to AvlbFund before replacing it. TotalFundStatic counts a negative
 * RealtimeBalance as a positive amount: AvlbFund 1000, PositionOccpReal 500, FrzOrder 200, FrzRisk
 * 0 and RealtimeBalance -300 give 2000, while +300 gives 1700. OperatorInfo is a separate id and
 * name pair.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 账户信息，表示账户资金相关内容。
    /// </summary>
    public class AccountInfo : ICloneable
    {
        /// <summary>
        /// 交易商代码。
        /// </summary>
        public string MemberId { get; private set; }
        /// <summary>
        /// 币种。
        /// </summary>
        public string CurId { get; private set; }
        /// <summary>
        /// 币种信息。
        /// </summary>
        public CurrencyInfo CurrencyInfo { get; internal set; }
        /// <summary>
        /// 可用资金。
        /// </summary>
        public long AvlbFund { get; private set; }
        /// <summary>
        /// 持仓占用保证金_实时。
        /// </summary>
        public long PositionOccpReal { get; private set; }
        /// <summary>
        /// 报单中资金。
        /// </summary>
        public long FrzOrder { get; private set; }
        /// <summary>
        /// 交收冻结金。
        /// </summary>
        public long FrzDelivery { get; private set; }
        /// <summary>
        /// 风险准备金冻结。
        /// </summary>
        public long FrzRisk { get; private set; }
        /// <summary>
        /// 实时余额。
        /// </summary>
        public long RealtimeBalance { get; private set; }
        /// <summary>
        /// 已入金额，相当于银行柜台的存金。
        /// </summary>
        public long Ins { get; private set; }
        /// <summary>
        /// 已出金额，相当于银行柜台的已冻结提现申请 + 已出金。
        /// </summary>
        public long Outs { get; private set; }
        /// <summary>
        /// 交易手续费。
        /// </summary>
        public long TradePoundage { get; private set; }
        /// <summary>
        /// 交易手续费返还。
        /// </summary>
        public long TradePoundageBack { get; private set; }
        /// <summary>
        /// 已收货款。
        /// </summary>
        public long GotPayment { get; private set; }
        /// <summary>
        /// 已收货款_实收。
        /// </summary>
        public long GotPaymentLeft { get; private set; }
        /// <summary>
        /// 已付货款。
        /// </summary>
        public long PaidPayment { get; private set; }
        /// <summary>
        /// 已付货款_实付。
        /// </summary>
        public long PaidPaymentLeft { get; private set; }
        /// <summary>
        /// 货款返还。
        /// </summary>
        public long PaymentBack { get; private set; }
        /// <summary>
        /// 货款补收。
        /// </summary>
        public long PaymentFill { get; private set; }
        /// <summary>
        /// 已付违约金。
        /// </summary>
        public long PaidLiquidated { get; private set; }
        /// <summary>
        /// 已收违约金。
        /// </summary>
        public long GotLiquidated { get; private set; }
        /// <summary>
        /// 联行资金净结差额。
        /// </summary>
        public long CnyBalance { get; private set; }
        /// <summary>
        /// 交收差额。
        /// </summary>
        public long DeliveryBalance { get; private set; }
        /// <summary>
        /// 管理费。
        /// </summary>
        public long ManageFee { get; private set; }
        /// <summary>
        /// 调整金额。
        /// </summary>
        public long AdjustFund { get; private set; }
        /// <summary>
        /// 融资金额。
        /// </summary>
        public long FinancingFund { get; private set; }
        /// <summary>
        /// 交收手续费。
        /// </summary>
        public long DeliveryPoundage { get; private set; }
        /// <summary>
        /// 交收手续费返还。
        /// </summary>
        public long DeliveryPoundageBack { get; private set; }
        /// <summary>
        /// 在途资金。
        /// </summary>
        public long FundOnWay { get; private set; }
        /// <summary>
        /// 持仓占用保证金。
        /// </summary>
        public long PositionOccp { get; private set; }
        /// <summary>
        /// 联行现货资金净结差额.
        /// </summary>
        public long SpotBalance { get;  private set;}
        /// <summary>
        /// 浮动盈亏。
        /// </summary>
        public long AbsoluteBalance { get; private set; }
        /// <summary>
        /// 不可结转资金
        /// </summary>
        public long NotCloseFund { get; private set; }


        /// <summary>
        /// 静态权益 = 可用资金 + 实时余额 + 委托保证金 +  持仓保证金 + 风险准备金。
        /// </summary>
        public long TotalFundStatic { get { return AvlbFund + PositionOccpReal + FrzOrder + FrzRisk + (RealtimeBalance < 0 ? -RealtimeBalance : 0); } }
        /// <summary>
        /// 动态权益 = 静态权益 + 浮动盈亏
        /// </summary>
        public long TotalFundDynamic { get { return TotalFundStatic + AbsoluteBalance; } }


        /// <summary>
        /// 初始化账户信息。
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="curId"></param>
        /// <param name="avlbFund"></param>
        /// <param name="positionOccpReal"></param>
        /// <param name="frzOrder"></param>
        /// <param name="frzDelivery"></param>
        /// <param name="frzRisk"></param>
        /// <param name="realtimeBalance"></param>
        /// <param name="ins"></param>
        /// <param name="outs"></param>
        /// <param name="tradePoundage"></param>
        /// <param name="tradePoundageBack"></param>
        /// <param name="gotPayment"></param>
        /// <param name="gotPaymentLeft"></param>
        /// <param name="paidPayment"></param>
        /// <param name="paidPaymentLeft"></param>
        /// <param name="paymentBack"></param>
        /// <param name="paymentFill"></param>
        /// <param name="paidLiquidated"></param>
        /// <param name="gotLiquidated"></param>
        /// <param name="cnyBalance"></param>
        /// <param name="deliveryBalance"></param>
        /// <param name="manageFee"></param>
        /// <param name="adjustFund"></param>
        /// <param name="financingFund"></param>
        /// <param name="deliveryPoundage"></param>
        /// <param name="deliveryPoundageBack"></param>
        /// <param name="fundOnWay"></param>
        /// <param name="positionOccp"></param>
        /// <param name="NotCloseFund">不可结转资金</param>
        internal AccountInfo(string memberId, string curId,
            long avlbFund, long positionOccpReal,
            long frzOrder, long frzDelivery, long frzRisk,
            long realtimeBalance, long ins, long outs,
            long tradePoundage, long tradePoundageBack,
            long gotPayment, long gotPaymentLeft,
            long paidPayment, long paidPaymentLeft,
            long paymentBack, long paymentFill,
            long paidLiquidated, long gotLiquidated,
            long cnyBalance, long deliveryBalance,
            long manageFee, long adjustFund, long financingFund,
            long deliveryPoundage, long deliveryPoundageBack,
            long fundOnWay, long positionOccp,
            long NotCloseFund)
        {
            // Copies each argument into its property one to one; CurrencyInfo is not set here and
            // stays null until it is assigned through its internal setter.
            MemberId = memberId;
            CurId = curId;
            AvlbFund = avlbFund;
            PositionOccpReal = positionOccpReal;
            FrzOrder = frzOrder;
            FrzDelivery = frzDelivery;
            FrzRisk = frzRisk;
            RealtimeBalance = realtimeBalance;
            Ins = ins;
            Outs = outs;
            TradePoundage = tradePoundage;
            TradePoundageBack = tradePoundageBack;
            GotPayment = gotPayment;
            GotPaymentLeft = gotPaymentLeft;
            PaidPayment = paidPayment;
            PaidPaymentLeft = paidPaymentLeft;
            PaymentBack = paymentBack;
            PaymentFill = paymentFill;
            PaidLiquidated = paidLiquidated;
            GotLiquidated = gotLiquidated;
            CnyBalance = cnyBalance;
            DeliveryBalance = deliveryBalance;
            ManageFee = manageFee;
            AdjustFund = adjustFund;
            FinancingFund = financingFund;
            DeliveryPoundage = deliveryPoundage;
            DeliveryPoundageBack = deliveryPoundageBack;
            FundOnWay = fundOnWay;
            PositionOccp = positionOccp;
            // The this. prefix is required because the parameter NotCloseFund has the same name as
            // the property and would otherwise be assigned to itself.
            this.NotCloseFund = NotCloseFund;
            SpotBalance = deliveryPoundageBack;
        }


        /// <summary>
        /// 返回一个 System.String，
        /// 它表示一个币种的各个资金数值组成的状态信息。
        /// </summary>
        /// <returns>
        /// 一个 System.String，它表示一个币种的各个资金数值组成的状态信息。
        /// </returns>
        public override string ToString()
        {
            // Reports only the currency and six fund figures, as raw long values with no unit
            // conversion.
            return string.Format(
                "CurId:{0}, " +
                "AvlbFund:{1}, " +
                "PositionOccpReal:{2}, " +
                "FrzOrder:{3}, " +
                "RealtimeBalance:{4}, " +
                "CnyBalance:{5}, " +
                "TradePoundage:{6}",
                CurId, AvlbFund, PositionOccpReal, FrzOrder, RealtimeBalance, CnyBalance, TradePoundage);
        }

        /// <summary>
        /// Applies a manual adjustment: the signed Fund both accumulates in AdjustFund and changes
        /// AvlbFund, so a negative adjustment lowers available funds.
        /// </summary>
        internal void OnAdjuest(Data.AccountAdjust adjust)
        {
            AdjustFund += adjust.Fund;
            AvlbFund += adjust.Fund;
        }

        /// <summary>
        /// A reviewed deposit raises available funds and the running deposit total by the same
        /// amount.
        /// </summary>
        internal void OnInsReview(long ins)
        {
            AvlbFund += ins;
            Ins += ins;
        }

        /// <summary>
        /// A withdrawal application moves the amount out of AvlbFund into FundOnWay with no balance
        /// check here; OnOutsChecked is the call that clears FundOnWay again.
        /// </summary>
        internal void OnOutsApply(long outs)
        {
            AvlbFund -= outs;
            FundOnWay += outs;
        }

        /// <summary>
        /// Settles a withdrawal held in FundOnWay: a positive outs counts as paid out and is added
        /// to Outs, while a negative outs goes back to AvlbFund because subtracting a negative
        /// raises it. Either way FundOnWay drops by the absolute value, so outs -300 adds 300 to
        /// AvlbFund and removes 300 from FundOnWay.
        /// </summary>
        internal void OnOutsChecked(long outs)
        {
            if (outs < 0) AvlbFund -= outs;
            else Outs += outs;
            FundOnWay -= Math.Abs(outs);
        }

        internal void OnFundTransfer(string ins, string outs, ItemId itemId, long fund)
        {
            // Amounts are signed from this member's side: when this member is the outs party the
            // fund is negated, so 100 transferred out becomes -100 and lowers AvlbFund.
            if (MemberId.Equals(outs)) fund *= -1;
            AvlbFund += fund;
            // Only the MemberFees and CnyBalance items keep their own totals, adjusted opposite to
            // AvlbFund, so an outgoing fee of 100 raises ManageFee by 100; any other ItemId
            // changes AvlbFund alone.
            switch (itemId)
            {
                case ItemId.MemberFees:
                    ManageFee -= fund;
                    break;
                case ItemId.CnyBalance:
                    CnyBalance -= fund;
                    break;
            }
        }

        /// <summary>
        /// Financing credits AvlbFund and accumulates in FinancingFund, so both rise by the same
        /// amount.
        /// </summary>
        internal void OnFinancing(long fund)
        {
            AvlbFund += fund;
            FinancingFund += fund;
        }

        /// <summary>
        /// The financing fee only debits AvlbFund and keeps no separate running total.
        /// </summary>
        internal void OnFinancingFee(long fund)
        {
            AvlbFund -= fund;
        }

        /// <summary>
        /// Freezes order margin only when AvlbFund covers it; an equal amount is accepted and
        /// leaves AvlbFund at zero. On false nothing changes, so the caller must not release a
        /// freeze that was never made.
        /// </summary>
        internal bool FrzOnOrdering(long deposit)
        {
            if (AvlbFund < deposit) return false;

            AvlbFund -= deposit;
            FrzOrder += deposit;
            return true;
        }

        /// <summary>
        /// Same transfer as FrzOnOrdering without the sufficiency check, so AvlbFund may go below
        /// zero.
        /// </summary>
        internal void FrzOnOrdered(long deposit)
        {
            AvlbFund -= deposit;
            FrzOrder += deposit;
        }

        /// <summary>
        /// Reverses a freeze by moving the deposit from FrzOrder back to AvlbFund;
        /// UnFrzOnCancelOrder performs the identical transfer.
        /// </summary>
        internal void UnFrzOnOrderFail(long deposit)
        {
            AvlbFund += deposit;
            FrzOrder -= deposit;
        }

        internal void UnFrzOnCancelOrder(long deposit)
        {
            AvlbFund += deposit;
            FrzOrder -= deposit;
        }

        /// <summary>
        /// Settles an opening trade. The old real margin is credited back and the new one debited
        /// before PositionOccpReal is overwritten, so the order of these lines matters. With
        /// hasOrder false, FrzOrder is left untouched.
        /// </summary>
        internal void OnOpenDealed(bool hasOrder, long poundage, long orderFrzDeposit, long depositOccp, long depositOccpReal)
        {
            if (hasOrder) FrzOrder -= orderFrzDeposit;
            // Example: orderFrzDeposit 600, old PositionOccpReal 1000, new depositOccpReal 1500
            // and poundage 20 give AvlbFund += 600 + 1000 - 1500 - 20 = 80.
            AvlbFund += orderFrzDeposit + PositionOccpReal - depositOccpReal - poundage;
            // PositionOccp accumulates deal by deal, whereas PositionOccpReal is replaced by the
            // value passed in.
            PositionOccp += depositOccp;
            PositionOccpReal = depositOccpReal;
            TradePoundage += poundage;
        }

        /// <summary>
        /// Settles a closing trade. The realised balance and the released real margin, less
        /// poundage, go to AvlbFund; this uses the old PositionOccpReal before it is replaced.
        /// PositionOccp then shrinks by the closed margin.
        /// </summary>
        internal void OnCloseDealed(long poundage, long depositOccp, long balance, long depositOccpReal, OrderType orderType)
        {
            AvlbFund += balance + PositionOccpReal - depositOccpReal - poundage;
            PositionOccp -= depositOccp;
            PositionOccpReal = depositOccpReal;
            // Closes of spot receipts book the balance under SpotBalance; every other order type
            // books it under CnyBalance.
            if(orderType == OrderType.SpotReceipt)
                SpotBalance += balance;
            else
                CnyBalance += balance;
            TradePoundage += poundage;
        }

        /// <summary>
        /// Takes a fresh realtime balance and moves only the difference into AvlbFund: old 500 and
        /// new 300 give AvlbFund -= 200, while new 700 adds 200. AbsoluteBalance is simply
        /// overwritten and does not touch AvlbFund.
        /// </summary>
        internal void OnBalanceChanged(long balance, long absoluteBalance)
        {
            // Uses the old RealtimeBalance, so it must run before the assignment below.
            AvlbFund -= RealtimeBalance - balance;
            RealtimeBalance = balance;
            AbsoluteBalance = absoluteBalance;
        }

        /// <summary>
        /// Signed risk freeze: a positive fund releases that amount from FrzRisk into AvlbFund and
        /// a negative one freezes it, so -50 lowers AvlbFund by 50 and raises FrzRisk by 50.
        /// </summary>
        internal void OnFundFrzOrUn(long fund)
        {
            AvlbFund += fund;
            FrzRisk -= fund;
        }

        /// <summary>
        /// Applies one delivery settlement. AvlbFund, FrzDelivery, DeliveryPoundage,
        /// DeliveryBalance and NotCloseFund take the given deltas, PositionOccp grows by deposit,
        /// and PositionOccpReal is replaced by depositReal without crediting the old value.
        /// </summary>
        internal void OnDelivery(bool buyDirection,
            long frzDelivery, long avlbFund,
            long poundage, long doMoney, long realDoMoney, long backAndReuse,
            long illegalMoney, long deliveryBalance, long deposit, long depositReal, long notCloseFund)
        {
            AvlbFund += avlbFund;
            PositionOccp += deposit;
            PositionOccpReal = depositReal;
            FrzDelivery += frzDelivery;
            DeliveryPoundage += poundage;
            // The buy side records paid payment and its actual amount; the sell side records
            // received payment, and backAndReuse is ignored there.
            if (buyDirection)
            {
                PaidPayment += doMoney;
                PaidPaymentLeft += realDoMoney;
                // A positive backAndReuse goes to PaymentFill; a negative one is negated into
                // PaymentBack, so -80 adds 80. Zero changes neither total.
                if (backAndReuse > 0) PaymentFill += backAndReuse;
                else PaymentBack -= backAndReuse;
            }
            else
            {
                GotPayment += doMoney;
                GotPaymentLeft += realDoMoney;
            }
            // Same sign split for the liquidated amount: a positive value goes to GotLiquidated, a
            // negative one is negated into PaidLiquidated.
            if (illegalMoney > 0) GotLiquidated += illegalMoney;
            else PaidLiquidated -= illegalMoney;
            DeliveryBalance += deliveryBalance;
            NotCloseFund += notCloseFund;
        }

        /// <summary>
        /// The difference between the old and new real margin returns to AvlbFund before
        /// PositionOccpReal is replaced, and PositionOccp drops by deposit.
        /// </summary>
        internal void OnDepositReceiptExchange(long deposit, long depositReal)
        {
            AvlbFund += PositionOccpReal - depositReal;
            PositionOccp -= deposit;
            PositionOccpReal = depositReal;
        }

        /// <summary>
        /// Debits the storage charge from AvlbFund only, with no balance check and no running
        /// total.
        /// </summary>
        internal void OnStorageCharge(long amount)
        {
            AvlbFund -= amount;
        }

        /// <summary>
        /// 创建当前实例的一个浅表副本。
        /// </summary>
        /// <returns>
        /// 当前实例对象的浅表副本。
        /// </returns>
        public AccountInfo Clone()
        {
            // MemberwiseClone copies every long value, so the amounts form a separate snapshot,
            // but CurrencyInfo is copied as a reference and shared with the original.
            return MemberwiseClone() as AccountInfo;
        }

        /// <summary>
        /// Explicit ICloneable member that forwards to the typed Clone, so callers holding the
        /// concrete type get an AccountInfo without a cast.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    /// <summary>
    /// 操作员信息。
    /// </summary>
    public class OperatorInfo
    {
        /// <summary>
        /// 操作员ID。
        /// </summary>
        public long OperatorId { get; private set; }
        /// <summary>
        /// 操作员姓名。
        /// </summary>
        public string OperatorName { get; private set; }

        /// <summary>
        /// 构造操作员对象。
        /// </summary>
        /// <param name="id">操作员ID。</param>
        /// <param name="name">操作员姓名。</param>
        public OperatorInfo(long id, string name)
        {
            // The setters are private, so id and name cannot change after construction.
            OperatorId = id;
            OperatorName = name;
        }
    }
}
