/*
 * Parses a member-withdrawal review message into an array of records, one for each body row.
 * Request parses the body, sizes the array from the row count, and fills each slot from eight
 * keyed values. The non-generic Parse forwards to the typed one.
 */
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #546 MemberOutsReview
    /// </summary>
    static class MemberOutsReview_546
    {
        /// <summary>
        /// #546 MemberOutsReview Request
        /// </summary>
        /// <remarks>
        /// 会员出金复核 请求
        /// </remarks>
        public class Request : IPacketParser<Data.MemberOutsReview[]>
        {
            /// <summary>
            /// These are the keys for the values in a row, and each getter reads its value by these
            /// strings.
            /// </summary>
            const string ID = "1";
            const string MEMBER_ID = "2";
            const string BANK_ID = "3";
            const string TYPE = "4";
            const string FUND = "5";
            const string CUR_ID = "6";
            const string REMARK = "7";
            const string STATUS = "8";

            public Dealer Dealer { get; private set; }
            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// Same rows as MemberInsReview_544, plus a status field. One record per row, and an
            /// empty body gives an empty array.
            /// </summary>
            public IPacketResult<Data.MemberOutsReview[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The array is sized from the row count before the loop, so each index gets
                // exactly one record.
                Data.MemberOutsReview[] results = new Data.MemberOutsReview[message.Count];

                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow row = message[i];

                    results[i] = new Data.MemberOutsReview
                    {
                        Id = row.GetLong(ID),
                        MemberId = row.GetString(MEMBER_ID),
                        BankId = row.GetLong(BANK_ID),
                        Type = row.GetString(TYPE),
                        Fund = row.GetLong(FUND),
                        CurId = row.GetString(CUR_ID),
                        Remark = row.GetString(REMARK),
                        Status = (MemberOutsStates)row.GetInt(STATUS)
                    };
                }

                // The payload here is always an array and never null, even when the body has no
                // rows.
                return new PacketResult<Data.MemberOutsReview[]>(message.MessageType(), results);
            }

            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
