using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 撤单请求: the ids of the orders to cancel for one client, in the order they are sent.
    /// </summary>
    public class CancelOrderRequest : List<string>
    {
        public string ExchangeId { get; private set; }

        public string MemberId { get; private set; }

        public string ClientId { get; private set; }

        public long Operator { get; private set; }

        public CancelOrderRequest(string exchangeId, string memberId, string clientId, long @operator)
        {
            ExchangeId = exchangeId;
            MemberId = memberId;
            ClientId = clientId;
            Operator = @operator;
        }

        public void AddAll(IEnumerable<string> orderIds)
        {
            AddRange(orderIds);
        }
    }
}
