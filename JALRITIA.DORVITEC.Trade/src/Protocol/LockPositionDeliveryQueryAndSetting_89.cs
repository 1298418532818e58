/*
 * Builds and parses two messages for unlocking delivery positions: protocol 89 queries
 * per-contract unlock quantities and protocol 90 sets whether unlocking happens automatically. The
 * 89 request body is a single empty row. Its reply becomes LockPositionDeliveryInfo records
 * holding the contract, the applied quantity and the unlocked quantity. The 90 request carries one
 * flag, and its reply returns that flag as a nullable bool. Both replies attach the response code
 * to the result.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class LockPositionDeliveryQuery_89
    {
        public static class Request
        {
            //       交易商手动解锁合约数量入参:
            // 协议号		89
            // 交易所编码	5	2
            // 合约代码	C20	1
            // 解锁数量	12	1
            const string CONTRACT_ID = "1";
            const string QTT = "2";

            public static Message Create(string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("89", exchangeId, null, null, @operator, null);
                // A body row is added with no fields set, so the request holds only what
                // CreateRequestMessage builds from the protocol number, exchangeId and operator.
                DataRow row = message.NewRow();

                return message;
            }
        }                            

        public class Response : IPacketParser<LockPositionDeliveryInfo[]>
        {
        	//交易商手动解锁合约数量出参:
            // 协议号		89
            // 交易所代码	5	0
            // 合约代码		C20	1
            // 申请解锁数量	12	1
            // 已解锁数量	12	1
            const string CONTRACT_ID = "1";
            const string APPLY_QTT = "2";
            const string LOCK_QTT = "3";
            
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<LockPositionDeliveryInfo[]> Parse(Message message)
            {
                message.ParseBody();
                string operatorId = message.Header.GetString("34");
                int resCode = PacketUtils.ResponseCode(message);

                // There is one record per body row, so an empty reply gives an empty array while
                // the response code still reports the outcome.
                LockPositionDeliveryInfo[] lockDeliveryInfo = new LockPositionDeliveryInfo[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    // Each record is created first and then filled field by field from the row
                    // with the same index.
                    lockDeliveryInfo[i] = new LockPositionDeliveryInfo();
                    DataRow row = message[i];

                    lockDeliveryInfo[i].ContractId = row.GetString(CONTRACT_ID);
                    lockDeliveryInfo[i].ApplyQtt = row.GetLong(APPLY_QTT);
                    lockDeliveryInfo[i].LockQtt = row.GetLong(LOCK_QTT);
                }

                // Passing the response code alongside the records lets callers tell a failed query
                // from a query that returned no contracts.
                return new PacketResult<LockPositionDeliveryInfo[]>(PacketUtils.MessageType(message), lockDeliveryInfo, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }

    internal static class LockPositionDeliverySetting_90
    {
        public static class Request
        {
            //       交易商自动解锁设置入参:
            // 协议号		90
            // 是否自动解锁	2	1

            const string IS_AUTO_CLOSE = "1";

            public static Message Create(bool isAutoClose, string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("90", exchangeId, null, null, @operator, null);
                DataRow row = message.NewRow();
                // The auto-unlock flag is the only body field.
                row.SetBool(IS_AUTO_CLOSE, isAutoClose);
                return message;
            }
        }                            

        public class Response : IPacketParser<bool?>
        {
        	//交易商自动解锁设置出参:
            // 协议号		90
            // 交易所代码	5	0
            // 是否自动解锁	2	1
            
            const string IS_AUTO_CLOSE = "1";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<bool?> Parse(Message message)
            {
                message.ParseBody();
                string operatorId = message.Header.GetString("34");
                bool? res = null;

                // Only the first row is consulted. With no rows, or a first row lacking key "1",
                // the result stays null rather than false, so a missing answer can be told apart
                // from a setting of false.
                if (message.Count > 0 && message[0][IS_AUTO_CLOSE] != null)
                    res = message[0].GetBool(IS_AUTO_CLOSE);

                // The response code is attached alongside the flag.
                return new PacketResult<bool?>(PacketUtils.MessageType(message), res, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
