/*
 * Adds three parts to the bank panel. The fund table gets a card choice and an SMS code, a tab
 * lists the bound cards with their balances and unbinding, and another tab binds a new card after
 * looking up its bank and region. Each button only sends a request. OnBankReply, keyed on header
 * field 35, fills the controls when the answers come back. The card-list reply refills both card
 * combos. Bind and unbind replies send the card-list query again, so both combos follow every
 * change. FundIn and FundOut show a prompt and return null when no card is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// 翼支付 (BankType 7): bank cards bound to the member (bind 140 with a bank from 146 and a region from 147, list
    /// 145, unbind 148, balances 143); deposit (142, with the SMS code of 144) and withdrawal (141) by card.
    /// </summary>
    internal class YZF : BankPanel
    {
        /// <summary>
        /// cbbCard (cards tab) and cbbFundCard (fund table) hold the same BankCardInfo list from
        /// the card-list reply. cbbBank and cbbRegion hold the results of the bank and region
        /// lookups.
        /// </summary>
        private readonly ComboBox cbbCard = NewCombo("cbbCard"), cbbFundCard = NewCombo("cbbFundCard"), cbbBank = NewCombo("cbbBank"), cbbRegion = NewCombo("cbbRegion");
        /// <summary>
        /// txtBankName and txtRegionName are only search texts for the lookups. Bind sends the code
        /// and name of the chosen combo items instead.
        /// </summary>
        private readonly TextBox txtCheckCode = NewText("txtCheckCode"), txtCardNum = NewText("txtCardNum"), txtBankName = NewText("txtBankName"),
            txtRegionName = NewText("txtRegionName"), txtMobile = NewText("txtMobile");
        private readonly Label lblBalance = new Label { Name = "lblBalance", AutoSize = true };

        public YZF(string clientId, string memberType, ClientShow.OperateParam param) : base(true, true)
        {
            // The three values passed in are kept as read-only properties.
            ClientID = clientId;
            MemberType = memberType;
            Param = param;
            // fundTable comes from the base panel; these rows add the card and SMS code that
            // FundIn and FundOut read.
            AddRow(fundTable, "银行卡:", cbbFundCard);
            AddRow(fundTable, "验证码:", txtCheckCode);
            AddRow(fundTable, string.Empty, NewButton("获取验证码", "btnCheckCode", (s, e) =>
            {
                // With no card selected the click sends nothing and shows nothing.
                if (cbbFundCard.SelectedItem != null)
                    Send(YZFData.QueryPhoneCheckCode(FundMangement.MarketId, FundMangement.OperatorId, Card(cbbFundCard)));
            }));

            TableLayoutPanel cards = NewTable();
            AddRow(cards, "已绑定卡:", cbbCard);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            // The balance query sends every bound card in cbbCard, not only the selected one. The
            // Cast holds because cbbCard is filled only from the card-list reply.
            buttons.Controls.Add(NewButton("查询余额", "btnBalance", (s, e) =>
                Send(YZFData.QueryFund(FundMangement.MarketId, FundMangement.OperatorId, cbbCard.Items.Cast<YZFData.BankCardInfo>().Select(c => c.BankCardNum).ToList()))));
            buttons.Controls.Add(NewButton("解除绑定", "btnUnBind", (s, e) =>
            {
                // Unbinding uses only the selected card and does nothing when none is selected.
                if (cbbCard.SelectedItem != null)
                    Send(YZFData.UnBindBankCard(FundMangement.MarketId, FundMangement.OperatorId, Card(cbbCard)));
            }));
            AddRow(cards, string.Empty, buttons);
            AddRow(cards, "余额:", lblBalance);
            AddTab("银行卡", cards);

            TableLayoutPanel bind = NewTable();
            AddRow(bind, "银行卡号:", txtCardNum);
            AddRow(bind, "开户行:", txtBankName);
            // The lookup button sits in the label column, with its result combo beside it.
            AddRow(bind, NewButton("查询银行", "btnQueryBanks", (s, e) => Send(YZFData.QueryYZFBanks(FundMangement.MarketId, FundMangement.OperatorId, txtBankName.Text))), cbbBank);
            AddRow(bind, "地区:", txtRegionName);
            AddRow(bind, NewButton("查询地区", "btnQueryRegion", (s, e) => Send(YZFData.QueryRegion(FundMangement.MarketId, FundMangement.OperatorId, txtRegionName.Text))), cbbRegion);
            AddRow(bind, "手机号:", txtMobile);
            AddRow(bind, string.Empty, NewButton("绑定", "btnBind", (s, e) => Bind()));
            AddTab("绑定银行卡", bind);
        }

        public string ClientID { get; private set; }
        public string MemberType { get; private set; }
        public ClientShow.OperateParam Param { get; private set; }

        private static ComboBox NewCombo(string name)
        {
            // DropDownList allows picking only, so SelectedItem is always one of the filled items
            // or null.
            return new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        }

        private static TextBox NewText(string name)
        {
            return new TextBox { Name = name, Dock = DockStyle.Fill };
        }

        private static string Card(ComboBox comboBox)
        {
            // The `as` cast yields null for no selection, so callers test the result for null.
            YZFData.BankCardInfo card = comboBox.SelectedItem as YZFData.BankCardInfo;
            return card == null ? null : card.BankCardNum;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Loading sends the card-list query so both card combos are filled before any
            // transfer.
            QueryCards();
        }

        private void QueryCards()
        {
            Send(YZFData.QueryBindBankCards(FundMangement.MarketId, FundMangement.OperatorId));
        }

        private void Bind()
        {
            // The bind request needs the chosen bank's name and code and the chosen region's code.
            YZFData.BankInfo bank = cbbBank.SelectedItem as YZFData.BankInfo;
            YZFData.RegionInfo region = cbbRegion.SelectedItem as YZFData.RegionInfo;
            // All four are required. If any is missing a box is shown and nothing is sent.
            if (string.IsNullOrEmpty(txtCardNum.Text) || string.IsNullOrEmpty(txtMobile.Text) || bank == null || region == null)
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }
            Send(YZFData.BindBankCard(FundMangement.MarketId, FundMangement.OperatorId, txtCardNum.Text, bank.BankName, bank.BankCode, region.RegionCode, txtMobile.Text));
        }

        protected override Message FundIn(long amount, string curId, string remark)
        {
            // Deposit needs a card and the SMS code obtained with 获取验证码. Returning null after the
            // box means no request is built.
            if (Card(cbbFundCard) == null || string.IsNullOrEmpty(txtCheckCode.Text))
            {
                MessageBox.Show("请选择银行卡并输入验证码!");
                return null;
            }
            return YZFData.FundIn(FundMangement.MarketId, FundMangement.OperatorId, Card(cbbFundCard), amount, txtCheckCode.Text, remark);
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            // Withdrawal needs only the card, without an SMS code.
            if (Card(cbbFundCard) == null)
            {
                MessageBox.Show("请选择银行卡!");
                return null;
            }
            return YZFData.FundOut(FundMangement.MarketId, FundMangement.OperatorId, Card(cbbFundCard), amount, remark);
        }

        private void Show(YZFData.ResponseData data, Message message, string what)
        {
            // ShowResult writes the outcome into lblResult. A CodeMessage in the reply is then
            // appended after a space, e.g. "<result> <CodeMessage>".
            ShowResult(message, what);
            if (data.CodeMessage != null)
                lblResult.Text += " " + data.CodeMessage;
        }

        protected override bool OnBankReply(Message message, bool isReply)
        {
            switch (message.Header.GetString("35"))
            {
                case YZFData.MessageType.QueryBindBankCards:
                    // Both combos are cleared and refilled with the same parsed list.
                    List<YZFData.BankCardInfo> list = YZFData.Response.QueryBindBankCards.Parse(message);
                    foreach (ComboBox comboBox in new[] { cbbCard, cbbFundCard })
                    {
                        comboBox.Items.Clear();
                        comboBox.Items.AddRange(list.ToArray());
                        // The first card is preselected so Card returns a number. An empty list
                        // leaves no selection, so unbinding does nothing and transfers show the
                        // prompt.
                        if (list.Count > 0)
                            comboBox.SelectedIndex = 0;
                    }
                    return true;
                case YZFData.MessageType.QueryFund:
                    // Writes one line per card: its number, ": " and the stored amount converted
                    // for display by StorageToAccountDisplay.
                    lblBalance.Text = string.Join("\r\n", YZFData.Response.QueryFund.Parse(message)
                        .Select(f => f.BankCardNum + ": " + UtilClass.MoneyTransfer.StorageToAccountDisplay(f.Fund)));
                    return true;
                case YZFData.MessageType.QueryYZFBanks:
                    // The lookup results replace the old ones with nothing selected, so a bank
                    // must be picked before Bind.
                    cbbBank.Items.Clear();
                    cbbBank.Items.AddRange(YZFData.Response.QueryYZFBanks.Parse(message).ToArray());
                    return true;
                case YZFData.MessageType.QueryRegion:
                    cbbRegion.Items.Clear();
                    cbbRegion.Items.AddRange(YZFData.Response.QueryRegion.Parse(message).ToArray());
                    return true;
                case YZFData.MessageType.QueryPhoneCheckCode:
                    // The code reply only reports its result; the code itself is typed by the user
                    // into txtCheckCode.
                    Show(YZFData.Response.QueryPhoneCheckCode.Parse(message), message, "获取验证码");
                    return true;
                case YZFData.MessageType.BindBankCard:
                    Show(YZFData.Response.BindBankCard.Parse(message), message, "绑定");
                    // The card list is queried again whatever the result, so both combos show the
                    // cards as they now stand.
                    QueryCards();
                    return true;
                case YZFData.MessageType.UnBindBankCard:
                    Show(YZFData.Response.UnBindBankCard.Parse(message), message, "解除绑定");
                    QueryCards();
                    return true;
            }
            // For any other message type it returns false, leaving the message to the caller.
            return false;
        }
    }
}
