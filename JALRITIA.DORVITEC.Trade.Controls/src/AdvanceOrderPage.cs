namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 预委托(F8): the pre-orders saved from the order panels (AdvanceOrderData), sent or deleted
    /// from the list. The page stands in AdvanceOrderPageT5; this is the name MainForm creates.
    /// </summary>
    public class AdvanceOrderPage : AdvanceOrderPageT5
    {
    }
}
