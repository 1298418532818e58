namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 订货查询-简 in the T5 mode: the position sums of PositionPageT5, shown beside
    /// 订货明细-简 when the user set asks for it; MainForm hides its delivery button.
    /// </summary>
    public class PositionNetPageT5 : PositionPage
    {
    }
}
