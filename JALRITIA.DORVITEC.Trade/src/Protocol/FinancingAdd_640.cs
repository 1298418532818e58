/*
 * Decodes a pushed financing loan message into FinancingAdd records, one per body row. Each record
 * carries a member id, financing item id, amount, money type, currency, and a fee with its own
 * currency. Parse fills the array in body row order and pairs it with the message type. The Dealer
 * given to the constructor is only stored.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed financing loans, one record per body row.
    /// </summary>
    internal static class FinancingAdd_640
    {
        public class Request : IPacketParser<FinancingAdd[]>
        {
            /// <summary>
            /// The amount and the fee are separate longs, each with its own currency key (5 and 7),
            /// so the fee's currency is read independently of the loan's.
            /// </summary>
            const string MEMBER_ID = "1";
            const string FINANCING_ITEM_ID = "2";
            const string AMOUNT = "3";
            const string MONY_TYPE = "4";
            const string CUR_ID = "5";
            const string FEE_MONEY = "6";
            const string FEE_CUR_ID = "7";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<FinancingAdd[]> Parse(Message message)
            {
                message.ParseBody();
                FinancingAdd[] result = new FinancingAdd[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // MONY_TYPE is read as a string and copied to MonyType as it stands.
                    result[i] = new FinancingAdd
                    {
                        MemberId = row.GetString(MEMBER_ID),
                        FinancingItemId = row.GetLong(FINANCING_ITEM_ID),
                        Amount = row.GetLong(AMOUNT),
                        MonyType = row.GetString(MONY_TYPE),
                        CurId = row.GetString(CUR_ID),
                        FeeMoney = row.GetLong(FEE_MONEY),
                        FeeCurId = row.GetString(FEE_CUR_ID)
                    };
                }
                // An empty body gives an empty array paired with the message type.
                return new PacketResult<FinancingAdd[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// Explicit non-generic implementation that delegates to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
