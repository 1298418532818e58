/*
 * Holds the contracts twice under one lock: keyed by exchange and contract id for single lookups,
 * and in a list per exchange. Init rebuilds both from the same array. Readers get null, an empty
 * array or a copy, never the live list.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// Contracts keyed by exchange and contract id, and listed per exchange in the order Init gets
    /// them.
    /// </summary>
    public class ContractInfoCollections
    {
        private Dictionary<string, ContractInfo> infos = new Dictionary<string, ContractInfo>();

        private Dictionary<string, List<ContractInfo>> exchanges = new Dictionary<string, List<ContractInfo>>();

        private object locker = new object();

        private static string GetKey(string exchangeId, string contractId)
        {
            // The '\0' separator keeps pairs apart that plain joining would merge: "A"+"BC" and
            // "AB"+"C" give different keys.
            return exchangeId + '\0' + contractId;
        }

        /// <summary>
        /// Replaces the whole set.
        /// </summary>
        internal void Init(ContractInfo[] infos)
        {
            lock (locker)
            {
                // Without this Clear, contracts left out of the new array would linger. The nested
                // lock is allowed because it is reentrant.
                Clear();
                foreach (var info in infos)
                {
                    this.infos[GetKey(info.ExchangeId, info.ContractId)] = info;
                    List<ContractInfo> list;
                    if (!exchanges.TryGetValue(info.ExchangeId, out list))
                        exchanges[info.ExchangeId] = list = new List<ContractInfo>();
                    // A repeated exchange and contract id replaces the keyed entry but is appended
                    // to the list again.
                    list.Add(info);
                }
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                infos.Clear();
                exchanges.Clear();
            }
        }

        public void Look(Action<ICollection<ContractInfo>> action)
        {
            lock (locker)
            {
                action(infos.Values);
            }
        }

        /// <summary>
        /// Returns null for an unknown contract.
        /// </summary>
        public ContractInfo this[string exchangeId, string contractId]
        {
            get
            {
                lock (locker)
                {
                    ContractInfo info;
                    infos.TryGetValue(GetKey(exchangeId, contractId), out info);
                    return info;
                }
            }
        }

        /// <summary>
        /// The exchange's contracts; empty for an unknown exchange.
        /// </summary>
        public ContractInfo[] this[string exchangeId]
        {
            get
            {
                lock (locker)
                {
                    List<ContractInfo> list;
                    // ToArray returns a copy, so callers cannot alter the stored list.
                    return exchanges.TryGetValue(exchangeId, out list) ? list.ToArray() : new ContractInfo[0];
                }
            }
        }
    }
}
