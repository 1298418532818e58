/*
 * Keeps the latest quotation per exchange and contract. Add hands a quote to an AsyncDealer whose
 * QuotationChanged event is wired to Add0 in the constructor. Add0 stores the quote through the
 * private indexer setter, which compares it with the previous quote to decide which events to
 * raise, then raises QuotationChanged. New subscribers to QuotationChanged and BalancePriceChanged
 * are first replayed every stored quote.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class QuotationInfoCollections
    {
        private Dictionary<string, QuotationInfo> infos;

        private event EventHandler<DataEventArgs<QuotationInfo>> QuotationChanged0;
        public event EventHandler<DataEventArgs<QuotationInfo>> QuotationChanged
        {
            add
            {
                // Replays every stored quote to the new handler and subscribes it in one locked
                // step; Add0 stores and raises under the same lock, so no quote can arrive between
                // the replay and the subscription.
                lock (locker)
                {
                    foreach (var info in infos.Values)
                    {
                        value(this, new DataEventArgs<QuotationInfo>(info));
                    }
                    QuotationChanged0 += value;
                }
            }
            remove
            {
                QuotationChanged0 -= value;
            }
        }

        private event EventHandler<DataEventArgs<QuotationInfo>> BalancePriceChanged0;
        internal event EventHandler<DataEventArgs<QuotationInfo>> BalancePriceChanged
        {
            // Same replay-then-subscribe rule as QuotationChanged.
            add
            {
                lock (locker)
                {
                    foreach (var info in infos.Values)
                    {
                        value(this, new DataEventArgs<QuotationInfo>(info));
                    }
                    BalancePriceChanged0 += value;
                }
            }
            remove
            {
                BalancePriceChanged0 -= value;
            }
        }

        /// <summary>
        /// Raised when a contract's first quote arrives or its up or down limit changes;
        /// subscribing replays nothing.
        /// </summary>
        internal event EventHandler<DataEventArgs<QuotationInfo>> NeedCountFused;

        public QuotationInfoCollections()
        {
            infos = new Dictionary<string, QuotationInfo>();
            // The dealer field initializer runs before the constructor body, so the dealer exists
            // here, and Start is called only after the handler is attached.
            dealer.QuotationChanged += Add0;
            dealer.Start();
        }

        public string GetKey(string exchangeId, string contractId)
        {
            // "EX" and "C1" give "EX\0C1".
            return exchangeId + '\0' + contractId;
        }
        
        private object locker = new object();

        private AsyncDealer dealer = new AsyncDealer();

        public void Add(QuotationInfo info)
        {
            dealer.Add(info);
        }

        private void Add0(QuotationInfo info)
        {
            lock (locker)
            {
                // Stores first through the setter, so QuotationChanged handlers that read back get
                // the new quote.
                this[info.ExchangeId, info.ContractId] = info;

                if (QuotationChanged0 != null)
                    QuotationChanged0(this, new DataEventArgs<QuotationInfo>(info));
            }
        }

        public QuotationInfo this[string exchangeId, string contractId]
        {
            get
            {
                lock (locker)
                {
                    QuotationInfo rst;
                    infos.TryGetValue(GetKey(exchangeId, contractId), out rst);
                    return rst;
                }
            }

            private set
            {
                lock (locker)
                {
                    // The setter calls the getter while already holding locker, which the
                    // reentrant lock allows.
                    var oldQuotation = this[exchangeId, contractId];
                    if (oldQuotation == null)
                    {
                        // First quote for this key: the fuse count has to be worked out, and the
                        // balance price counts as new.
                        NeedCountFused(this, new DataEventArgs<QuotationInfo>(value));
                        if (BalancePriceChanged0 != null)
                            BalancePriceChanged0(this, new DataEventArgs<QuotationInfo>(value));
                    }
                    else
                    {
                        if (!(oldQuotation.BalancePrice == value.BalancePrice))
                        {
                            if (BalancePriceChanged0 != null)
                                BalancePriceChanged0(this, new DataEventArgs<QuotationInfo>(value));
                        }

                        // If either limit moved, fuse counts are recomputed; otherwise the old
                        // quote's counts are copied onto the new object.
                        if (oldQuotation.UpLimit != value.UpLimit || !(oldQuotation.DownLimit == value.DownLimit))
                            NeedCountFused(this, new DataEventArgs<QuotationInfo>(value));
                        else
                            oldQuotation.CountFuseCopyTo(value);
                    }
                    // Stored only after the events above, so those handlers still read the
                    // previous quote through the getter.
                    infos[GetKey(exchangeId, contractId)] = value;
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

        internal void Look(Action<QuotationInfoCollections> action)
        {
            lock (locker)
            {
                action(this);
            }
        }

        public void Look(Action<ICollection<QuotationInfo>> action)
        {
            lock (locker)
            {
                // The action gets the dictionary's live values view, which should be used only
                // during the call while the lock is held.
                action(infos.Values);
            }
        }
    }
}
