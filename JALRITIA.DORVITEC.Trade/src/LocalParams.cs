/*
 * Groups an exchange, an array of contracts and a client id, all set once by the constructor and
 * read-only from outside; the array is kept as the same reference the caller passed.
 */
namespace JALRITIA.DORVITEC.Trade
{
    public class LocalParams
    {
        public ExchangeInfo ExchangeInfo { get; private set; }
        public ContractInfo[] Contracts { get; private set; }
        public string ClientId { get; private set; }

        public LocalParams(ExchangeInfo exchange, ContractInfo[] contracts, string clientId)
        {
            ExchangeInfo = exchange;
            Contracts = contracts;
            ClientId = clientId;
        }
    }
}
