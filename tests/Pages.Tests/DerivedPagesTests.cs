/*
 * Opens pages that derive from the T5 base pages on the shared trade fixture. It checks that they
 * list the order, the positions and the saved pre-order the gateway data gives them.
 */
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
    /// The pages that derive from OrderDealPageT5, PositionPageT5 and AdvanceOrderPageT5.
    /// </summary>
    public partial class PagesTests
    {
        [Fact]
        public void OrderDealPageListsTheOrderPlaced()
        {
            var page = trade.Open(new OrderDealPage());
            // The order for CT1 of exchange 001 is placed through Datas. The page then finds the
            // resulting row under the key "O1".
            trade.Datas.Order(trade.Datas.CreateOrderRequest(trade.Datas.ContractItems["001", "CT1"], TradeGateway.Client, false, OffsetFlag.FUTURE, OrderType.PAYMENT, true, 10000, 2, ""), null, null);
            var orders = TradeGateway.Find<ListView>(page, "orders");
            // Pump runs window messages until the condition holds, returning false if it never
            // does.
            Assert.True(TradeGateway.Pump(() => orders.Items["O1"] != null));
        }

        [Fact]
        public void PositionPageListsThePositionWithoutTheDeliveryButton()
        {
            // DeliveryButtonVisble is set before the page opens; the test then expects btnSpotOut
            // to be hidden.
            var page = trade.Open(new PositionPage { DeliveryButtonVisble = false });
            var positions = TradeGateway.Find<ListView>(page, "positions");
            Assert.True(TradeGateway.Pump(() => positions.Items.Count == 3));
            // The first of the three rows must show a TotalQtt of 4.
            Assert.Equal("4", positions.Items[0].SubItems["TotalQtt"].Text);
            Assert.False(TradeGateway.Find<Button>(page, "btnSpotOut").Visible);
        }

        [Fact]
        public void AdvanceOrderPageSendsTheSavedPreOrder()
        {
            UserSet set = UserSetData.GetUserSet(trade.User);
            // The setting is saved before the page opens.
            set.IsCheckOnOrder = false;
            UserSetData.Save(trade.User, set);
            // Cleared first, so the single pre-order appended next is the only row on the page.
            AdvanceOrderData.Clear(trade.User, "001");
            AdvanceOrderData.Append(trade.User, new AdvanceOrder("001", "CT1", TradeGateway.Client, false,
                OffsetFlag.FUTURE, OrderType.PAYMENT, true, 9000, 1, System.DateTime.Now));
            var page = trade.Open(new AdvanceOrderPage());
            var orders = TradeGateway.Find<ListView>(page, "orders");
            Assert.Equal(1, orders.Items.Count);

            Click(page, "全选");
            Click(page, "下单");
            Assert.Equal(9000, Sent("O1").OrderPrice);
            // Once the pre-order has been sent, it is gone from the list.
            Assert.Equal(0, orders.Items.Count);
        }
    }
}
