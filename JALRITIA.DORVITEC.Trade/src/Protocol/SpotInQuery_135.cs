/*
 * Queries spot-in records for an optional member, contract, direction and deposit way, and reads
 * the reply into SpotInInfo objects. Filters are written only when present, while start and limit
 * always are. The reply holds the records in a group under key 104 on the first body row, each
 * mapped to one SpotInInfo with its match, available, total and frozen quantities; with no rows or
 * an empty group the result is null.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SpotInQuery_135
    {
        public static class Request
        {
            private const string MEMBER_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string BUY_DIRECTION = "3";
            private const string DEPOSIT_WAY = "4";
            private const string START = "99";
            private const string LIMIT = "100";

            public static Message Create(
                string memberId,
                string contractId,
                bool? buyDirection,
                bool? depositWay,
                int start,
                int limit,
                string exchangeId,
                string @operator)
            {
                Message message = Packet.CreateRequestMessage("135", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                // Null or empty strings and null booleans are omitted from the row, so a call with
                // only start and limit sends no filter keys.
                if (!string.IsNullOrEmpty(memberId))
                    NewRow.SetString(MEMBER_ID, memberId);
                if (!string.IsNullOrEmpty(contractId))
                    NewRow.SetString(CONTRACT_ID, contractId);
                if (buyDirection.HasValue)
                    NewRow.SetBool(BUY_DIRECTION, buyDirection.Value);
                if (depositWay.HasValue)
                    NewRow.SetBool(DEPOSIT_WAY, depositWay.Value);
                // start and limit are sent unconditionally, including zero values.
                NewRow.SetInt(START, start);
                NewRow.SetInt(LIMIT, limit);
                return message;
            }
        }

        public class Response : IPacketParser<SpotInInfo[]>
        {
            private const string MSG_SEQ_NUM = "34";
            private const string QUERY_GROUP = "104";
            /// <summary>
            /// Keys 1 to 4 match the request keys for the same fields; keys 5 to 8 are quantities,
            /// all read as longs.
            /// </summary>
            private const string MEMBER_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string BUY_DIRECTION = "3";
            private const string DEPOSIT_WAY = "4";
            private const string SPOT_MATCH_QTT = "5";
            private const string SPOT_AVLB_QTT = "6";
            private const string SPOT_TOTAL_QTT = "7";
            private const string SPOT_FRZ_QTT = "8";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<SpotInInfo[]> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                //应答报文
                SpotInInfo[] spotInInfos = null;
                // Only the first body row is inspected, and its group supplies all records.
                if (message.Count > 0)
                {
                    DataGroup group = message[0].GetGroup(QUERY_GROUP);
                    // When the group is null or empty the array stays null instead of zero-length,
                    // so callers check for null before iterating.
                    if (group != null && group.Count > 0)
                    {
                        spotInInfos = new SpotInInfo[group.Count];
                        for (int i = 0; i < group.Count; i++)
                        {
                            DataRow row = group[i];
                            spotInInfos[i] = new SpotInInfo();
                            SpotInInfo spotInInfo = spotInInfos[i];
                            spotInInfo.MemberId = row.GetString(MEMBER_ID);
                            spotInInfo.ContractId = row.GetString(CONTRACT_ID);
                            spotInInfo.BuyDirection = row.GetBool(BUY_DIRECTION);
                            spotInInfo.DepositWay = row.GetBool(DEPOSIT_WAY);
                            spotInInfo.SpotMatchQtt = row.GetLong(SPOT_MATCH_QTT);
                            spotInInfo.SpotAvlbQtt = row.GetLong(SPOT_AVLB_QTT);
                            spotInInfo.SpotTotalQtt = row.GetLong(SPOT_TOTAL_QTT);
                            spotInInfo.SpotFrzQtt = row.GetLong(SPOT_FRZ_QTT);
                        }
                    }
                }
                // The response code is attached in every case, so it can be checked even when
                // Result is null.
                return new PacketResult<SpotInInfo[]>(PacketUtils.MessageType(message), spotInInfos, PacketUtils.ResponseCode(message));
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
