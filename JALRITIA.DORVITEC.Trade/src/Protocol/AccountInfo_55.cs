/*
 * Reads an account query reply into AccountInfo objects. Each body row is read for a member ID, a
 * currency ID and twenty-eight long amounts, fetched by string field keys and passed by position
 * to the AccountInfo constructor. The result array is sized from the message count and wrapped in
 * a PacketResult before the loop fills its elements. The non-generic Parse forwards to the typed
 * one.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.Utils;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class AccountInfo_55
    {
        // ======= trade-dealer to JALRITIA, request =======
        // not defined yet

        // JALRITIA to trade-daler, response

        /// <summary>
        /// 账户查询
        /// </summary>
        public class Response : IPacketParser<AccountInfo[]>
        {
            /// <summary>
            /// Each key constant names one field of a body row and is used exactly once in Parse.
            /// </summary>
            private const string MEMBER_ID = "1";
            private const string CUR_ID = "2";
            private const string AVLB_FUND = "3";
            private const string POSITION_OCCP = "4";
            private const string FRZ_ORDER = "5";
            private const string FRZ_DELIVERY = "6";
            private const string FRZ_RISK = "7";//冻结风险
            private const string REALTIME_BALANCE = "8";
            private const string INS = "9";
            private const string OUTS = "10";
            private const string TRADE_POUNDAGE = "11";
            private const string TRADE_POUNDAGE_BACK = "12";
            private const string GOT_PAYMENT = "13";
            private const string GOT_PAYMENT_LEFT = "14";
            private const string PAID_PAYMENT = "15";
            private const string PAID_PAYMENT_LEFT = "16";
            private const string PAYMENT_BACK = "17";
            private const string PAYMENT_FILL = "18";
            private const string PAID_LIQUIDATED = "19";
            private const string GOT_LIQUIDATED = "20";
            private const string CNY_BALANCE = "21";
            private const string DELIVERY_BALANCE = "22";
            private const string MANAGE_FEE = "23";
            private const string ADJUST_FUND = "24";
            private const string FINANCING_FUND = "25";
            private const string DELIVERY_POUNDAGE = "26";
            private const string DELIVERY_POUNDAGE_BACK = "27";
            /// <summary>
            /// Key 28 is skipped: keys run 1 through 27, then continue at 29 through 31.
            /// </summary>
            private const string FUND_ON_WAY = "29";
            private const string POSITION_OCCP_SHOULD = "30";
            private const string NOT_CLOSE_FUND = "31";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            /// <summary>
            /// Parse reads every key from every row; how an absent key reads back depends on
            /// DataRow.GetLong.
            /// </summary>
            public IPacketResult<AccountInfo[]> Parse(Message message)
            {
                message.ParseBody();
                // No response code is attached; the loop then writes into r.Result element by
                // element.
                PacketResult<AccountInfo[]> r = new PacketResult<AccountInfo[]>(PacketUtils.MessageType(message), new AccountInfo[message.Count]);
                for (int i = 0; i < message.Count; ++i)
                {
                    DataRow row = message[i];
                    // Arguments are positional, so their order must match the AccountInfo
                    // constructor; since all but the first two are long, inserting or reordering
                    // one key would compile yet shift every later amount into the wrong property.
                    r.Result[i] = new AccountInfo(row.GetString(MEMBER_ID),
                        row.GetString(CUR_ID),
                        row.GetLong(AVLB_FUND),
                        row.GetLong(POSITION_OCCP),
                        row.GetLong(FRZ_ORDER),
                        row.GetLong(FRZ_DELIVERY),
                        row.GetLong(FRZ_RISK),
                        row.GetLong(REALTIME_BALANCE),
                        row.GetLong(INS),
                        row.GetLong(OUTS),
                        row.GetLong(TRADE_POUNDAGE),
                        row.GetLong(TRADE_POUNDAGE_BACK),
                        row.GetLong(GOT_PAYMENT),
                        row.GetLong(GOT_PAYMENT_LEFT),
                        row.GetLong(PAID_PAYMENT),
                        row.GetLong(PAID_PAYMENT_LEFT),
                        row.GetLong(PAYMENT_BACK),
                        row.GetLong(PAYMENT_FILL),
                        row.GetLong(PAID_LIQUIDATED),
                        row.GetLong(GOT_LIQUIDATED),
                        row.GetLong(CNY_BALANCE),
                        row.GetLong(DELIVERY_BALANCE),
                        row.GetLong(MANAGE_FEE),
                        row.GetLong(ADJUST_FUND),
                        row.GetLong(FINANCING_FUND),
                        row.GetLong(DELIVERY_POUNDAGE),
                        row.GetLong(DELIVERY_POUNDAGE_BACK),
                        row.GetLong(FUND_ON_WAY),
                        row.GetLong(POSITION_OCCP_SHOULD),
                        row.GetLong(NOT_CLOSE_FUND) );
                }
                // With an empty body the result holds a zero-length array.
                return r;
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
