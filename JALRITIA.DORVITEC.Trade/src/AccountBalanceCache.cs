using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Latest floating profit of every position detail, summed per currency. The realtime balance,
    /// which moves available funds, is the loss only; sell positions by receipt count only where
    /// the contract's balance configuration says so. The absolute balance is the full sum.
    /// </summary>
    internal class AccountBalanceCache
    {
        private class ContractEntry
        {
            public string CurId;
            public BalanceConfig Config;
        }

        private readonly Dictionary<string, ContractEntry> contracts = new Dictionary<string, ContractEntry>();

        private readonly Dictionary<string, PositionDetail> details = new Dictionary<string, PositionDetail>();

        private readonly object locker = new object();

        private static string Key(string exchangeId, string contractId)
        {
            return exchangeId + '\0' + contractId;
        }

        public void Clear()
        {
            lock (locker)
            {
                contracts.Clear();
                details.Clear();
            }
        }

        public void InitAdd(string curId, ContractInfo contract, BalanceConfig config)
        {
            lock (locker)
                contracts[Key(contract.ExchangeId, contract.ContractId)] = new ContractEntry { CurId = curId, Config = config };
        }

        public void AddPositionDetail(PositionDetail detail)
        {
            lock (locker)
                details[detail.DetailSeq] = detail;
        }

        public void Balance(string curId, out long realtimeBalance, out long absoluteBalance)
        {
            long counted = 0, all = 0;
            lock (locker)
            {
                foreach (PositionDetail d in details.Values)
                {
                    ContractEntry c;
                    if (d.PositionQtt == 0 || !contracts.TryGetValue(Key(d.ExchangeId, d.ContractId), out c) || c.CurId != curId)
                        continue;
                    all += d.Balance;
                    if (d.BuyDirection || d.DepositWay || c.Config.IsReceipt)
                        counted += d.Balance;
                }
            }
            realtimeBalance = Math.Min(0, counted);
            absoluteBalance = all;
        }

        /// <summary>
        /// Calls the action once for each currency that has contracts.
        /// </summary>
        public void Foreach(Action<string> action)
        {
            List<string> curIds = new List<string>();
            lock (locker)
            {
                foreach (ContractEntry c in contracts.Values)
                    if (!curIds.Contains(c.CurId))
                        curIds.Add(c.CurId);
            }
            curIds.ForEach(action);
        }
    }
}
