/*
 * Turns a pushed transfer message into FundTransfer records, each holding the outgoing and
 * incoming account, currency, amount, item and remark of one body row. Parse parses the body, maps
 * each row field by field, and returns the array tagged with the message type. The non-generic
 * Parse forwards to the typed one.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed fund transfers between accounts, one record per body row.
    /// </summary>
    internal static class FundTransfer_548
    {
        public class Request : IPacketParser<FundTransfer[]>
        {
            /// <summary>
            /// Keys of the body-row fields, in the order the record's properties are filled.
            /// </summary>
            const string TRANSFER_OUT = "1";
            const string TRANSFER_IN = "2";
            const string CUR_ID = "3";
            const string AMOUNT = "4";
            const string ITEM_ID = "5";
            const string REMARK = "6";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<FundTransfer[]> Parse(Message message)
            {
                message.ParseBody();
                // The array length equals the number of body rows, so no rows gives an empty
                // array.
                FundTransfer[] result = new FundTransfer[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // ItemId comes from a plain int cast to the enum, and C# does not check such
                    // casts, so a code with no named member is still stored.
                    result[i] = new FundTransfer
                    {
                        TransferOut = row.GetString(TRANSFER_OUT),
                        TransferIn = row.GetString(TRANSFER_IN),
                        CurId = row.GetString(CUR_ID),
                        Amount = row.GetLong(AMOUNT),
                        ItemId = (ItemId)row.GetInt(ITEM_ID),
                        Remark = row.GetString(REMARK)
                    };
                }
                return new PacketResult<FundTransfer[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
