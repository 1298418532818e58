/*
 * Builds the server-time request and parses its reply. Request.Create sends only the request type
 * and operator id in the header, with no body rows. Response.Parse keeps the response code in the
 * result and, only on success, converts the first row's TIME value with
 * ToolUtils.JavaMillisecondToCShapTicks into a nullable long.
 */
using JALRITIA.Net;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class ServerTime_91
    {
        public static class Request
        {
            public static Message Create(long operatorId)
            {
                // The request type is sent as the decimal text of the RequestType enum's integer
                // value.
                return Packet.CreateRequestMessage(
                    ((int)RequestType.ServerTimeRequest).ToString(),
                    operatorId:operatorId.ToString()
                );
            }
        }

        public class Response : IPacketParser<long?>
        {
            const string TIME = "3";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// Result stays null unless the code equals PacketUtils.Success; on success message[0]
            /// is read, so a successful reply is expected to contain at least one row.
            /// </summary>
            public IPacketResult<long?> Parse(Message message)
            {
                message.ParseBody();
                int responseCode = PacketUtils.ResponseCode(message);
                PacketResult<long?> result = new PacketResult<long?>(PacketUtils.MessageType(message), null, responseCode);
                if (responseCode == PacketUtils.Success)
                    result.Result = ToolUtils.JavaMillisecondToCShapTicks(message[0].GetLong(TIME));
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
