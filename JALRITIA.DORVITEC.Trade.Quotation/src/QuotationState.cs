namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 行情连接状态
    /// </summary>
    public enum QuotationState
    {
        Connecting,
        Connected,
        ConnectFailed,
        ConnectIniting,
        ConnectInited,
        DisConnected
    }

    /// <summary>
    /// Called once a quotation client holds a quote for every contract of a contract table
    /// (QuotationClientInitializer), and again on the UI thread with firstInvoke false.
    /// </summary>
    public delegate void TestCallback(int id, string exchangeName, QuotationClient client, System.Collections.Generic.Dictionary<string, bool> dicBrokerContract, System.Collections.Generic.Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo, System.Collections.Generic.Dictionary<string, ContractInfo> dicGoodsQuoContracts, ContractClassify[] ccs, bool firstInvoke = true);
}
