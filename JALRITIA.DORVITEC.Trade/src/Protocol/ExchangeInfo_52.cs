/*
 * Decodes the protocol 52 exchange list into ExchangeInfo values, each built from four strings:
 * exchange id, name, CUR_ID and TIME_ID. Parse creates the PacketResult first and fills its array
 * in place. The array's length comes from the body row count, so an empty body gives an empty
 * array. The Dealer given to the constructor is only stored.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class ExchangeInfo_52 {
        /// <summary>
        /// Parses the protocol 52 exchange list, one ExchangeInfo per body row.
        /// </summary>
        public class Response : IPacketParser<ExchangeInfo[]> {
            const string EXCHANGE_ID = "1";
            const string NAME = "2";
            const string CUR_ID = "3";
            const string TIME_ID = "4";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<ExchangeInfo[]> Parse(Message message) {
                message.ParseBody();
                PacketResult<ExchangeInfo[]> result = new PacketResult<ExchangeInfo[]>(PacketUtils.MessageType(message), new ExchangeInfo[message.Count]);
                for (int i = 0; i < result.Result.Length; i++) {
                    DataRow row = message[i];
                    // All four fields are strings passed by position, so the compiler would not
                    // catch two of them being swapped. The order must match the ExchangeInfo
                    // constructor.
                    result.Result[i] = new ExchangeInfo(
                        row.GetString(EXCHANGE_ID),
                        row.GetString(NAME),
                        row.GetString(CUR_ID),
                        row.GetString(TIME_ID)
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
