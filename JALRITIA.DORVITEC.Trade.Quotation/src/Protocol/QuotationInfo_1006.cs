/*
 * Turns a 1006 push into QuotationInfo objects, one per body row. A Response is created with the
 * depth level count. Parse parses the body, reads each row's scalar fields by fixed string tags,
 * and calls Levels twice per row to build the buy and sell depth from tags computed as base plus
 * level. The Level given at construction fixes the length of every Buy and Sell array, whatever
 * the row holds.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// Message 1006 pushes quotes, one body row per contract. Depth level i (from 1) carries its
    /// buy price and quantity in tags 100+i and 110+i, and its sell price and quantity in 120+i
    /// and 130+i, so up to ten levels fit.
    /// </summary>
    static class QuotationInfo_1006
    {
        public class Response
        {
            /// <summary>
            /// Scalar tags are the strings each row is looked up by; in Parse, each one maps to
            /// exactly one QuotationInfo property.
            /// </summary>
            private const string EXCHANGE_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string CONTRACT_NAME = "3";
            private const string SEQUENCE = "4";
            private const string DATE_TIME = "5";
            private const string DATE_TIME_TICKS = "6";
            private const string OPEN = "7";
            private const string HIGH = "8";
            private const string LOW = "9";
            private const string NEW = "10";
            private const string LAST_CLOSE = "11";
            private const string AVERAGE = "12";
            private const string VOLUME = "13";
            private const string AMOUNT = "14";
            private const string POSITION = "15";
            private const string QTT = "16";
            private const string DOWN_LIMIT = "17";
            private const string UP_LIMIT = "18";
            private const string BALANCE_PRICE = "19";
            private const string BASE_PRICE = "20";
            private const string LAST_POSITION = "21";
            /// <summary>
            /// The depth tag bases are ints because the tag is computed: level 3 on the buy side
            /// reads price tag "103" and quantity tag "113".
            /// </summary>
            private const int BUY_PRICE = 100;
            private const int BUY_QTT = 110;
            private const int SELL_PRICE = 120;
            private const int SELL_QTT = 130;

            /// <summary>
            /// 行情档位数
            /// </summary>
            public int Level { get; private set; }

            /// <summary>
            /// A Level of 0 yields empty Buy and Sell arrays; a negative value fails when Levels
            /// sizes its array.
            /// </summary>
            public Response(int level)
            {
                this.Level = level;
            }

            /// <summary>
            /// Every quote gets exactly Level buy and Level sell levels; a level the row does not
            /// carry reads as price and quantity 0.
            /// </summary>
            public QuotationInfo[] Parse(Message message)
            {
                // The body is parsed before Count is read, and the result array has one slot per
                // row, in row order.
                message.ParseBody();
                QuotationInfo[] infos = new QuotationInfo[message.Count];
                for (int i = 0; i < infos.Length; i++)
                {
                    DataRow row = message[i];
                    infos[i] = new QuotationInfo()
                    {
                        ExchangeId = row.GetString(EXCHANGE_ID),
                        ContractId = row.GetString(CONTRACT_ID),
                        ContractName = row.GetString(CONTRACT_NAME),
                        Sequence = row.GetLong(SEQUENCE),
                        DateTime = row.GetInt(DATE_TIME),
                        DateTimeTicks = row.GetLong(DATE_TIME_TICKS),
                        Open = row.GetLong(OPEN),
                        High = row.GetLong(HIGH),
                        Low = row.GetLong(LOW),
                        New = row.GetLong(NEW),
                        LastClose = row.GetLong(LAST_CLOSE),
                        Average = row.GetLong(AVERAGE),
                        Volume = row.GetLong(VOLUME),
                        Amount = row.GetLong(AMOUNT),
                        Position = row.GetLong(POSITION),
                        Qtt = row.GetLong(QTT),
                        DownLimit = row.GetLong(DOWN_LIMIT),
                        UpLimit = row.GetLong(UP_LIMIT),
                        BalancePrice = row.GetLong(BALANCE_PRICE),
                        BasePrice = row.GetLong(BASE_PRICE),
                        LastPosition = row.GetLong(LAST_POSITION),
                        Buy = Levels(row, BUY_PRICE, BUY_QTT),
                        Sell = Levels(row, SELL_PRICE, SELL_QTT)
                    };
                }
                return infos;
            }

            private long[][] Levels(DataRow row, int priceTag, int qttTag)
            {
                // Entry i holds level i + 1 as a two-element array, price first and quantity
                // second; with Level 2 the sell side reads tags 121/131 and 122/132.
                long[][] levels = new long[Level][];
                for (int i = 0; i < Level; i++)
                    levels[i] = new long[] { row.GetLong((priceTag + i + 1).ToString()), row.GetLong((qttTag + i + 1).ToString()) };
                return levels;
            }
        }
    }
}
