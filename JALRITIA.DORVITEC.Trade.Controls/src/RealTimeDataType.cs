/*
 * Click codes of the quotation views. Each member ORs one ColumnType flag, PRICE or QTY, with one
 * RowType flag. Eight members are price codes and three are quantity codes. The handlers compare
 * ContractQuotationEventArgs.TypeCode against these values.
 */
using RowType = JALRITIA.DORVITEC.Trade.Controls.ContractQuotationEventArgs.RowType;
using ColumnType = JALRITIA.DORVITEC.Trade.Controls.ContractQuotationEventArgs.ColumnType;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 行情点击类型 (ContractQuotationEventArgs.TypeCode): a row flag ORed with the price or quantity
    /// column flag, the codes the quotation views raise.
    /// </summary>
    public enum RealTimeDataType
    {
        PRICE_ORDERBUY = (int)ColumnType.PRICE | (int)RowType.BUY,
        PRICE_ORDERSELL = (int)ColumnType.PRICE | (int)RowType.SELL,
        PRICE_ORDERBUY_T5 = (int)ColumnType.PRICE | (int)RowType.NEW,
        PRICE_ORDERSELL_T5 = (int)ColumnType.PRICE | (int)RowType.HIGHEST,
        PRICE_ORDERBUY_SELL_T5 = (int)ColumnType.PRICE | (int)RowType.LOWEST,
        PRICE_ORDERSELL_BUY_T5 = (int)ColumnType.PRICE | (int)RowType.UP,
        PRICE_CLOSEBUY = (int)ColumnType.PRICE | (int)RowType.DOWN,
        PRICE_CLOSESELL = (int)ColumnType.PRICE | (int)RowType.AVERAGE,
        QUTT_ORDERBUY = (int)ColumnType.QTY | (int)RowType.BUY,
        QUTT_ORDERSELL = (int)ColumnType.QTY | (int)RowType.SELL,
        QUTT_ORDERSELL_T5 = (int)ColumnType.QTY | (int)RowType.NEW,
    }
}
