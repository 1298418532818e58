/*
 * Reads pushed fund freeze and unfreeze rows into FundFrzOrUn records, one record per body row.
 * The parser folds the operate type into the sign of FundSum, so the record has no separate
 * direction field. The message type from PacketUtils travels with the array, and the non-generic
 * interface method hands off to the typed Parse.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed fund freeze and unfreeze records.
    /// </summary>
    internal static class FundFrzOrUn_880
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn[]>
        {
            /// <summary>
            /// Body-row field keys: each names the column one record property is read from.
            /// </summary>
            const string MEMBER_ID = "1";
            const string CUR_ID = "2";
            const string CHANGE_NUM = "3";
            const string REMARK = "4";
            const string OPERATE_TYPE = "5";
            const string CLEARING_CLIENT_ID = "6";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn[]> Parse(Message message)
            {
                message.ParseBody();
                // One record per body row, in row order; an empty body gives an empty array.
                JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn[] result = new JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // As for positions and receipts, operate type 0 freezes and 1 unfreezes; a
                    // freeze is passed on as a negative sum.
                    long change = row.GetLong(CHANGE_NUM);
                    // FundSum keeps the change as it is when GetBool reads the operate-type field
                    // as true, and negates it otherwise. For example, a change of 500 becomes 500
                    // or -500, so a consumer can add FundSum to a balance without checking the
                    // direction.
                    result[i] = new JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn
                    {
                        MemberId = row.GetString(MEMBER_ID),
                        CurId = row.GetString(CUR_ID),
                        FundSum = row.GetBool(OPERATE_TYPE) ? change : -change,
                        Remark = row.GetString(REMARK),
                        ClearingClientId = row.GetString(CLEARING_CLIENT_ID)
                    };
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.FundFrzOrUn[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// The explicit interface implementation lets callers that hold only IPacketParser get
            /// the same typed result.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
