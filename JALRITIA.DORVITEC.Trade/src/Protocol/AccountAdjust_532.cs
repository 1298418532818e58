/*
 * Turns a fund adjustment reply into AccountAdjust records, one per body row, reading member,
 * currency, fund amount and remark by string field key. Only the response side is defined. The
 * non-generic IPacketParser.Parse forwards to the typed Parse, so both interfaces share one path.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class AccountAdjust_532
    {
        // ======= trade-dealer to JALRITIA, request =======
        // not defined yet 

        // ======= JALRITIA to trade-daler, response =======
        /// <summary>
        /// 资金调整
        /// </summary>
        public class Response : IPacketParser<AccountAdjust[]>
        {
            private const string MEMBER_ID = "1";
            private const string CUR_ID = "2";
            private const string FUND = "3";
            private const string REMARK = "4";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<AccountAdjust[]> Parse(Message message)
            {
                message.ParseBody();
                // The body is parsed first, then each row becomes the array element at the same
                // index; a count of zero yields an empty array rather than null.
                int cnt = message.Count;
                AccountAdjust[] accountAdj = new AccountAdjust[cnt];
                for (int i = 0; i < cnt; ++i)
                {
                    DataRow row = message[i];
                    accountAdj[i] = new AccountAdjust(row.GetString(MEMBER_ID), row.GetString(CUR_ID), row.GetLong(FUND), row.GetString(REMARK));
                }
                // The result is built without a response code, unlike the parsers here that also
                // pass PacketUtils.ResponseCode.
                return new PacketResult<AccountAdjust[]>(PacketUtils.MessageType(message), accountAdj);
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
