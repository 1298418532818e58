/*
 * Builds a spot-out request and returns the response code paired with a long read from the reply
 * header. The request adds member, contract, market, direction and deposit way only when given and
 * always writes the quantity. The parser reads no body rows and packs the code and the header
 * value into one DataEventArgs.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotOut_139
    {
        public static class Request
        {
            private const string MEMBER_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string MARKET_ID = "3";
            private const string BUY_DIRECTION = "4";
            private const string DEPOSIT_WAY = "5";
            private const string SPOT_OUT_QTT = "6";

            /// <summary>
            /// Parameter order differs from SpotIn_138: exchangeId sits third, before the booleans,
            /// rather than after qtt.
            /// </summary>
            public static Message Create(
                        string memberId,
                        string contractId,
                        string exchangeId,
                        bool? buyDirection,
                        bool? depositWay,
                        long qtt,
                        string @operator)
            {
                Message message = Packet.CreateRequestMessage("139", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                if (!string.IsNullOrEmpty(memberId))
                    NewRow.SetString(MEMBER_ID, memberId);
                if (!string.IsNullOrEmpty(contractId))
                    NewRow.SetString(CONTRACT_ID, contractId);
                // exchangeId is used twice: as the CreateRequestMessage argument and, when
                // non-empty, as body key 3 under the MARKET_ID name.
                if (!string.IsNullOrEmpty(exchangeId))
                    NewRow.SetString(MARKET_ID, exchangeId);
                if (buyDirection.HasValue)
                    NewRow.SetBool(BUY_DIRECTION, buyDirection.Value);
                if (depositWay.HasValue)
                    NewRow.SetBool(DEPOSIT_WAY, depositWay.Value);
                NewRow.SetLong(SPOT_OUT_QTT, qtt);
                return message;
            }
        }

        public class Response : IPacketParser<DataEventArgs<int, long>>
        {
            private const string MSG_SEQ_NUM = "34";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<DataEventArgs<int, long>> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                int responseCode = PacketUtils.ResponseCode(message);
                // The string and the long both come from header key 34; the long becomes the
                // second value of the DataEventArgs, after the response code.
                long spotOutId = message.Header.GetLong(MSG_SEQ_NUM);
                return new PacketResult<DataEventArgs<int, long>>(PacketUtils.MessageType(message), new DataEventArgs<int, long>(responseCode, spotOutId), PacketUtils.ResponseCode(message));
            }

            #region iplugin
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
            #endregion
        }
    }
}
