/*
 * Parses a member-information reply into one MemberInfo object. Response reads keyed values from
 * the first body row and flattens the nested client-id group into a string array. It passes the
 * values to the MemberInfo constructor and then sets two more properties on the result. Optional
 * flags and the trade mode fall back to false or Normal when their value is missing or empty. The
 * non-generic Parse forwards to the typed one, so callers using either interface get the same
 * result.
 */
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #53 MemberInfo
    /// </summary>
    static class MemberInfo_53
    {
        /// <summary>
        /// #53 MemberInfo Response
        /// </summary>
        /// <remarks>
        /// 会员信息
        /// </remarks>
        public class Response : IPacketParser<MemberInfo>
        {
            /// <summary>
            /// These strings are the keys for the values in a body row, and each getter looks its
            /// value up by them. Changing a constant changes which value fills that MemberInfo
            /// argument.
            /// </summary>
            const string MEMBER_ID = "1";
            const string GROUP_ID = "2";
            const string FULL_NAME = "3";
            const string OFFICE_ADDRESS = "5";
            const string BANK_ID = "7";
            const string BANK_NAME = "8";
            const string BANK_ACCOUNT = "9";
            const string CONTRACTOR = "20";
            const string CONTRACT_TELEPHONE = "22";
            const string CONTRACT_MOBILE = "23";
            const string SERVANT = "34";
            const string MARKET_NAME = "35";
            const string CLIENT_IDS = "38";
            const string TO_ACCOUNT_NAME = "39";
            const string TO_ACCOUNT = "40";
            const string TO_CLIENT_ID = "41";
            const string BANK_ENAME = "42";
            const string BANK_ENAME_ABBR = "43";
            const string CENTER_ACCOUNT_NAME = "44";
            const string CENTER_ACCOUNT = "45";
            const string HAS_PASSWORD = "46";
            const string IS_LARGE_CUSTOMER = "47";
            const string LIMIT_TIME = "48";
            const string MEMBER_TYPE = "99";
            const string IS_T5 = "100";
            const string IS_AUTO_CLOSE = "101";
            /// <summary>
            /// This key is read only inside rows of the CLIENT_IDS group. Its value matching
            /// MEMBER_ID does not clash, because it addresses a different row.
            /// </summary>
            const string CLIENT_ID = "1";
            const string IS_AUTO_SPOTOUT = "102";
            const string IS_AUTO_SPOTMATCH = "103";
            const string IS_AUTO_SPOTIN = "104";
            const string IS_JSBANK_ACCOUNT = "105";
            const string JSBANK_SIGN_BANK_NAME = "106";
            const string JSBANK_SIGN_BANK_BRANCH_CODE = "107";
            const string AXS_MOBILE = "108";
            const string REAL_NAME_DELAY_DAYS = "109";
            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// The result is null when the body is empty. Otherwise every field comes from the
            /// first row alone.
            /// </summary>
            public IPacketResult<MemberInfo> Parse(Net.Message message)
            {
                // The body is parsed first, because IsEmpty and the row indexer below read the
                // body's rows.
                message.ParseBody();

                // The result carries the message type from the start and a null payload, so an
                // empty body returns it unchanged.
                PacketResult<MemberInfo> result = new PacketResult<MemberInfo>(message.MessageType(), null);
                if (!message.IsEmpty)
                {
                    Net.DataRow row = message[0];
                    Net.DataGroup clientGroup = row.GetGroup(CLIENT_IDS);
                    // The array length is taken from the group count, so each group row fills
                    // exactly one slot.
                    string[] clientIds = new string[clientGroup.Count];
                    // Flattens the client group into a plain array. The array length follows the
                    // group count and may be zero.
                    for (int i = 0; i < clientIds.Length; i++) { clientIds[i] = clientGroup[i].GetString(CLIENT_ID); }
                    result.Result = new MemberInfo(row.GetString(MEMBER_ID), row.GetString(GROUP_ID), row.GetString(FULL_NAME), row.GetString(OFFICE_ADDRESS), row.GetInt(BANK_ID),
                        row.GetString(BANK_NAME), row.GetString(BANK_ACCOUNT),
                        row.GetString(CONTRACTOR), row.GetString(CONTRACT_TELEPHONE), row.GetString(CONTRACT_MOBILE),
                        row.GetString(SERVANT), row.GetString(MARKET_NAME), clientIds, row.GetString(TO_ACCOUNT_NAME), row.GetString(TO_ACCOUNT), row.GetString(TO_CLIENT_ID),
                        row.GetString(BANK_ENAME), row.GetString(BANK_ENAME_ABBR), row.GetString(CENTER_ACCOUNT_NAME), row.GetString(CENTER_ACCOUNT),
                        !string.IsNullOrEmpty(row.GetString(HAS_PASSWORD)) && row.GetBool(HAS_PASSWORD),
                        !string.IsNullOrEmpty(row.GetString(IS_LARGE_CUSTOMER)) && row.GetBool(IS_LARGE_CUSTOMER),
                        row.GetString(MEMBER_TYPE),
                        row.GetString(LIMIT_TIME),
                        string.IsNullOrEmpty(row.GetString(IS_T5)) ? TradeMode.Normal : row.GetBool(IS_T5) ? TradeMode.Commodity : TradeMode.Normal,
                        !string.IsNullOrEmpty(row.GetString(IS_AUTO_CLOSE)) && row.GetBool(IS_AUTO_CLOSE),
                        row.GetBool(IS_AUTO_SPOTOUT), row.GetBool(IS_AUTO_SPOTMATCH), row.GetBool(IS_AUTO_SPOTIN),
                        row.GetBool(IS_JSBANK_ACCOUNT), row.GetString(JSBANK_SIGN_BANK_NAME), row.GetString(JSBANK_SIGN_BANK_BRANCH_CODE)
                        );
                    // A null value is replaced with string.Empty, so AxsMobile is never null after
                    // parsing.
                    result.Result.AxsMobile = row.GetString(AXS_MOBILE) ?? string.Empty;
                    // This value is read with GetInt and has no emptiness guard, unlike the
                    // optional flags above.
                    result.Result.RealNameDelayDays = row.GetInt(REAL_NAME_DELAY_DAYS);
                }
                return result;
            }

            /// <summary>
            /// The explicit interface implementation lets the parser be called through the
            /// non-generic IPacketParser. It returns the same object that the typed Parse builds.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
