namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 下单(F1) in the non-T5 mode: the open orders above and the day's deals below, the same
    /// lists, cancel on double click and reprice as the T5 page 挂牌(F1).
    /// </summary>
    public class OrderDealPage : OrderDealPageT5
    {
    }
}
