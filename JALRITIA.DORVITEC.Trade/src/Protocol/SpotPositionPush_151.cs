/*
 * Parses spot position rows into SpotPositionInfo objects; only a response parser is defined.
 * Unlike the query replies, the records are the body rows themselves rather than a nested group.
 * Each row maps by keys 1 to 13 to one position with member, client, clearing member, contract,
 * direction, deposit way, market and six quantities. An empty body leaves the result null.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotPositionPush_151
    {
        public class Response : IPacketParser<SpotPositionInfo[]>
        {
            private const string MSG_SEQ_NUM = "34";
            private const string MEMBER_ID = "1";
            private const string CLIENT_ID = "2";
            private const string CLEARING_MEMBER_ID = "3";
            private const string CONTRACT_ID = "4";
            private const string BUY_DIRECTION = "5";
            private const string DEPOSIT_WAY = "6";
            private const string MARKET_ID = "7";
            private const string AVLB_QTT = "8";
            private const string SPOT_DELIVERY_QTT = "9";
            private const string SPOT_MATCH_QTT = "10";
            private const string SPOT_TOTAL_QTT = "11";
            private const string SPOT_AVLB_QTT = "12";
            private const string SPOT_FRZ_QTT = "13";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<SpotPositionInfo[]> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                //应答报文
                SpotPositionInfo[] positionInfos = null;
                // With zero rows the array is not allocated, so Result is null rather than empty,
                // which differs from the account and storage charge parsers.
                if (message.Count > 0)
                {
                    positionInfos = new SpotPositionInfo[message.Count];
                    // The loop bound reads message.Count on each pass, matching the allocated
                    // length.
                    for (int i = 0; i < message.Count; i++)
                    {
                        DataRow row = message[i];
                        positionInfos[i] = new SpotPositionInfo();
                        SpotPositionInfo positionInfo = positionInfos[i];
                        positionInfo.MemberId = row.GetString(MEMBER_ID);
                        positionInfo.ClientId = row.GetString(CLIENT_ID);
                        positionInfo.ClearingMemberId = row.GetString(CLEARING_MEMBER_ID);
                        positionInfo.ContractId = row.GetString(CONTRACT_ID);
                        positionInfo.BuyDirection = row.GetBool(BUY_DIRECTION);
                        positionInfo.DepositWay = row.GetBool(DEPOSIT_WAY);
                        positionInfo.MarketId = row.GetString(MARKET_ID);
                        // AvlbQtt at key 8 and SpotAvlbQtt at key 12 are separate fields; swapping
                        // the constants would still compile since both are long.
                        positionInfo.AvlbQtt = row.GetLong(AVLB_QTT);
                        positionInfo.SpotDeliveryQtt = row.GetLong(SPOT_DELIVERY_QTT);
                        positionInfo.SpotMatchQtt = row.GetLong(SPOT_MATCH_QTT);
                        positionInfo.SpotTotalQtt = row.GetLong(SPOT_TOTAL_QTT);
                        positionInfo.SpotAvlbQtt = row.GetLong(SPOT_AVLB_QTT);
                        positionInfo.SpotFrzQtt = row.GetLong(SPOT_FRZ_QTT);
                    }
                }

                // The response code travels with the result, so a receiver can check it alongside
                // a possibly null array.
                return new PacketResult<SpotPositionInfo[]>(PacketUtils.MessageType(message), positionInfos, PacketUtils.ResponseCode(message));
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
