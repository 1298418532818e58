/*
 * Tracks warehouse receipt quantities for each goods id in one dictionary, with a single lock
 * object guarding every read and write. Registration and cancellation batches create or update
 * entries. The order, deal, freeze, delivery and deposit-receipt handlers each fetch the entry
 * through the locking indexer and pass the quantity to the matching ReceiptInfo method. They then
 * notify listeners while still inside the lock. Readers go through Look or the indexer, which take
 * that same lock.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// Warehouse receipt totals keyed by goods id only, one entry per goods; every change raises
    /// Changed under locker.
    /// </summary>
    public class ReceiptInfoCollections
    {
        /// <summary>
        /// Entries leave this map only through Clear, so once a goods id is registered it stays,
        /// even after cancels or deliveries.
        /// </summary>
        private Dictionary<string, ReceiptInfo> infos;

        /// <summary>
        /// Handlers run while locker is held, so a handler that waits on another thread using this
        /// collection can deadlock.
        /// </summary>
        public event EventHandler<DataEventArgs<ReceiptInfo>> Changed;
        public ReceiptInfoCollections()
        {
            infos = new Dictionary<string, ReceiptInfo>();
        }

        /// <summary>
        /// Monitor locks are reentrant, which is what lets the handlers below call the locking
        /// indexer while already holding this lock.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Merges into the current entries without clearing them; a later duplicate goods id wins.
        /// </summary>
        internal void Init(ReceiptInfo[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                {
                    // The parameter hides the field of the same name, so this.infos is needed to
                    // reach the dictionary.
                    this.infos[info.GoodsId] = info;
                }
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
        /// The action gets the dictionary's live Values view rather than a copy, so it should
        /// finish using it before returning; reading it later happens outside the lock.
        /// </summary>
        public void Look(Action<ICollection<ReceiptInfo>> action)
        {
            lock (locker)
            {
                action(infos.Values);
            }
        }

        /// <summary>
        /// Returns null for an unknown goods id instead of throwing. The lock covers only the
        /// lookup, so callers outside this class use the returned object unguarded.
        /// </summary>
        public ReceiptInfo this[string goodsId]
        {
            get
            {
                lock (locker)
                {
                    ReceiptInfo info;
                    infos.TryGetValue(goodsId, out info);
                    return info;
                }
            }
        }

        /// <summary>
        /// Every caller already holds locker. The null check means no event args object is built
        /// when nobody has subscribed.
        /// </summary>
        private void FireChanged(ReceiptInfo info)
        {
            if (Changed != null)
                Changed(this, new DataEventArgs<ReceiptInfo>(info));
        }

        /// <summary>
        /// Each regist raises its own event, so a batch with three registrations for one goods id
        /// raises three events carrying the same ReceiptInfo object.
        /// </summary>
        internal void OnRegist(ReceiptRegist[] regists)
        {
            lock (locker)
            {
                foreach (var regist in regists)
                {
                    // The indexer locks locker again, which is allowed because the lock is
                    // reentrant.
                    var info = this[regist.GoodsId];
                    if (info == null)
                    {
                        // A first registration starts both the total and available counts at the
                        // registered total and the other counts at zero.
                        info = new ReceiptInfo(regist.MemberId, regist.GoodsId, regist.TotalQtt, regist.TotalQtt, 0, 0, 0, 0, 0);
                        infos[regist.GoodsId] = info;
                    }
                    else
                        info.OnRegist(regist);

                    FireChanged(info);
                }
            }
        }

        /// <summary>
        /// As in OnRegist, one event is raised for each applied cancel; skipped cancels raise none.
        /// </summary>
        internal void OnCancel(ReceiptCancel[] cancels)
        {
            lock (locker)
            {
                foreach (var cancel in cancels)
                {
                    var info = this[cancel.GoodsId];
                    // Cancels for goods never seen are skipped without notice.
                    if (info != null)
                    {
                        info.OnCancel(cancel);
                        FireChanged(info);
                    }
                }
            }
        }

        /// <summary>
        /// 下单冻结
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="qtt"></param>
        internal bool FrzOnOrdering(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                if (info == null)
                    return false;
                // No event is raised when the freeze is refused or the goods are unknown; the
                // caller gets false.
                if (info.FrzOnOrdering(qtt))
                {
                    FireChanged(info);
                    return true;
                }
                else
                    return false;
            }
        }

        internal void UnFrzOnOrderFail(string goodsId, long qtt)
        {
            lock (locker)
            {
                // Unlike FrzOnOrdering, this and the handlers below assume the goods entry exists
                // and fail on null.
                var info = this[goodsId];
                info.UnFrzOnOrderFail(qtt);
                FireChanged(info);
            }
        }

        internal void UnFrzOnOrderCanceled(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.UnFrzOnOrderCanceled(qtt);
                FireChanged(info);
            }
        }

        /// <summary>
        /// hasOrder is passed through unchanged; how it changes the counts is decided inside
        /// ReceiptInfo.OnOpenDealed.
        /// </summary>
        internal void OnOpenDealed(string goodsId, bool hasOrder, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnOpenDealed(hasOrder, qtt);
                FireChanged(info);
            }
        }

        internal void OnCloseDealed(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnCloseDealed(qtt);
                FireChanged(info);
            }
        }

        internal void OnFrzOrUn(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnFrzOrUn(qtt);
                FireChanged(info);
            }
        }

        internal void OnFrzDelivery(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnFrzDelivery(qtt);
                FireChanged(info);
            }
        }

        /// <summary>
        /// rollback and ahead are forwarded in the same order, and the stored exchange rate is not
        /// involved on the receipt side.
        /// </summary>
        internal void OnDeliveryStateChanged(bool rollback,bool ahead, string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnDeliveryStateChanged(rollback, ahead, qtt);
                FireChanged(info);
            }
        }

        internal void OnDeliveryOver(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnDeliveryOver(qtt);
                FireChanged(info);
            }
        }

        internal void OnDeliveryIllegal(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnDeliveryIllegal(qtt);
                FireChanged(info);
            }
        }

        /// <summary>
        /// Unlike the position side of this exchange, the entry is never removed here, whatever the
        /// resulting counts.
        /// </summary>
        internal void OnDepositReceiptExchange(string goodsId, long qtt)
        {
            lock (locker)
            {
                var info = this[goodsId];
                info.OnDepositReceiptExchange(qtt);
                FireChanged(info);
            }
        }
    }
}
