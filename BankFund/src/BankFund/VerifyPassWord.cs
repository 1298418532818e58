using System.Windows.Forms;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// Asks for the fund password and checks it with the gateway (107). VerfyFlag is set when it was right; ClientShow
    /// then opens the bank's fund window. The password can also be changed from here (ModifyPass, 108).
    /// </summary>
    internal class VerifyPassWord : PasswordForm
    {
        private readonly TextBox txtPassword;

        public VerifyPassWord(BankData.Client client, string marketId, bool isClearing, string password, IWin32Window owner, string operatorId, string bankType, string clientId)
            : base(client, marketId, isClearing, password, operatorId, bankType, clientId)
        {
            Text = "资金密码验证";
            txtPassword = AddPasswordRow("资金密码:", "txtPassword");
            Button btnModify = new Button { Text = "修改密码", Name = "btnModify", AutoSize = true };
            btnModify.Click += (s, e) =>
            {
                using (ModifyPass modify = new ModifyPass(client, MarketId, PassWord, IsClearing, this, OperatortId, BankType, ClientID))
                    modify.ShowDialog(this);
            };
            AddButtons(btnOk, btnModify);
        }

        public bool VerfyFlag { get; private set; }

        protected override Message CreateRequest()
        {
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                lblResult.Text = "请输入资金密码!";
                return null;
            }
            return PublicData.PasswordVerify(MarketId, txtPassword.Text, OperatortId);
        }

        protected override void OnReply(Message reply, bool success)
        {
            if (!success)
            {
                txtPassword.Clear();
                return;
            }
            VerfyFlag = true;
            Close();
        }
    }
}
