namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// One client's floating profit in one contract: buy side, and sell side paid by deposit or by
    /// receipt, each with the share of today's positions.
    /// </summary>
    public class BalanceCount
    {
        public long BuyBalance;
        public long BuyBalanceToday;
        public long SellBalanceDpst;
        public long SellBalanceDpstToday;
        public long SellBalanceRcpt;
        public long SellBalanceRcptToday;
    }
}
