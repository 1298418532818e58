/*
 * Decodes the protocol 63 deposit rate table into a two-level dictionary: rate id maps to sequence
 * number, which maps to DepositRate. Parse builds a DepositRate from each body row and files it
 * under its id. The inner dictionary is created the first time that id appears. Rows are
 * enumerated directly rather than by index, and only the message type goes into the result besides
 * the dictionary.
 */
using System.Collections.Generic;
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class DepositRate_63 {
        /// <summary>
        /// Parses the protocol 63 deposit rate table. Rows are grouped by rate id and keyed by
        /// their sequence number inside the id; a repeated id and seq keeps the last row.
        /// </summary>
        public class Response : IPacketParser<Dictionary<long, Dictionary<int, DepositRate>>> {
            const string ID = "1";
            const string NAME = "2";
            const string SEQ = "3";
            const string BUY = "4";
            const string BUY_RATIO = "5";
            const string SELL = "6";
            const string SELL_RATIO = "7";
            const string TYPE = "8";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<Dictionary<long, Dictionary<int, DepositRate>>> Parse(Message message) {
                message.ParseBody();
                Dictionary<long, Dictionary<int, DepositRate>> dict = new Dictionary<long, Dictionary<int, DepositRate>>();
                foreach (DataRow row in message) {
                    // Buy and sell values are ints and their ratio flags bools. TYPE is cast to
                    // DepositCountType without a range check.
                    DepositRate rate = new DepositRate(
                        row.GetLong(ID),
                        row.GetString(NAME),
                        row.GetInt(SEQ),
                        row.GetInt(BUY),
                        row.GetBool(BUY_RATIO),
                        row.GetInt(SELL),
                        row.GetBool(SELL_RATIO),
                        (DepositCountType)row.GetInt(TYPE)
                        );
                    // For example, rows with id and seq of (7, 1), (7, 2) and (9, 1) give two
                    // outer entries: 7 holding seqs 1 and 2, and 9 holding seq 1. An empty body
                    // gives an empty outer dictionary.
                    Dictionary<int, DepositRate> seqs;
                    if (!dict.TryGetValue(rate.Id, out seqs))
                        dict[rate.Id] = seqs = new Dictionary<int, DepositRate>();
                    // Assigning through the indexer instead of calling Add lets a repeated seq
                    // replace the earlier rate rather than throw.
                    seqs[rate.Seq] = rate;
                }
                return new PacketResult<Dictionary<long, Dictionary<int, DepositRate>>>(PacketUtils.MessageType(message), dict);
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
