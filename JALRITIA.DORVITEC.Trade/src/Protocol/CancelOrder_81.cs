/*
 * Builds a cancel request with one body row per order id, and parses the reply into one
 * CancelOrderResponse per row. The header's response code is kept on the result, so callers can
 * check IsSuccess as well as each row's own result code.
 */
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    class CancelOrder_81
    {
        public static class Request
        {
            public static Message Create(CancelOrderRequest request)
            {
                Message message = Packet.CreateRequestMessage(81.ToString(), request.ExchangeId,
                    request.MemberId, request.ClientId, request.Operator.ToString(),
                    null);
                // Enumerating the request yields order ids, and each becomes a row that repeats
                // the client id, so a request with no ids sends a header with no rows.
                foreach (string orderId in request)
                {
                    (message).NewRow().SetString(CLIENT_ID, request.ClientId)
                        .SetString(CANCEL_ORDER_ID, orderId);
                }
                return message;
            }

            /// <summary>
            /// Request tags differ from the response's: the client id is 50 and the id to cancel is
            /// 44.
            /// </summary>
            const string CLIENT_ID = "50";

            const string CANCEL_ORDER_ID = "44";
        }

        public class Response : IPacketParser<CancelOrderResponse[]>
        {
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<CancelOrderResponse[]> Parse(Message message)
            {
                (message).ParseBody();
                // Sized from Count after ParseBody; an empty body gives an empty array.
                CancelOrderResponse[] odrs = new CancelOrderResponse[(message).Count];
                for (int i = 0; i < odrs.Length; i++)
                {
                    DataRow df = (message)[i];
                    // Positional arguments must stay in the constructor's parameter order; several
                    // share a type, so a swap would compile and silently mix fields.
                    odrs[i] = new CancelOrderResponse(
                        df.GetString(ORDER_ID),
                        df.GetString(CANCLE_ORDER_ID),
                        df.GetInt(RESULT_CODE),
                        df.GetString(REMARK),
                        df.GetLong(DEPOSIT_RATE),
                        df.GetBool(DEPOSIT_RATIO),
                        (DepositCountType)df.GetInt(DEPOSIT_TYPE),
                        df.GetLong(POUNDAGE_RATE),
                        df.GetBool(POUNDAGE_RATIO),
                        df.GetString(ORDER_IP),
                        df.GetDate(CANCEL_TIME),
                        df.GetString(CANCEL_IP));
                }
                // The three-argument form sets IsRequest false; IsSuccess follows the header code,
                // not the rows' RESULT_CODE values.
                return new PacketResult<CancelOrderResponse[]>(PacketUtils.MessageType(message), odrs, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }

            private const string ORDER_ID = "11";
            private const string CANCLE_ORDER_ID = "12";
            private const string RESULT_CODE = "93";
            private const string REMARK = "94";
            private const string DEPOSIT_RATE = "15";
            private const string DEPOSIT_RATIO = "16";
            private const string DEPOSIT_TYPE = "17";
            private const string POUNDAGE_RATE = "18";
            private const string POUNDAGE_RATIO = "19";
            private const string ORDER_IP = "20";
            private const string CANCEL_TIME = "28";
            private const string CANCEL_IP = "29";
        }
    }
}
