/*
 * Sets the fund password in a dialog: the constructor adds an old-password row only when a current
 * password exists, CreateRequest checks the rows and builds an initial-password or a change
 * request, and OnReply records success and closes.
 */
using System.Windows.Forms;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// Sets the fund password. Without a current password (the member has none yet) it sends the new one as the
    /// initial password (109); otherwise it changes the old one (108). ModifyFlag is set on success.
    /// </summary>
    internal class ModifyPass : PasswordForm
    {
        private readonly TextBox txtOld, txtNew, txtConfirm;

        public ModifyPass(BankData.Client client, string marketId, string password, bool isClearing, IWin32Window owner, string operatorId, string bankType, string clientId)
            : base(client, marketId, isClearing, password, operatorId, bankType, clientId)
        {
            Text = string.IsNullOrEmpty(password) ? "设置资金密码" : "修改资金密码";
            // txtOld stays null when there is no current password, and CreateRequest uses that
            // null to pick InitPassword over ModifyPassword.
            if (!string.IsNullOrEmpty(password))
                txtOld = AddPasswordRow("原密码:", "txtOld");
            txtNew = AddPasswordRow("新密码:", "txtNew");
            txtConfirm = AddPasswordRow("确认密码:", "txtConfirm");
            AddButtons(btnOk);
        }

        public bool ModifyFlag { get; private set; }

        protected override Message CreateRequest()
        {
            // The old password is required only when its row exists.
            if (string.IsNullOrEmpty(txtNew.Text) || (txtOld != null && string.IsNullOrEmpty(txtOld.Text)))
                lblResult.Text = "必填项不能为空!";
            else if (txtNew.Text != txtConfirm.Text)
                lblResult.Text = "两次输入的密码不一致!";
            else if (txtOld == null)
                return PublicData.InitPassword(MarketId, txtNew.Text, OperatortId);
            else
                return PublicData.ModifyPassword(MarketId, txtNew.Text, txtOld.Text, OperatortId);
            // Each failed check reaches this null after writing its reason to lblResult.
            return null;
        }

        protected override void OnReply(Message reply, bool success)
        {
            // A failed reply leaves ModifyFlag false and the dialog open for another try.
            if (!success)
                return;
            ModifyFlag = true;
            Close();
        }
    }
}
