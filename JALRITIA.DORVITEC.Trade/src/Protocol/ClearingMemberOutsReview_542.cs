/*
 * Parses the protocol 542 reply listing clearing members' withdrawals awaiting recheck into
 * ClearingMemberOutsReview records, one per body row. It reads the same seven fields as the 541
 * application reply. It also reads a status under key "8" and casts it to a MemberOutsStates value
 * for each row.
 */
using System;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class ClearingMemberOutsReview_542
    {
        public class Request : IPacketParser<ClearingMemberOutsReview[]>
        {
            //交易商清算会员出金复核查询出参：
            //542	协议号	542	C4	0	业务协议号
            //id	C10	1	记录序号
            //memberId	C10	1	清算会员代码
            //bankId	C20	1	银行代码C45
            //type	C20	1	类型
            //fund	C20	1	转账金额
            //curId	C20	1	币种代码C4
            //remark	C30	1	备注

            //status	N1	1	状态
            //responseCode	C10	1	返回码

            const string ID = "1";
            const string MEMBER_ID = "2";
            const string BANK_ID = "3";
            const string TYPE = "4";
            const string FUND = "5";
            const string CUR_ID = "6";
            const string REMARK = "7";
            /// <summary>
            /// Status is the only field beyond the 541 layout.
            /// </summary>
            const string STATUS = "8";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<ClearingMemberOutsReview[]> Parse(Message message)
            {
                message.ParseBody();

                // There is one slot per body row, so zero rows give an empty array.
                ClearingMemberOutsReview[] outReview = new ClearingMemberOutsReview[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // A status number with no matching MemberOutsStates member still casts without
                    // error, so a record can hold an unnamed enum value.
                    outReview[i] = new ClearingMemberOutsReview()
                    {
                        Id = row.GetLong(ID),
                        MemberId = row.GetString(MEMBER_ID),
                        BankId = row.GetLong(BANK_ID),
                        Type = row.GetString(TYPE),
                        Fund = row.GetLong(FUND),
                        CurId = row.GetString(CUR_ID),
                        Remark = row.GetString(REMARK),
                        Status = (MemberOutsStates)row.GetInt(STATUS),
                    };
                }

                // The result holds only the message type and the records; no response code is
                // attached.
                return new PacketResult<ClearingMemberOutsReview[]>(PacketUtils.MessageType(message), outReview);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
