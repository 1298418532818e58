namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 合约分类: a contract with its goods and its price decimals, keyed by Name (the contract name).
    /// </summary>
    public class ContractClassify
    {
        public string ExchangeId { get; private set; }
        public string ContractId { get; private set; }
        public string Name { get; private set; }
        public string GoodsId { get; private set; }
        public string GoodsName { get; private set; }
        public int PriceDecimalPlaces { get; private set; }

        public ContractClassify(string exchangeId, string contractId, string name, string goodsId, string goodsName, int priceDecimalPlaces)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            Name = name;
            GoodsId = goodsId;
            GoodsName = goodsName;
            PriceDecimalPlaces = priceDecimalPlaces;
        }

        /// <summary>
        /// The key a quote is classified under: its contract name.
        /// </summary>
        public static string GetName(QuotationInfo info)
        {
            return info.ContractName;
        }
    }
}
