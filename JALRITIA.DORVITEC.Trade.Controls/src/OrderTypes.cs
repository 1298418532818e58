/*
 * Builds the display text of an order from its offset flag and order type, and optionally from its
 * operate type. The two-argument constructor uses only the flag and type. The three-argument one
 * lets special operate types replace that text, and a position change wraps it in brackets. IsOpen
 * is a static check that needs no instance.
 */
namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class OrderTypes
    {
        public OffsetFlag OffsetFlag { get; private set; }
        public OrderType OrderType { get; private set; }
        public OperateType OperateType { get; private set; }
        public string Text { get; private set; }

        public OrderTypes(OffsetFlag flag, OrderType type)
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
            // A protocol open counts as opening even when the flag is not OPEN.
            return flag == OffsetFlag.OPEN
                || op == OperateType.PROTOCOL_OPEN;
        }


        public OrderTypes(OffsetFlag flag, OrderType type, OperateType op)
        {
            this.OffsetFlag = flag;
            this.OrderType = type;
            this.OperateType = op;
            // Example: op CHANGE_POSITION with flag CLOSE and type TODAY gives 协议换手(平今). An op not
            // listed falls to the default case and uses the flag text alone.
            switch (op)
            {
                case OperateType.PROTOCOL_OPEN:
                    Text = "协议开仓";
                    break;
                case OperateType.PROTOCOL_CLOSE:
                    Text = "协议平仓";
                    break;
                case OperateType.CHANGE_POSITION:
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
            // Only OPEN, CLOSE and FORCE_CLOSE have text; any other flag returns null, which
            // leaves Text null.
            switch (flag)
            {
                case OffsetFlag.OPEN:
                    return "开仓";
                case OffsetFlag.CLOSE:
                    // TODAY gets the close-today text; AUTO and every other type get the plain
                    // close text.
                    switch(type)
                    {
                        case OrderType.TODAY:
                            return "平今";
                        case OrderType.AUTO:
                        default:
                            return "平仓";
                    }
                case OffsetFlag.FORCE_CLOSE:
                    switch (type)
                    {
                        case OrderType.TODAY:
                            return "强制平今";
                        case OrderType.AUTO:
                        default:
                            return "强制平仓";
                    }
                default:
                    return null;
            }
        }

        public override string ToString() { return Text; }
    }
}
