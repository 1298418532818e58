using System;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// The local picture of the trading account that the screens read (UserData).
    /// </summary>
    public interface IUserData
    {
        MemberInfo MemberInfo { get; }
        AccountInfoCollections AccountItems { get; }
        ContractInfoCollections ContractItems { get; }
        DealInfoCollections DealItems { get; }
        ExchangeInfoCollections ExchangeItems { get; }
        GoodsInfoCollections GoodsItems { get; }
        OrderInfoCollections OrderItems { get; }
        PositionCollections PositionItems { get; }
        QuotationInfoCollections QuotaionItems { get; }
        ReceiptInfoCollections ReceiptItems { get; }
        ExchangeInfo LocalExchange { get; set; }
        long OperatorId { get; }
        string UserId { get; }
        string GetUserId(long operatorId);
        string GetUserId(long? operatorId);
        event EventHandler<DataEventArgs<LocalParams>> LocalChanged;
    }

    /// <summary>
    /// The gateway session's data (Datas) as the trade screens see it.
    /// </summary>
    public interface IDatas : IUserData, BankData.Client
    {
        PositionDetailCollections PositionDetailItems { get; }
        DateTime ServerTime { get; }
        string Ticket { get; }
        RiskStatemenetAction RiskStatemenetChecker { get; }
        event EventHandler ContractDepositAndFeeChanged;
    }

    /// <summary>
    /// Sends orders and cancels to the gateway (Datas).
    /// </summary>
    public interface ISender
    {
        OrderInfo CreateOrderRequest(ContractInfo contract, string clientId, bool buyDirection,
            OffsetFlag offsetFlag, OrderType orderType, bool depositWay,
            long orderPrice, long orderQtt, string deliveryPlace);

        int Order(OrderInfo info, AsyncCallback callback, Object state);

        bool CancelOrder(string clientId, AsyncCallback callback, Object state, params string[] cancelOrderIds);
    }

    /// <summary>
    /// The trade settings (005 TradeConfig).
    /// </summary>
    public interface ITradeConfig
    {
        TradeMode TradeMode { get; }
        string ExchangeMultiUrl { get; }
        System.Collections.Generic.List<string> GoodsHide { get; }
        System.Collections.Generic.List<string> QuoGoodsOrder { get; }
    }
}
