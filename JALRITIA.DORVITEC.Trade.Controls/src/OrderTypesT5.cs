/*
 * Builds order display text the same way as OrderTypes, but with the wording used for T+5 trading,
 * where opening and closing get their own terms. In the three-argument constructor, the protocol,
 * forced-reduction and cash-delivery cases replace the flag-based text. A position change wraps
 * that text in brackets, and other operate types fall back to it unchanged.
 */
namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// T+5中的开仓，转让和换手
    /// </summary>
    public class OrderTypesT5
    {
        public OffsetFlag OffsetFlag { get; private set; }
        public OrderType OrderType { get; private set; }
        public OperateType OperateType { get; private set; }
        public string Text { get; private set; }

        public OrderTypesT5(OffsetFlag flag, OrderType type)
        {
            this.OffsetFlag = flag;
            this.OrderType = type;
            Text = OffsetOrderType(flag, type);
        }

        /// <summary>
        /// 本方法忽略orderType属性设置,只判定开平标志和协议开仓。
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool IsOpen(OffsetFlag flag, OperateType op)
        {
            // Same rule as OrderTypes.IsOpen: a protocol open counts as opening whatever the flag.
            return flag == OffsetFlag.OPEN
                || op == OperateType.PROTOCOL_OPEN;
        }


        public OrderTypesT5(OffsetFlag flag, OrderType type, OperateType op)
        {
            this.OffsetFlag = flag;
            this.OrderType = type;
            this.OperateType = op;
            switch (op)
            {
                case OperateType.PROTOCOL_OPEN:
                    Text = "协议订立";
                    break;
                case OperateType.PROTOCOL_CLOSE:
                    Text = "协议转让";
                    break;
                case OperateType.CHANGE_POSITION:
                    // Example: flag OPEN gives 协议换手(订立); flag CLOSE with TODAY_PLELIST gives
                    // 协议换手(提单挂牌).
                    Text = "协议换手(" + OffsetOrderType(flag, type) + ")";
                    break;
                case OperateType.FORCE_CLOSE:
                    Text = "强制减仓";
                    break;
                case OperateType.CASH_DELIVERY:
                    Text = "现金交割";
                    break;
                default:
                    Text = OffsetOrderType(flag, type);
                    break;
            }
        }

        private string OffsetOrderType(OffsetFlag flag, OrderType type)
        {
            switch (flag)
            {
                //OffsetFlag.OPEN就是订立
                case OffsetFlag.OPEN:
                    return "订立";
                case OffsetFlag.CLOSE:
                    // Only TODAY_PLELIST differs here; TODAY and every other type return the same
                    // transfer text.
                    switch(type)
                    {
                        //订单类型1就是转让
                        case OrderType.TODAY:
                            return "转让";
                        //转让类型8就是提单挂牌
                        case OrderType.TODAY_PLELIST:
                            return "提单挂牌";
                        default:
                            return "转让";
                    }
                case OffsetFlag.FORCE_CLOSE:
                    // Both branches return the same forced-transfer text, so the order type makes
                    // no difference for FORCE_CLOSE.
                    switch (type)
                    {
                        case OrderType.TODAY:
                            return "强制转让";
                        default:
                            return "强制转让";
                    }
            }
            // Reached for any flag other than OPEN, CLOSE or FORCE_CLOSE, leaving Text null.
            return null;
        }

        public override string ToString() { return Text; }
    }
}
