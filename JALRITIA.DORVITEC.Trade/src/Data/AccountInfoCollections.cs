/*
 * Keeps one AccountInfo per currency id and sends every fund event through the private Change
 * helper. Change looks up the account under locker, applies the update on AccountInfo, and raises
 * AccountChanged only when the update reports success. The internal fund methods only name the
 * currency and the AccountInfo call. Init, Clear, Look and the indexer take the same lock.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// The member's funds, one account per currency id; every change of an account raises
    /// AccountChanged under locker.
    /// </summary>
    public class AccountInfoCollections
    {
        private Dictionary<string, AccountInfo> infos = new Dictionary<string, AccountInfo>();

        private object locker = new object();

        public event EventHandler<DataEventArgs<AccountInfo>> AccountChanged;

        /// <summary>
        /// Merges into the current set without clearing it. A repeated currency id replaces the
        /// stored account, the later duplicate in the array wins, and accounts missing from the
        /// array stay.
        /// </summary>
        internal void Init(AccountInfo[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                    this.infos[info.CurId] = info;
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                infos.Clear();
            }
        }

        /// <summary>
        /// The action gets the dictionary's live Values view while the lock is held, so it must
        /// finish reading inside the call.
        /// </summary>
        public void Look(Action<ICollection<AccountInfo>> action)
        {
            lock (locker)
            {
                action(infos.Values);
            }
        }

        /// <summary>
        /// Returns null for an unknown currency.
        /// </summary>
        public AccountInfo this[string curId]
        {
            get
            {
                lock (locker)
                {
                    AccountInfo info;
                    infos.TryGetValue(curId, out info);
                    return info;
                }
            }
        }

        /// <summary>
        /// Runs the change on the currency's account and raises AccountChanged; an unknown
        /// currency changes nothing.
        /// </summary>
        private bool Change(string curId, Func<AccountInfo, bool> change)
        {
            lock (locker)
            {
                AccountInfo info;
                // Returns false and raises nothing when curId is null, the currency is unknown, or
                // the update refuses. The null test comes first because TryGetValue throws on a
                // null key.
                if (curId == null || !infos.TryGetValue(curId, out info) || !change(info))
                    return false;
                // Fires with locker still held. A handler may read this collection again on the
                // same thread, because the lock is reentrant, while other threads wait until it
                // returns.
                if (AccountChanged != null)
                    AccountChanged(this, new DataEventArgs<AccountInfo>(info));
                return true;
            }
        }

        private void Change(string curId, Action<AccountInfo> change)
        {
            // Wraps updates that cannot refuse, so the event fires whenever the currency is known.
            Change(curId, info => { change(info); return true; });
        }

        internal bool FrzOnOrdering(string curId, long deposit)
        {
            // The only wrapper that passes Change's result back, so the caller learns whether the
            // order's deposit was frozen.
            return Change(curId, info => info.FrzOnOrdering(deposit));
        }

        internal void FrzOnOrdered(string curId, long deposit)
        {
            Change(curId, info => info.FrzOnOrdered(deposit));
        }

        internal void UnFrzOnOrderFail(string curId, long deposit)
        {
            Change(curId, info => info.UnFrzOnOrderFail(deposit));
        }

        internal void UnFrzOnCancelOrder(string curId, long deposit)
        {
            Change(curId, info => info.UnFrzOnCancelOrder(deposit));
        }

        internal void OnOpenDealed(bool hasOrder, string curId, long poundage, long orderFrzDeposit, long depositOccp, long depositOccpReal)
        {
            Change(curId, info => info.OnOpenDealed(hasOrder, poundage, orderFrzDeposit, depositOccp, depositOccpReal));
        }

        internal void OnCloseDealed(string curId, long poundage, long depositOccp, long balance, long depositOccpReal, OrderType orderType)
        {
            Change(curId, info => info.OnCloseDealed(poundage, depositOccp, balance, depositOccpReal, orderType));
        }

        internal void OnBalanceChanged(string curId, long balance, long absoluteBalance)
        {
            Change(curId, info => info.OnBalanceChanged(balance, absoluteBalance));
        }

        internal void OnAdjust(AccountAdjust[] adjusts)
        {
            // Each adjust takes the lock on its own, so other threads may act between two adjusts.
            // An unknown currency skips only that adjust.
            foreach (var adjust in adjusts)
                Change(adjust.CurId, info => info.OnAdjuest(adjust));
        }

        /// <summary>
        /// Only a review of this account's own member counts.
        /// </summary>
        internal void OnInsReview(string memberId, string curId, long fund)
        {
            Change(curId, info =>
            {
                // A review for another member returns false, so the fund stays untouched and no
                // event is raised.
                if (!info.MemberId.Equals(memberId))
                    return false;
                info.OnInsReview(fund);
                return true;
            });
        }

        internal void OnOutsApply(string curId, long outs)
        {
            Change(curId, info => info.OnOutsApply(outs));
        }

        internal void OnOutsChecked(string curId, long outs)
        {
            Change(curId, info => info.OnOutsChecked(outs));
        }

        internal void OnFundTransfer(string curId, string ins, string outs, ItemId itemId, long fund)
        {
            Change(curId, info => info.OnFundTransfer(ins, outs, itemId, fund));
        }

        /// <summary>
        /// The fee, if any, is taken from the account of its own currency.
        /// </summary>
        internal void OnFinancing(string curId, long fund, string feeCurId, long fee)
        {
            Change(curId, info => info.OnFinancing(fund));
            // The fee is applied even when the first currency is unknown, and each successful
            // update raises its own event.
            if (feeCurId != null)
                Change(feeCurId, info => info.OnFinancingFee(fee));
        }

        internal void OnFundFrzOrUn(string curId, long fund)
        {
            Change(curId, info => info.OnFundFrzOrUn(fund));
        }

        internal void OnDelivery(string curId, bool buyDirection,
            long frzDelivery, long avlbFund,
            long poundage, long doMoney, long realDoMoney, long backAndReuse,
            long illegalMoney, long deliveryBalance, long deposit, long depositReal, long notCloseFund)
        {
            Change(curId, info => info.OnDelivery(buyDirection, frzDelivery, avlbFund, poundage, doMoney, realDoMoney,
                backAndReuse, illegalMoney, deliveryBalance, deposit, depositReal, notCloseFund));
        }

        internal void OnDepositReceiptExchange(string curId, long deposit, long depositReal)
        {
            Change(curId, info => info.OnDepositReceiptExchange(deposit, depositReal));
        }

        internal void OnStorageCharge(string curId, long amount)
        {
            Change(curId, info => info.OnStorageCharge(amount));
        }
    }
}
