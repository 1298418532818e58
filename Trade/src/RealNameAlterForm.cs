/*
 * Shows a notice about incomplete real-name verification and lets the member either skip ahead or
 * cancel. The constructor picks the message from the number of days left and the member type.
 * After construction, callers may disable skipping or replace the message. IsAccept reports which
 * button closed the form.
 */
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Properties;
using PRINETOR;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade
{
    public partial class RealNameAlterForm : JALRITIA.DORVITEC.Controls.Form
    {
        private int leftDays;
        MemberInfo memberInfo;

        public RealNameAlterForm(int leftDays, MemberInfo memberInfo)
        {
            InitializeComponent();
            this.leftDays = leftDays;
            this.memberInfo = memberInfo;
            this.Padding = new Padding(2);
            MinimizeBox = false;
            this.Resizeable = true;


            {
                var reader = UserConfig.ImagesReader;
                PRINETOR.Image icon;
                if (reader.TryGetValue(ImageNames.清仓合同, out icon)) Icon = icon.GetIcon();
                if (reader.TryGetValue(ImageNames.框架背景, out icon)) TopWindowBackgroundImage = icon.GetImage();
                TopWindowBackgroundImageLayout = ImageLayout.Stretch;
            }
            // Zero or negative days gives a message with no deadline; a positive count puts the
            // number of days into the message.
            if (leftDays <= 0)
            {
                alterMsgTxt.Text = "您还未完成实名认证并注册安心签账户，请您立即完成实名认证。";
                
                // int.MinValue marks the strictest case: the member cannot skip and must complete
                // every step.
                if (leftDays == int.MinValue)
                {
                    alterMsgTxt.Text = "您尚未完成实名认证及注册安心签，请您完成实名认证、注册安心签并签署服务协议。";
                    skipBtn.Enabled = false;
                }
                else
                { 
                    // MemberType "2" gets a message about registration only, without the real-name
                    // verification step.
                    if (memberInfo.MemberType == "2")
                    {
                        alterMsgTxt.Text = "您尚未注册安心签，请您注册并签署服务协议，否则将无法继续使用本系统进行采购销售。";
                    }
                    else
                    {
                        alterMsgTxt.Text = "您尚未完成实名认证及注册安心签，请您完成实名认证、注册安心签并签署服务协议，否则将无法继续使用本系统进行采购销售。";
                    }
                }
            }
            else
            {
                if (memberInfo.MemberType == "2")
                {
                    alterMsgTxt.Text = "您尚未注册安心签，请您在" + leftDays.ToString() + "天内完成注册并签署服务协议，否则将无法继续使用本系统进行采购销售。";
                }
                else
                {
                    alterMsgTxt.Text = "您尚未完成实名认证及注册安心签，请您在" + leftDays.ToString() + "天内完成实名认证、注册安心签并签署服务协议，否则将无法继续使用本系统进行采购销售。";
                }
            }
        }

        public void DisableSkipBtn() {
            skipBtn.Enabled = false;
        }

        public void SetAlterMessage(string message) {
            alterMsgTxt.Text = message;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Set to true only by skipBtn, whose Click event is wired to ok_Click; it stays false when
        /// the form is cancelled or closed any other way.
        /// </summary>
        public bool IsAccept { get; private set; }

        private void ok_Click(object sender, EventArgs e)
        {
            IsAccept = true;
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            IsAccept = false;
            this.Close();
        }

        private void ok_TextChanged(object sender, EventArgs e)
        {
            // A text change on skipBtn can change its width, so both buttons are centred again.
            RiskStatementForm_SizeChanged(sender, e);
        }

        private void RiskStatementForm_SizeChanged(object sender, EventArgs e)
        {
            // Centres the pair with a 22-pixel gap: with a client width of 500 and an 80-pixel
            // skipBtn, skipBtn goes to x=159 and cancelBtn to x=261.
            skipBtn.Location = new Point(skipBtn.Parent.ClientSize.Width / 2 - skipBtn.Width - 11, skipBtn.Location.Y);
            cancelBtn.Location = new Point(cancelBtn.Parent.ClientSize.Width / 2 + 11, cancelBtn.Location.Y);
        }

        private void textBox1_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.LinkText);
        }
    }
}
