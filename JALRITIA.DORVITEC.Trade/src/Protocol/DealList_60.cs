/*
 * Turns a protocol 60 deal list message into an array of DealInfo, one per body row. Response
 * stores the Dealer it is built with, but parsing does not use it. Parse decodes the body and
 * reads each row by the short numeric string keys declared as constants. It passes the values
 * positionally to DealInfo and wraps the array with the message type read by PacketUtils. The
 * non-generic IPacketParser.Parse forwards to the typed one, so a caller holding either interface
 * gets the same result.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    //成交列表
    internal static class DealList_60 {
        /// <summary>
        /// Parses the protocol 60 deal list into one DealInfo per body row. The rows use the same
        /// keys as the deal bulletin (953) for the fields both carry.
        /// </summary>
        public class Response : IPacketParser<DealInfo[]> {
            /// <summary>
            /// Keys are numeric strings looked up per row and are not contiguous. The exchange
            /// rate, opposite member and delivery place use 36, 53 and 54 rather than continuing
            /// from 21.
            /// </summary>
            const string DEAL_ID = "1";
            const string EXCHANGE_ID = "2";
            const string CONTRACT_ID = "3";
            const string CLIENT_ID = "4";
            const string CLEARING_CLIENT_ID = "5";
            const string BUY_DIRECTION = "6";
            const string OFFSET_FLAG = "7";
            const string DEAL_TYPE = "8";
            const string OPERATE_TYPE = "9";
            const string DEAL_PRICE = "10";
            const string DEAL_QTT = "11";
            const string DEPOSIT = "12";
            const string RECEIPT = "13";
            const string POUNDAGE = "14";
            const string OPEN_COST = "15";
            const string BALANCE = "16";
            const string SPREAD = "17";
            const string DETAIL_SEQ = "18";
            const string DEAL_TIME = "19";
            const string ORDER_ID = "20";
            const string OPP_ORDER_ID = "21";
            const string EXCHANGE_RATE = "36";
            const string OPP_MEMBER_ID = "53";
            const string DELIVERY_PLACE = "54";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            /// <summary>
            /// Arguments are by position and must follow the DealInfo constructor order.
            /// </summary>
            public IPacketResult<DealInfo[]> Parse(Message message) {
                // Called before Count and the row indexer are read, so both reflect the decoded
                // body.
                message.ParseBody();
                // One slot per body row, so an empty body yields an empty array, not null.
                DealInfo[] array = new DealInfo[message.Count];
                for (int i = 0; i < message.Count; i++) {
                    DataRow row = message[i];
                    // Offset flag, deal type and operate type arrive as ints and are cast without
                    // a range check. An unknown code becomes an unnamed enum value rather than an
                    // error.
                    array[i] = new DealInfo(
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
                        row.GetDouble(EXCHANGE_RATE),
                        row.GetString(OPP_MEMBER_ID),
                        row.GetString(DELIVERY_PLACE)
                        );
                }
                // Pairs the filled array with the message type read from the same message.
                return new PacketResult<DealInfo[]>(PacketUtils.MessageType(message), array);
            }

            /// <summary>
            /// Explicit non-generic implementation that delegates to the typed Parse, so both paths
            /// return the same object.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
