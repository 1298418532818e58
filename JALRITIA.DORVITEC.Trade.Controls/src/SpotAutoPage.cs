/*
 * Shows three check boxes loaded from MemberInfo on each activation and sends all three together
 * on save. The save answer re-enables the button and, on success, asks for the count line again.
 * Both response events are subscribed in OnActive and removed in OnInactive, so answers are
 * handled only while the page is active. Each handler posts its UI work with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 现货自动设置: the member's automatic spot out, match and in switches (from MemberInfo), sent
    /// together with SpotAutoSet_150. The count of members using them and its limit come from
    /// SpotAutoSetCount_149, asked on activation and after each successful save.
    /// </summary>
    public class SpotAutoPage : TradeControl
    {
        private CheckBox spotOut, spotMatch, spotIn;
        private Label count;
        private Button saveButton;
        /// <summary>
        /// Set in OnActive. OnInactive and both handlers use it, so the page must be activated
        /// before these run.
        /// </summary>
        private Datas datas;

        public SpotAutoPage()
        {
            spotOut = Check("spotOut", "自动出库", 10);
            spotMatch = Check("spotMatch", "自动预配", 40);
            spotIn = Check("spotIn", "自动入库", 70);
            count = new Label { Name = "count", AutoSize = true, Location = new Point(10, 104), BackColor = Color.Transparent };
            saveButton = new Button { Name = "saveButton", Text = "保存", Location = new Point(10, 130), Size = new Size(80, 28) };
            saveButton.Click += saveButton_Click;
            Controls.AddRange(new Control[] { count, saveButton });
            Name = "SpotAutoPage";
            Size = new Size(266, 273);
        }

        private CheckBox Check(string name, string text, int top)
        {
            // Check adds each box to Controls itself, so the constructor's AddRange holds only the
            // count label and the button.
            CheckBox box = new CheckBox { Name = name, Text = text, AutoSize = true, Location = new Point(10, top), BackColor = Color.Transparent };
            Controls.Add(box);
            return box;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            this.datas = datas as Datas;
            this.datas.EventSpotAutoSetResponse += Datas_EventSpotAutoSetResponse;
            this.datas.EventSpotAutoSetCountResponse += Datas_EventSpotAutoSetCountResponse;
            MemberInfo member = this.datas.MemberInfo;
            // The boxes are reset to the stored switches on every activation, which drops ticks
            // that were never saved.
            spotOut.Checked = member.IsAutoSpotOut;
            spotMatch.Checked = member.IsAutoSpotMatch;
            spotIn.Checked = member.IsAutoSpotIn;
            // The count is asked on every activation, and the answer arrives in
            // Datas_EventSpotAutoSetCountResponse.
            this.datas.SpotAutoSetCountRequest(this.datas.LocalExchange.ExchangeId, this.datas.OperatorId.ToString());
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            datas.EventSpotAutoSetResponse -= Datas_EventSpotAutoSetResponse;
            datas.EventSpotAutoSetCountResponse -= Datas_EventSpotAutoSetCountResponse;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Stays off until the save answer arrives, so one click sends one request.
            saveButton.Enabled = false;
            // All three switches are sent each time, not only the ones that changed.
            datas.SpotAutoSetRequest(datas.MemberInfo.MemberId, spotOut.Checked, spotMatch.Checked, spotIn.Checked, datas.LocalExchange.ExchangeId, datas.OperatorId.ToString());
        }

        private void Datas_EventSpotAutoSetCountResponse(object sender, DataEventArgs<SpotAutoSetCount> e)
        {
            // A failed query has no data and leaves the line as it was.
            if (e.Data == null) return;
            // With Count 12 and Limit 20 the line reads "已设置自动现货: 12 / 上限 20".
            BeginInvoke(new MethodInvoker(() => count.Text = string.Format("已设置自动现货: {0} / 上限 {1}", e.Data.Count, e.Data.Limit)));
        }

        private void Datas_EventSpotAutoSetResponse(object sender, DataEventArgs<int> e)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                saveButton.Enabled = true;
                // 0 means success. The count is asked again because a save can change how many
                // members use the switches.
                if (e.Data == 0)
                {
                    datas.SpotAutoSetCountRequest(datas.LocalExchange.ExchangeId, datas.OperatorId.ToString());
                    MessageBox.Show("现货自动设置成功!", "提示", MessageBoxIcon.Information, "确定");
                }
                else
                    MessageBox.Show("现货自动设置失败!" + Resources.GetResultCode(e.Data), "提示", MessageBoxIcon.Warning, "确定");
            }));
        }
    }
}
