/*
 * Builds a one-row password change request and reads the reply as a bool that is true only when
 * the header's response code is 0.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    class ChangePassword_10 
    {
        public static class Request
        {
            public static Message Create(string ticket, long operatorId, string oldPassword, string newPassword)
            {
                // The exchange, member and client header fields stay null; the operator id goes
                // into the header as text and into the row as a long.
                Message message = Packet.CreateRequestMessage(10.ToString(), null,
                    null, null, operatorId.ToString(),
                    null);
                (message).NewRow()
                    .SetString(TICKET, ticket)
                    .SetLong(OPERATOR_ID, operatorId)
                    .SetString(PASSWORD, oldPassword)
                    .SetString(NEW_PASSWORD, newPassword);
                return message;
            }

            const string TICKET = "1";

            const string OPERATOR_ID = "2";

            const string PASSWORD = "3";

            const string NEW_PASSWORD = "4";
        }

        public class Response : IPacketParser<bool>
        {
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<bool> Parse(Message message)
            {
                (message).ParseBody();
                // Result and ResponseCode come from the same header value: code 0 gives true and
                // 0, and code 5 gives false and 5.
                return new PacketResult<bool>(PacketUtils.MessageType(message), 0 == PacketUtils.ResponseCode(message), PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
