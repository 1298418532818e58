namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 开平仓筛选 (the open/close filter of OrdersPage)
    /// </summary>
    public enum OpenClose
    {
        Open,
        Close,
        CloseToday,
    }
}
