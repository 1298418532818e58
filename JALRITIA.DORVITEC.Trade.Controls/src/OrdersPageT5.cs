namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 挂牌查询(F3) in the T5 mode: the listed orders with their filters and totals, as on the
    /// non-T5 委托查询 page.
    /// </summary>
    public class OrdersPageT5 : OrdersPage
    {
    }
}
