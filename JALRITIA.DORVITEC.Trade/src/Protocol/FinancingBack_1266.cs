namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Financing repayments of the newer layout; the rows are those of FinancingAdd_1265, and the
    /// handler books the amount with the opposite sign.
    /// </summary>
    internal static class FinancingBack_1266
    {
        public class Request : FinancingAdd_1265.Request
        {
            public Request(Dealer dealer) : base(dealer)
            {
            }
        }
    }
}
