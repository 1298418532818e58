/*
 * Turns a pushed message into an array of FinancingBack records, one for each body row. Parse
 * parses the body, fills each record from that row's numbered fields, and tags the result with the
 * message type that PacketUtils reads from the message. The non-generic IPacketParser.Parse hands
 * off to the typed Parse, so both paths give the same result.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed financing repayments, one record per body row.
    /// </summary>
    internal static class FinancingBack_642
    {
        public class Request : IPacketParser<FinancingBack[]>
        {
            /// <summary>
            /// Field keys of a body row; each constant names the column that one property is read
            /// from.
            /// </summary>
            const string ID = "1";
            const string MEMBER_ID = "2";
            const string FINANCING_ITEM_ID = "3";
            const string AMOUNT = "4";
            const string MONY_TYPE = "5";
            const string CUR_ID = "6";
            const string FEE_CUR_ID = "7";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<FinancingBack[]> Parse(Message message)
            {
                message.ParseBody();
                // The array is sized after the body is parsed, with one slot per row, so a body
                // with no rows gives an empty array rather than null.
                FinancingBack[] result = new FinancingBack[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    result[i] = new FinancingBack
                    {
                        Id = row.GetLong(ID),
                        MemberId = row.GetString(MEMBER_ID),
                        FinancingItemId = row.GetLong(FINANCING_ITEM_ID),
                        Amount = row.GetLong(AMOUNT),
                        MonyType = row.GetString(MONY_TYPE),
                        CurId = row.GetString(CUR_ID),
                        FeeCurId = row.GetString(FEE_CUR_ID)
                    };
                }
                // The result carries the message type next to the records so that the receiver can
                // tell which push produced them.
                return new PacketResult<FinancingBack[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
