/*
 * Builds the protocol 88 request that manually unlocks a quantity of one contract, and parses the
 * reply into its response code. Create puts the contract code and the quantity on a single body
 * row. Parse reads no fields from the reply body.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class LockPositionDelivery_88 {
        public static class Request {
            //交易商手动解锁合约量入参:
            //协议号		88
            //交易所编码	5	2
            //合约代码		C20	1
            //手动解锁量	12	1
            const string CONTRACT_ID = "1";
            const string QTT = "2";

            public static Message Create(string contractId, long qtt, string exchangeId, string @operator) {
                Message message = Packet.CreateRequestMessage("88", exchangeId, null, null, @operator, null);
                DataRow row = message.NewRow();
                row.SetString(CONTRACT_ID, contractId);
                // The quantity is sent as a long, and the layout above allows up to 12 digits.
                row.SetLong(QTT, qtt);
                return message;
            }
        }

        public class Response : IPacketParser<int> {
            //交易商解锁出参:
            //协议号		88
            //交易所编码	5	2
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<int> Parse(Message message) {
                message.ParseBody();
                string operatorId = message.Header.GetString("34");
                int result = PacketUtils.ResponseCode(message);
                // The response code serves as both the result value and the code slot.
                return new PacketResult<int>(PacketUtils.MessageType(message), result, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
