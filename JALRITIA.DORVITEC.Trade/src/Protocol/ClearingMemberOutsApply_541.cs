/*
 * Parses the protocol 541 reply listing clearing members' withdrawal applications into
 * ClearingMemberOutsApply records, one per body row, in row order. The fields and keys match the
 * 540 deposit review reply, but no success flag or status is read from the header or the rows.
 */
using System;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class ClearingMemberOutsApply_541
    {
        public class Request : IPacketParser<ClearingMemberOutsApply[]>
        {
            //交易商清算会员出金申请查询出参：

            //541	协议号	541	C4	0	业务协议号
            //id	C10	1	记录序号
            //memberId	C10	1	清算会员代码
            //bankId	C20	1	银行代码C45
            //type	C20	1	类型
            //fund	C20	1	转账金额
            //curId	C20	1	币种代码C4
            //remark	C30	1	备注

            //responseCode	C10	1	返回码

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
                this.Dealer = dealer;
            }

            public IPacketResult<ClearingMemberOutsApply[]> Parse(Message message)
            {
                message.ParseBody();

                // The array is sized from message.Count, so a reply without rows gives an empty
                // array.
                ClearingMemberOutsApply[] outApply = new ClearingMemberOutsApply[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Id, BankId and Fund are read as numbers while the other fields stay strings,
                    // and remark under key "7" is the last field read.
                    outApply[i] = new ClearingMemberOutsApply()
                    {
                        Id = row.GetLong(ID),
                        MemberId = row.GetString(MEMBER_ID),
                        BankId = row.GetLong(BANK_ID),
                        Type = row.GetString(TYPE),
                        Fund = row.GetLong(FUND),
                        CurId = row.GetString(CUR_ID),
                        Remark = row.GetString(REMARK),
                    };
                }

                // The result holds only the message type and the records; no response code is
                // attached.
                return new PacketResult<ClearingMemberOutsApply[]>(PacketUtils.MessageType(message), outApply);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
