/*
 * Drives the trade pages through their own controls and checks what they send or show. Each test
 * gets a fresh TradeGateway, which holds a Datas logged in to a loopback gateway. Pages are opened
 * in its host window through Open, or built standalone when only an event is checked. Click and
 * Box pick controls from the depth-first walk of Descendants. Results that arrive through the
 * gateway or through posted window messages are awaited with TradeGateway.Pump.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JALRITIA;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using Xunit;

namespace Pages.Tests
{
    /// <summary>
    /// The trade pages against a logged-in Datas, opened as the main window and the pages
    /// that call them open them.
    /// </summary>
    public partial class PagesTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds an instance per test and disposes it afterwards, so order numbering starts
        /// at O1 in every test.
        /// </summary>
        private readonly TradeGateway trade = new TradeGateway();

        public void Dispose() { trade.Dispose(); }

        private static void Click(Control page, string text)
        {
            // First throws when no button has exactly this text.
            Descendants(page).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in Descendants(child)) yield return d;
            }
        }

        private static TextBox Box(Control page, int index)
        {
            // Index 0 is the first text box in the pre-order walk, where each child comes before
            // its own subtree; reordering a page's text boxes shifts these indices.
            return Descendants(page).OfType<TextBox>().ElementAt(index);
        }

        private OrderInfo Sent(string orderId)
        {
            OrderInfo order = null;
            // The order is keyed by its id only once the gateway's reply has been read, so the
            // lookup is retried for up to 10 seconds.
            Assert.True(TradeGateway.Pump(() => (order = trade.Datas.OrderItems[orderId]) != null));
            return order;
        }

        [Fact]
        public void DelistingTakesABuyLevelBySellingAtItsPrice()
        {
            var page = trade.Open(new OrderControlT5Zp(new DelistingInfo { ExchangeId = "001", ContractId = "CT1", Price = 12500, Qtt = 5, BuyDirection = true }));
            // 6 exceeds the level's 5, so nothing is sent and no O1 exists; the 2 below is
            // accepted.
            Box(page, 0).Text = "6";
            Click(page, "摘牌");
            Assert.Null(trade.Datas.OrderItems["O1"]);

            Box(page, 0).Text = "2";
            Click(page, "摘牌");
            OrderInfo order = Sent("O1");
            // Taking a buy level sells, at the level's price.
            Assert.False(order.BuyDirection);
            Assert.Equal(OffsetFlag.FUTURE, order.OffsetFlag);
            Assert.Equal(12500, order.OrderPrice);
            Assert.Equal(2, order.OrderQtt);
            Assert.True(TradeGateway.Pump(() => Descendants(page).Any(c => c.Text == "摘牌成功.[O1]")));
        }

        [Fact]
        public void SpotBillIsListedAsASaleOfAtMostItsAvailableQuantity()
        {
            var page = trade.Open(new OrderControlSpot(new SpotInInfo { ContractId = "CT1", BuyDirection = true, DepositWay = false, SpotAvlbQtt = 3 }));
            Box(page, 0).Text = "12.5";
            // 4 exceeds the available 3 and is refused; the typed 12.5 is expected on the order in
            // storage form.
            Box(page, 1).Text = "4";
            Click(page, "挂牌");
            Assert.Null(trade.Datas.OrderItems["O1"]);

            Box(page, 1).Text = "3";
            Click(page, "挂牌");
            OrderInfo order = Sent("O1");
            Assert.False(order.BuyDirection);
            Assert.Equal(OffsetFlag.SPOT, order.OffsetFlag);
            Assert.False(order.DepositWay);
            Assert.Equal(StringUtils.DisplayToStorage(12.5), order.OrderPrice);
            Assert.Equal(3, order.OrderQtt);
        }

        [Fact]
        public void SpotOutConfirmsTheQuantityWithinTheAvailable()
        {
            var page = new SpotOutControl(new SpotOutInfo { ExchangeId = "001", ContractId = "CT1", BuyDirection = true, DepositWay = true, Qtt = 4 });
            SpotOutInfo confirmed = null;
            page.Confirmed += (s, e) => confirmed = e.Data;
            // 5 is above the available 4, so Confirmed is not raised.
            Box(page, 0).Text = "5";
            Click(page, "确定");
            Assert.Null(confirmed);

            Box(page, 0).Text = "3";
            Click(page, "确定");
            Assert.Equal(3, confirmed.Qtt);
        }

        [Fact]
        public void UpdateOrderFormHandsOnANewPrice()
        {
            OrderInfo order = trade.Datas.CreateOrderRequest(trade.Datas.ContractItems["001", "CT1"], TradeGateway.Client, true, OffsetFlag.FUTURE, OrderType.PAYMENT, true, 10000, 2, "");
            UpdateOrderInfo update = null;
            using (var form = new UpdateOrderForm(order))
            {
                form.OnUpdateOrder += (s, e) => update = e.Data2;
                form.Show();
                // Confirming before the price is edited raises no update.
                Click(form, "确定");
                Assert.Null(update);

                Box(form, 0).Text = "11.5";
                Click(form, "确定");
            }
            Assert.Same(order, update.Order);
            Assert.Equal(StringUtils.DisplayToStorage(11.5), update.UpdatePrice);
        }

        /// <summary>A range that starts later in the day than it ends lists the bulletins of its last day too.</summary>
        [Fact]
        public void BulletinPageListsEveryDayOfTheRange()
        {
            // Bulletins fall at 12:00 on the first two days and at 8:00 on the third. The range
            // runs from 10:00 on the first day to 9:00 on the third, so all three lie inside it.
            DateTime day = new DateTime(2024, 5, 6);
            foreach (DateTime time in new[] { day.AddHours(12), day.AddDays(1).AddHours(12), day.AddDays(2).AddHours(8) })
                BulletinData.Save(trade.User, new BulletinInfo(BulletinType.Normal, null, null, "公告", "a", time, false, false));
            var page = new BulletinPage();
            // Set before Open, so the range is already in place when the page is activated.
            TradeGateway.Find<DateTimePicker>(page, "startTime").Value = day.AddHours(10);
            TradeGateway.Find<DateTimePicker>(page, "endTime").Value = day.AddDays(2).AddHours(9);
            trade.Open(page);
            var bulletins = TradeGateway.Find<ListView>(page, "bulletins");
            Assert.True(TradeGateway.Pump(() => page.Enabled && bulletins.Items.Count == 3));
        }

        [Fact]
        public void OrdersPageT5ListsTheOrderPlaced()
        {
            var page = trade.Open(new OrdersPageT5());
            trade.Datas.Order(trade.Datas.CreateOrderRequest(trade.Datas.ContractItems["001", "CT1"], TradeGateway.Client, false, OffsetFlag.FUTURE, OrderType.PAYMENT, true, 10000, 1, ""), null, null);
            // The gateway numbers the first order O1, which is the key the page's lists are
            // searched for.
            Assert.True(TradeGateway.Pump(() => Descendants(page).OfType<ListView>().Any(l => l.Items["O1"] != null)));
        }
    }
}
