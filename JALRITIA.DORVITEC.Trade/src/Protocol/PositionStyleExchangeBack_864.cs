namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// The reply to a position conversion carries the rows of PositionStyleExchange_862, and the
    /// same handler applies them.
    /// </summary>
    internal static class PositionStyleExchangeBack_864
    {
        public class Request : PositionStyleExchange_862.Request
        {
            public Request(Dealer dealer) : base(dealer)
            {
            }
        }
    }
}
