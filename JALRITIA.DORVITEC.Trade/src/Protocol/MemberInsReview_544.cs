/*
 * Parses a #544 member funds review message into Data.MemberInsReview objects, one per body row,
 * and wraps them in a PacketResult tagged with the message type. Id, BankId and Fund are read as
 * long integers. Member, type, currency and remark are read as strings.
 */
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #544 MemberInsReview
    /// </summary>
    static class MemberInsReview_544
    {
        /// <summary>
        /// #544 MemberInsReview Request
        /// </summary>
        /// <remarks>
        /// 会员出入金复核 请求
        /// </remarks>
        public class Request : IPacketParser<Data.MemberInsReview[]>
        {
            /// <summary>
            /// Row field keys "1" to "7", each passed to the row getters in Parse.
            /// </summary>
            const string ID = "1";
            const string MEMBER_ID = "2";
            const string BANK_ID = "3";
            const string TYPE = "4";
            const string FUND = "5";
            const string CUR_ID = "6";
            const string REMARK = "7";

            public Dealer Dealer { get; private set; }
            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<Data.MemberInsReview[]> Parse(Net.Message message)
            {
                message.ParseBody();

                // The array is sized to the row count, so a body with no rows gives an empty
                // array.
                Data.MemberInsReview[] results = new Data.MemberInsReview[message.Count];

                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow row = message[i];

                    // Values are set through an object initializer, so any property of
                    // MemberInsReview not listed here keeps its default value.
                    results[i] = new Data.MemberInsReview
                    {
                        Id = row.GetLong(ID),
                        MemberId = row.GetString(MEMBER_ID),
                        BankId = row.GetLong(BANK_ID),
                        Type = row.GetString(TYPE),
                        Fund = row.GetLong(FUND),
                        CurId = row.GetString(CUR_ID),
                        Remark = row.GetString(REMARK)
                    };
                }

                return new PacketResult<Data.MemberInsReview[]>(message.MessageType(), results);
            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
