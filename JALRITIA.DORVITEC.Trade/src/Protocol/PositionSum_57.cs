/*
 * Decodes a position summary reply into PositionSum records, but only when the reply's response
 * code equals PacketUtils.Success. The PacketResult is created first with a null Result; on
 * success it is replaced by an array holding one PositionSum per body row. Each record is built
 * from twenty-three row fields, passed in a fixed order to the PositionSum constructor.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class PositionSum_57
    {
        public class Response : IPacketParser<PositionSum[]>
        {
            const string CLIENT_ID = "1";
            const string CLEARING_CLIENT_ID = "2";
            const string EXCHANGE_ID = "3";
            const string CONTRACT_ID = "4";
            const string BUY_DIRECTION = "5";
            const string DEPOSIT_WAY = "6";
            const string TOTAL_QTT = "7";
            const string TODAY_TOTAL_QTT = "8";
            const string TOTAL_COST = "9";
            const string AVLB_QTT = "10";
            const string AVLB_QTT_TODAY = "11";
            const string DEPOSIT_SUM = "12";
            const string FRZ_TRANSFER = "13";
            const string FRZ_DELIVERY = "14";
            const string FRZ_RISK = "15";
            const string FRZ_TODAY = "16";
            const string FRZ_OLD = "17";
            const string BALANCE = "18";
            const string DELIVERY_QTT = "19";
            const string LOCK_QTT = "21";
            const string AVLB_QTT_T5 = "23";
            const string TRANS_DELIVERY_QTT = "24";
            const string SPOT_AVLB_QTT = "27";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<PositionSum[]> Parse(Message message)
            {
                message.ParseBody();

                // The code is read after ParseBody, and it decides whether any rows are decoded at
                // all.
                int responseCode = PacketUtils.ResponseCode(message);
                // Result starts as null, and it stays null for any non-success code, so callers
                // must test for null rather than for an empty array.
                PacketResult<PositionSum[]> result = new PacketResult<PositionSum[]>(PacketUtils.MessageType(message),
                    null);
                if (responseCode == PacketUtils.Success)
                {
                    // On success, the array length equals the row count, so a successful reply
                    // with no rows yields an empty array rather than null.
                    result.Result = new PositionSum[message.Count];
                    for (int i = 0; i < message.Count; i++)
                    {
                        DataRow row = message[i];

                        // Arguments are positional, so their order must match the PositionSum
                        // constructor; all values after the two direction flags are read as longs,
                        // including TOTAL_COST and BALANCE.
                        result.Result[i] = new PositionSum(
                            row.GetString(CLIENT_ID),
                            row.GetString(CLEARING_CLIENT_ID),
                            row.GetString(EXCHANGE_ID),
                            row.GetString(CONTRACT_ID),
                            row.GetBool(BUY_DIRECTION),
                            row.GetBool(DEPOSIT_WAY),
                            row.GetLong(TOTAL_QTT),
                            row.GetLong(TODAY_TOTAL_QTT),
                            row.GetLong(TOTAL_COST),
                            row.GetLong(AVLB_QTT),
                            row.GetLong(AVLB_QTT_TODAY),
                            row.GetLong(DEPOSIT_SUM),
                            row.GetLong(FRZ_TRANSFER),
                            row.GetLong(FRZ_DELIVERY),
                            row.GetLong(FRZ_RISK),
                            row.GetLong(FRZ_TODAY),
                            row.GetLong(FRZ_OLD),
                            row.GetLong(BALANCE),
                            row.GetLong(DELIVERY_QTT),
                            row.GetLong(LOCK_QTT),
                            row.GetLong(AVLB_QTT_T5),
                            row.GetLong(TRANS_DELIVERY_QTT),
                            row.GetLong(SPOT_AVLB_QTT)
                        );
                    }
                }
                return result;
            }

            /// <summary>
            /// Forwards to the typed Parse, so the non-generic caller also gets null Result on
            /// failure.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
