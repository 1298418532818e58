/*
 * Parses the protocol 51 reply listing currencies into CurrencyInfo records, one per body row.
 * Each record takes the currency code, name, unit, abbreviation, country and country abbreviation.
 * It also takes the institution adjustment rate and the most recently distributed rate.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class CurrencyInfo_51 {
        public class Response : IPacketParser<CurrencyInfo[]> {

            //交易所代码	EXCHANGE_ID	N	5	0
            //币种代码	CUR_ID	C	4	1
            //币种名称	CUR_NAME	C	20	1
            //币种单位	CUR_UNIT	N	6	1
            //币种缩写	CUR_AB	C	20	1
            //币种所在国家	NATION	C	20	1
            //币种所在国家缩写NATION_AB	C	20	1
            //机构调整比率	EXCHANGE_RATE	N	12	1
            //最近派发比率	EXCHANGE_RATE_LAST	N	12	1
            const string CUR_ID = "1";
            const string CUR_NAME = "2";
            /// <summary>
            /// The unit is read as a string, although the layout above lists it as numeric.
            /// </summary>
            const string CUR_UNIT = "3";
            const string CUR_AB = "4";
            const string NATION = "5";
            const string NATION_AB = "6";
            /// <summary>
            /// Both rates, under keys "7" and "8", are read as doubles.
            /// </summary>
            const string EXCHANGE_RATE = "7";
            const string EXCHANGE_RATE_LAST = "8";


            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<CurrencyInfo[]> Parse(Message message) {
                message.ParseBody();
                PacketResult<CurrencyInfo[]> result = new PacketResult<CurrencyInfo[]>(PacketUtils.MessageType(message), new CurrencyInfo[message.Count]);
                // The loop is bounded by the array length, which was set from message.Count, so
                // each row is visited once.
                for (int i = 0; i < result.Result.Length; i++) {
                    DataRow row = message[i];
                    // Constructor arguments are positional and must match the CurrencyInfo
                    // parameter order.
                    result.Result[i] = new CurrencyInfo(
                        row.GetString(CUR_ID),
                        row.GetString(CUR_NAME),
                        row.GetString(CUR_UNIT),
                        row.GetString(CUR_AB),
                        row.GetString(NATION),
                        row.GetString(NATION_AB),
                        row.GetDouble(EXCHANGE_RATE),
                        row.GetDouble(EXCHANGE_RATE_LAST)
                        );
                }
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
