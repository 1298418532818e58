/*
 * Decodes a pushed financing record message into FinancingInfo objects, one per body row. Each is
 * set through an object initializer from seven keyed fields. Neither the exchange id nor the
 * response code of the message is read; only the message type goes into the result with the array.
 * The Dealer given to the constructor is only stored, and the non-generic Parse forwards to the
 * typed one.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed financing records of the newer layout, one FinancingInfo per body row.
    /// FinancingBack_1266 carries the same rows.
    /// </summary>
    internal static class FinancingAdd_1265
    {
        public class Request : IPacketParser<FinancingInfo[]>
        {
            /// <summary>
            /// These keys differ from FinancingAdd_640: here key 1 is the financing id and the
            /// member id is key 2. Rows of one layout cannot be read with the other's keys.
            /// </summary>
            const string FINANCING_ID = "1";
            const string MEMBER_ID = "2";
            const string CUR_ID = "3";
            const string AMOUNT = "4";
            const string TYPE = "5";
            const string OPERATOR_ID = "6";
            const string REMARK = "7";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<FinancingInfo[]> Parse(Message message)
            {
                message.ParseBody();
                FinancingInfo[] result = new FinancingInfo[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // TYPE is kept as a string rather than an enum, and OPERATOR_ID is read as a
                    // long.
                    result[i] = new FinancingInfo
                    {
                        FinancingId = row.GetLong(FINANCING_ID),
                        MemberId = row.GetString(MEMBER_ID),
                        CurId = row.GetString(CUR_ID),
                        Amount = row.GetLong(AMOUNT),
                        Type = row.GetString(TYPE),
                        OperatorId = row.GetLong(OPERATOR_ID),
                        Remark = row.GetString(REMARK)
                    };
                }
                // Records keep body row order and are paired with the message type.
                return new PacketResult<FinancingInfo[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
