/*
 * Carries one quotation update for a contract as event data: exchange and contract identifiers, a
 * type code, a long value and a level, all set only by the constructor.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class ContractQuotationEventArgs : EventArgs {
        public String ExchangeId { get; private set; }
        public String ContractId { get; private set; }
        public int TypeCode { get; private set; }
        public long Value { get; private set; }
        public int Level { get; private set; }

        public ContractQuotationEventArgs(String exchangeId, String contractId, int typeCode, long value, int level) {
            this.ExchangeId=exchangeId;
            this.ContractId=contractId;
            this.TypeCode=typeCode;
            this.Value=value;
            this.Level=level;
        }
    }
}
