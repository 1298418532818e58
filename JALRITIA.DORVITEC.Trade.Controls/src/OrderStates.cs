/*
 * Maps each order state to the text shown for it, built once in the static constructor.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public static class OrderStates
    {
        private static Dictionary<OrderState, string> dic;
        static OrderStates() {
            dic = new Dictionary<OrderState, string>(){ 
                {OrderState.新订单, "已经挂牌待处理" }, 
                {OrderState.未成交, "未成交" }, 
                {OrderState.部分成交, "部分成交" }, 
                {OrderState.全部成交, "完全成交" }, 
                {OrderState.已撤待处理, "已撤待处理" }, 
                {OrderState.撤销处理中, "撤销处理中" },
                {OrderState.已撤销, "已撤销" }};
        }
        public static string Parse(OrderState state) {
            // The indexer throws KeyNotFoundException for a state not listed in the map.
            return dic[state];
        }
    }
}
