/*
 * Fixed record of one exchange sequence number for a contract on an exchange, built only inside
 * this assembly and read through private-setter properties.
 */
namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 存款变动流水
    /// </summary>
    public class DepositChangeSeq
    {
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 合约编号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 交易所流水
        /// </summary>
        public int Seq { get; private set; }

        /// <summary>
        /// Stores the three values as given, with no range check on seq.
        /// </summary>
        internal DepositChangeSeq(string exchangeId, string contractId, int seq)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            Seq = seq;
        }
    }
}
