/*
 * Decodes a warehouse receipt freeze or unfreeze reply into ReceiptFrzOrUn records, one per body
 * row, and wraps them in a PacketResult with the message type. Unlike PositionFrzOrUn_881, it sets
 * no exchange id from the message; every field comes from the row itself.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class ReceiptFrzOrUn_882
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn[]>
        {
            const string MEMBER_ID = "1";
            const string GOODS_ID = "2";
            const string CHANGE_NUM = "3";
            const string WRECEIPT = "4";
            const string REMARK = "5";
            const string OPERATE_TYPE = "6";
            const string CLEARING_CLIENT_ID = "7";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn[]> Parse(Message message)
            {
                message.ParseBody();
                JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn[] result = new JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // IsFreeze negates OPERATE_TYPE: true in the row means unfreeze, and false
                    // means freeze. CHANGE_NUM goes into ChangeSum, matching the position
                    // counterpart in PositionFrzOrUn_881.
                    result[i] = new JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn
                    {
                        MemberId = row.GetString(MEMBER_ID),
                        GoodsId = row.GetString(GOODS_ID),
                        ChangeSum = row.GetLong(CHANGE_NUM),
                        WReceipt = row.GetString(WRECEIPT),
                        Remark = row.GetString(REMARK),
                        IsFreeze = !row.GetBool(OPERATE_TYPE),
                        ClearingClientId = row.GetString(CLEARING_CLIENT_ID)
                    };
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptFrzOrUn[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// The non-generic entry point forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
