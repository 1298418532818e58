using System;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 转现货交割 of one position row: shows the position's side and available quantity, asks the
    /// quantity to convert and raises Confirmed with it; the position page sends SpotOut_139.
    /// </summary>
    public class SpotOutControl : TradeControl
    {
        private readonly SpotOutInfo info;
        private readonly TextBox qtt = new TextBox { Width = 150 };
        private readonly Label mark = new Label { AutoSize = true, ForeColor = Color.Red };

        public event EventHandler<DataEventArgs<SpotOutInfo>> Confirmed;

        public SpotOutControl(SpotOutInfo info)
        {
            this.info = info;
            var ok = new Button { Text = "确定" };
            ok.Click += (s, e) => Confirm();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Transparent };
            foreach (string line in new[] { "交割期：" + info.ContractId, "买/卖：" + BuyOrSell.Parse(info.BuyDirection).Text,
                "订金/仓单：" + DepositReceiptType.Parse(info.DepositWay).Text, "持有均价：" + StringUtils.AsMoney(info.Price),
                "可转数量：" + info.Qtt, "转现货交割数量：" })
                panel.Controls.Add(new Label { Text = line, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            panel.Controls.AddRange(new Control[] { qtt, ok, mark });
            Controls.Add(panel);
            qtt.Text = info.Qtt.ToString();
        }

        /// <summary>
        /// The quantity must be a whole number from 1 to the available quantity. The window closes
        /// once the request is handed on.
        /// </summary>
        private void Confirm()
        {
            long q;
            if (!long.TryParse(qtt.Text, out q) || q <= 0 || q > info.Qtt)
            {
                mark.Text = "转现货交割数量超出范围";
                qtt.Focus();
                return;
            }
            info.Qtt = q;
            if (Confirmed != null)
                Confirmed(this, new DataEventArgs<SpotOutInfo>(info));
            var form = FindForm();
            if (form != null) form.Close();
        }
    }
}
