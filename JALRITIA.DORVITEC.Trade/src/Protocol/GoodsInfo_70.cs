/*
 * Turns a #70 goods query message into an array of Data.GoodsInfo, one element per body row,
 * inside a PacketResult tagged with the message type. The body is parsed first, then each row's
 * fields are read by the numeric string keys declared below.
 */
using System.Net.Sockets;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #70 GoodsInfo
    /// </summary>
    static class GoodsInfo_70
    {
        /// <summary>
        /// #70 GoodsInfo Request
        /// </summary>
        /// <remarks>
        /// 商品查询 请求
        /// </remarks>
        public class Request : IPacketParser<Data.GoodsInfo[]>
        {
            const string EXCHANGE_ID = "1";
            const string GOODS_ID = "2";
            const string GOODS_NAME = "3";
            const string PARENT_ID = "4";
            const string IS_BELONG_BROKER = "5";

            public Dealer Dealer { get; private set; }
            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<Data.GoodsInfo[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The array length follows the row count, so a body with no rows gives an empty
                // array, not null.
                Data.GoodsInfo[] infos = new Data.GoodsInfo[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow row = message[i];
                    // The broker flag is false when its text is null or empty; GetBool is reached
                    // only when text is present.
                    infos[i] = new Data.GoodsInfo(
                        row.GetString(EXCHANGE_ID),
                        row.GetString(GOODS_ID),
                        row.GetString(GOODS_NAME),
                        row.GetString(PARENT_ID),
                        !string.IsNullOrEmpty(row.GetString(IS_BELONG_BROKER)) && row.GetBool(IS_BELONG_BROKER)
                        );
                }

                return new PacketResult<Data.GoodsInfo[]>(message.MessageType(), infos);

            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse, so callers holding
            /// only IPacketParser get the same result.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
