/*
 * Adds a signing tab holding an own-bank check box, region/bank/branch choices and the account
 * number. On load the region and bank lists are requested, and their replies fill the combos. Once
 * both a region and a bank are chosen, the branch list for that pair is requested. Sign-on and
 * edit send the account with the branch's line code and full name (both null for an own-bank
 * account); sign-off needs no input. Transfers pass the chosen currency. Results of signing,
 * editing and sign-off show in lblResult, which sits on the transfer tab.
 */
using System.Windows.Forms;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// 江苏银行: deposit (105), withdrawal (106), and signing on (183), off (184) or changing the signed account (188).
    /// An account at another bank names its branch, chosen by region (185), bank (186) and branch (187).
    /// </summary>
    internal class JSBANK : BankPanel
    {
        private readonly CheckBox chkOwnBank = new CheckBox { Name = "chkOwnBank", Text = "本行账户", AutoSize = true };
        private readonly ComboBox cbbRegion = NewCombo("cbbRegion"), cbbBank = NewCombo("cbbBank"), cbbBranch = NewCombo("cbbBranch");
        private readonly TextBox txtAccount = new TextBox { Name = "txtAccount", Dock = DockStyle.Fill };

        public JSBANK(ClientShow.OperateParam param) : base(true, true)
        {
            Param = param;
            // The signing tab starts from the values in Param.
            chkOwnBank.Checked = param.IsJSBankAccount;
            txtAccount.Text = param.BankAccount;
            // A branch already on record is shown as the only item, so the current signing is
            // visible before any branch list is loaded; the first branch reply replaces it.
            if (!string.IsNullOrEmpty(param.SignBankBranchCode))
            {
                cbbBranch.Items.Add(new JSBANKData.Response.BankBranchInfo(param.SignBankBranchCode, param.SignBankName));
                cbbBranch.SelectedIndex = 0;
            }
            TableLayoutPanel table = NewTable();
            AddRow(table, string.Empty, chkOwnBank);
            AddRow(table, "地区:", cbbRegion);
            AddRow(table, "银行:", cbbBank);
            AddRow(table, "网点:", cbbBranch);
            AddRow(table, "银行账号:", txtAccount);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(NewButton("签约", "btnSignOn", (s, e) => Sign(false)));
            buttons.Controls.Add(NewButton("修改", "btnEdit", (s, e) => Sign(true)));
            buttons.Controls.Add(NewButton("解约", "btnSignOff", (s, e) => Send(JSBANKData.SignOff(FundMangement.MarketId, FundMangement.OperatorId))));
            AddRow(table, string.Empty, buttons);
            AddTab("签约", table);
            // Either combo change may complete the region/bank pair, so both trigger the branch
            // query.
            cbbRegion.SelectedIndexChanged += (s, e) => QueryBranches();
            cbbBank.SelectedIndexChanged += (s, e) => QueryBranches();
        }

        public ClientShow.OperateParam Param { get; private set; }

        private static ComboBox NewCombo(string name)
        {
            return new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Both lists are requested together and their replies may arrive in either order;
            // QueryBranches waits until both have a selection.
            Send(JSBANKData.RegionQuery(FundMangement.MarketId, FundMangement.OperatorId));
            Send(JSBANKData.BankListQuery(FundMangement.MarketId, FundMangement.OperatorId));
        }

        private void QueryBranches()
        {
            JSBANKData.Response.RegionInfo region = cbbRegion.SelectedItem as JSBANKData.Response.RegionInfo;
            JSBANKData.Response.BankInfo bank = cbbBank.SelectedItem as JSBANKData.Response.BankInfo;
            if (region != null && bank != null)
                Send(JSBANKData.BankBranchListQuery(FundMangement.MarketId, FundMangement.OperatorId, bank.BankCode, region.AreaCode));
        }

        /// <summary>Signs on, or changes the signed account; an account at another bank needs its branch.</summary>
        private void Sign(bool edit)
        {
            // For an own-bank account the branch is ignored even if one is selected.
            JSBANKData.Response.BankBranchInfo branch = chkOwnBank.Checked ? null : cbbBranch.SelectedItem as JSBANKData.Response.BankBranchInfo;
            if (string.IsNullOrEmpty(txtAccount.Text) || (!chkOwnBank.Checked && branch == null))
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }
            // Code and name stay null for an own-bank account; otherwise they come from the chosen
            // branch.
            string code = branch == null ? null : branch.BankLineCode, name = branch == null ? null : branch.BankFullName;
            Send(edit ? JSBANKData.Edit(FundMangement.MarketId, chkOwnBank.Checked, code, name, txtAccount.Text, FundMangement.OperatorId)
                : JSBANKData.SignOn(FundMangement.MarketId, chkOwnBank.Checked, code, name, txtAccount.Text, FundMangement.OperatorId));
        }

        protected override Message FundIn(long amount, string curId, string remark)
        {
            return JSBANKData.FundIn(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return JSBANKData.FundOut(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }

        protected override bool OnBankReply(Message message, bool isReply)
        {
            switch (message.Header.GetString("35"))
            {
                case JSBANKData.JSBANK_REGION_QUERY_MESSAGETYPE:
                    // Each list reply replaces the combo's contents and leaves nothing selected,
                    // so a new choice is needed before branches are queried again.
                    cbbRegion.Items.Clear();
                    foreach (DataRow row in message)
                        cbbRegion.Items.Add(new JSBANKData.Response.RegionInfo(row));
                    return true;
                case JSBANKData.JSBANK_BANK_QUERY_MESSAGETYPE:
                    cbbBank.Items.Clear();
                    foreach (DataRow row in message)
                        cbbBank.Items.Add(new JSBANKData.Response.BankInfo(row));
                    return true;
                case JSBANKData.JSBANK_BANK_BRANCH_QUERY_MESSAGETYPE:
                    // A branch reply also replaces the preset branch from Param.
                    cbbBranch.Items.Clear();
                    foreach (DataRow row in message)
                        cbbBranch.Items.Add(new JSBANKData.Response.BankBranchInfo(row));
                    return true;
                case JSBANKData.JSBANK_SIGN_ON_MESSAGETYPE:
                    // The result appears on the transfer tab's label, not on the signing tab.
                    ShowResult(message, "签约");
                    return true;
                case JSBANKData.JSBANK_SIGN_OFF_MESSAGETYPE:
                    ShowResult(message, "解约");
                    return true;
                case JSBANKData.JSBANK_EDIT_MESSAGETYPE:
                    ShowResult(message, "修改");
                    return true;
            }
            return false;
        }
    }
}
