/*
 * Parses the protocol 953 deal bulletin into DealInfoBulletin records, one per body row. Every row
 * passes through one positional constructor call. That call covers identifiers, direction and
 * flags, prices, quantities and fees as longs, order state and deposit settings, and the deal time
 * as a date. It also takes later fields such as the virtual sequence, the source flag, the
 * counterparty member and the delivery place. Several numeric codes are cast to enums, and the
 * source flag is inverted before storage.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    //成交简讯
    internal static class DealBulliten_953 {
        /// <summary>
        /// Keys run from "1" to "30", then jump to "36" and "37", and then to "51" through "54";
        /// keys in between are not read.
        /// </summary>
        public class Response : IPacketParser<DealInfoBulletin[]> {
            //T5-->T8            //协议号    N3          0    数据报代码  
            //dealId    C9          1    成交编号   
            const string DEAL_ID = "1";
            //exchangeId    N5          1    交易所代码
            const string EXCHANGE_ID = "2";
            //contractId    C20         1    合约代码
            const string CONTRACT_ID = "3";
            //T5推送没有交易商代码
            //clientId  C10         1    交易商代码
            const string CLIENT_ID = "4";
            //clearingClientId      C10         1    清算会员代码  
            const string CLEARING_CLIENT_ID = "5";
            //buyDirection  N1          1    买卖方向（0卖，1买） 
            const string BUY_DIRECTION = "6";
            //offsetFlag    N2          1    开平仓标志（1开仓2平仓）
            const string OFFSET_FLAG = "7";
            //dealType  N1          1    成交类型(1--正常成交;  2--协议成交)
            const string DEAL_TYPE = "8";
            //operateType   N1          1    操作方向(1--发起; 2--响应)
            const string OPERATE_TYPE = "9";
            //dealPrice N12         1    成交价格
            const string DEAL_PRICE = "10";
            //dealQtt   N12         1    成交数量  
            const string DEAL_QTT = "11";
            //deposit   N12         1    开仓保证金
            const string DEPOSIT = "12";
            //receipt   N12         1    开仓货款  
            const string RECEIPT = "13";
            //poundage  N12         1    开仓手续费
            const string POUNDAGE = "14";
            //openCost  N12         1    开仓费用  
            const string OPEN_COST = "15";
            //balance   N12         1    订立差价款
            const string BALANCE = "16";
            //spread    N12         1    订立升贴水
            const string SPREAD = "17";
            //detailSeq     N3          1    成交明细顺序号(从1开始)
            const string DETAIL_SEQ = "18";
            //dealTime  N8+N6       1    成交时间(21:00--2:30---15:00)
            const string DEAL_TIME = "19";
            //orderId   C40         1    订单编号  
            const string ORDER_ID = "20";
            //oppOrderId    C40         1    对手订单编号
            const string OPP_ORDER_ID = "21";
            //depositRate   4         1    保证金占款比例
            const string DEPOSIT_RATE = "22";
            //depositRadio  2         1    保证金占款比例是否按比率计作
            const string DEPOSIT_RADIO = "23";
            //depositType   1         1    保证金占款计算类型 
            const string DEPOSIT_TYPE = "24";
            //depositWay    2         1    保证金占款计算方式 
            const string DEPOSIT_WAY = "25";
            //orderState    N1          1    订单状态
            const string ORDER_STATE = "26";
            //orderLeftQtt  N12         1    订单剩余商品   
            const string ORDER_LEFT_QTT = "27";
            //orderPrice    N12         1    订单价格    
            const string ORDER_PRICE = "28";
            //orderType N1          1    订单类型(市价、限价、隐价)    
            const string ORDER_TYPE = "29";
            //orderDetailSeq    N3          1    订单明细顺序号
            const string ORDER_DETAIL_SEQ = "30";
            //exchangeRate  3         1    交收费率
            const string EXCHANGE_RATE = "36";
            //depositReal   12        1    保证金（盯市后的）
            const string DEPOSIT_REAL = "37";
            //成交明细顺序号（虚拟）
            const string DETAIL_SEQ_VIRTUAL = "51";
            //是否来自T5/WEB
            const string FROM_T5_WEB = "52";
            //对手会员代码
            const string OPP_MEMBER_ID = "53";
            /// <summary>
            /// Delivery place is the last constructor argument and has no layout note above.
            /// </summary>
            const string DELIVERY_PLACE = "54";
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<DealInfoBulletin[]> Parse(Message message) {
                message.ParseBody();
                // The array is sized from message.Count, so an empty bulletin yields an empty
                // array.
                DealInfoBulletin[] array = new DealInfoBulletin[message.Count];
                // Rows are mapped in message order, so array index i holds body row i.
                for (int i = 0; i < message.Count; i++) {
                    DataRow row = message[i];
                    // Positional arguments must match the DealInfoBulletin constructor order. The
                    // direction is read as a bool from its 0/1 code, and the combined
                    // date-and-time field is read with GetDate. The source argument is true only
                    // when key "52" is present and reads false. So an absent field gives false, a
                    // present false gives true, and a present true gives false.
                    array[i] = new DealInfoBulletin(
                        row.GetString(DEAL_ID),
                        row.GetString(EXCHANGE_ID),
                        row.GetString(CONTRACT_ID),
                        row.GetString(CLIENT_ID),
                        row.GetString(CLEARING_CLIENT_ID),
                        row.GetBool(BUY_DIRECTION),
                        (OffsetFlag)row.GetInt(OFFSET_FLAG),
                        (OrderType)row.GetInt(DEAL_TYPE),
                        (OperateType)row.GetInt(OPERATE_TYPE),
                        row.GetLong(DEAL_PRICE),
                        row.GetLong(DEAL_QTT),
                        row.GetLong(DEPOSIT),
                        row.GetLong(RECEIPT),
                        row.GetLong(POUNDAGE),
                        row.GetLong(OPEN_COST),
                        row.GetLong(BALANCE),
                        row.GetLong(SPREAD),
                        row.GetString(DETAIL_SEQ),
                        row.GetDate(DEAL_TIME),
                        row.GetString(ORDER_ID),
                        row.GetString(OPP_ORDER_ID),
                        row.GetLong(DEPOSIT_RATE),
                        row.GetBool(DEPOSIT_RADIO),
                        (DepositCountType)row.GetInt(DEPOSIT_TYPE),
                        row.GetBool(DEPOSIT_WAY),
                        (OrderState)row.GetInt(ORDER_STATE),
                        row.GetLong(ORDER_LEFT_QTT),
                        row.GetLong(ORDER_PRICE),
                        (OrderType)row.GetInt(ORDER_TYPE),
                        row.GetString(ORDER_DETAIL_SEQ),
                        row.GetDouble(EXCHANGE_RATE),
                        row.GetLong(DEPOSIT_REAL),
                        row.GetString(DETAIL_SEQ_VIRTUAL),
                        row[FROM_T5_WEB] != null && !row.GetBool(FROM_T5_WEB),
                        row.GetString(OPP_MEMBER_ID),
                        row.GetString(DELIVERY_PLACE)
                        );
                }
                // Only the message type and the records are returned; no response code is
                // attached.
                return new PacketResult<DealInfoBulletin[]>(PacketUtils.MessageType(message), array);
            }

            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
