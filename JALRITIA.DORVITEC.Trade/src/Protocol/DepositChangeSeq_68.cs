using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    /// <summary>
    /// Decodes a protocol 68 message into DepositChangeSeq values. Each value pairs an exchange id
    /// and a contract id with an int sequence number from the same row. Parse creates the
    /// PacketResult before reading any rows and fills its Result array in place. That array's
    /// length, taken from the body row count, bounds the loop.
    /// </summary>
    internal static class DepositChangeSeq_68 {
        /// <summary>
        /// Parses the protocol 68 list of deposit change sequence numbers, one per exchange and
        /// contract.
        /// </summary>
        public class Response : IPacketParser<DepositChangeSeq[]> {
            const string EXCHANGE_ID = "1";
            const string CONTRACT_ID = "2";
            const string SEQ = "3";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<DepositChangeSeq[]> Parse(Message message) {
                message.ParseBody();
                // The result wraps an array sized from the row count, and the loop writes straight
                // into it. An empty body returns an empty array.
                PacketResult<DepositChangeSeq[]> result = new PacketResult<DepositChangeSeq[]>(PacketUtils.MessageType(message), new DepositChangeSeq[message.Count]);
                for (int i = 0; i < result.Result.Length; i++) {
                    DataRow row = message[i];
                    // Nothing checks for repeated exchange and contract pairs, so every row
                    // appears in the array, duplicates included.
                    result.Result[i] = new DepositChangeSeq(
                        row.GetString(EXCHANGE_ID),
                        row.GetString(CONTRACT_ID),
                        row.GetInt(SEQ)
                        );
                }
                return result;
            }

            /// <summary>
            /// Explicit non-generic implementation that delegates to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
