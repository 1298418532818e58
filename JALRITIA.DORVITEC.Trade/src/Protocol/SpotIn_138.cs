/*
 * Builds a spot-in request for a contract and quantity and reduces the reply to its response code,
 * returned both as the value and as the code. Identifying fields are added only when present, and
 * the quantity is always written.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotIn_138
    {
        public static class Request
        {
            private const string MEMBER_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string BUY_DIRECTION = "3";
            private const string DEPOSIT_WAY = "4";
            private const string SPOT_IN_QTT = "5";

            /// <summary>
            /// memberId, contractId, buyDirection and depositWay are skipped when null or empty;
            /// qtt has no such check, so zero or a negative value is sent as given.
            /// </summary>
            public static Message Create(
                string memberId,
                string contractId,
                bool? buyDirection,
                bool? depositWay,
                long qtt,
                string exchangeId,
                string @operator)
            {
                // The exchange ID only reaches CreateRequestMessage with type "138"; it is not a
                // body field here, unlike the spot-out request.
                Message message = Packet.CreateRequestMessage("138", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                if (!string.IsNullOrEmpty(memberId))
                    NewRow.SetString(MEMBER_ID, memberId);
                if (!string.IsNullOrEmpty(contractId))
                    NewRow.SetString(CONTRACT_ID, contractId);
                if (buyDirection.HasValue)
                    NewRow.SetBool(BUY_DIRECTION, buyDirection.Value);
                if (depositWay.HasValue)
                    NewRow.SetBool(DEPOSIT_WAY, depositWay.Value);
                NewRow.SetLong(SPOT_IN_QTT, qtt);
                return message;
            }
        }

        public class Response : IPacketParser<int>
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

            public IPacketResult<int> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                int responseCode = PacketUtils.ResponseCode(message);
                // No body row is read; the value is PacketUtils.ResponseCode of the message,
                // passed twice.
                return new PacketResult<int>(PacketUtils.MessageType(message), responseCode, PacketUtils.ResponseCode(message));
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
