/*
 * Checks the three password boxes, sends the change through Datas.ChangePassword and reports the
 * server's answer in a message box, raising PasswordChangedSuccess on success. The reminder combo
 * reads and writes PasswordRemindData, and the inited flag keeps the initial load from writing
 * back. okButton stays disabled from the send until a final answer, which OnChangePasswordResult
 * posts back with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 密码管理: changes the trade password through Datas.ChangePassword (message 10 to the
    /// authentication server) and keeps the user's reminder period (PasswordRemindData). MainForm
    /// also shows it alone as the "提醒修改密码" dialog and closes that on PasswordChangedSuccess.
    /// </summary>
    public class PasswordPage : TradeControl
    {
        /// <summary>
        /// Order matters: the selected index is cast to and from PasswordRemind, so entry i must
        /// match enum value i.
        /// </summary>
        private static readonly string[] remindTexts = { "每天", "每两天", "每三天", "每四天", "每周", "每两周", "每三周", "每月", "每两个月", "每三个月", "每四个月", "每五个月", "每半年", "每年" };

        private TextBox oldPassword, newPassword, confirmPassword;
        private ComboBox remind;
        private Button okButton;
        /// <summary>
        /// Stored in OnActive for the ChangePassword call.
        /// </summary>
        private Datas datas;
        private bool inited;

        public event EventHandler PasswordChangedSuccess;

        public PasswordPage()
        {
            oldPassword = Box("oldPassword", 14);
            // The boxes sit 34 pixels apart (14, 48, 82), level with the label rows placed at 17 +
            // 34 * i.
            newPassword = Box("newPassword", 48);
            confirmPassword = Box("confirmPassword", 82);
            remind = new ComboBox { Name = "remind", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 116), Size = new Size(160, 23) };
            remind.Items.AddRange(remindTexts);
            remind.SelectedIndexChanged += remind_SelectedIndexChanged;
            okButton = new Button { Name = "okButton", Text = "修改密码", Location = new Point(110, 154), Size = new Size(90, 28) };
            okButton.Click += okButton_Click;
            string[] titles = { "原密码：", "新密码：", "确认新密码：", "提醒修改周期：" };
            for (int i = 0; i < titles.Length; i++)
                Controls.Add(new Label { Text = titles[i], Location = new Point(10, 17 + 34 * i), Size = new Size(98, 20), TextAlign = ContentAlignment.MiddleRight, BackColor = Color.Transparent });
            Controls.AddRange(new Control[] { oldPassword, newPassword, confirmPassword, remind, okButton });
            Name = "PasswordPage";
            Size = new Size(300, 200);
        }

        private TextBox Box(string name, int top)
        {
            // Masked input, limited to 20 characters.
            return new TextBox { Name = name, UseSystemPasswordChar = true, MaxLength = 20, Location = new Point(110, top), Size = new Size(160, 23) };
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            this.datas = datas as Datas;
            // Stays false while the stored index is set, so the SelectedIndexChanged this raises
            // does not save the same value back.
            inited = false;
            remind.SelectedIndex = (int)PasswordRemindData.Load(Datas.UserId);
            inited = true;
        }

        private void remind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the user's own changes are saved; see inited.
            if (inited) PasswordRemindData.Save(Datas.UserId, (PasswordRemind)remind.SelectedIndex);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string error = null;
            // The checks run in order and only the first problem is shown. If both the old and the
            // new box are empty, only 请输入原密码! appears.
            if (oldPassword.Text.Length == 0) error = "请输入原密码!";
            else if (newPassword.Text.Length == 0) error = "请输入新密码!";
            else if (newPassword.Text != confirmPassword.Text) error = "两次输入的新密码不一致!";
            if (error != null)
            {
                MessageBox.Show(error, "提示", MessageBoxIcon.Warning, "确定");
                return;
            }
            // The button stays off until the server has answered, so one click sends one request.
            okButton.Enabled = false;
            datas.ChangePassword(oldPassword.Text, newPassword.Text, OnChangePasswordResult);
        }

        /// <summary>
        /// Called on a pool thread for every step of the connection as well; only the answer, or
        /// a failed connection, ends the request.
        /// </summary>
        private void OnChangePasswordResult(BoxMessage message)
        {
            string text;
            switch (message)
            {
                case BoxMessage.ChangePasswordSuccess: text = "密码修改成功!"; break;
                case BoxMessage.ChangePasswordFail_10260: text = "密码修改失败: 原密码错误!"; break;
                case BoxMessage.ChangePasswordFail_10261: text = "密码修改失败: 登录已失效, 请重新登录!"; break;
                case BoxMessage.ChangePasswordFail_10265: text = "密码修改失败: 新密码不符合要求!"; break;
                case BoxMessage.ChangePasswordFail: text = "密码修改失败!"; break;
                case BoxMessage.ConnectFailedA: text = "密码修改失败: 无法连接认证服务器!"; break;
                // Progress messages of the connection end here and leave the button disabled while
                // the request is still pending.
                default: return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                okButton.Enabled = true;
                bool success = message == BoxMessage.ChangePasswordSuccess;
                // The boxes are cleared only on success, so a failed attempt can be corrected and
                // sent again.
                if (success) oldPassword.Text = newPassword.Text = confirmPassword.Text = string.Empty;
                MessageBox.Show(text, "提示", success ? MessageBoxIcon.Information : MessageBoxIcon.Warning, "确定");
                if (success && PasswordChangedSuccess != null) PasswordChangedSuccess(this, EventArgs.Empty);
            }));
        }
    }
}
