/*
 * Sends a member's three automatic spot settings and reduces the reply to its response code. The
 * request writes the member ID and all three booleans unconditionally, and the parser returns the
 * same code both as the result value and as the response code.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotAutoSet_150
    {
        public static class Request
        {
            private const string MEMBER_ID = "1";
            private const string SPOT_OUT_AUTO = "2";
            private const string SPOT_MATCH_AUTO = "3";
            private const string SPOT_IN_AUTO = "4";

            /// <summary>
            /// No argument is optional here: a null memberId is still passed to SetString and every
            /// flag is sent, so callers supply the full setting each time.
            /// </summary>
            public static Message Create(string memberId, bool spotOutAuto, bool spotMatchAuto, bool spotInAuto, string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("150", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                NewRow.SetString(MEMBER_ID, memberId);
                NewRow.SetBool(SPOT_OUT_AUTO, spotOutAuto);
                NewRow.SetBool(SPOT_MATCH_AUTO, spotMatchAuto);
                NewRow.SetBool(SPOT_IN_AUTO, spotInAuto);
                return message;
            }
        }

        public class Response : IPacketParser<int>
        {
            private const string MSG_SEQ_NUM = "34";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<int> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                int responseCode = PacketUtils.ResponseCode(message);
                // The value is the response code itself, so comparing it with PacketUtils.Success,
                // as the count parser does, separates success from failure.
                return new PacketResult<int>(PacketUtils.MessageType(message), responseCode, PacketUtils.ResponseCode(message));
            }

            #region iplugin
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
            #endregion
        }
    }
}
