/*
 * Builds the one-row request that sets a member's financing rate and parses the reply into an int
 * result. Create puts message type 162, the exchange id and the operator in the header. Response
 * keeps the given Dealer so the caller can pass the parsed result to it.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Message 162 sets the rate of a member's financing allotment for one financing type.
    /// </summary>
    internal static class FinancingAllot_162
    {
        public static class Request
        {
            /// <summary>
            /// Column keys of the single body row; the gateway reads the fields by these keys, not
            /// by their position.
            /// </summary>
            const string MEMBER_ID = "1";
            const string RATE = "2";
            const string FINANCING_TYPE = "3";

            public static Message Create(string memberId, long rate, string financingType, string exchangeId, string @operator)
            {
                // The header arguments other than exchange id and operator are left null.
                Message message = Packet.CreateRequestMessage("162", exchangeId, null, null, @operator, null);
                message.NewRow().SetString(MEMBER_ID, memberId).SetLong(RATE, rate).SetString(FINANCING_TYPE, financingType);
                return message;
            }
        }

        public class Response : IPacketParser<int>
        {
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            /// <summary>
            /// The reply carries only its response code, which is also the result value.
            /// </summary>
            public IPacketResult<int> Parse(Message message)
            {
                message.ParseBody();
                int result = PacketUtils.ResponseCode(message);
                return new PacketResult<int>(PacketUtils.MessageType(message), result, result);
            }

            /// <summary>
            /// Callers holding only IPacketParser get the same typed result through this forwarding
            /// call.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
