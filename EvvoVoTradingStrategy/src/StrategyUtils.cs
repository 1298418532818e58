/*
 * Supplies fixed dropdown choices for strategies as ComboBoxValue pairs of a value and a label,
 * built once in the static constructor and never changed afterwards. It also has helpers that
 * format money and list the tradable contracts of an exchange. Array getters copy a table's values
 * into a new array on each call, and single getters look up one value by key.
 */
using System;
using System.Collections.Generic;

using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;

namespace EvvoVo.Trading.Strategy {
    internal class StrategyUtils {
        private static readonly Dictionary<bool, ComboBoxValue<bool>> isBuySpreads;
        private static readonly Dictionary<Boolean, ComboBoxValue<Boolean>> isBuyRates;
        private static readonly Dictionary<CompareUnit, ComboBoxValue<CompareUnit>> compares;
        private static readonly Dictionary<Boolean, ComboBoxValue<Boolean>> isBuys;
        private static readonly Dictionary<OrderTypes, ComboBoxValue<OrderTypes>> orderTypes;

        /// <summary>
        /// The bool tables hold both bools, compares holds two CompareUnit members and orderTypes
        /// three OrderTypes members.
        /// </summary>
        static StrategyUtils() {
            isBuySpreads = new Dictionary<bool, ComboBoxValue<bool>>();
            isBuySpreads[true] = new ComboBoxValue<bool>(true, "买价差");
            isBuySpreads[false] = new ComboBoxValue<bool>(false, "卖价差");

            isBuyRates = new Dictionary<bool, ComboBoxValue<bool>>();
            isBuyRates[true] = new ComboBoxValue<bool>(true, "买比值");
            isBuyRates[false] = new ComboBoxValue<bool>(false, "卖比值");

            compares = new Dictionary<CompareUnit, ComboBoxValue<CompareUnit>>();
            compares[CompareUnit.LESS_EQUAL] = new ComboBoxValue<CompareUnit>(CompareUnit.LESS_EQUAL, "≤");
            compares[CompareUnit.GREATER_EQUAL] = new ComboBoxValue<CompareUnit>(CompareUnit.GREATER_EQUAL, "≥");

            isBuys = new Dictionary<bool, ComboBoxValue<bool>>();
            isBuys[true] = new ComboBoxValue<bool>(true, "买入");
            isBuys[false] = new ComboBoxValue<bool>(false, "卖出");

            orderTypes = new Dictionary<OrderTypes, ComboBoxValue<OrderTypes>>();
            orderTypes[OrderTypes.Auto] = new ComboBoxValue<OrderTypes>(OrderTypes.Auto, "自动");
            orderTypes[OrderTypes.CloseOnly] = new ComboBoxValue<OrderTypes>(OrderTypes.CloseOnly, "平仓");
            orderTypes[OrderTypes.OpenOnly] = new ComboBoxValue<OrderTypes>(OrderTypes.OpenOnly, "开仓");
        }

        /// <summary>
        /// A new array on each call lets callers reorder or replace its items without touching the
        /// table; the ComboBoxValue objects themselves are shared.
        /// </summary>
        public static ComboBoxValue<bool>[] GetIsBuySpreads() {
            ComboBoxValue<bool>[] results = new ComboBoxValue<bool>[isBuySpreads.Count];
            isBuySpreads.Values.CopyTo(results, 0);
            return results;
        }

        public static ComboBoxValue<bool> GetIsBuySpread(bool isBuySpread) {
            return isBuySpreads[isBuySpread];
        }

        public static ComboBoxValue<bool>[] GetIsBuyRates() {
            ComboBoxValue<bool>[] results = new ComboBoxValue<bool>[isBuyRates.Count];
            isBuyRates.Values.CopyTo(results, 0);
            return results;
        }

        public static ComboBoxValue<bool> GetIsBuyRate(bool isBuyRate) {
            return isBuyRates[isBuyRate];
        }

        /// <summary>
        /// false gives the LESS_EQUAL choice and true the GREATER_EQUAL one.
        /// </summary>
        public static ComboBoxValue<CompareUnit> GetCompares(bool large) {
            if (!large)
                return compares[CompareUnit.LESS_EQUAL];
            return compares[CompareUnit.GREATER_EQUAL];
        }

        /// <summary>
        /// Only LESS_EQUAL and GREATER_EQUAL are keys; any other CompareUnit makes the indexer
        /// throw KeyNotFoundException.
        /// </summary>
        public static ComboBoxValue<CompareUnit> GetCompare(CompareUnit compare) {
            return compares[compare];
        }
       

        public static ComboBoxValue<bool>[] GetIsBuys() {
            ComboBoxValue<bool>[] results = new ComboBoxValue<bool>[isBuys.Count];
            isBuys.Values.CopyTo(results, 0);
            return results;
        }

        public static ComboBoxValue<bool> GetIsBuy(bool isBuy) {
            return isBuys[isBuy];
        }

        /// <summary>
        /// An opening flag returns the same text as the OpenOnly choice whatever the order type.
        /// For other flags CLOSETODAY gets its own label, and every other case returns the
        /// CloseOnly text.
        /// </summary>
        public static string GetOrderType(OffsetFlag flag, OrderType type) {
            if (flag == OffsetFlag.OPEN)
                return "开仓";
            if (type == OrderType.CLOSETODAY)
                return "平今";
            return "平仓";
        }

        /// <summary>
        /// Auto, CloseOnly and OpenOnly are the only keys; any other value throws
        /// KeyNotFoundException.
        /// </summary>
        public static ComboBoxValue<OrderTypes> GetOrderType(OrderTypes type) {
            return orderTypes[type];
        }

        public static ComboBoxValue<OrderTypes>[] GetOrderTypes() {
            ComboBoxValue<OrderTypes>[] results = new ComboBoxValue<OrderTypes>[orderTypes.Count];
            orderTypes.Values.CopyTo(results, 0);
            return results;
        }

        /// <summary>
        /// Rounds money to whole tenths with Math.Round's default round-half-to-even before passing
        /// it to StorageToDisplay: 12.34 gives 123, and 0.25 gives 2, not 3. That result is divided
        /// by 10 and formatted with group separators and decimalPlaces decimals.
        /// </summary>
        public static string AsMoney(double money, int decimalPlaces) {
            long ticket = (long)System.Math.Round(money * 10f);
            double result = (JALRITIA.DORVITEC.Trade.Controls.StringUtils.StorageToDisplay(ticket) / 10d);
            return String.Format("{0:n" + decimalPlaces + "}", result);
        }

        /// <summary>
        /// Keeps only valid contracts with TRADING status and sets each one's GoodsName from the
        /// goods table, on the contract objects taken from datas.
        /// </summary>
        public static ContractInfo[] GetContracts(IDatas datas, string exchangeId) {
            ContractInfo[] contracts = datas.ContractItems[exchangeId];
            List<ContractInfo> result = new List<ContractInfo>();
            foreach (ContractInfo contract in contracts) {
                if (contract.Status == ContractStatus.TRADING && contract.IsValid) {
                    contract.GoodsName = datas.GoodsItems[contract.GoodsId].GoodsName;
                    result.Add(contract);
                }
            }

            // Orders by exchange id, then contract id, using string CompareTo.
            result.Sort(delegate(ContractInfo c1, ContractInfo c2) {
                var r = c1.ExchangeId.CompareTo(c2.ExchangeId);
                if (r == 0) r = c1.ContractId.CompareTo(c2.ContractId);
                return r;
            });

            return result.ToArray();
        }
    }
}
