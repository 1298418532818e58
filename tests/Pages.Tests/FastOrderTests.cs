using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using Xunit;

namespace Pages.Tests
{
    /// <summary>
    /// The fast order panels, 闪电手 (FastOrderControl) and 挂牌 (FastOrderControlT5New), with contract CT1
    /// chosen as the user chooses it.
    /// </summary>
    public partial class PagesTests
    {
        private ComboBox contracts, prices;
        private CheckBox contractLock;

        private ContractInfo CT1 { get { return trade.Datas.ContractItems["001", "CT1"]; } }

        private FastOrderControl OpenFastOrder()
        {
            var page = trade.Open(new FastOrderControl());
            contracts = TradeGateway.Find<ComboBox>(page, "contractId");
            prices = TradeGateway.Find<ComboBox>(page, "orderPrice");
            contractLock = TradeGateway.Find<CheckBox>(page, "contractLock");
            Assert.True(TradeGateway.Pump(() => contracts.Items.Contains(CT1)));
            contracts.SelectedItem = CT1;
            return page;
        }

        /// <summary>挂牌 (FastOrderControlT5New, the T5 panel) with goods G1 and contract CT1 chosen.</summary>
        private FastOrderControlT5New OpenFastOrderT5()
        {
            var page = trade.Open(new FastOrderControlT5New());
            var goods = TradeGateway.Find<ComboBox>(page, "cmbGoodsId");
            contracts = TradeGateway.Find<ComboBox>(page, "cmbContractId");
            prices = TradeGateway.Find<ComboBox>(page, "orderPrice");
            contractLock = TradeGateway.Find<CheckBox>(page, "contractLock");
            Assert.True(TradeGateway.Pump(() => goods.Items.Count == 2));
            goods.SelectedIndex = 1;
            Assert.True(TradeGateway.Pump(() => contracts.Items.Contains(CT1)));
            contracts.SelectedItem = CT1;
            return page;
        }

        /// <summary>The user's contract list of exchange 001, saved as the contract page saves it.</summary>
        private void WriteUserContracts(params string[] contractIds)
        {
            typeof(FastOrderControl).Assembly.GetType("JALRITIA.DORVITEC.Trade.Controls.UserContractData").GetMethod("Write")
                .Invoke(null, new object[] { trade.User, "001", contractIds });
        }

        /// <summary>Runs the window messages for a while, so that updates the page posted have run.</summary>
        private static void Settle()
        {
            int n = 0;
            TradeGateway.Pump(() => ++n > 30);
        }

        [Fact]
        public void FastOrderPanelsShowThePriceModePicked()
        {
            OpenFastOrder();
            prices.SelectedIndex = 1;
            Assert.Equal("挂牌价", prices.Text);
            OpenFastOrderT5();
            prices.SelectedIndex = 1;
            Assert.Equal("最新价", prices.Text);
        }

        /// <summary>
        /// A change of the user's contract list keeps a contract still listed, and releases the lock of one
        /// taken out; so does a change of exchange that leaves the locked contract out.
        /// </summary>
        [Fact]
        public void FastOrderKeepsAListedContractAndReleasesTheLockOfOneThatLeaves()
        {
            OpenFastOrder();
            contractLock.Checked = true;
            WriteUserContracts("CT1");
            Settle();
            Assert.Same(CT1, contracts.SelectedItem);
            Assert.False(contracts.Enabled);

            WriteUserContracts("CT9");
            Settle();
            Assert.False(contractLock.Checked);
            Assert.True(contracts.Enabled);

            WriteUserContracts();
            Settle();
            contracts.SelectedItem = CT1;
            contractLock.Checked = true;
            trade.Send("52", r => r.SetString("1", "002").SetString("2", "E2").SetString("3", "086"));
            Assert.True(TradeGateway.Pump(() => trade.Datas.ExchangeItems["002"] != null));
            trade.Datas.LocalExchange = trade.Datas.ExchangeItems["002"];
            Settle();
            Assert.False(contractLock.Checked);
            Assert.True(contracts.Enabled);
        }

        /// <summary>With the lock on, a price clicked in the quote of another contract is not taken; one of the locked contract is.</summary>
        [Fact]
        public void LockedFastOrderPanelsTakePricesOfTheirOwnContractOnly()
        {
            UserSet set = UserSetData.GetUserSet(trade.User);
            set.IsQotationLinkage = true;
            UserSetData.Save(trade.User, set);
            trade.Send("54", r => r.SetString("1", "001").SetString("2", "CT1").SetString("5", "G1").SetInt("10", 7).SetBool("39", true),
                r => r.SetString("1", "001").SetString("2", "CT2").SetString("5", "G1").SetInt("10", 7).SetBool("39", true));
            Assert.True(TradeGateway.Pump(() => trade.Datas.ContractItems["001", "CT2"] != null));
            foreach (System.Action open in new System.Action[] { () => OpenFastOrder(), () => OpenFastOrderT5() })
            {
                open();
                contractLock.Checked = true;
                int buyPrice = (int)ContractQuotationEventArgs.RowType.BUY | (int)ContractQuotationEventArgs.ColumnType.PRICE;
                string shown = prices.Text;
                trade.Events.FireContractQuotationClicked(null, new ContractQuotationEventArgs("001", "CT2", buyPrice, 12000, 1));
                Settle();
                Assert.Equal(shown, prices.Text);

                trade.Events.FireContractQuotationClicked(null, new ContractQuotationEventArgs("001", "CT1", buyPrice, 12000, 1));
                Assert.True(TradeGateway.Pump(() => prices.Text != shown));
                contractLock.Checked = false;
            }
        }
    }
}
