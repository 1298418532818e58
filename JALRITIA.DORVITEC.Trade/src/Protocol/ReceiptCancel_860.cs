/*
 * Decodes a warehouse receipt cancellation reply into ReceiptCancel records, one per body row,
 * with no response code check. The array is sized from the row count after ParseBody, filled field
 * by field from each row and wrapped in a PacketResult with the message type.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class ReceiptCancel_860
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.ReceiptCancel[]>
        {
            const string WRECEIPT_ID = "1";
            const string GOODS_ID = "2";
            const string REGISTER_NUM = "3";
            const string AVAILABLE_NUM = "4";
            const string REAL_NUM = "5";
            const string REMARK = "6";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// 解析回报
            /// </summary>
            /// <param name="message"></param>
            /// <returns></returns>
            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptCancel[]> Parse(Message message)
            {
                message.ParseBody();
                JALRITIA.DORVITEC.Trade.Data.ReceiptCancel[] result = new JALRITIA.DORVITEC.Trade.Data.ReceiptCancel[message.Count];
                // The bound is result.Length, which equals message.Count, so the loop visits every
                // row exactly once.
                for(int i=0;i<result.Length;i++)
                {
                    DataRow row = message[i];
                    // RegisterNum and AvailableNum are read as longs, but RealNum is read as a
                    // double, so the real amount can carry a fraction while the other two cannot.
                    result[i] = new JALRITIA.DORVITEC.Trade.Data.ReceiptCancel
                    {
                        WreceiptId = row.GetString(WRECEIPT_ID),
                        GoodsId = row.GetString(GOODS_ID),
                        RegisterNum = row.GetLong(REGISTER_NUM),
                        AvailableNum = row.GetLong(AVAILABLE_NUM),
                        RealNum = row.GetDouble(REAL_NUM),
                        Remark = row.GetString(REMARK)
                    };
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptCancel[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// Forwards to the typed Parse, so both entry points give the same result.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
