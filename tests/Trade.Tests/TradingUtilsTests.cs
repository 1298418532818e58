using JALRITIA.DORVITEC.Trade;
using Xunit;

namespace Trade.Tests
{
    public class TradingUtilsTests
    {
        [Fact]
        public void DepositIsARatioOfTheValueOrAFixedAmountPerUnit()
        {
            // price 1000 x 2 at 100000 millionths = 200, scaled by the exchange rate
            Assert.Equal(400, TradingUtils.Deposit(1000, 2, 100000, true, 2.0));
            // 10000 ten-thousandths a unit = 1.00, i.e. 100 money units, x 2; the exchange rate is ignored
            Assert.Equal(200, TradingUtils.Deposit(1000, 2, 10000, false, 2.0));
            // the count type picks the open price or the position price
            Assert.Equal(200, TradingUtils.Deposit(1000, 3000, 2, 100000, true, DepositCountType.OpenPrice, 1.0));
            Assert.Equal(600, TradingUtils.Deposit(1000, 3000, 2, 100000, true, DepositCountType.PositionPrice, 1.0));
        }

        [Fact]
        public void FeeIsARatioOfTheValueOrAFixedAmountPerUnit()
        {
            Assert.Equal(10, TradingUtils.Poundage(1000, 2, 5000, true));
            Assert.Equal(10, TradingUtils.Poundage(1000, 2, 500, false));
        }
    }
}
