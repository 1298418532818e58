/*
 * Snapshot of one contract's market state on an exchange, holding the current and previous state
 * as strings, an optional resume time and a fuse state, all fixed at construction.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 市场状态
    /// </summary>
    public class MarketState
    {
        /// <summary>
        /// 合约顺序号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        public string State { get; private set; }

        /// <summary>
        /// 上一个状态
        /// </summary>
        public string PreState { get; private set; }

        /// <summary>
        /// 恢复时间
        /// </summary>
        public DateTime? ResumeTime { get; private set; }

        /// <summary>
        /// 熔断状态
        /// </summary>
        public string FuseState { get; private set; }

        /// <summary>
        /// Stores every value as given. resumeTime may be null, and the state strings are kept raw
        /// rather than mapped to an enum.
        /// </summary>
        internal MarketState(string contractId, string exchangeId, string state, string preState, DateTime? resumeTime, string fuseState)
        {
            ContractId = contractId;
            ExchangeId = exchangeId;
            State = state;
            PreState = preState;
            ResumeTime = resumeTime;
            FuseState = fuseState;
        }
    }
}
