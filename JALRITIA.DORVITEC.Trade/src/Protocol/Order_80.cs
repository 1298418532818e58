/*
 * Builds #80 order requests and parses their replies. Create writes one body row per OrderInfo
 * under a single header of type "80", whose exchange id and operator come from the first order
 * only. Response.Parse gives each reply row an id made from header field "34" plus the row index,
 * and keeps the message response code on the result. Request and response use different key
 * numbers from the #59 order list.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #80 Order
    /// </summary>
    static class Order_80
    {
        /// <summary>
        /// #80 Order Request
        /// </summary>
        /// <remarks>
        /// 委托 请求
        /// </remarks>
        public static class Request
        {
            /// <summary>
            /// Request keys. DETAIL_SEQ, VALIDATE and REMARK are written only when the order has a
            /// value for them.
            /// </summary>
            const string EXCHANGE_ID = "207";
            const string CONTRACT_ID = "55";
            const string CLIENT_ID = "50";
            const string BUY_DIRECTION = "54";
            const string OFFSET_FLAG = "21";
            const string ORDER_TYPE = "40";
            const string DEPOSIT = "71";
            const string DETAIL_SEQ = "91";
            const string PRICE = "44";
            const string QTT = "38";
            const string VALIDATE = "92";
            const string REMARK = "94";
            const string FLAG_SPOT = "95";
            const string DELIVERY_PLACE = "96";

            /// <summary>
            /// At least one order is needed, because infos[0] supplies the header; calling with
            /// none throws IndexOutOfRangeException.
            /// </summary>
            public static Net.Message Create(params OrderInfo[] infos)
            {
                // Later orders are sent under the first order's exchange id and operator, so a
                // batch should share both.
                Net.Message message = Net.Packet.CreateRequestMessage(
                    80.ToString(), infos[0].ExchangeId, null, null, infos[0].Operator.ToString(), null);
                foreach (OrderInfo info in infos)
                {
                    Net.DataRow row = message.NewRow();
                    // These ten fields, including DeliveryPlace, are written for every order
                    // without a null check.
                    row.SetString(EXCHANGE_ID, info.ExchangeId)
                        .SetString(CONTRACT_ID, info.ContractId)
                        .SetString(CLIENT_ID, info.ClientId)
                        .SetBool(BUY_DIRECTION, info.BuyDirection)
                        .SetInt(OFFSET_FLAG, (int)info.OffsetFlag)
                        .SetInt(ORDER_TYPE, (int)info.OrderType)
                        .SetBool(DEPOSIT, info.DepositWay)
                        .SetLong(PRICE, info.OrderPrice)
                        .SetLong(QTT, info.OrderQtt)
                        .SetString(DELIVERY_PLACE, info.DeliveryPlace);

                    // Optional fields are left out of the row entirely when null, rather than
                    // written as empty.
                    if (info.Validity != null) row.SetDate(VALIDATE, info.Validity.Value);
                    if (info.Remark != null) row.SetString(REMARK, info.Remark);
                    if (info.DetailSeq != null) row.SetString(DETAIL_SEQ, info.DetailSeq);
                }
                return message;
            }
        }

        /// <summary>
        /// #80 Order Response
        /// </summary>
        /// <remarks>
        /// 委托 应答
        /// </remarks>
        public class Response : IPacketParser<OrderResponse[]>
        {
            /// <summary>
            /// Response keys. ORDER_ID is "11" here, while the order list uses "1".
            /// </summary>
            const string ORDER_ID = "11";
            const string RESULT_CODE = "93";
            const string REMARK = "94";
            const string ORDER_TIME = "23";
            const string DEPOSIT_RATE = "15";
            const string DEPOSIT_RATIO = "16";
            const string DEPOSIT_TYPE = "17";

            const string POUNDAGE_RATE = "18";
            const string POUNDAGE_RATIO = "19";

            const string ORDER_IP = "24";
            const string CANCEL_TIME = "28";
            const string CANCEL_IP = "29";

            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<OrderResponse[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // c is read once from header key "34" and shared by all rows. Each response gets c
                // followed by its row index, so with c = "A" and three rows the ids are "A0", "A1"
                // and "A2". If c is null, C# concatenation gives just "0", "1", and so on.
                String c = message.Header.GetString("34");
                OrderResponse[] responses = new OrderResponse[message.Count];
                for (int i = 0; i < responses.Length; i++)
                {
                    Net.DataRow row = message[i];
                    // Cancel time is read with GetDate directly, unlike the order list, where a
                    // missing cancel time becomes null.
                    responses[i] =
                        new OrderResponse(row.GetString(ORDER_ID), row.GetInt(RESULT_CODE),
                            row.GetString(REMARK),
                            row.GetDate(ORDER_TIME), row.GetLong(DEPOSIT_RATE), row.GetBool(DEPOSIT_RATIO),
                            (DepositCountType)row.GetInt(DEPOSIT_TYPE),
                            row.GetLong(POUNDAGE_RATE), row.GetBool(POUNDAGE_RATIO), row.GetString(ORDER_IP), row.GetDate(CANCEL_TIME),
                            row.GetString(CANCEL_IP), c + i.ToString()
                            );
                }

                // The message response code is passed through, so callers can check overall
                // success beside each row's own RESULT_CODE.
                return new PacketResult<OrderResponse[]>(message.MessageType(), responses, message.ResponseCode());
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
