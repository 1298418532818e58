/*
 * Tracks one client's holding in one contract as three parallel books: the buy side, a sell side
 * kept under the deposit way and a sell side kept under the receipt way. Each book holds
 * quantities, costs, deposits, balances and frozen amounts. A book is seeded in one of two ways:
 * by overwriting it from a summary record, or by accumulating detail records into a fresh
 * instance. MergerTo then cross-checks the detail-built instance against the summary-built one.
 * After that, event methods adjust the counters: close orders move quantity from available to
 * frozen, the fail and cancel handlers give it back, and the close-deal handlers consume it. Today
 * and five-day available counts live in private fields and are read through getters that cap them
 * by the book's total available.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Book selection differs by method. InitAdd, OnOpenDealed and OnFrzOrUn test buyDirection
    /// first. The close-order, close-deal and spot methods test depositWay first, so a call with
    /// depositWay false lands in the receipt book whatever buyDirection says. The delivery methods
    /// only know the buy and receipt books, and OnCloseDealVirtual only knows the buy and deposit
    /// books.
    /// </summary>
    public class Position
    {
        /// <summary>
        /// Raw today-available and five-day-available counters for each book. They are changed
        /// directly by the event methods, but the public getters expose them only after capping
        /// each by the matching total available.
        /// </summary>
        private long buyAvlbQttToday;
        private long buyAvlbQttT5;
        private long sellAvlbQttDpstToday;
        private long sellAvlbQttT5Dpst;
        private long sellAvlbQttRcptToday;
        private long sellAvlbQttT5Rcpt;

        /// <summary>
        /// Set once by the constructor. MergerTo uses ContractId only to label its mismatch
        /// exception.
        /// </summary>
        public string ClientId { get; private set; }
        public string ClearingClientId { get; private set; }
        public string ExchangeId { get; private set; }
        public string ContractId { get; private set; }

        /// <summary>
        /// Buy book. Total costs are sums of quantity times position price, and the Today variants
        /// hold the share from positions flagged as today's.
        /// </summary>
        public long BuyTotalQtt { get; private set; }
        public long BuyTotalQttToday { get; private set; }
        public long BuyTotalCost { get; private set; }
        public long BuyTotalCostToday { get; private set; }
        public long BuyAvlbQtt { get; private set; }
        /// <summary>
        /// The Math.Max argument cancels to buyAvlbQttToday - BuyAvlbQtt, because the frozen terms
        /// appear once with each sign, so the result is the smaller of the raw today counter and
        /// total available. Example: raw 30 and BuyAvlbQtt 20 give 30 - max(10, 0) = 20; raw 10 and
        /// BuyAvlbQtt 20 give 10 - max(-10, 0) = 10.
        /// </summary>
        public long BuyAvlbQttToday { get { return buyAvlbQttToday - Math.Max(BuyFrzTransfer + BuyFrzRisk - BuyFrzToday - (BuyFrzTransfer + BuyAvlbQtt + BuyFrzRisk - (BuyFrzToday + buyAvlbQttToday)), 0); } }
        public long BuyDeposit { get; private set; }
        public long BuyDepositToday { get; private set; }
        public long BuyFrzTransfer { get; private set; }
        public long BuyFrzDelivery { get; private set; }
        public long BuyFrzDeliveryToday { get; private set; }
        public long BuyFrzRisk { get; private set; }
        public long BuyFrzToday { get; private set; }
        public long BuyFrzOld { get; private set; }
        public long BuyBalance { get; private set; }
        public long BuyBalanceToday { get; private set; }
        public long BuyDeliveryQtt { get; private set; }
        public long BuyLockQtt { get; private set; }
        /// <summary>
        /// Capped by total available, so quantity taken from BuyAvlbQtt without touching the
        /// counter, as OnSpotOut does, still lowers what is reported. Example: counter 12 with
        /// BuyAvlbQtt 9 reads as 9.
        /// </summary>
        public long BuyAvlbQttT5 { get { return Math.Min(buyAvlbQttT5, BuyAvlbQtt); } }
        public long BuySpotOutQtt { get; private set; }
        public long BuySpotAvlbQtt { get; private set; }
        /// <summary>
        /// Net is simply the buy total; nothing from the sell books is netted against it.
        /// </summary>
        public long BuyNetQtt { get { return BuyTotalQtt; } }

        /// <summary>
        /// Deposit-way sell book. It mirrors the buy book but has no delivery-frozen or delivery
        /// quantity fields.
        /// </summary>
        public long SellTotalQttDpst { get; private set; }
        public long SellTotalQttDpstToday { get; private set; }
        public long SellTotalCostDpst { get; private set; }
        public long SellTotalCostDpstToday { get; private set; }
        public long SellAvlbQttDpst { get; private set; }
        /// <summary>
        /// Same cancelling identity as BuyAvlbQttToday; evaluates to the smaller of
        /// sellAvlbQttDpstToday and SellAvlbQttDpst.
        /// </summary>
        public long SellAvlbQttDpstToday { get { return sellAvlbQttDpstToday - Math.Max(SellFrzTransferDpst + SellFrzRiskDpst - SellFrzTodayDpst - (SellFrzTransferDpst + SellAvlbQttDpst + SellFrzRiskDpst - (SellFrzTodayDpst + sellAvlbQttDpstToday)), 0); } }
        public long SellDeposit { get; private set; }
        public long SellDepositToday { get; private set; }
        public long SellFrzTransferDpst { get; private set; }
        public long SellFrzRiskDpst { get; private set; }
        public long SellFrzTodayDpst { get; private set; }
        public long SellFrzOldDpst { get; private set; }
        public long SellBalanceDpst { get; private set; }
        public long SellBalanceDpstToday { get; private set; }
        public long SellLockQttDpst { get; private set; }
        /// <summary>
        /// Capped by SellAvlbQttDpst in the same way as the buy-side five-day getter.
        /// </summary>
        public long SellAvlbQttT5Dpst { get { return Math.Min(sellAvlbQttT5Dpst, SellAvlbQttDpst); } }
        public long SellSpotOutQttDpst { get; private set; }
        public long SellSpotAvlbQttDpst { get; private set; }
        public long SellNetQttDpst { get { return SellTotalQttDpst; } }

        /// <summary>
        /// Receipt-way sell book. It has delivery fields but no deposit totals, and none of the
        /// methods below charges or releases a deposit here.
        /// </summary>
        public long SellTotalQttRcpt { get; private set; }
        public long SellTotalQttRcptToday { get; private set; }
        public long SellTotalCostRcpt { get; private set; }
        public long SellTotalCostRcptToday { get; private set; }
        public long SellAvlbQttRcpt { get; private set; }
        /// <summary>
        /// Same cancelling identity: evaluates to the smaller of sellAvlbQttRcptToday and
        /// SellAvlbQttRcpt.
        /// </summary>
        public long SellAvlbQttRcptToday { get { return sellAvlbQttRcptToday - Math.Max(SellFrzTransferRcpt + SellFrzRiskRcpt - SellFrzTodayRcpt - (SellFrzTransferRcpt + SellAvlbQttRcpt + SellFrzRiskRcpt - (SellFrzTodayRcpt + sellAvlbQttRcptToday)), 0); } }
        public long SellFrzTransferRcpt { get; private set; }
        public long SellFrzDeliveryRcpt { get; private set; }
        public long SellFrzDeliveryRcptToday { get; private set; }
        public long SellFrzRiskRcpt { get; private set; }
        public long SellFrzTodayRcpt { get; private set; }
        public long SellFrzOldRcpt { get; private set; }
        public long SellBalanceRcpt { get; private set; }
        public long SellBalanceRcptToday { get; private set; }
        public long SellDeliveryQttRcpt { get; private set; }
        public long SellLockQttRcpt { get; private set; }
        /// <summary>
        /// Capped by SellAvlbQttRcpt like the other five-day getters.
        /// </summary>
        public long SellAvlbQttT5Rcpt { get { return Math.Min(sellAvlbQttT5Rcpt, SellAvlbQttRcpt); } }
        public long SellSpotOutQttRcpt { get; private set; }
        public long SellSpotAvlbQttRcpt { get; private set; }
        public long SellNetQttRcpt { get { return SellTotalQttRcpt; } }

        /// <summary>
        /// Open-cost totals, built from quantity times OpenPrice, whereas the TotalCost fields use
        /// PositionPrice. They grow on detail loads and opening fills, shrink on close deals, and
        /// are carried across by MergerTo.
        /// </summary>
        public long BuyTotalCostOpen { get; private set; }
        public long BuyTotalCostOpenToday { get; private set; }
        public long SellTotalCostDpstOpen { get; private set; }
        public long SellTotalCostDpstOpenToday { get; private set; }
        public long SellTotalCostRcptOpen { get; private set; }
        public long SellTotalCostRcptOpenToday { get; private set; }

        /// <summary>
        /// Only the four identifiers are set; every quantity, cost and frozen counter starts at
        /// zero.
        /// </summary>
        public Position(string clientId, string clearingClientId, string exchangeId, string contractId)
        {
            ClientId = clientId;
            ClearingClientId = clearingClientId;
            ExchangeId = exchangeId;
            ContractId = contractId;
        }

        /// <summary>
        /// Overwrites rather than adds the chosen book's fields from a summary record: the buy book
        /// when BuyDirection is set, otherwise the deposit or receipt sell book according to
        /// DepositWay. Today cost, today deposit, balance and open-cost fields are not written
        /// here. MergerTo later supplies today costs, today deposits and open costs from a
        /// detail-built instance. Calling this twice for the same book keeps only the second
        /// record.
        /// </summary>
        internal void InitAdd(PositionSum info)
        {
            if (info.BuyDirection)
            {
                BuyTotalQtt = info.TotalQtt;
                BuyTotalQttToday = info.TodayTotalQtt;
                BuyTotalCost = info.TotalCost;
                BuyAvlbQtt = info.AvlbQtt;
                buyAvlbQttToday = info.AvlbQttToday;
                BuyDeposit = info.DepositSum;
                BuyFrzTransfer = info.FrzTransfer;
                BuyFrzDelivery = info.FrzDelivery;
                BuyFrzRisk = info.FrzRisk;
                BuyFrzToday = info.FrzToday;
                BuyFrzOld = info.FrzOld;
                BuyDeliveryQtt = info.DeliveryQtt;
                BuyLockQtt = info.LockQtt;
                buyAvlbQttT5 = info.AvlbQttT5;
                // The record's TransDeliveryQtt is what feeds the spot-out counter.
                BuySpotOutQtt = info.TransDeliveryQtt;
                BuySpotAvlbQtt = info.SpotAvlbQtt;
            }
            else
            {
                // The deposit-way book has no delivery fields, so the record's FrzDelivery and
                // DeliveryQtt are not taken for it.
                if (info.DepositWay)
                {
                    SellTotalQttDpst = info.TotalQtt;
                    SellTotalQttDpstToday = info.TodayTotalQtt;
                    SellTotalCostDpst = info.TotalCost;
                    SellAvlbQttDpst = info.AvlbQtt;
                    sellAvlbQttDpstToday = info.AvlbQttToday;
                    SellDeposit = info.DepositSum;
                    SellFrzTransferDpst = info.FrzTransfer;
                    SellFrzRiskDpst = info.FrzRisk;
                    SellFrzTodayDpst = info.FrzToday;
                    SellFrzOldDpst = info.FrzOld;
                    SellLockQttDpst = info.LockQtt;
                    sellAvlbQttT5Dpst = info.AvlbQttT5;
                    SellSpotOutQttDpst = info.TransDeliveryQtt;
                    SellSpotAvlbQttDpst = info.SpotAvlbQtt;
                }
                else
                {
                    // The receipt book stores no deposit, so DepositSum is not read in this
                    // branch.
                    SellTotalQttRcpt = info.TotalQtt;
                    SellTotalQttRcptToday = info.TodayTotalQtt;
                    SellTotalCostRcpt = info.TotalCost;
                    SellAvlbQttRcpt = info.AvlbQtt;
                    sellAvlbQttRcptToday = info.AvlbQttToday;
                    SellFrzTransferRcpt = info.FrzTransfer;
                    SellFrzDeliveryRcpt = info.FrzDelivery;
                    SellFrzRiskRcpt = info.FrzRisk;
                    SellFrzTodayRcpt = info.FrzToday;
                    SellFrzOldRcpt = info.FrzOld;
                    SellDeliveryQttRcpt = info.DeliveryQtt;
                    SellLockQttRcpt = info.LockQtt;
                    sellAvlbQttT5Rcpt = info.AvlbQttT5;
                    SellSpotOutQttRcpt = info.TransDeliveryQtt;
                    SellSpotAvlbQttRcpt = info.SpotAvlbQtt;
                }
            }
        }

        /// <summary>
        /// Reconciles this instance, whose values the exception message labels "detail", against
        /// sumPosition, labelled "position". Today costs and deposits are copied first. Then every
        /// total quantity, total cost and deposit is compared, and the first mismatch throws an
        /// Exception naming the contract and both values. On a throw, sumPosition keeps the copied
        /// today values but receives no open costs. Example: a detail BuyTotalQtt of 10 against a
        /// summary of 12 throws at the first check.
        /// </summary>
        internal void MergerTo(Position sumPosition, TradeMode tradeMode)
        {
            // These today figures are copied, not compared, because InitAdd(PositionSum) never
            // fills them on the summary side.
            sumPosition.BuyTotalCostToday = BuyTotalCostToday;
            sumPosition.BuyDepositToday = BuyDepositToday;
            sumPosition.SellTotalCostDpstToday = SellTotalCostDpstToday;
            sumPosition.SellDepositToday = SellDepositToday;
            sumPosition.SellTotalCostRcptToday = SellTotalCostRcptToday;
            // Only totals are checked; available, frozen, lock and five-day counters may differ
            // without error.
            if (sumPosition.BuyTotalQtt != BuyTotalQtt) throw new Exception(sumPosition.ContractId + ":detail BuyTotalQtt = " + BuyTotalQtt + ", position BuyTotalQtt =" + sumPosition.BuyTotalQtt);
            if (sumPosition.BuyTotalQttToday != BuyTotalQttToday) throw new Exception(sumPosition.ContractId + ":detail BuyTotalQttToday = " + BuyTotalQttToday + ", position BuyTotalQttToday =" + sumPosition.BuyTotalQttToday);
            if (sumPosition.BuyTotalCost != BuyTotalCost) throw new Exception(sumPosition.ContractId + ":detail BuyTotalCost = " + BuyTotalCost + ", position BuyTotalCost =" + sumPosition.BuyTotalCost);
            if (sumPosition.BuyDeposit != BuyDeposit) throw new Exception(sumPosition.ContractId + ":detail BuyDeposit = " + BuyDeposit + ", position BuyDeposit =" + sumPosition.BuyDeposit);
            if (sumPosition.SellTotalQttDpst != SellTotalQttDpst) throw new Exception(sumPosition.ContractId + ":detail SellTotalQttDpst = " + SellTotalQttDpst + ", position SellTotalQttDpst =" + sumPosition.SellTotalQttDpst);
            if (sumPosition.SellTotalQttDpstToday != SellTotalQttDpstToday) throw new Exception(sumPosition.ContractId + ":detail SellTotalQttDpstToday = " + SellTotalQttDpstToday + ", position SellTotalQttDpstToday =" + sumPosition.SellTotalQttDpstToday);
            if (sumPosition.SellTotalCostDpst != SellTotalCostDpst) throw new Exception(sumPosition.ContractId + ":detail SellTotalCostDpst = " + SellTotalCostDpst + ", position SellTotalCostDpst =" + sumPosition.SellTotalCostDpst);
            if (sumPosition.SellDeposit != SellDeposit) throw new Exception(sumPosition.ContractId + ":detail SellDeposit = " + SellDeposit + ", position SellDeposit =" + sumPosition.SellDeposit);
            if (sumPosition.SellTotalQttRcpt != SellTotalQttRcpt) throw new Exception(sumPosition.ContractId + ":detail SellTotalQttRcpt = " + SellTotalQttRcpt + ", position SellTotalQttRcpt =" + sumPosition.SellTotalQttRcpt);
            if (sumPosition.SellTotalQttRcptToday != SellTotalQttRcptToday) throw new Exception(sumPosition.ContractId + ":detail SellTotalQttRcptToday = " + SellTotalQttRcptToday + ", position SellTotalQttRcptToday =" + sumPosition.SellTotalQttRcptToday);
            if (sumPosition.SellTotalCostRcpt != SellTotalCostRcpt) throw new Exception(sumPosition.ContractId + ":detail SellTotalCostRcpt = " + SellTotalCostRcpt + ", position SellTotalCostRcpt =" + sumPosition.SellTotalCostRcpt);
            // Reached only when all eleven checks above pass.
            sumPosition.BuyTotalCostOpen = BuyTotalCostOpen;
            sumPosition.BuyTotalCostOpenToday = BuyTotalCostOpenToday;
            sumPosition.SellTotalCostDpstOpen = SellTotalCostDpstOpen;
            sumPosition.SellTotalCostDpstOpenToday = SellTotalCostDpstOpenToday;
            sumPosition.SellTotalCostRcptOpen = SellTotalCostRcptOpen;
            sumPosition.SellTotalCostRcptOpenToday = SellTotalCostRcptOpenToday;
        }

        /// <summary>
        /// Adds one detail record into the chosen book, so calling it once per detail on a fresh
        /// instance builds the totals from scratch. cost uses PositionPrice and costOpen uses
        /// OpenPrice, both times PositionQtt. Example: 10 lots at position price 500 and open price
        /// 480 add 5000 to total cost and 4800 to open cost. Available quantity comes from LeftQtt,
        /// and the raw today-available counters are not touched here.
        /// </summary>
        internal void InitAdd(PositionDetail info)
        {
            long cost = info.PositionQtt * info.PositionPrice;
            long costOpen = info.OpenPrice * info.PositionQtt;
            if (info.BuyDirection)
            {
                // Uses the seven-argument Deposit overload; the receipt branch below computes no
                // deposit at all.
                long deposit = TradingUtils.Deposit(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.DepositRate, info.DepositRatio, info.Type, info.ExchangeRate);
                BuyTotalQtt += info.PositionQtt;
                BuyTotalCost += cost;
                BuyAvlbQtt += info.LeftQtt;
                BuyDeposit += deposit;
                BuyFrzDelivery += info.FrzDelivery;
                BuyTotalCostOpen += costOpen;
                BuyLockQtt += info.LockQtt;
                // Only details held five or more days count toward the five-day counter. A 4-day
                // detail with LeftQtt 6 adds 0, while a 5-day one adds 6.
                buyAvlbQttT5 += info.PositionDays >= 5 ? info.LeftQtt : 0;
                // Today sums grow only for today's details, so each today field stays a part of
                // its overall field.
                if (info.TodayPosition)
                {
                    BuyTotalQttToday += info.PositionQtt;
                    BuyTotalCostToday += cost;
                    BuyDepositToday += deposit;
                    BuyFrzDeliveryToday += info.FrzDelivery;
                    BuyTotalCostOpenToday += costOpen;
                }
            }
            else
            {
                if (info.DepositWay)
                {
                    long deposit = TradingUtils.Deposit(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.DepositRate, info.DepositRatio, info.Type, info.ExchangeRate);
                    SellTotalQttDpst += info.PositionQtt;
                    SellTotalCostDpst += cost;
                    SellAvlbQttDpst += info.LeftQtt;
                    SellDeposit += deposit;
                    SellTotalCostDpstOpen += costOpen;
                    SellLockQttDpst += info.LockQtt;
                    sellAvlbQttT5Dpst += info.PositionDays >= 5 ? info.LeftQtt : 0;
                    if (info.TodayPosition)
                    {
                        SellTotalQttDpstToday += info.PositionQtt;
                        SellTotalCostDpstToday += cost;
                        SellDepositToday += deposit;
                        SellTotalCostDpstOpenToday += costOpen;
                    }
                }
                else
                {
                    SellTotalQttRcpt += info.PositionQtt;
                    SellTotalCostRcpt += cost;
                    SellAvlbQttRcpt += info.LeftQtt;
                    SellFrzDeliveryRcpt += info.FrzDelivery;
                    SellTotalCostRcptOpen += costOpen;
                    SellLockQttRcpt += info.LockQtt;
                    sellAvlbQttT5Rcpt += info.PositionDays >= 5 ? info.LeftQtt : 0;
                    if (info.TodayPosition)
                    {
                        SellTotalQttRcptToday += info.PositionQtt;
                        SellTotalCostRcptToday += cost;
                        SellFrzDeliveryRcptToday += info.FrzDelivery;
                        SellTotalCostRcptOpenToday += costOpen;
                    }
                }
            }
        }

        /// <summary>
        /// Applies an opening fill, adding every amount to both the overall field and its today
        /// counterpart, including the raw today-available counter but not the five-day counter.
        /// Quantity and position cost use LeftQtt with PositionPrice, while open cost uses
        /// PositionQtt with OpenPrice. Example: PositionQtt 5, LeftQtt 3, PositionPrice 100 and
        /// OpenPrice 90 add 3 lots, 300 position cost and 450 open cost.
        /// </summary>
        internal void OnOpenDealed(PositionDetail info)
        {
            long cost = info.PositionQtt * info.OpenPrice;
            if (info.BuyDirection)
            {
                long positionCost = info.LeftQtt * info.PositionPrice;
                // This is the five-argument Deposit overload, unlike the one
                // InitAdd(PositionDetail) calls, and it is based on LeftQtt.
                long deposit = TradingUtils.Deposit(info.PositionPrice, info.LeftQtt, info.DepositRate, info.DepositRatio, info.ExchangeRate);
                BuyTotalQtt += info.LeftQtt;
                BuyTotalQttToday += info.LeftQtt;
                BuyTotalCost += positionCost;
                BuyTotalCostToday += positionCost;
                BuyAvlbQtt += info.LeftQtt;
                buyAvlbQttToday += info.LeftQtt;
                BuyDeposit += deposit;
                BuyDepositToday += deposit;
                BuyBalance += info.Balance;
                BuyBalanceToday += info.Balance;
                BuyTotalCostOpen += cost;
                BuyTotalCostOpenToday += cost;
            }
            else
            {
                if (info.DepositWay)
                {
                    long positionCost = info.LeftQtt * info.PositionPrice;
                    long deposit = TradingUtils.Deposit(info.PositionPrice, info.LeftQtt, info.DepositRate, info.DepositRatio, info.ExchangeRate);
                    SellTotalQttDpst += info.LeftQtt;
                    SellTotalQttDpstToday += info.LeftQtt;
                    SellTotalCostDpst += positionCost;
                    SellTotalCostDpstToday += positionCost;
                    SellAvlbQttDpst += info.LeftQtt;
                    sellAvlbQttDpstToday += info.LeftQtt;
                    SellDeposit += deposit;
                    SellDepositToday += deposit;
                    SellBalanceDpst += info.Balance;
                    SellBalanceDpstToday += info.Balance;
                    SellTotalCostDpstOpen += cost;
                    SellTotalCostDpstOpenToday += cost;
                }
                else
                {
                    // The receipt book gets quantity, cost, balance and open cost but no deposit.
                    long positionCost = info.LeftQtt * info.PositionPrice;
                    SellTotalQttRcpt += info.LeftQtt;
                    SellTotalQttRcptToday += info.LeftQtt;
                    SellTotalCostRcpt += positionCost;
                    SellTotalCostRcptToday += positionCost;
                    SellAvlbQttRcpt += info.LeftQtt;
                    sellAvlbQttRcptToday += info.LeftQtt;
                    SellBalanceRcpt += info.Balance;
                    SellBalanceRcptToday += info.Balance;
                    SellTotalCostRcptOpen += cost;
                    SellTotalCostRcptOpenToday += cost;
                }
            }
        }

        /// <summary>
        /// Reserves qtt for a pending close order by moving it from available into FrzTransfer. It
        /// returns false with nothing changed when the book lacks enough. A ForceClose skips the
        /// five-day check but still decrements the five-day counter. A successful reservation is
        /// reversed by OnCloseOrderFail or OnCloseOrderCanceled called with the same direction,
        /// way, type and qtt. It is released by the close-deal methods when hasOrder is true.
        /// </summary>
        internal bool OnCloseOrdering(bool buyDirection, bool depositWay, OrderType type, long qtt, OffsetFlag offsetFlag)
        {
            switch (type)
            {
                // A CloseToday order needs both total available and the raw today counter to cover
                // qtt, and it also freezes into FrzToday. Example: BuyAvlbQtt 8, raw today 5, qtt
                // 6 returns false here. The same request as a default order passes this stage,
                // since only 8 >= 6 is tested.
                case OrderType.CloseToday:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            if (BuyAvlbQtt < qtt
                                || buyAvlbQttToday < qtt)
                                return false;
                            // The five-day getter is already capped by BuyAvlbQtt, so this
                            // compares qtt with the smaller of the counter and available.
                            if (offsetFlag != OffsetFlag.ForceClose
                                && BuyAvlbQttT5 < qtt)
                                return false;
                            BuyAvlbQtt -= qtt;
                            buyAvlbQttToday -= qtt;
                            BuyFrzTransfer += qtt;
                            BuyFrzToday += qtt;
                            buyAvlbQttT5 -= qtt;
                        }
                        else
                        {
                            if (SellAvlbQttDpst < qtt
                                || sellAvlbQttDpstToday < qtt)
                                return false;
                            if (offsetFlag != OffsetFlag.ForceClose
                                && SellAvlbQttT5Dpst < qtt)
                                return false;
                            SellAvlbQttDpst -= qtt;
                            sellAvlbQttDpstToday -= qtt;
                            SellFrzTransferDpst += qtt;
                            SellFrzTodayDpst += qtt;
                            sellAvlbQttT5Dpst -= qtt;
                        }
                    }
                    else
                    {
                        if (SellAvlbQttRcpt < qtt
                            || sellAvlbQttRcptToday < qtt)
                            return false;
                        if (offsetFlag != OffsetFlag.ForceClose
                            && SellAvlbQttT5Rcpt < qtt)
                            return false;
                        SellAvlbQttRcpt -= qtt;
                        sellAvlbQttRcptToday -= qtt;
                        SellFrzTransferRcpt += qtt;
                        SellFrzTodayRcpt += qtt;
                        sellAvlbQttT5Rcpt -= qtt;
                    }
                    break;
                // SpotReceipt orders reserve nothing and always succeed.
                case OrderType.SpotReceipt:
                    break;
                // Other order types reserve from total available only; the raw today counter and
                // FrzToday are left unchanged.
                default:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            if (BuyAvlbQtt < qtt)
                                return false;
                            if (offsetFlag != OffsetFlag.ForceClose
                                && BuyAvlbQttT5 < qtt)
                                return false;
                            BuyAvlbQtt -= qtt;
                            BuyFrzTransfer += qtt;
                            buyAvlbQttT5 -= qtt;
                        }
                        else
                        {
                            if (SellAvlbQttDpst < qtt)
                                return false;
                            if (offsetFlag != OffsetFlag.ForceClose
                                && SellAvlbQttT5Dpst < qtt)
                                return false;
                            SellAvlbQttDpst -= qtt;
                            SellFrzTransferDpst += qtt;
                            sellAvlbQttT5Dpst -= qtt;
                        }
                    }
                    else
                    {
                        if (SellAvlbQttRcpt < qtt)
                            return false;
                        if (offsetFlag != OffsetFlag.ForceClose
                            && SellAvlbQttT5Rcpt < qtt)
                            return false;
                        SellAvlbQttRcpt -= qtt;
                        SellFrzTransferRcpt += qtt;
                        sellAvlbQttT5Rcpt -= qtt;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Performs the exact inverse of what a successful OnCloseOrdering did for the same
        /// arguments, and does nothing for SpotReceipt. It performs no checks, so it should only
        /// follow a successful reservation with matching type and qtt. Otherwise available grows
        /// and the frozen count goes negative.
        /// </summary>
        internal void OnCloseOrderFail(bool buyDirection, bool depositWay, OrderType type, long qtt)
        {
            switch (type)
            {
                // CloseToday also gives back the raw today counter and FrzToday, matching what
                // that order type froze.
                case OrderType.CloseToday:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            BuyAvlbQtt += qtt;
                            buyAvlbQttToday += qtt;
                            BuyFrzTransfer -= qtt;
                            BuyFrzToday -= qtt;
                            buyAvlbQttT5 += qtt;

                        }
                        else
                        {
                            SellAvlbQttDpst += qtt;
                            sellAvlbQttDpstToday += qtt;
                            SellFrzTransferDpst -= qtt;
                            SellFrzTodayDpst -= qtt;
                            sellAvlbQttT5Dpst += qtt;
                        }
                    }
                    else
                    {
                        SellAvlbQttRcpt += qtt;
                        sellAvlbQttRcptToday += qtt;
                        SellFrzTransferRcpt -= qtt;
                        SellFrzTodayRcpt -= qtt;
                        sellAvlbQttT5Rcpt += qtt;
                    }
                    break;
                case OrderType.SpotReceipt:
                    break;
                // Other order types restore only total available, FrzTransfer and the five-day
                // counter.
                default:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            BuyAvlbQtt += qtt;
                            BuyFrzTransfer -= qtt;
                            buyAvlbQttT5 += qtt;

                        }
                        else
                        {
                            SellAvlbQttDpst += qtt;
                            SellFrzTransferDpst -= qtt;
                            sellAvlbQttT5Dpst += qtt;
                        }
                    }
                    else
                    {
                        SellAvlbQttRcpt += qtt;
                        SellFrzTransferRcpt -= qtt;
                        sellAvlbQttT5Rcpt += qtt;
                    }
                    break;
            }
        }

        /// <summary>
        /// Its body matches OnCloseOrderFail line for line. Both must stay in step with
        /// OnCloseOrdering so that cancelling undoes exactly what the reservation took.
        /// </summary>
        internal void OnCloseOrderCanceled(bool buyDirection, bool depositWay, OrderType type, long qtt)
        {
            switch (type)
            {
                case OrderType.CloseToday:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            BuyAvlbQtt += qtt;
                            buyAvlbQttToday += qtt;
                            BuyFrzTransfer -= qtt;
                            BuyFrzToday -= qtt;
                            buyAvlbQttT5 += qtt;

                        }
                        else
                        {
                            SellAvlbQttDpst += qtt;
                            sellAvlbQttDpstToday += qtt;
                            SellFrzTransferDpst -= qtt;
                            SellFrzTodayDpst -= qtt;
                            sellAvlbQttT5Dpst += qtt;
                        }
                    }
                    else
                    {
                        SellAvlbQttRcpt += qtt;
                        sellAvlbQttRcptToday += qtt;
                        SellFrzTransferRcpt -= qtt;
                        SellFrzTodayRcpt -= qtt;
                        sellAvlbQttT5Rcpt += qtt;
                    }
                    break;
                case OrderType.SpotReceipt:
                    break;
                default:
                    if (depositWay)
                    {
                        if (buyDirection)
                        {
                            BuyAvlbQtt += qtt;
                            BuyFrzTransfer -= qtt;
                            buyAvlbQttT5 += qtt;

                        }
                        else
                        {
                            SellAvlbQttDpst += qtt;
                            SellFrzTransferDpst -= qtt;
                            sellAvlbQttT5Dpst += qtt;
                        }
                    }
                    else
                    {
                        SellAvlbQttRcpt += qtt;
                        SellFrzTransferRcpt -= qtt;
                        sellAvlbQttT5Rcpt += qtt;
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies a fill that closes today's quantity. The whole qtt comes off both the overall
        /// and today totals, costs and open costs, and balancePlus is added to both balances. With
        /// hasOrder the quantity is released from FrzTransfer and FrzToday, matching what a
        /// CloseToday reservation froze. Without it, nothing was frozen, so the quantity is taken
        /// straight from available, the raw today counter and the five-day counter.
        /// </summary>
        internal void OnCloseDealToday(bool hasOrder, bool buyDirection, bool depositWay, long qtt, long cost, long deposit, long balancePlus, long costOpen, bool isT5, OrderType orderType)
        {
            if (depositWay)
            {
                if (buyDirection)
                {
                    if (!hasOrder)
                    {
                        // SpotReceipt never touched available or frozen quantity in
                        // OnCloseOrdering, so for it only the totals below change.
                        if (orderType != OrderType.SpotReceipt)
                        {
                            BuyAvlbQtt -= qtt;
                            buyAvlbQttToday -= qtt;
                            buyAvlbQttT5 -= qtt;
                        }
                    }
                    else
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            BuyFrzTransfer -= qtt;
                            BuyFrzToday -= qtt;
                        }
                    }
                    BuyTotalQtt -= qtt;
                    BuyTotalQttToday -= qtt;
                    BuyTotalCost -= cost;
                    BuyTotalCostToday -= cost;
                    BuyDeposit -= deposit;
                    BuyDepositToday -= deposit;
                    BuyBalance += balancePlus;
                    BuyBalanceToday += balancePlus;
                    BuyTotalCostOpen -= costOpen;
                    BuyTotalCostOpenToday -= costOpen;
                    // When isT5 is set, the closed quantity is added to the lock quantity on top
                    // of the total reductions.
                    if (isT5)
                        BuyLockQtt += qtt;

                }
                else
                {
                    if (!hasOrder)
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            SellAvlbQttDpst -= qtt;
                            sellAvlbQttDpstToday -= qtt;
                            sellAvlbQttT5Dpst -= qtt;
                        }
                    }
                    else
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            SellFrzTransferDpst -= qtt;
                            SellFrzTodayDpst -= qtt;
                        }
                    }
                    SellTotalQttDpst -= qtt;
                    SellTotalQttDpstToday -= qtt;
                    SellTotalCostDpst -= cost;
                    SellTotalCostDpstToday -= cost;
                    SellDeposit -= deposit;
                    SellDepositToday -= deposit;
                    SellBalanceDpst += balancePlus;
                    SellBalanceDpstToday += balancePlus;
                    SellTotalCostDpstOpen -= costOpen;
                    SellTotalCostDpstOpenToday -= costOpen;
                    if (isT5)
                        SellLockQttDpst += qtt;

                }
            }
            else
            {
                // Receipt book: same steps, but it has no deposit to reduce.
                if (!hasOrder)
                {
                    if (orderType != OrderType.SpotReceipt)
                    {
                        SellAvlbQttRcpt -= qtt;
                        sellAvlbQttRcptToday -= qtt;
                        sellAvlbQttT5Rcpt -= qtt;
                    }
                }
                else
                {
                    if (orderType != OrderType.SpotReceipt)
                    {
                        SellFrzTransferRcpt -= qtt;
                        SellFrzTodayRcpt -= qtt;
                    }
                }
                SellTotalQttRcpt -= qtt;
                SellTotalQttRcptToday -= qtt;
                SellTotalCostRcpt -= cost;
                SellTotalCostRcptToday -= cost;
                SellBalanceRcpt += balancePlus;
                SellBalanceRcptToday += balancePlus;
                SellTotalCostRcptOpen -= costOpen;
                SellTotalCostRcptOpenToday -= costOpen;
                if (isT5)
                    SellLockQttRcpt += qtt;

            }
        }

        /// <summary>
        /// Handles a close that may span old and today's quantity. qtt, cost, deposit, balance and
        /// open cost adjust the overall fields, while the today arguments adjust the today fields.
        /// Example: qtt 10 with todayQtt 4 lowers BuyTotalQtt by 10 and BuyTotalQttToday by 4. With
        /// hasOrder only FrzTransfer is released, matching a default reservation that left FrzToday
        /// alone. Without it, available and the five-day counter drop by qtt and the raw today
        /// counter by todayQtt.
        /// </summary>
        internal void OnCloseDealDefault(bool hasOrder, bool buyDirection, bool depositWay, long qtt, long todayQtt, long cost, long todayCost, long deposit, long todayDeposit, long balancePlus, long balancePlusToday, long costOpen, long costOpenToday, bool isT5, OrderType orderType)
        {
            if (depositWay)
            {
                if (buyDirection)
                {
                    if (!hasOrder)
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            BuyAvlbQtt -= qtt;
                            buyAvlbQttToday -= todayQtt;
                            buyAvlbQttT5 -= qtt;
                        }
                    }
                    else
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            BuyFrzTransfer -= qtt;
                        }
                    }
                    BuyTotalQtt -= qtt;
                    BuyTotalQttToday -= todayQtt;
                    BuyTotalCost -= cost;
                    BuyTotalCostToday -= todayCost;
                    BuyDeposit -= deposit;
                    BuyDepositToday -= todayDeposit;
                    BuyBalance += balancePlus;
                    BuyBalanceToday += balancePlusToday;
                    BuyTotalCostOpen -= costOpen;
                    BuyTotalCostOpenToday -= costOpenToday;
                    if (isT5)
                        BuyLockQtt += qtt;

                }
                else
                {
                    if (!hasOrder)
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            SellAvlbQttDpst -= qtt;
                            sellAvlbQttDpstToday -= todayQtt;
                            sellAvlbQttT5Dpst -= qtt;
                        }
                    }
                    else
                    {
                        if (orderType != OrderType.SpotReceipt)
                        {
                            SellFrzTransferDpst -= qtt;
                        }
                    }
                    SellTotalQttDpst -= qtt;
                    SellTotalQttDpstToday -= todayQtt;
                    SellTotalCostDpst -= cost;
                    SellTotalCostDpstToday -= todayCost;
                    SellDeposit -= deposit;
                    SellDepositToday -= todayDeposit;
                    SellBalanceDpst += balancePlus;
                    SellBalanceDpstToday += balancePlusToday;
                    SellTotalCostDpstOpen -= costOpen;
                    SellTotalCostDpstOpenToday -= costOpenToday;
                    if (isT5)
                        SellLockQttDpst += qtt;

                }
            }
            else
            {
                // Receipt book: same split between overall and today amounts, with no deposit
                // fields.
                if (!hasOrder)
                {
                    if (orderType != OrderType.SpotReceipt)
                    {
                        SellAvlbQttRcpt -= qtt;
                        sellAvlbQttRcptToday -= todayQtt;
                        sellAvlbQttT5Rcpt -= qtt;
                    }
                }
                else
                {
                    if (orderType != OrderType.SpotReceipt)
                    {
                        SellFrzTransferRcpt -= qtt;
                    }
                }
                SellTotalQttRcpt -= qtt;
                SellTotalQttRcptToday -= todayQtt;
                SellTotalCostRcpt -= cost;
                SellTotalCostRcptToday -= todayCost;
                SellBalanceRcpt += balancePlus;
                SellBalanceRcptToday += balancePlusToday;
                SellTotalCostRcptOpen -= costOpen;
                SellTotalCostRcptOpenToday -= costOpenToday;
                if (isT5)
                    SellLockQttRcpt += qtt;

            }
        }

        /// <summary>
        /// Changes only the lock quantity; totals, available, costs and frozen counts stay as they
        /// are. The sell side always goes to the deposit-way book.
        /// </summary>
        internal void OnCloseDealVirtual(bool buyDirection, long dealQtt)
        {
            if (buyDirection)
                BuyLockQtt += dealQtt;
            else
                SellLockQttDpst += dealQtt;
        }

        /// <summary>
        /// Overwrites all six balance fields from bc and reports whether any of them differed. The
        /// if (!changed) guards stop comparing after the first difference, but every assignment
        /// still runs. Example: if only SellBalanceRcpt differs, the method returns true and all
        /// six fields now equal bc.
        /// </summary>
        internal bool SetBalance(BalanceCount bc)
        {
            bool changed = false;
            if (!changed)
                changed = BuyBalance != bc.BuyBalance;
            BuyBalance = bc.BuyBalance;
            if (!changed)
                changed = BuyBalanceToday != bc.BuyBalanceToday;
            BuyBalanceToday = bc.BuyBalanceToday;
            if (!changed)
                changed = SellBalanceDpst != bc.SellBalanceDpst;
            SellBalanceDpst = bc.SellBalanceDpst;
            if (!changed)
                changed = SellBalanceDpstToday != bc.SellBalanceDpstToday;
            SellBalanceDpstToday = bc.SellBalanceDpstToday;
            if (!changed)
                changed = SellBalanceRcpt != bc.SellBalanceRcpt;
            SellBalanceRcpt = bc.SellBalanceRcpt;
            if (!changed)
                changed = SellBalanceRcptToday != bc.SellBalanceRcptToday;
            SellBalanceRcptToday = bc.SellBalanceRcptToday;
            return changed;
        }

        /// <summary>
        /// Moves qtt between risk-frozen and available in the chosen book. A positive qtt releases
        /// frozen quantity and a negative one freezes it. Example: qtt -3 lowers BuyAvlbQtt by 3
        /// and raises BuyFrzRisk by 3. The raw today counter follows only for today's positions,
        /// and FrzToday and the five-day counter are never changed here.
        /// </summary>
        internal void OnFrzOrUn(bool buyDirection, bool depositWay, bool todayPosition, long qtt)
        {
            if (buyDirection)
            {
                BuyAvlbQtt += qtt;
                BuyFrzRisk -= qtt;
                if (todayPosition)
                    buyAvlbQttToday += qtt;
            }
            else
            {
                if (depositWay)
                {
                    SellAvlbQttDpst += qtt;
                    SellFrzRiskDpst -= qtt;
                    if (todayPosition)
                        sellAvlbQttDpstToday += qtt;
                }
                else
                {
                    SellAvlbQttRcpt += qtt;
                    SellFrzRiskRcpt -= qtt;
                    if (todayPosition)
                        sellAvlbQttRcptToday += qtt;
                }
            }
        }

        /// <summary>
        /// Adds qtt to total and available and subtracts it from delivery-frozen, with todayQtt
        /// doing the same for the today fields; negative arguments do the reverse. The sell side
        /// always uses the receipt book, the only sell book with delivery fields. No cost, deposit
        /// or five-day value changes.
        /// </summary>
        internal void OnDeliveryApply(bool buyDirection, long qtt, long todayQtt)
        {
            if (buyDirection)
            {
                BuyTotalQtt += qtt;
                BuyTotalQttToday += todayQtt;
                BuyAvlbQtt += qtt;
                buyAvlbQttToday += todayQtt;
                BuyFrzDelivery -= qtt;
                BuyFrzDeliveryToday -= todayQtt;
            }
            else
            {
                SellTotalQttRcpt += qtt;
                SellTotalQttRcptToday += todayQtt;
                SellAvlbQttRcpt += qtt;
                sellAvlbQttRcptToday += todayQtt;
                SellFrzDeliveryRcpt -= qtt;
                SellFrzDeliveryRcptToday -= todayQtt;
            }
        }

        /// <summary>
        /// Shifts qtt from delivery quantity into delivery-frozen, and adds todayQtt to today
        /// delivery-frozen, since there is no today delivery quantity field. Totals and available
        /// are unchanged.
        /// </summary>
        internal void OnDeliveryOver(bool buyDirection, long qtt, long todayQtt)
        {
            if (buyDirection)
            {
                BuyFrzDelivery += qtt;
                BuyFrzDeliveryToday += todayQtt;
                BuyDeliveryQtt -= qtt;
            }
            else
            {
                SellFrzDeliveryRcpt += qtt;
                SellFrzDeliveryRcptToday += todayQtt;
                SellDeliveryQttRcpt -= qtt;
            }
        }

        /// <summary>
        /// Applies signed deltas. As in OnDeliveryApply, quantity moves from delivery-frozen into
        /// total and available, and cost, balance and open cost are adjusted alongside. The buy
        /// book also takes deposit and depositToday. On the sell side only the receipt book's
        /// quantities, costs, balances and open costs change.
        /// </summary>
        internal void OnDeliveryStateChanged(bool rollback, bool ahead, bool buyDirection, long qtt, long todayQtt, long deposit, long depositToday, long cost, long costToday, long balancePlus, long balancePlusToday, long costOpen, long costOpenToday)
        {
            if (buyDirection)
            {
                BuyTotalQtt += qtt;
                BuyTotalQttToday += todayQtt;
                BuyAvlbQtt += qtt;
                buyAvlbQttToday += todayQtt;
                BuyFrzDelivery -= qtt;
                BuyFrzDeliveryToday -= todayQtt;
                BuyDeposit += deposit;
                BuyDepositToday += depositToday;
                BuyTotalCost += cost;
                BuyTotalCostToday += costToday;
                BuyBalance += balancePlus;
                BuyBalanceToday += balancePlusToday;
                BuyTotalCostOpen += costOpen;
                BuyTotalCostOpenToday += costOpenToday;
            }
            else
            {
                SellTotalQttRcpt += qtt;
                SellTotalQttRcptToday += todayQtt;
                SellAvlbQttRcpt += qtt;
                sellAvlbQttRcptToday += todayQtt;
                SellFrzDeliveryRcpt -= qtt;
                SellFrzDeliveryRcptToday -= todayQtt;
                SellTotalCostRcpt += cost;
                SellTotalCostRcptToday += costToday;
                SellBalanceRcpt += balancePlus;
                SellBalanceRcptToday += balancePlusToday;
                SellTotalCostRcptOpen += costOpen;
                SellTotalCostRcptOpenToday += costOpenToday;
            }
        }

        /// <summary>
        /// Moves quantity and its costs from the deposit-way sell book into the receipt-way one.
        /// The deposit is only removed from the deposit side, since the receipt book keeps none.
        /// Frozen, five-day, lock, spot and balance fields of both books stay as they were.
        /// Negative arguments move the amounts the other way.
        /// </summary>
        private void Deposit2ReceiptExchange(long qtt, long todayQtt, long deposit, long depositToday, long cost, long costToday, long costOpen, long costOpenToday)
        {
            SellTotalQttDpst -= qtt;
            SellTotalQttDpstToday -= todayQtt;
            SellAvlbQttDpst -= qtt;
            sellAvlbQttDpstToday -= todayQtt;
            SellDeposit -= deposit;
            SellDepositToday -= depositToday;
            SellTotalCostDpst -= cost;
            SellTotalCostDpstToday -= costToday;
            SellTotalQttRcpt += qtt;
            SellTotalQttRcptToday += todayQtt;
            SellAvlbQttRcpt += qtt;
            sellAvlbQttRcptToday += todayQtt;
            SellTotalCostRcpt += cost;
            SellTotalCostRcptToday += costToday;
            SellTotalCostDpstOpen -= costOpen;
            SellTotalCostDpstOpenToday -= costOpenToday;
            SellTotalCostRcptOpen += costOpen;
            SellTotalCostRcptOpenToday += costOpenToday;
        }

        /// <summary>
        /// With depositToReceipt false every amount is negated, so one helper serves both
        /// directions. Example: qtt 4 becomes -4, so SellTotalQttDpst rises by 4 and
        /// SellTotalQttRcpt falls by 4; a deposit d becomes -d and is added back to SellDeposit.
        /// </summary>
        internal void OnDepositReceiptExchange(bool depositToReceipt, long qtt, long todayQtt, long deposit, long depositToday, long cost, long costToday, long costOpen, long costOpenToday)
        {
            if (!depositToReceipt)
            {
                qtt = -qtt;
                todayQtt = -todayQtt;
                deposit = -deposit;
                depositToday = -depositToday;
                cost = -cost;
                costToday = -costToday;
                costOpen = -costOpen;
                costOpenToday = -costOpenToday;
            }
            Deposit2ReceiptExchange(qtt, todayQtt, deposit, depositToday, cost, costToday, costOpen, costOpenToday);
        }

        /// <summary>
        /// Moves qtt from available into the spot-out counter. The raw today and five-day counters
        /// are not reduced, though the capped getters reflect the lower available.
        /// </summary>
        internal void OnSpotOut(bool buyDirection, bool depositWay, long qtt)
        {
            if (depositWay)
            {
                if (buyDirection)
                {
                    BuyAvlbQtt -= qtt;
                    BuySpotOutQtt += qtt;
                }
                else
                {
                    SellAvlbQttDpst -= qtt;
                    SellSpotOutQttDpst += qtt;
                }
            }
            else
            {
                SellAvlbQttRcpt -= qtt;
                SellSpotOutQttRcpt += qtt;
            }
        }

        /// <summary>
        /// Adds the pushed amounts to available, spot-out (from spotDeliveryQtt) and spot-available
        /// in the chosen book. Values are added rather than assigned, so applying the same push
        /// twice counts it twice.
        /// </summary>
        internal void OnSpotPositionPush(bool buyDirection, bool depositWay, long spotDeliveryQtt, long spotMatchQtt, long spotTotalQtt, long spotAvlbQtt, long spotFrzQtt, long avlbQtt)
        {
            if (depositWay)
            {
                if (buyDirection)
                {
                    BuyAvlbQtt += avlbQtt;
                    BuySpotOutQtt += spotDeliveryQtt;
                    BuySpotAvlbQtt += spotAvlbQtt;
                }
                else
                {
                    SellAvlbQttDpst += avlbQtt;
                    SellSpotOutQttDpst += spotDeliveryQtt;
                    SellSpotAvlbQttDpst += spotAvlbQtt;
                }
            }
            else
            {
                SellAvlbQttRcpt += avlbQtt;
                SellSpotOutQttRcpt += spotDeliveryQtt;
                SellSpotAvlbQttRcpt += spotAvlbQtt;
            }
        }
    }
}
