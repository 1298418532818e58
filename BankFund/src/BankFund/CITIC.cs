/*
 * Adds a withdrawal-password row to the transfer tab and a separate tab for signing on, signing
 * off and checking the balance. All three of those buttons send the sign password through the base
 * Send. Deposits ignore the chosen currency; withdrawals refuse to build without the withdrawal
 * password. OnBankReply handles the sign and balance replies. After a successful sign-on it raises
 * InvokeClient with ClientID, and after a successful sign-off with an empty string. Every other
 * reply is left to the base panel.
 */
using System;
using System.Windows.Forms;
using JALRITIA;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// 中信银行: signing on (121) and off (122), the bank balance (123), deposit (124) and withdrawal (125); signing,
    /// the balance and withdrawals take the bank password.
    /// </summary>
    internal class CITIC : BankPanel
    {
        private readonly TextBox txtOutPassword = NewPassword("txtOutPassword");
        private readonly TextBox txtSignPassword = NewPassword("txtSignPassword");
        private readonly TextBox txtSignRemark = new TextBox { Name = "txtSignRemark", Dock = DockStyle.Fill };
        private readonly Label lblBalance = new Label { Name = "lblBalance", AutoSize = true };

        /// <summary>Raised with the client id after signing on, and with an empty one after signing off.</summary>
        public event EventHandler<DataEventArgs<string>> InvokeClient;

        public CITIC(string clientId) : base(true, true)
        {
            ClientID = clientId;
            // This row is appended after the base's result row, so it appears at the bottom of the
            // transfer tab.
            AddRow(fundTable, "出金密码:", txtOutPassword);
            TableLayoutPanel table = NewTable();
            AddRow(table, "银行密码:", txtSignPassword);
            AddRow(table, "备注:", txtSignRemark);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(NewButton("签约", "btnSignOn", (s, e) => Send(CITICData.SignOn(FundMangement.MarketId, FundMangement.OperatorId, txtSignPassword.Text, txtSignRemark.Text))));
            buttons.Controls.Add(NewButton("解约", "btnSignOff", (s, e) => Send(CITICData.SignOff(FundMangement.MarketId, FundMangement.OperatorId, txtSignPassword.Text, txtSignRemark.Text))));
            buttons.Controls.Add(NewButton("查询余额", "btnBalance", (s, e) => Send(CITICData.FundQuery(FundMangement.MarketId, FundMangement.OperatorId, txtSignPassword.Text))));
            AddRow(table, string.Empty, buttons);
            AddRow(table, "银行余额:", lblBalance);
            AddTab("签约/余额", table);
        }

        public string ClientID { get; private set; }

        private static TextBox NewPassword(string name)
        {
            return new TextBox { Name = name, UseSystemPasswordChar = true, Dock = DockStyle.Fill };
        }

        protected override Message FundIn(long amount, string curId, string remark)
        {
            // The curId argument is not passed on; only amount and remark reach the request.
            return CITICData.FundIn(FundMangement.MarketId, amount, remark, FundMangement.OperatorId);
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            // Returning null makes the base Transfer stop without sending or recording anything.
            if (string.IsNullOrEmpty(txtOutPassword.Text))
            {
                MessageBox.Show("请输入出金密码!");
                return null;
            }
            return CITICData.FundOut(FundMangement.MarketId, amount, txtOutPassword.Text, remark, FundMangement.OperatorId);
        }

        protected override bool OnBankReply(Message message, bool isReply)
        {
            bool success = message.Header.GetLong("749") == 0;
            switch (message.Header.GetString("35"))
            {
                case CITICData.CITIC_SIGN_ON_MESSAGETYPE:
                case CITICData.CITIC_SIGN_OFF_MESSAGETYPE:
                    // One case serves both message types; this flag picks the caption and the
                    // client id passed to listeners.
                    bool on = message.Header.GetString("35") == CITICData.CITIC_SIGN_ON_MESSAGETYPE;
                    ShowResult(message, on ? "签约" : "解约");
                    // Listeners hear about sign-on or sign-off only on success, and only when
                    // someone subscribed.
                    if (success && InvokeClient != null)
                        InvokeClient(this, new DataEventArgs<string>(on ? ClientID : string.Empty));
                    return true;
                case CITICData.CITIC_FUND_QUERY_MESSAGETYPE:
                    // On success with at least one row, the first row supplies the FUND, AVA_FUND
                    // and GET_FUND amounts, each converted for display. A failure or an empty
                    // reply shows the outcome instead.
                    if (success && !message.IsEmpty)
                        lblBalance.Text = string.Format("账面余额 {0}  可用余额 {1}  应收 {2}",
                            UtilClass.MoneyTransfer.StorageToAccountDisplay(message[0].GetLong(CITICData.Response.FUND)),
                            UtilClass.MoneyTransfer.StorageToAccountDisplay(message[0].GetLong(CITICData.Response.AVA_FUND)),
                            UtilClass.MoneyTransfer.StorageToAccountDisplay(message[0].GetLong(CITICData.Response.GET_FUND)));
                    else
                        ShowResult(message, "查询");
                    return true;
            }
            // Returning false lets the base panel handle transfer, query and cancel replies.
            return false;
        }
    }
}
