namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// A contract's applied and already unlocked delivery quantities (message 89).
    /// </summary>
    public class LockPositionDeliveryInfo
    {
        public string ContractId { get; set; }
        public long ApplyQtt { get; set; }
        public long LockQtt { get; set; }
    }
}
