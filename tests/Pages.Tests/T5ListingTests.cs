/*
 * Places a buy order on contract CT1 of exchange 001 for the gateway's client and checks that it
 * goes out as O1. It then opens the T5 cancel page and waits until the page lists that order.
 */
using System.Linq;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using Xunit;

namespace Pages.Tests
{
    public partial class PagesTests
    {
        [Fact]
        public void T5BuyListingWithoutAPositionIsSentAndListedForCancelling()
        {
            OrderInfo order = trade.Datas.CreateOrderRequest(trade.Datas.ContractItems["001", "CT1"], TradeGateway.Client, true, OffsetFlag.FUTURE, OrderType.PAYMENT, true, 10000, 1, "");
            Assert.Equal(0, trade.Datas.Order(order, null, null));
            Sent("O1");
            var page = trade.Open(new CancelPageT5());
            // Items["O1"] looks an item up by its key and gives null when there is none, so the
            // wait ends once any ListView under the page holds O1.
            Assert.True(TradeGateway.Pump(() => Descendants(page).OfType<ListView>().Any(l => l.Items["O1"] != null)));
        }
    }
}
