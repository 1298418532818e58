/*
 * Decodes a receipt holdings reply into ReceiptInfo records, one per body row, with no response
 * code check. The result array is placed in the PacketResult first and then filled in place. Each
 * record takes a member id, a goods id and seven quantity figures, all read as longs.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class ReceiptInfo_56
    {
        public class Response : IPacketParser<ReceiptInfo[]>
        {
            const string MEMBER_ID = "1";
            const string GOODS_ID = "2";
            const string TOTAL_QTT = "3";
            const string AVLB_QTT = "4";
            const string FRZ_ORDER = "5";
            const string FRZ_RISK = "6";
            const string POSITION_OCCP = "7";
            const string FRZ_DELIVERY = "8";
            const string DELIVERIED_QTT = "9";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<ReceiptInfo[]> Parse(Message message)
            {
                message.ParseBody();
                // The array is created inside the result, so the loop below writes directly into
                // result.Result, and an empty body gives an empty array.
                PacketResult<ReceiptInfo[]> result = new PacketResult<ReceiptInfo[]>(PacketUtils.MessageType(message),
                    new ReceiptInfo[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Arguments are positional and must keep the ReceiptInfo constructor's order;
                    // they run from total and available quantity through the frozen, occupied and
                    // delivered figures.
                    result.Result[i] = new ReceiptInfo(
                        row.GetString(MEMBER_ID),
                        row.GetString(GOODS_ID),
                        row.GetLong(TOTAL_QTT),
                        row.GetLong(AVLB_QTT),
                        row.GetLong(FRZ_ORDER),
                        row.GetLong(FRZ_RISK),
                        row.GetLong(POSITION_OCCP),
                        row.GetLong(FRZ_DELIVERY),
                        row.GetLong(DELIVERIED_QTT)
                    );
                }
                return result;
            }

            /// <summary>
            /// Forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
