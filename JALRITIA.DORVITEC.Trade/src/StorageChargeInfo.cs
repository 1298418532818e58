namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 库存费: a storage charge booked on a member's account (message 1694).
    /// </summary>
    public class StorageChargeInfo
    {
        public string MemberId { get; set; }
        public long Amount { get; set; }
        public string CurId { get; set; }
    }
}
