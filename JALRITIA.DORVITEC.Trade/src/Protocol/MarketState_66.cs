/*
 * Parses a #66 market state response into a MarketState array, one element per body row. It uses
 * the same six keys and the same MarketState construction as the #861 change message, so both
 * produce arrays of the same shape. The PacketResult is built first and its array is filled in
 * place.
 */
using System;
using System.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #66 MarketState
    /// </summary>
    static class MarketState_66
    {
        /// <summary>
        /// #66 MarketState Response
        /// </summary>
        /// <remarks>
        /// 市场状态 应答
        /// </remarks>
        public class Response : IPacketParser<MarketState[]>
        {
            const string CONTRACT_ID = "1";
            const string EXCHANGE_ID = "2";
            const string STATE = "3";
            const string PRE_STATE = "4";
            const string RESUME_TIME = "5";
            const string FUSE_STATE = "6";

            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<MarketState[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The array is sized to the row count before the loop, so an empty body gives an
                // empty array.
                PacketResult<MarketState[]> result = new PacketResult<MarketState[]>(message.MessageType(), new MarketState[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow item = message[i];
                    // Resume time becomes null when the indexer returns null for key "5";
                    // otherwise GetDate is used and the value is wrapped in DateTime?.
                    result.Result[i] = new MarketState(
                        item.GetString(CONTRACT_ID),
                        item.GetString(EXCHANGE_ID),
                        item.GetString(STATE),
                        item.GetString(PRE_STATE),
                        item[RESUME_TIME] != null ? new DateTime?(item.GetDate(RESUME_TIME)) : null,
                        item.GetString(FUSE_STATE)
                        );
                }
                return result;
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
