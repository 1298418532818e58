/*
 * Holds the outcome of confirming a contract on an exchange. The internal constructor sets every
 * value once, and code outside this class can only read them.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    class ContractConfirm
    {
        public String ExchangeId { get; private set; }
        public String ContractId { get; private set; }
        public Boolean Confirmed { get; private set; }
        public DateTime? ConfirmedTime { get; private set; }

        internal ContractConfirm(String exchangeId, String contractId, Boolean confirmed, DateTime? confirmedTime)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            Confirmed = confirmed;
            ConfirmedTime = confirmedTime;
        }
    }
}
