/*
 * Parses a #861 market state change, delivered as a request, into a MarketState array with one
 * element per body row. Each row gives contract, exchange, current state, previous state, an
 * optional resume time and a fuse state. All of these are strings except the time.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #861 MarketStateChanged
    /// </summary>
    static class MarketStateChanged_861
    {
        /// <summary>
        /// #861 MarketStateChanged Request
        /// </summary>
        /// <remarks>
        /// 市场状态变化 请求
        /// </remarks>
        public class Request : IPacketParser<MarketState[]>
        {
            const string CONTRACT_ID = "1";
            const string EXCHANGE_ID = "2";
            const string STATE = "3";
            const string PRE_STATE = "4";
            const string RESUME_TIME = "5";
            const string FUSE_STATE = "6";

            public Dealer Dealer { get; private set; }
            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<MarketState[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The loop bound is states.Length, which equals message.Count, so an empty body
                // returns an empty array.
                MarketState[] states = new MarketState[message.Count];
                for (int i = 0; i < states.Length; i++)
                {
                    Net.DataRow row = message[i];
                    // Resume time is null when the row indexer returns null for key "5". Otherwise
                    // GetDate reads it and the value is wrapped in DateTime?.
                    states[i] =
                        new MarketState(
                        row.GetString(CONTRACT_ID),
                        row.GetString(EXCHANGE_ID),
                        row.GetString(STATE),
                        row.GetString(PRE_STATE),
                        row[RESUME_TIME] != null ? new DateTime?(row.GetDate(RESUME_TIME)) : null,
                        row.GetString(FUSE_STATE));
                }
                return new PacketResult<MarketState[]>(message.MessageType(), states);
            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
