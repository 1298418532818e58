/*
 * Collects a price and a quantity for listing an imported spot bill and sends them as one order.
 * The answer comes back through the OrderResponsed event, which the control follows only between
 * OnActive and OnInactive. The side is the opposite of the bill's BuyDirection, both on the label
 * and in the request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 现货提单挂牌: lists an imported spot bill (Order_80, SPOT). A bill shown as 可卖 is
    /// listed as a sale and one shown as 可买 as a purchase, for at most its available quantity.
    /// </summary>
    public class OrderControlSpot : TradeControl
    {
        private readonly SpotInInfo info;
        private readonly TextBox orderPrice = new TextBox { Width = 150 };
        private readonly TextBox orderQtt = new TextBox { Width = 150 };
        private readonly Label mark = new Label { AutoSize = true, ForeColor = Color.Red, MaximumSize = new Size(230, 0) };

        public OrderControlSpot(SpotInInfo info)
        {
            this.info = info;
            var ok = new Button { Text = "挂牌" };
            ok.Click += (s, e) => DoOrder();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Transparent };
            foreach (string line in new[] { "交割期：" + info.ContractId, "买/卖：" + BuyOrSell.Parse(!info.BuyDirection).Text,
                "货款/仓单：" + DepositReceiptType.Parse(info.DepositWay).Text, "提单可用：" + info.SpotAvlbQtt, "挂牌价格：" })
                panel.Controls.Add(new Label { Text = line, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            panel.Controls.Add(orderPrice);
            panel.Controls.Add(new Label { Text = "挂牌数量：", AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            panel.Controls.AddRange(new Control[] { orderQtt, ok, mark });
            Controls.Add(panel);
            // Prefills the largest allowed quantity, the bill's available quantity.
            orderQtt.Text = info.SpotAvlbQtt.ToString();
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // Removed again in OnInactive, so an inactive control stops reacting to order
            // responses.
            Datas.OrderItems.OrderResponsed += OnOrderResponsed;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
        }

        private void DoOrder()
        {
            double display;
            long qtt;
            // The price must parse and be above zero, so "0", "-1" or "abc" stop here with the
            // focus on the price box.
            if (!double.TryParse(orderPrice.Text, out display) || display <= 0)
            {
                mark.Text = "挂牌价格超出范围";
                orderPrice.Focus();
                return;
            }
            // The quantity must be a whole number from 1 to SpotAvlbQtt; with 50 available, 0, 51
            // or "2.5" are refused.
            if (!long.TryParse(orderQtt.Text, out qtt) || qtt <= 0 || qtt > info.SpotAvlbQtt)
            {
                mark.Text = "挂牌数量超出范围";
                orderQtt.Focus();
                return;
            }
            // The contract is looked up by the local exchange and the bill's contract id.
            ContractInfo contract = Datas.ContractItems[Datas.LocalExchange.ExchangeId, info.ContractId];
            // The typed display price goes through StringUtils.DisplayToStorage before sending,
            // and the deposit way comes from the bill rather than from the user.
            int result = Sender.Order(Sender.CreateOrderRequest(contract, Datas.MemberInfo[contract.ExchangeId], !info.BuyDirection,
                OffsetFlag.SPOT, OrderType.SpotReceipt, info.DepositWay, StringUtils.DisplayToStorage(display), qtt, string.Empty), null, null);
            // A nonzero result from Order is shown at once as its text. Otherwise the final text
            // comes later from OnOrderResponsed.
            mark.Text = result == (int)ResultCode.NO_ERROR ? "挂牌发送中..." : Resources.GetResultCode(result);
        }

        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            // Each text is posted to the label's thread with BeginInvoke. When one batch holds
            // several responses, the last one posted stays on the label.
            foreach (OrderResponse o in e.Data)
                mark.BeginInvoke(new Action<string>(s => mark.Text = s), o.ResultCode == (int)ResultCode.NO_ERROR ?
                    "挂牌成功.[" + o.OrderId + "]" : "挂牌失败：" + Resources.GetResultCode(o.ResultCode));
        }
    }
}
