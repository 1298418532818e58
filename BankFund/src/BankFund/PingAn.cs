/*
 * Adds a signing-info tab to the bank panel and keeps it current. The signing query is sent when
 * the panel loads and when 刷新 is pressed. OnBankReply routes replies by header field 35: the
 * query's answer is written into lblSign, and the three bank pushes send the query again. FundOut
 * builds a withdrawal from the amount and currency the base panel passes in.
 */
using System.Windows.Forms;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// 平安银行: withdrawal (106) and the member's signing at the bank, queried with 92 when the panel opens and again
    /// whenever the bank reports a signing, a cancellation or a card change (pushes 90623-90625).
    /// </summary>
    internal class PingAn : BankPanel
    {
        /// <summary>
        /// AutoSize lets the label grow to fit the five \r\n-separated lines written for a signed
        /// member.
        /// </summary>
        private readonly Label lblSign = new Label { Name = "lblSign", AutoSize = true };

        public PingAn(ClientShow.OperateParam param) : base(false, true)
        {
            Param = param;
            TableLayoutPanel table = NewTable();
            AddRow(table, "签约信息:", lblSign);
            AddRow(table, string.Empty, NewButton("刷新", "btnSignQuery", (s, e) => QuerySign()));
            AddTab("签约信息", table);
        }

        public ClientShow.OperateParam Param { get; private set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The label stays blank until the reply to this query arrives through OnBankReply.
            QuerySign();
        }

        private void QuerySign()
        {
            Send(PingAnData.SignInQuery(FundMangement.MarketId, FundMangement.OperatorId));
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return PingAnData.FundOut(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }

        protected override bool OnBankReply(Message message, bool isReply)
        {
            switch (message.Header.GetString("35"))
            {
                case PingAnData.SIGN_QUERY:
                    // An empty reply has no record, so the text comes from the header. Field 749
                    // equal to 0 shows 未签约, and any other value shows field 750's text.
                    if (message.IsEmpty)
                        lblSign.Text = message.Header.GetLong("749") == 0 ? "未签约" : message.Header.GetString("750");
                    else
                    {
                        // Only the first record is read. Any further records in the reply are
                        // ignored.
                        PingAnData.Response.SignInfo info = new PingAnData.Response.SignInfo(message[0]);
                        lblSign.Text = string.Format("客户号: {0}\r\n户名: {1}\r\n证件号: {2}\r\n手机: {3}\r\n银行卡: {4}", info.CustId, info.MemberName, info.CertNo, info.Mobile, info.CardNo);
                    }
                    return true;
                // The pushes carry no signing details, so the panel asks again and shows the fresh
                // answer.
                case PingAnData.SIGN_REPORT_MESSAGETYPE:
                case PingAnData.UNSIGN_REPORT_MESSAGETYPE:
                case PingAnData.CHANGE_CARD_MESSAGETYPE:
                    QuerySign();
                    return true;
            }
            // For any other message type it returns false, leaving the message to the caller.
            return false;
        }
    }
}
