/*
 * Builds the message 161 request and parses its reply. Request.Create makes a request message for
 * the given exchange and operator and adds one row holding the member id. Response.Parse turns
 * each reply row into a FinancingAllotInfo. Unlike the push parsers in this namespace, it also
 * passes the message's response code into the result alongside the rows.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Message 161 queries a member's financing allotment, one row per financing type.
    /// </summary>
    internal static class FinancingAllotQuery_161
    {
        public static class Request
        {
            /// <summary>
            /// Request and Response both use key 1 for the member id, but each keeps its own
            /// constant table.
            /// </summary>
            const string MEMBER_ID = "1";

            public static Message Create(string memberId, string exchangeId, string @operator)
            {
                // Only the message code, exchange id and operator are supplied; the three other
                // arguments are null.
                Message message = Packet.CreateRequestMessage("161", exchangeId, null, null, @operator, null);
                // The body holds exactly one row, and the member id is set on the row NewRow
                // returns.
                message.NewRow().SetString(MEMBER_ID, memberId);
                return message;
            }
        }

        public class Response : IPacketParser<FinancingAllotInfo[]>
        {
            const string MEMBER_ID = "1";
            const string RATE = "2";
            const string ALLOT_AMOUNT_AVLB = "3";
            const string ALLOT_AMOUNT = "4";
            const string FINANCING_TYPE = "5";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            /// <summary>
            /// One FinancingAllotInfo per body row, together with the response code.
            /// </summary>
            public IPacketResult<FinancingAllotInfo[]> Parse(Message message)
            {
                message.ParseBody();
                // Sized from the reply's row count, so a reply with no rows gives an empty array.
                FinancingAllotInfo[] infos = new FinancingAllotInfo[message.Count];
                for (int i = 0; i < infos.Length; i++)
                {
                    DataRow row = message[i];
                    // Rate and both allotment amounts are read as longs, and FinancingType as a
                    // string.
                    infos[i] = new FinancingAllotInfo()
                    {
                        MemberID = row.GetString(MEMBER_ID),
                        Rate = row.GetLong(RATE),
                        AllotAmountAvlb = row.GetLong(ALLOT_AMOUNT_AVLB),
                        AllotAmount = row.GetLong(ALLOT_AMOUNT),
                        FinancingType = row.GetString(FINANCING_TYPE)
                    };
                }
                // The response code is passed in as well, so it reaches the caller even when the
                // array is empty.
                return new PacketResult<FinancingAllotInfo[]>(PacketUtils.MessageType(message), infos, PacketUtils.ResponseCode(message));
            }

            /// <summary>
            /// Explicit non-generic implementation that delegates to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
