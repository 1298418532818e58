/*
 * Decodes the protocol 64 fee rate table into a dictionary from rate id to a dictionary from
 * ItemId to FeeRate. Each body row becomes a FeeRate, filed first under its id and then under its
 * item. The inner dictionary is created on the first row seen for that id. The shape follows
 * DepositRate_63, with the charged item as the inner key in place of a sequence number.
 */
using System.Collections.Generic;
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class FeeRate_64 {
        /// <summary>
        /// Parses the protocol 64 fee rate table. Rows are grouped by rate id and keyed by the
        /// item they charge; a repeated id and item keeps the last row.
        /// </summary>
        public class Response : IPacketParser<Dictionary<long, Dictionary<ItemId, FeeRate>>> {
            const string ID = "1";
            const string NAME = "2";
            const string ITEM_ID = "3";
            const string BUY = "4";
            const string BUY_RATIO = "5";
            const string SELL = "6";
            const string SELL_RATIO = "7";
            const string VALUE = "8";
            const string UNIT = "9";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<Dictionary<long, Dictionary<ItemId, FeeRate>>> Parse(Message message) {
                message.ParseBody();
                Dictionary<long, Dictionary<ItemId, FeeRate>> dict = new Dictionary<long, Dictionary<ItemId, FeeRate>>();
                foreach (DataRow row in message) {
                    // ITEM_ID is cast to ItemId without a check, so a code with no enum name still
                    // becomes its own inner key. VALUE is read as a long and UNIT as a string.
                    FeeRate rate = new FeeRate(
                        row.GetLong(ID),
                        row.GetString(NAME),
                        (ItemId)row.GetInt(ITEM_ID),
                        row.GetInt(BUY),
                        row.GetBool(BUY_RATIO),
                        row.GetInt(SELL),
                        row.GetBool(SELL_RATIO),
                        row.GetLong(VALUE),
                        row.GetString(UNIT)
                        );
                    // For example, rows with id and item code of (3, 1), (3, 2) and (3, 1) give
                    // one outer entry 3 holding two items. The second row with item 1 replaces the
                    // first.
                    Dictionary<ItemId, FeeRate> items;
                    if (!dict.TryGetValue(rate.Id, out items))
                        dict[rate.Id] = items = new Dictionary<ItemId, FeeRate>();
                    // The indexer rather than Add is what lets a repeated item overwrite the
                    // earlier rate without throwing.
                    items[rate.ItemId] = rate;
                }
                return new PacketResult<Dictionary<long, Dictionary<ItemId, FeeRate>>>(PacketUtils.MessageType(message), dict);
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
