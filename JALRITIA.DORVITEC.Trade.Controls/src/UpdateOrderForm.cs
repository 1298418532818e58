using System;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// A reprice (改单) of a listed order: the order and the price it is to be listed at again.
    /// </summary>
    public class UpdateOrderInfo
    {
        public OrderInfo Order { get; set; }
        public long UpdatePrice { get; set; }
    }

    /// <summary>
    /// 改单: asks the new price of a listed order. OnUpdateOrder hands the order and the new price
    /// to the page, which cancels the order and lists its remainder again at that price.
    /// </summary>
    public class UpdateOrderForm : JALRITIA.DORVITEC.Controls.Form
    {
        private readonly OrderInfo order;
        private readonly TextBox price = new TextBox { Location = new Point(80, 66), Width = 120 };
        private readonly Label mark = new Label { Location = new Point(10, 96), AutoSize = true, ForeColor = Color.Red };

        public event EventHandler<DataEventArgs<OrderInfo, UpdateOrderInfo>> OnUpdateOrder;

        public UpdateOrderForm(OrderInfo order)
        {
            this.order = order;
            ClientSize = new Size(220, 150);
            Resizeable = false;
            var ok = new Button { Text = "确定", Location = new Point(120, 116) };
            ok.Click += (s, e) => Confirm();
            price.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Confirm(); };
            Controls.AddRange(new Control[] {
                new Label { Text = "原价格：" + StringUtils.AsPrice(order.OrderPrice, 2), Location = new Point(10, 40), AutoSize = true },
                new Label { Text = "新价格：", Location = new Point(10, 69), AutoSize = true },
                price, mark, ok });
            price.Text = StringUtils.AsPrice(order.OrderPrice, 2);
        }

        /// <summary>
        /// A price that does not parse, is not above zero or equals the listed one is refused here.
        /// </summary>
        private void Confirm()
        {
            double display;
            long newPrice = double.TryParse(price.Text, out display) ? StringUtils.DisplayToStorage(display) : 0;
            if (newPrice <= 0 || newPrice == order.OrderPrice)
            {
                mark.Text = "请输入新的价格";
                price.Focus();
                return;
            }
            if (OnUpdateOrder != null)
                OnUpdateOrder(this, new DataEventArgs<OrderInfo, UpdateOrderInfo>(order, new UpdateOrderInfo { Order = order, UpdatePrice = newPrice }));
            Close();
        }
    }
}
