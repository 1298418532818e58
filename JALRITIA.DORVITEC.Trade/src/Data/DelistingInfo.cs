namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// 摘牌: the quotation level a delisting order is taken from.
    /// </summary>
    public class DelistingInfo
    {
        public string ExchangeId { get; set; }
        public string ContractId { get; set; }
        public long Price { get; set; }
        public long Qtt { get; set; }
        public bool BuyDirection { get; set; }
        public int Level { get; set; }
        public QuotationInfo QuotationInfo { get; set; }
    }
}
