/*
 * Sends a request with no filter fields and reads back a count and a limit as a SpotAutoSetCount.
 * The object is filled only when the response code equals PacketUtils.Success and at least one
 * body row exists; otherwise the value is null while the code is still returned.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotAutoSetCount_149
    {
        public static class Request
        {
            public static Message Create(string exchangeId, string @operator)
            {
                // Only the type "149", exchange ID and operator go to CreateRequestMessage.
                Message message = Packet.CreateRequestMessage("149", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                return message;
            }
        }

        public class Response : IPacketParser<SpotAutoSetCount>
        {
            private const string MSG_SEQ_NUM = "34";
            private const string SPOT_AUTO_SET_COUNT = "1";
            private const string SPOT_AUTO_SET_LIMIT = "2";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<SpotAutoSetCount> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                int responseCode = PacketUtils.ResponseCode(message);
                //应答报文
                SpotAutoSetCount autoSetCount = null;
                // Both conditions must hold: a success reply with no rows, or any other code,
                // yields null. Only the first row is read.
                if (responseCode == PacketUtils.Success && message.Count > 0)
                {
                    DataRow row = message[0];
                    autoSetCount = new SpotAutoSetCount();
                    autoSetCount.Count = row.GetInt(SPOT_AUTO_SET_COUNT);
                    autoSetCount.Limit = row.GetInt(SPOT_AUTO_SET_LIMIT);
                }
                // The response code is attached whether or not the object was built.
                return new PacketResult<SpotAutoSetCount>(PacketUtils.MessageType(message), autoSetCount, PacketUtils.ResponseCode(message));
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
