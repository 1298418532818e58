/*
 * Takes a listed offer at its own price. The user picks a quantity and deposit or receipt, and one
 * order is sent. The side is the reverse of the clicked level's BuyDirection, shown both as the
 * label text and as the button colour. Answers arrive through OrderResponsed, which the control
 * follows only between OnActive and OnInactive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 摘牌: takes a listed offer clicked in the quotation panel at its price (Order_80). A click
    /// on a buy level sells to it and one on a sell level buys from it, for at most its quantity.
    /// </summary>
    public class OrderControlT5Zp : TradeControl
    {
        private readonly DelistingInfo info;
        private readonly TextBox orderQtt = new TextBox { Width = 150 };
        private readonly ComboBox depositReceipt = new ComboBox { Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label mark = new Label { AutoSize = true, ForeColor = Color.Red, MaximumSize = new Size(560, 0) };

        public OrderControlT5Zp(DelistingInfo info)
        {
            this.info = info;
            var ok = new Button { Text = "摘牌", ForeColor = BuyOrSell.Parse(!info.BuyDirection).Color };
            ok.Click += (s, e) => DoOrder();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Transparent };
            foreach (string line in new[] { "交割期：" + info.ContractId, "买/卖：" + BuyOrSell.Parse(!info.BuyDirection).Text,
                "摘牌价格：" + StringUtils.AsMoney(info.Price), "挂牌数量：" + info.Qtt, "摘牌数量：" })
                panel.Controls.Add(new Label { Text = line, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            panel.Controls.AddRange(new Control[] { orderQtt, depositReceipt, ok, mark });
            Controls.Add(panel);
            // Prefills the whole listed quantity, the most that can be taken.
            orderQtt.Text = info.Qtt.ToString();
            depositReceipt.Items.AddRange(new object[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            // Deposit is the default, because it is the first item added.
            depositReceipt.SelectedIndex = 0;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            Datas.OrderItems.OrderResponsed += OnOrderResponsed;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
        }

        private void DoOrder()
        {
            long qtt;
            // deposit is true only while the DEPOSIT item is selected. It drives both the receipt
            // check below and the deposit flag of the order.
            bool deposit = depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT;
            // The quantity must run from 1 to info.Qtt; with 30 listed, 0, 31 or text are refused.
            if (!long.TryParse(orderQtt.Text, out qtt) || qtt <= 0 || qtt > info.Qtt)
            {
                mark.Text = "摘牌数量超出范围";
                orderQtt.Focus();
                return;
            }
            // As on the 挂牌 panel, receipts can only be sold.
            if (!info.BuyDirection && !deposit)
            {
                mark.Text = "仓单订货量不足,不能买仓单";
                return;
            }
            // The contract is found by the offer's own exchange, not the local exchange used on
            // the spot panel.
            ContractInfo contract = Datas.ContractItems[info.ExchangeId, info.ContractId];
            // The price is the offer's price passed unchanged, not user input; the offset FUTURE
            // and the type PAYMENT are fixed for this panel.
            int result = Sender.Order(Sender.CreateOrderRequest(contract, Datas.MemberInfo[contract.ExchangeId], !info.BuyDirection,
                OffsetFlag.FUTURE, OrderType.PAYMENT, deposit, info.Price, qtt, string.Empty), null, null);
            // A nonzero result is shown at once as its text. Otherwise OnOrderResponsed writes the
            // final text.
            mark.Text = result == (int)ResultCode.NO_ERROR ? "摘牌发送中..." : Resources.GetResultCode(result);
        }

        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            // Texts are posted with BeginInvoke. When a batch holds several responses, the last
            // one posted remains on the label.
            foreach (OrderResponse o in e.Data)
                mark.BeginInvoke(new Action<string>(s => mark.Text = s), o.ResultCode == (int)ResultCode.NO_ERROR ?
                    "摘牌成功.[" + o.OrderId + "]" : "摘牌失败：" + Resources.GetResultCode(o.ResultCode));
        }
    }
}
