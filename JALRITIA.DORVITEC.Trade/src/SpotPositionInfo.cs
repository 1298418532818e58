/*
 * Plain data holder for one client's spot quantities on a contract side. It has no logic, so every
 * value is whatever the code that fills it sets.
 */
namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// A client's spot quantities on one contract side (message 151).
    /// </summary>
    public class SpotPositionInfo
    {
        public string MemberId { get; set; }
        public string ClientId { get; set; }
        public string ClearingMemberId { get; set; }
        public string ContractId { get; set; }
        public bool BuyDirection { get; set; }
        public bool DepositWay { get; set; }
        public string MarketId { get; set; }
        public long AvlbQtt { get; set; }
        public long SpotDeliveryQtt { get; set; }
        public long SpotMatchQtt { get; set; }
        public long SpotTotalQtt { get; set; }
        public long SpotAvlbQtt { get; set; }
        public long SpotFrzQtt { get; set; }
    }
}
