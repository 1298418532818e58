/*
 * Converts a #59 order list response into an OrderInfo array, one element per body row. Each row
 * is read by thirty-one field keys, numbered "1" to "30" plus "35". The values are passed by
 * position to the OrderInfo constructor, so the argument order here must match that constructor's
 * parameter order. Integer fields are cast to OffsetFlag, OrderType, DepositCountType and
 * OrderState. Several optional fields become nullable values.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #59 OrderList
    /// </summary>
    static class OrderList_59
    {
        /// <summary>
        /// #59 OrderList Response
        /// </summary>
        /// <remarks>
        /// 委托列表 应答
        /// </remarks>
        public class Response : IPacketParser<OrderInfo[]>
        {
            /// <summary>
            /// Keys jump from "30" to "35"; no field between them is read here.
            /// </summary>
            const string ORDER_ID = "1";
            const string EXCHANGE_ID = "2";
            const string CONTRACT_ID = "3";
            const string CLIENT_ID = "4";
            const string CLEARING_CLIENT_ID = "5";
            /// <summary>
            /// The names match the #80 order request, but the numbers differ: there BUY_DIRECTION
            /// is "54", here it is "6".
            /// </summary>
            const string BUY_DIRECTION = "6";
            const string OFFSET_FLAG = "7";
            const string ORDER_TYPE = "8";
            const string ORDER_WAY = "9";
            const string DETAIL_SEQ = "10";
            const string DEPOSIT_WAY = "11";
            /// <summary>
            /// Price, quantities, deposit rate and poundage rate are read as long integers. Only
            /// TAX_RATE is read as a float.
            /// </summary>
            const string ORDER_PRICE = "12";
            const string ORDER_QTT = "13";
            const string LEFT_QTT = "14";
            const string DEPOSIT_RATE = "15";
            const string DEPOSIT_RATIO = "16";
            const string DEPOSIT_TYPE = "17";
            const string POUNDAGE_RATE = "18";
            const string POUNDAGE_RATIO = "19";
            const string TAX_RATE = "20";
            const string VALIDITY = "21";
            const string OPERATOR = "22";
            const string ORDER_TIME = "23";
            const string ORDER_IP = "24";
            const string STATE = "25";
            const string CANCEL_ORDER_ID = "26";
            const string CANCEL_OPERATOR = "27";
            const string CANCEL_TIME = "28";
            const string CANCEL_IP = "29";
            const string REMARK = "30";
            const string DELIVERY_PLACE = "35";

            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<OrderInfo[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The result wraps an array sized to the row count, and the loop fills it in
                // place.
                PacketResult<OrderInfo[]> result = new PacketResult<OrderInfo[]>(message.MessageType(), new OrderInfo[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow row = message[i];
                    // Validity, cancel operator and cancel time become null when the row indexer
                    // returns null for their key; for example, a row without key "27" gives a null
                    // cancel operator. Order time is always read with GetDate and wrapped as a
                    // non-null DateTime?. The enum casts accept whatever int arrives.
                    result.Result[i] = new OrderInfo(
                        row.GetString(ORDER_ID), row.GetString(EXCHANGE_ID), row.GetString(CONTRACT_ID), row.GetString(CLIENT_ID), row.GetString(CLEARING_CLIENT_ID),
                        row.GetBool(BUY_DIRECTION),
                        (OffsetFlag)row.GetInt(OFFSET_FLAG), (OrderType)row.GetInt(ORDER_TYPE),
                        row.GetString(ORDER_WAY),
                        row.GetString(DETAIL_SEQ),
                        row.GetBool(DEPOSIT_WAY),
                        row.GetLong(ORDER_PRICE),
                        row.GetLong(ORDER_QTT),
                        row.GetLong(LEFT_QTT),
                        row.GetLong(DEPOSIT_RATE),
                        row.GetBool(DEPOSIT_RATIO),
                        (DepositCountType)row.GetInt(DEPOSIT_TYPE),
                        row.GetLong(POUNDAGE_RATE),
                        row.GetBool(POUNDAGE_RATIO),
                        row.GetFloat(TAX_RATE),
                        row[VALIDITY] != null ? new DateTime?(row.GetDate(VALIDITY)) : null,
                        row.GetLong(OPERATOR),
                        new DateTime?(row.GetDate(ORDER_TIME)), row.GetString(ORDER_IP), (OrderState)row.GetInt(STATE),
                        row.GetString(CANCEL_ORDER_ID), row[CANCEL_OPERATOR] != null ? new long?(row.GetLong(CANCEL_OPERATOR)) : null, row[CANCEL_TIME] != null ? new DateTime?(row.GetDate(CANCEL_TIME)) : null, row.GetString(CANCEL_IP), row.GetString(REMARK), row.GetString(DELIVERY_PLACE)
                        );
                }
                return result;
            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
