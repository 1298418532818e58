/*
 * Resolves per-contract closing settings (a receipt-check flag, an offset type and a clearing
 * type) from a flat dictionary of string config entries. Each setting is looked up by a
 * contract-specific key, then a goods-specific key, then a global default. The three results are
 * combined into a BalanceConfig and cached per exchange, goods and contract. Init loads entries
 * and Clear empties both dictionaries, and these two and BalanceConfig all take the same lock.
 * Init must supply the global default keys before BalanceConfig runs, since the default is read
 * with the indexer and a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using Data = JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Holds the result of one resolution: the three settings SysConfigs found for one exchange,
    /// goods and contract.
    /// </summary>
    internal class BalanceConfig
    {
        public bool IsReceipt { get; private set; }
        public BalanceOffsetType OffsetType { get; private set; }
        public BalanceClearingType ClearingType { get; private set; }

        public BalanceConfig(bool receipt, BalanceOffsetType offsetType, BalanceClearingType clearingType)
        {
            IsReceipt = receipt;
            OffsetType = offsetType;
            ClearingType = clearingType;

        }
    }
    internal class SysConfigs
    {
        /// <summary>
        /// For example, exchange "001", CONTRACT and contract "X1" with BALANCE give
        /// "S.001.CX1.BALANCE"; the global default fills in ALL_EXCHANGE and ALL_ID and leaves the
        /// third part empty, giving "S.000.000000000.BALANCE".
        /// </summary>
        private const string CONFIG = "S.{0}.{1}{2}.{3}";
        private const string ALL_EXCHANGE = "000";
        private const string ALL_ID = "000000000";
        private const string CONTRACT = "C";
        private const string GOODS = "G";

        private const string BALANCE = "BALANCE";
        private const string BALANCE_SUM = "BALANCE_SUM";

        private const string BALANCE_WRECEIPT = "BALANCE_WRECEIPT";

        /// <summary>
        /// Keyed by the exchange, goods and contract ids joined with '\0' separators, so that
        /// adjacent ids do not run together (for example "A"+"BC" versus "AB"+"C").
        /// </summary>
        private Dictionary<string, BalanceConfig> contractBalanceCache;

        /// <summary>
        /// Holds raw config entries keyed in CONFIG format; the values are the "1" flag text or the
        /// integer codes that the private lookups parse.
        /// </summary>
        private Dictionary<string, string> infos;

        private Object locker = new Object();

        public SysConfigs()
        {
            infos = new Dictionary<string, string>();
            contractBalanceCache = new Dictionary<string, BalanceConfig>();
        }

        public void Init(Dictionary<string, string> info)
        {
            lock (locker)
            {
                foreach (KeyValuePair<string, string> kvp in info)
                {
                    // Add throws ArgumentException when a key is already present, so overlapping
                    // Init calls fail unless Clear runs between them; entries added before the
                    // duplicate stay in place.
                    infos.Add(kvp.Key, kvp.Value);
                }
            }
        }

        public void Clear()
        {
            lock (locker)
            {
                // The cache is emptied along with infos; otherwise triples resolved earlier would
                // keep their old settings after a new Init.
                contractBalanceCache.Clear();
                infos.Clear();
            }
        }
        /// <summary>
        /// 是否是提货单平仓检查
        /// </summary>
        /// <param name="exchangeId"></param>
        /// <param name="goodsId"></param>
        /// <param name="contractId"></param>
        /// <returns></returns>
        private bool IsReceiptBalance(string exchangeId, string goodsId, string contractId)
        {
            // The first key that exists wins: contract-specific, then goods-specific, then the
            // global default.
            string key = string.Format(CONFIG, exchangeId, CONTRACT, contractId, BALANCE_WRECEIPT);
            string value;
            if (!infos.TryGetValue(key, out value))
            {
                key = string.Format(CONFIG, exchangeId, GOODS, goodsId, BALANCE_WRECEIPT);
                if (!infos.TryGetValue(key, out value))
                {
                    key = string.Format(CONFIG, ALL_EXCHANGE, ALL_ID, string.Empty, BALANCE_WRECEIPT);
                    // The indexer throws KeyNotFoundException if even the global default is
                    // absent.
                    value = infos[key];
                }
            }
            // Only the exact text "1" yields true; "true", " 1" or "01" yield false.
            return value.Equals("1");
        }
        /// <summary>
        /// 平仓平盘方式
        /// </summary>
        /// <param name="exchangeId"></param>
        /// <param name="goodsId"></param>
        /// <param name="contractId"></param>
        /// <returns></returns>
        private BalanceClearingType BalnaceClearingType(string exchangeId, string goodsId, string contractId)
        {
            string key = string.Format(CONFIG, exchangeId, CONTRACT, contractId, BALANCE_SUM);
            string value;
            if (!infos.TryGetValue(key, out value))
            {
                key = string.Format(CONFIG, exchangeId, GOODS, goodsId, BALANCE_SUM);
                if (!infos.TryGetValue(key, out value))
                {
                    key = string.Format(CONFIG, ALL_EXCHANGE, ALL_ID, string.Empty, BALANCE_SUM);
                    value = infos[key];
                }
            }
            // int.Parse throws FormatException on non-numeric text, and the cast does not check
            // that the number is a defined enum member.
            return (BalanceClearingType)int.Parse(value);
        }
        /// <summary>
        /// 平仓冲销方式
        /// </summary>
        /// <param name="exchangeId"></param>
        /// <param name="goodsId"></param>
        /// <param name="contractId"></param>
        /// <returns></returns>
        private BalanceOffsetType BalanceOffsetType(string exchangeId, string goodsId, string contractId)
        {
            string key = string.Format(CONFIG, exchangeId, CONTRACT, contractId, BALANCE);
            string value;
            if (!infos.TryGetValue(key, out value))
            {
                key = string.Format(CONFIG, exchangeId, GOODS, goodsId, BALANCE);
                if (!infos.TryGetValue(key, out value))
                {
                    key = string.Format(CONFIG, ALL_EXCHANGE, ALL_ID, string.Empty, BALANCE);
                    value = infos[key];
                }
            }
            return (BalanceOffsetType)int.Parse(value);
        }

        public BalanceConfig BalanceConfig(string exchangeId, string goodsId, string contractId)
        {
            BalanceConfig balanceConfig;
            // Locks locker, the same lock Init and Clear take, so infos and the cache are not
            // read while they are being changed.
            lock (locker)
            {
                // A cache hit skips all three dictionary lookups and the parsing.
                if (!contractBalanceCache.TryGetValue(exchangeId + '\0'+goodsId + '\0'+contractId, out balanceConfig))
                {
                    // The lookups run inside the lock, so a concurrent Clear cannot empty infos
                    // partway through. If any lookup throws, nothing is cached for this triple.
                    balanceConfig = new BalanceConfig(IsReceiptBalance(exchangeId, goodsId, contractId),
                        BalanceOffsetType(exchangeId, goodsId, contractId),
                        BalnaceClearingType(exchangeId, goodsId, contractId));

                    contractBalanceCache[exchangeId + '\0' + goodsId + '\0' + contractId] = balanceConfig;
                }
            }
            return balanceConfig;
        }
    }
}
