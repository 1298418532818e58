/*
 * Shows one client's positions as a list with one row per contract, direction and deposit way,
 * plus buy and sell sum rows kept at the bottom, and opens windows for spot-delivery conversion
 * and bill transfer. Once the page is active it listens for local parameter changes; a new client
 * id resets the contract filter and calls Init, which passes the client's positions to
 * OnPositionInit so the list is rebuilt on the UI thread. After each rebuild it subscribes to
 * PositionItems.Changed, and each change is applied in place by UpdateItem and UpdateSumItem. The
 * eighteen running-total fields are shared by all of these: reset on rebuild, summed by
 * CreateItem, adjusted by differences in UpdateItem and written to the sum rows. The contract and
 * buy/sell combo boxes set the filters and trigger a rebuild.
 */
using System;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Controls;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using System.Collections.Generic;
using System.Drawing;
using Form = JALRITIA.DORVITEC.Controls.Form;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 客户持仓查询
    /// </summary>
    public partial class PositionPageT5 : TradeControl
    {
        // 查询条件 交割月
        private ContractInfo _contract = null;
        // 查询条件 客户号
        private string _clientId = null;
        // 买/卖, 为空为全部
        private bool? _buyDirection = null;

        /// <summary>
        /// Running totals for the buy sum row. They always mirror the rows currently in the list:
        /// OnPositionInit zeroes them, CreateItem adds each position's values, UpdateItem adds only
        /// the difference between the new value and the one the row showed, and CreateSumItem and
        /// UpdateSumItem copy them into the "SumBuy" row.
        /// </summary>
        private long _buyTotalQtt = 0;
        private long _buyAvlbQtt = 0;
        private long _buyAvlbQttT5 = 0;
        private long _buySpotOutQtt = 0;
        private long _buyBalance = 0; // 合计账面价差
        private long _buyOpenBalance = 0; // 合计订立价差
        /// <summary>
        /// Sell totals are kept apart for deposit rows (Dpst) and receipt rows (Rcpt), since each
        /// position can produce one sell row of each kind; the two are only added together when the
        /// "SumSell" row is filled.
        /// </summary>
        private long _sellTotalQttDpst = 0;
        private long _sellAvlbQttDpst = 0;
        private long _sellAvlbQttDpstT5 = 0;
        private long _sellSpotOutQttDpst = 0;
        private long _sellBalanceDpst = 0; // 合计账面价差
        private long _sellOpenBalanceDpst = 0; // 合计订立价差
        /// <summary>
        /// Receipt-side sell totals, the counterpart of the deposit group above; UpdateItem adjusts
        /// them through the third row of a contract, the one keyed with depositWay false.
        /// </summary>
        private long _sellTotalQttRcpt = 0;
        private long _sellAvlbQttRcpt = 0;
        private long _sellAvlbQttRcptT5 = 0;
        private long _sellSpotOutQttRcpt = 0;
        private long _sellBalanceRcpt = 0; // 合计账面价差
        private long _sellOpenBalanceRcpt = 0; // 合计订立价差
        /// <summary>
        /// Set from the activation data in OnActive and used for the spot-out request and its
        /// response event; the rest of the class reads the inherited Datas property.
        /// </summary>
        private Datas datas = null;
        // 大于5日数量列
        private ColumnHeader grater5Column = null;
        /// <summary>
        /// Kept so Init can take the spot-out quantity column out of the list and put it back when
        /// the member's auto-spot setting changes; looked up in the constructor by its designer
        /// name.
        /// </summary>
        private ColumnHeader toDiveryColumn = null;
        /// <summary>
        /// Copied from MemberInfo.IsAutoSpot on each Init. When true, rows show the spot available
        /// quantities, and the "&gt;5日可用" and spot-out subitems and columns are dropped, so every
        /// read or write of those two subitems is guarded by !autoSpot.
        /// </summary>
        private bool autoSpot = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PositionPageT5()
        {
            // The designer builds the list and its twelve columns first; the two column lookups
            // below depend on the names it assigns.
            InitializeComponent();
            // Both references are taken while the columns are still attached, because Init may
            // remove them from the list and needs these objects to add them back.
            grater5Column = positions.Columns["columnHeader21"];
            toDiveryColumn = positions.Columns["columnHeader7"];
            // 排序列
            positions.SetColumnComparer(positions.NumberComparer, 3, 4, 5, 6, 7, 8, 9, 10);
            // Starts at two for the buy and sell sum rows; OnPositionInit lowers it to one when a
            // single direction is filtered.
            positions.UnSortBottomRows = 2;
            // 买/卖选择
            cmbBuyOrSell.Items.Add("全部");
            // Index 0 is a plain string, so buyorsell_SelectedIndexChanged gets null from the "as"
            // cast and treats it as no direction filter; the other two carry true for buy and
            // false for sell.
            cmbBuyOrSell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            // This raises buyorsell_SelectedIndexChanged, but Init does nothing yet because inited
            // is still false.
            cmbBuyOrSell.SelectedIndex = 0;

            positions.IsAbsoluteUI = true;
        }

        /// <summary>
        /// 本页被激活
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="messageSender"></param>
        /// <param name="datas"></param>
        /// <param name="events"></param>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            // Only LocalChanged and the spot-out response are hooked here; the
            // PositionItems.Changed subscription is added by OnPositionInit after the first
            // rebuild, so updates cannot arrive before the list exists.
            base.OnActive(sender, messageSender, datas, events);
            this.datas = datas as Datas;
            this.datas.EventSpotOutResponse += Datas_EventSpotOutResponse;
            // Nothing is loaded until a local parameter change supplies a client id through
            // OnLocalChanged.
            this.Datas.LocalChanged += OnLocalChanged;
            BeginInvoke(new Action<object>(o => {
            }), new object());
        }

        /// <summary>
        /// 离开本页
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnInactive(object sender)
        {
            // Undoes every subscription made in OnActive and OnPositionInit, so a hidden page
            // receives no updates, then empties the list; the next activation starts from a new
            // LocalChanged event.
            base.OnInactive(sender);
            datas.EventSpotOutResponse -= Datas_EventSpotOutResponse;
            // Removing a handler that was never added has no effect, so this is harmless when
            // OnPositionInit never ran.
            this.Datas.PositionItems.Changed -= PositionItems_Changed;
            this.Datas.LocalChanged -= OnLocalChanged;
            positions.ClearItems();
        }

        /// <summary>
        /// Reloads the page for the client carried in the event. The control is disabled first
        /// through a queued call, and only OnPositionInit enables it again, so with a null client
        /// id it stays disabled.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            positions.BeginInvoke((MethodInvoker)(delegate ()
            {
                this.Enabled = false;
            }));
            // Cleared before the combo box is reset, because setting SelectedIndex below fires
            // contractId_SelectedIndexChanged, which calls Init; with inited false that call does
            // nothing, so the list is not built twice.
            inited = false;
            this._clientId = e.Data.ClientId;
            cmbContractId.Items.Clear();
            cmbContractId.Items.Add("全部");
            // Choosing the "全部" entry makes _contract null in contractId_SelectedIndexChanged,
            // dropping the contract filter for the new client.
            cmbContractId.SelectedIndex = 0;
            // Resets the drop-down to the box width; OnPositionInit widens it again for each
            // contract name longer than that.
            cmbContractId.DropDownWidth = cmbContractId.Width;
            if (e.Data.ClientId != null)
            {
                this.inited = true;
                Init();
            }
        }
        /// <summary>
        /// Builds the row name that links a list row back to its position: the five parts are
        /// joined with '\0' separators, and the two flags become '1' or '0'. For exchange "E",
        /// contract "C", client "K", a sell deposit row gives "E\0C\0K\00\01". Buy rows are always
        /// created with the deposit flag set, so each position maps to at most three keys:
        /// buy/deposit, sell/deposit and sell/receipt.
        /// </summary>
        private string ItemKey(string exchangeId, string contractId, string clientId, bool buyDirection, bool depositWay)
        {
            return String.Concat(exchangeId, '\0', contractId, '\0', clientId, '\0', buyDirection ? '1' : '0', '\0', depositWay ? '1' : '0');
        }
        /// <summary>
        /// 初始化或更新ListView
        /// </summary>
        private void Init()
        {
            // 填充表格
            if (inited)
            {
                // The assignment updates autoSpot before the rows are built, so CreateListViewItem
                // and CreateSumListViewItem drop the same two subitems whose columns are removed
                // here.
                if ((autoSpot = this.Datas.MemberInfo.IsAutoSpot))
                {
                    positions.Columns.Remove(grater5Column);
                    positions.Columns.Remove(toDiveryColumn);
                }
                else 
                {
                    // The Contains checks stop a column from being added twice when Init runs
                    // again with auto-spot off; Remove above has no effect when the column is
                    // already gone.
                    if (!positions.Columns.Contains(grater5Column)) positions.Columns.Add(grater5Column);
                    if (!positions.Columns.Contains(toDiveryColumn)) positions.Columns.Add(toDiveryColumn);
                }

                // Asks for this client's positions and hands them to OnPositionInit, which does
                // the actual rebuild.
                this.Datas.PositionItems.Look(_clientId, OnPositionInit);
            }
        }
        /// <summary>
        /// Rebuilds the whole list from a position collection. The work is queued on the list's UI
        /// thread, and the filters are copied into locals at the start so every row of one rebuild
        /// uses the same contract, client and direction values.
        /// </summary>
        private void OnPositionInit(ICollection<Position> infos)
        {
            positions.BeginInvoke(new Action<object>(o =>
            {
                // 先取消数据更细事件，避免在重建表显示时收到更新数据后，重复创建或更新
                this.Datas.PositionItems.Changed -= PositionItems_Changed;
                this.Enabled = false;
                // Totals restart at zero because CreateItem only adds to them; without this each
                // rebuild would stack on the previous sums.
                _buyOpenBalance = _buyBalance = _buySpotOutQtt = _buyAvlbQttT5 = _buyAvlbQtt = _buyTotalQtt = 0;
                _sellOpenBalanceDpst = _sellBalanceDpst = _sellSpotOutQttDpst = _sellAvlbQttDpstT5 = _sellAvlbQttDpst = _sellTotalQttDpst = 0;
                _sellOpenBalanceRcpt = _sellBalanceRcpt = _sellSpotOutQttRcpt = _sellAvlbQttRcptT5 = _sellAvlbQttRcpt = _sellTotalQttRcpt = 0;
                List<ListViewItem> items = new List<ListViewItem>();
                ContractInfo c = _contract;
                string cid = _clientId;
                bool? buydirection = _buyDirection;
                // Collects one ContractInfo per contract id seen in the data, including positions
                // the filter below skips, so the contract combo box can still offer every contract
                // of the client.
                Dictionary<string, ContractInfo> contracts = new Dictionary<string, ContractInfo>();
                foreach (Position info in infos)
                {
                    if(!contracts.ContainsKey(info.ContractId))
                        contracts[info.ContractId] = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
                    // A row passes when no contract is chosen or the exchange and contract both
                    // match, and when no client id is set or it equals the position's client.
                    if ((c == null ||
                        info.ExchangeId.Equals(c.ExchangeId) &&
                        info.ContractId.Equals(c.ContractId)) && (cid == null || cid.Equals(info.ClientId)))
                    {
                        // Positions with no buy quantity and no sell quantity of either kind are
                        // skipped entirely, so they add nothing to the totals and create no rows.
                        if (info.BuyTotalQtt == 0 && info.SellTotalQttDpst == 0 && info.SellTotalQttRcpt == 0)
                            continue;
                        // Always called with showNet false from here; CreateItem returns null when
                        // the direction filter leaves no non-zero side, hence the null check.
                        var item = CreateItem(info, buydirection, false);
                        if(item!=null) items.AddRange(item);
                    }
                }
                // Sum rows must be appended last. UpdateItem inserts new rows just above them, and
                // the spot-out button rejects them by name; sorting leaves them at the bottom.
                items.AddRange(CreateSumItem(buydirection));
                // One sum row when a direction is chosen and two when both are shown, so sorting
                // keeps exactly the sum rows at the bottom.
                positions.UnSortBottomRows = buydirection.HasValue ? 1 : 2;
                // The list is cleared and refilled in one batch only after all rows are built, so
                // the old rows stay visible while the new ones are prepared.
                positions.Items.Clear();
                positions.Items.AddRange(items.ToArray());
                
                // Adds contracts not already in the combo box, so repeated rebuilds for the same
                // client do not create duplicate entries; the check relies on ContractInfo
                // equality.
                foreach(var c3 in contracts.Values)
                {
                    if(!cmbContractId.Items.Contains(c3))
                    {
                        // The goods name is copied onto the contract before adding it, so its
                        // display text is complete when it is measured below.
                        c3.GoodsName = this.Datas.GoodsItems[c3.GoodsId].GoodsName;
                        cmbContractId.Items.Add(c3);
                        using (var g = cmbContractId.CreateGraphics())
                        {
                            // The drop-down is widened to the widest entry plus one pixel: a name
                            // measuring 123.4 pixels against a width of 80 gives 124.
                            var s = g.MeasureString(c3.ToString(), cmbContractId.Font);
                            if (s.Width> cmbContractId.DropDownWidth)
                                cmbContractId.DropDownWidth = (int)(s.Width+ 1);
                        }
                    }
                }
                // The list is complete and the totals are correct, so updates can now be applied;
                // subscribing any earlier could let UpdateItem work on a half-built list.
                this.Enabled = true;
                this.Datas.PositionItems.Changed += PositionItems_Changed;
            }), new object());
        }

        /// <summary>
        /// 根据持仓记录生成子项
        /// </summary>
        /// <param name="info"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        private ListViewItem CreateListViewItem(ContractInfo contractInfo, BuyOrSell buyOrSell, DepositReceiptType drt, long totalQtt, long avlbQtt, long avlbQttT5, long averageOpen, long average, long balance, long openBalance, long spotOutQtt, Position info)
        {
            // Builds the twelve subitems in the same order as the designer columns, each named so
            // UpdateItem, UpdateSumItem and the spot-out handler can find them by key. The first
            // subitem shows the delivery month even though its key is "ContractId". Every subitem
            // except the goods name takes the direction's colour, and both balance cells are bold.
            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[] {
                                    new ListViewItem.ListViewSubItem() { Text=contractInfo.DeliveryMonth, Name="ContractId", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=buyOrSell.Text, Name="Direction", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=drt.Text, Name="DepositWay", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=totalQtt.ToString(), Name="TotalQtt", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=avlbQtt.ToString(), Name="AvlbQtt", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=avlbQttT5.ToString(), Name="AvlbQttT5", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(averageOpen), Name="AverageOpen", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(average), Name="Average", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(balance), Name="Balance", ForeColor=buyOrSell.Color, Font=new Font(Font.FontFamily, Font.Size, FontStyle.Bold|Font.Style) },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(openBalance), Name="OpenBalance", ForeColor=buyOrSell.Color, Font=new Font(Font.FontFamily, Font.Size, FontStyle.Bold|Font.Style) },
                                    new ListViewItem.ListViewSubItem() { Text=spotOutQtt.ToString(), Name="SpotOutQtt", ForeColor=buyOrSell.Color },
                                    new ListViewItem.ListViewSubItem() { Text=this.Datas.GoodsItems[contractInfo.GoodsId].GoodsName, Name="GoodsId" },
                                }, 0)
            {
                // The row name is the ItemKey of the position, which is how UpdateItem finds this
                // row again when the position changes.
                Name = ItemKey(info.ExchangeId, info.ContractId, info.ClientId, buyOrSell == BuyOrSell.Buy, drt == DepositReceiptType.DEPOSIT),
                UseItemStyleForSubItems = false,
                Tag = info
            };
            // With auto-spot on, the two columns are not in the list, so the matching subitems are
            // removed to keep the remaining cells under the right headers.
            if (autoSpot)
            {
                item.SubItems.RemoveByKey("AvlbQttT5");
                item.SubItems.RemoveByKey("SpotOutQtt");
            }
            return item;
        }
        /// <summary>
        /// 创建ListViewItem
        /// </summary>
        /// <param name="info"></param>
        /// <param name="direction"></param>
        private ListViewItem[] CreateItem(Position info, bool? direction, bool showNet)
        {
            long buyTotalQtt = 0;
            long buyAvlbQtt = 0;
            long buyAvlbQttT5 = 0;
            long buySpotOutQtt = 0;
            long buyBalance = 0;
            long buyOpenBalance = 0;
            long sellTotalQttDpst = 0;
            long sellAvlbQttDpst = 0;
            long sellAvlbQttDpstT5 = 0;
            long sellSpotOutQttDpst = 0;
            long sellBalanceDpst = 0;
            long sellOpenBalanceDpst = 0;
            long sellTotalQttRcpt = 0;
            long sellAvlbQttRcpt = 0;
            long sellAvlbQttRcptT5 = 0;
            long sellSpotOutQttRcpt = 0;
            long sellBalanceRcpt = 0;
            long sellOpenBalanceRcpt = 0;
            long averageBuy = 0;
            long averageOpenBuy = 0;
            long averageSellDpst = 0;
            long averageOpenSellDpst = 0;
            long averageSellRcpt = 0;
            long averageOpenSellRcpt = 0;

            // The contract is used for its exchange rate and by CreateListViewItem for the
            // delivery month and goods.
            var contract = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
            if ((!direction.HasValue || direction.Value) && 
                (!showNet || showNet && info.BuyTotalQtt > 0))
            {
                buyTotalQtt = info.BuyTotalQtt;
                // With auto-spot the available column shows the spot available quantity; otherwise
                // the plain available quantity.
                buyAvlbQtt = autoSpot ? info.BuySpotAvlbQtt : info.BuyAvlbQtt;
                buyAvlbQttT5 = info.BuyAvlbQttT5;
                buyBalance = info.BuyBalance;
                buySpotOutQtt = info.BuySpotOutQtt;
                // Open balance is the holding balance plus the difference between current and
                // opening cost; on the sell side below the difference is taken the other way
                // round, opening cost minus current cost.
                buyOpenBalance = info.BuyTotalCost - info.BuyTotalCostOpen + buyBalance;
                // Averages are only computed for a non-zero quantity and stay 0 otherwise.
                // Convert.ToInt64 rounds to the nearest whole number, with halves going to the
                // even one: cost 1005 over quantity 2 gives 502.5 and then 502.
                if (info.BuyTotalQtt != 0)
                    averageBuy = Convert.ToInt64(1.0 * info.BuyTotalCost / info.BuyTotalQtt);
                if (info.BuyTotalQtt != 0)
                    averageOpenBuy = Convert.ToInt64(1.0 * info.BuyTotalCostOpen / info.BuyTotalQtt);
                var _diff = buyOpenBalance - buyBalance;
                // Only the cost difference is scaled by the exchange rate (1 without contract
                // data), rounded half away from zero, then added back. Example: cost 1000, opening
                // cost 900, balance 50, rate 2 gives a difference of 100, scaled 200, so the open
                // balance is 250. A difference of -3 at rate 0.5 gives 1.5, rounded to 2, so -2 is
                // added. A zero difference adds 0 whatever the sign factor.
                buyOpenBalance = buyBalance + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001)*(_diff>0?1:-1);
            }
            if ((!direction.HasValue || !direction.Value)
                && (!showNet || showNet && info.SellTotalQttDpst > 0))
            {
                sellTotalQttDpst = info.SellTotalQttDpst;
                sellAvlbQttDpst = autoSpot ? info.SellSpotAvlbQttDpst : info.SellAvlbQttDpst;
                sellAvlbQttDpstT5 = info.SellAvlbQttT5Dpst;
                sellBalanceDpst = info.SellBalanceDpst;
                sellSpotOutQttDpst = info.SellSpotOutQttDpst;
                sellOpenBalanceDpst = info.SellTotalCostDpstOpen - info.SellTotalCostDpst + sellBalanceDpst;
                if (info.SellTotalQttDpst != 0)
                    averageSellDpst = Convert.ToInt64(1.0 * info.SellTotalCostDpst / info.SellTotalQttDpst);
                if (info.SellTotalQttDpst != 0)
                    averageOpenSellDpst = Convert.ToInt64(1.0 * info.SellTotalCostDpstOpen / info.SellTotalQttDpst);
                var _diff = sellOpenBalanceDpst - sellBalanceDpst;
                // Same scaling and rounding as the buy side, applied to the sell difference of the
                // deposit rows.
                sellOpenBalanceDpst = sellBalanceDpst + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001)*(_diff>0?1:-1);
            }
            if ((!direction.HasValue || !direction.Value)
                && (!showNet || showNet && info.SellTotalQttRcpt > 0))
            {
                sellTotalQttRcpt = info.SellTotalQttRcpt;
                sellAvlbQttRcpt = autoSpot ? info.SellSpotAvlbQttRcpt : info.SellAvlbQttRcpt;
                sellAvlbQttRcptT5 = info.SellAvlbQttT5Rcpt;
                sellBalanceRcpt = info.SellBalanceRcpt;
                sellSpotOutQttRcpt = info.SellSpotOutQttRcpt;
                sellOpenBalanceRcpt = info.SellTotalCostRcptOpen - info.SellTotalCostRcpt + sellBalanceRcpt;
                if (info.SellTotalQttRcpt != 0)
                    averageSellRcpt = Convert.ToInt64(1.0 * info.SellTotalCostRcpt / info.SellTotalQttRcpt);
                if (info.SellTotalQttRcpt != 0)
                    averageOpenSellRcpt = Convert.ToInt64(1.0 * info.SellTotalCostRcptOpen / info.SellTotalQttRcpt);
                var _diff = sellOpenBalanceRcpt - sellBalanceRcpt;
                // Same scaling and rounding, for the receipt rows.
                sellOpenBalanceRcpt = sellBalanceRcpt + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001)*(_diff>0?1:-1);
            }

            // All eighteen totals take this position's values even if no row is created; sides
            // left out by the filter are zero, so they add nothing.
            _buyTotalQtt += buyTotalQtt;
            _buyAvlbQtt += buyAvlbQtt;
            _buyAvlbQttT5 += buyAvlbQttT5;
            _buyBalance += buyBalance;
            _buyOpenBalance += buyOpenBalance;
            _buySpotOutQtt += buySpotOutQtt;
            _sellTotalQttDpst += sellTotalQttDpst;
            _sellAvlbQttDpst += sellAvlbQttDpst;
            _sellAvlbQttDpstT5 += sellAvlbQttDpstT5;
            _sellBalanceDpst += sellBalanceDpst;
            _sellOpenBalanceDpst += sellOpenBalanceDpst;
            _sellSpotOutQttDpst += sellSpotOutQttDpst;
            _sellTotalQttRcpt += sellTotalQttRcpt;
            _sellAvlbQttRcpt += sellAvlbQttRcpt;
            _sellAvlbQttRcptT5 += sellAvlbQttRcptT5;
            _sellBalanceRcpt += sellBalanceRcpt;
            _sellOpenBalanceRcpt += sellOpenBalanceRcpt;
            _sellSpotOutQttRcpt += sellSpotOutQttRcpt;

            List<ListViewItem> items = new List<ListViewItem>();
            // A row is created only for a side with a non-zero total quantity, so a position
            // holding only a buy side yields a single row.
            if ((!direction.HasValue || direction.Value)&& buyTotalQtt != 0 &&
                (!showNet || showNet && info.BuyTotalQtt > 0))
            {
                items.Add(CreateListViewItem(contract, BuyOrSell.Buy, DepositReceiptType.DEPOSIT, buyTotalQtt, buyAvlbQtt, buyAvlbQttT5, averageOpenBuy, averageBuy, buyBalance, buyOpenBalance, buySpotOutQtt, info));
            }
            if ((!direction.HasValue || !direction.Value) && sellTotalQttDpst != 0 &&
                (!showNet || showNet && info.SellTotalQttDpst > 0))
            {
                items.Add(CreateListViewItem(contract, BuyOrSell.Sell, DepositReceiptType.DEPOSIT, sellTotalQttDpst, sellAvlbQttDpst, sellAvlbQttDpstT5, averageOpenSellDpst, averageSellDpst, sellBalanceDpst, sellOpenBalanceDpst, sellSpotOutQttDpst, info));
            }
            if ((!direction.HasValue || !direction.Value) && sellTotalQttRcpt != 0 &&
                (!showNet || showNet && info.SellTotalQttRcpt > 0))
            {
                items.Add(CreateListViewItem(contract, BuyOrSell.Sell, DepositReceiptType.RECEIPT, sellTotalQttRcpt, sellAvlbQttRcpt, sellAvlbQttRcptT5, averageOpenSellRcpt, averageSellRcpt, sellBalanceRcpt, sellOpenBalanceRcpt, sellSpotOutQttRcpt, info));
            }
            // Returning null rather than an empty array is what the caller's null check expects.
            if (items.Count > 0)
                return items.ToArray();
            else
                return null;
        }
        /// <summary>
        /// 创建合计行
        /// </summary>
        /// <param name="buyOrSell"></param>
        /// <returns></returns>
        private ListViewItem CreateSumListViewItem(BuyOrSell buyOrSell, long totalQtt, long avlbQtt, long avlbQtt5, long balance, long openBalance, long spotOutQtt, string itemName)
        {
            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[] {
                                    new ListViewItem.ListViewSubItem() { Text="-", Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold|Font.Style) },
                                    new ListViewItem.ListViewSubItem() { Text=buyOrSell.Text, Name="Direction" },
                                    new ListViewItem.ListViewSubItem() { Text="-", Name="DepositWay" },
                                    new ListViewItem.ListViewSubItem() { Text=totalQtt.ToString(), Name="TotalQtt" },
                                    new ListViewItem.ListViewSubItem() { Text=avlbQtt.ToString(), Name="AvlbQtt" },
                                    new ListViewItem.ListViewSubItem() { Text=avlbQtt5.ToString(), Name="AvlbQttT5" },
                                    new ListViewItem.ListViewSubItem() { Text="-", Name="AverageOpen"},
                                    new ListViewItem.ListViewSubItem() { Text="-", Name="Average"  },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(balance), Name="Balance"  },
                                    new ListViewItem.ListViewSubItem() { Text=StringUtils.AsMoney(openBalance), Name="OpenBalance"  },
                                    new ListViewItem.ListViewSubItem() { Text=spotOutQtt.ToString(), Name="SpotOutQtt"},
                                    new ListViewItem.ListViewSubItem() { Text="合计", Name="GoodsId" },
                                }, 0)
            {
                Name = itemName
            };
            // Drops the same two subitems as CreateListViewItem so the sum row lines up with the
            // columns left in auto-spot mode.
            if (autoSpot)
            {
                item.SubItems.RemoveByKey("AvlbQttT5");
                item.SubItems.RemoveByKey("SpotOutQtt");
            }
            return item;
        }
        /// <summary>
        /// 创建合计行
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        private ListViewItem[] CreateSumItem(bool? direction)
        {
            List<ListViewItem> items = new List<ListViewItem>();
            // The buy row comes first, so with no filter "SumBuy" sits above "SumSell" at the very
            // bottom.
            if (!direction.HasValue || direction.Value)
            {
                items.Add(CreateSumListViewItem(BuyOrSell.Buy, _buyTotalQtt, _buyAvlbQtt, _buyAvlbQttT5, _buyBalance, _buyOpenBalance, _buySpotOutQtt, "SumBuy"));
            }
            if (!direction.HasValue || !direction.Value)
            {
                items.Add(CreateSumListViewItem(BuyOrSell.Sell,
                    _sellTotalQttDpst+_sellTotalQttRcpt,
                    _sellAvlbQttDpst+_sellAvlbQttRcpt,
                    _sellAvlbQttDpstT5+_sellAvlbQttRcptT5,
                    _sellBalanceDpst+_sellBalanceRcpt,
                    _sellOpenBalanceDpst+_sellOpenBalanceRcpt,
                    _sellSpotOutQttDpst+_sellSpotOutQttRcpt, "SumSell"));
            }
            if (items.Count == 0)
                return null;
            return items.ToArray();
        }

        /// <summary>
        /// Applies one changed position to the list in place. The values are computed exactly as in
        /// CreateItem; then the three possible rows are looked up by ItemKey. A missing row is
        /// created and inserted if its side now has quantity, an existing one has its cells
        /// overwritten, and a row whose quantity fell to zero is removed. Totals change only by the
        /// difference from what the row showed, so they stay equal to the sum of the visible rows.
        /// </summary>
        private void UpdateItem(ListView view, Position info, bool? direction, bool showNet)
        {
            long buyTotalQtt = 0;
            long buyAvlbQtt = 0;
            long buyAvlbQttT5 = 0;
            long buySpotOutQtt = 0;
            long buyBalance = 0;
            long buyOpenBalance = 0;
            long sellTotalQttDpst = 0;
            long sellAvlbQttDpst = 0;
            long sellAvlbQttDpstT5 = 0;
            long sellSpotOutQttDpst = 0;
            long sellBalanceDpst = 0;
            long sellOpenBalanceDpst = 0;
            long sellTotalQttRcpt = 0;
            long sellAvlbQttRcpt = 0;
            long sellAvlbQttRcptT5 = 0;
            long sellSpotOutQttRcpt = 0;
            long sellBalanceRcpt = 0;
            long sellOpenBalanceRcpt = 0;
            long averageBuy = 0;
            long averageOpenBuy = 0;
            long averageSellDpst = 0;
            long averageOpenSellDpst = 0;
            long averageSellRcpt = 0;
            long averageOpenSellRcpt = 0;
            
            var contract = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
            if ((!direction.HasValue || direction.Value) && 
                (!showNet || showNet && info.BuyTotalQtt > 0))
            {
                buyTotalQtt = info.BuyTotalQtt;
                buyAvlbQtt = autoSpot ? info.BuySpotAvlbQtt : info.BuyAvlbQtt;
                buyAvlbQttT5 = info.BuyAvlbQttT5;
                buyBalance = info.BuyBalance;
                buySpotOutQtt = info.BuySpotOutQtt;
                buyOpenBalance = info.BuyTotalCost - info.BuyTotalCostOpen + buyBalance;
                if (info.BuyTotalQtt != 0)
                    averageBuy = Convert.ToInt64(1.0 * info.BuyTotalCost / info.BuyTotalQtt);
                if (info.BuyTotalQtt != 0)
                    averageOpenBuy = Convert.ToInt64(1.0 * info.BuyTotalCostOpen / info.BuyTotalQtt);
                var _diff = buyOpenBalance - buyBalance;
                buyOpenBalance = buyBalance + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001) * (_diff > 0 ? 1 : -1);
            }
            if ((!direction.HasValue || !direction.Value) &&
                (!showNet || showNet && info.SellTotalQttDpst > 0))
            {
                sellTotalQttDpst = info.SellTotalQttDpst;
                sellAvlbQttDpst = autoSpot ? info.SellSpotAvlbQttDpst : info.SellAvlbQttDpst;
                sellAvlbQttDpstT5 = info.SellAvlbQttT5Dpst;
                sellBalanceDpst = info.SellBalanceDpst;
                sellSpotOutQttDpst = info.SellSpotOutQttDpst;
                sellOpenBalanceDpst = info.SellTotalCostDpstOpen - info.SellTotalCostDpst + sellBalanceDpst;
                if (info.SellTotalQttDpst != 0)
                    averageSellDpst = Convert.ToInt64(1.0 * info.SellTotalCostDpst / info.SellTotalQttDpst);
                if (info.SellTotalQttDpst != 0)
                    averageOpenSellDpst = Convert.ToInt64(1.0 * info.SellTotalCostDpstOpen / info.SellTotalQttDpst);
                var _diff = sellOpenBalanceDpst - sellBalanceDpst;
                sellOpenBalanceDpst = sellBalanceDpst + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001)*(_diff>0?1:-1);
            }
            if ((!direction.HasValue || !direction.Value) &&
                (!showNet || showNet && info.SellTotalQttRcpt > 0))
            {
                sellTotalQttRcpt = info.SellTotalQttRcpt;
                sellAvlbQttRcpt = autoSpot ? info.SellSpotAvlbQttRcpt : info.SellAvlbQttRcpt;
                sellAvlbQttRcptT5 = info.SellAvlbQttT5Rcpt;
                sellBalanceRcpt = info.SellBalanceRcpt;
                sellSpotOutQttRcpt = info.SellSpotOutQttRcpt;
                sellOpenBalanceRcpt = info.SellTotalCostRcptOpen - info.SellTotalCostRcpt + sellBalanceRcpt;
                if (info.SellTotalQttRcpt != 0)
                    averageSellRcpt = Convert.ToInt64(1.0 * info.SellTotalCostRcpt / info.SellTotalQttRcpt);
                if (info.SellTotalQttRcpt != 0)
                    averageOpenSellRcpt = Convert.ToInt64(1.0 * info.SellTotalCostRcptOpen / info.SellTotalQttRcpt);
                var _diff = sellOpenBalanceRcpt - sellBalanceRcpt;
                sellOpenBalanceRcpt = sellBalanceRcpt + (long)(Math.Abs(_diff * (contract == null ? 1 : contract.ExchangeRate)) + 0.5000001)*(_diff>0?1:-1);
            }

            // Row 1 is buy/deposit, row 2 sell/deposit and row 3 sell/receipt; the indexer returns
            // null when no row with that name exists.
            var item1 = view.Items[ItemKey(info.ExchangeId, info.ContractId, info.ClientId, true, true)];
            var item2 = view.Items[ItemKey(info.ExchangeId, info.ContractId, info.ClientId, false, true)];
            var item3 = view.Items[ItemKey(info.ExchangeId, info.ContractId, info.ClientId, false, false)];
            if ((!direction.HasValue || direction.Value) && 
                (!showNet || showNet && info.BuyTotalQtt > 0))
            {
                // A new row is only created for a non-zero quantity; a zero update for a position
                // not on screen changes nothing.
                if (item1 == null)
                {
                    if (buyTotalQtt != 0)
                    {
                        item1 = CreateListViewItem(contract, BuyOrSell.Buy, DepositReceiptType.DEPOSIT, buyTotalQtt, buyAvlbQtt, buyAvlbQttT5, averageOpenBuy, averageBuy, buyBalance, buyOpenBalance, buySpotOutQtt, info);
                        // A new buy row goes in front of the sell rows of the same contract so the
                        // three rows stay grouped. With no sibling rows it goes just above the sum
                        // rows, which must be the last rows.
                        if (item2 != null)
                            view.Items.Insert(item2.Index, item1);
                        else if (item3 != null)
                            view.Items.Insert(item3.Index, item1);
                        else
                            view.Items.Insert(positions.Items.Count - (direction.HasValue ? 1 : 2), item1);
                        // A freshly added row contributes its full values, since nothing for it
                        // was in the totals before.
                        this._buyTotalQtt += buyTotalQtt;
                        this._buyAvlbQtt += buyAvlbQtt;
                        this._buyAvlbQttT5 += buyAvlbQttT5;
                        this._buyBalance += buyBalance;
                        this._buyOpenBalance += buyOpenBalance;
                        this._buySpotOutQtt += buySpotOutQtt;
                    }
                }
                else
                {
                    // The old value is read back from the cell text before it is overwritten: a
                    // cell showing "30" updated to 45 moves a total of 100 to 115. This only holds
                    // if the cells always show what the totals counted.
                    this._buyTotalQtt += buyTotalQtt - long.Parse(item1.SubItems["TotalQtt"].Text);
                    item1.SubItems["TotalQtt"].Text = buyTotalQtt.ToString();
                    this._buyAvlbQtt += buyAvlbQtt - long.Parse(item1.SubItems["AvlbQtt"].Text);
                    item1.SubItems["AvlbQtt"].Text = buyAvlbQtt.ToString();
                    item1.SubItems["AverageOpen"].Text = StringUtils.AsMoney(averageOpenBuy);
                    item1.SubItems["Average"].Text = StringUtils.AsMoney(averageBuy);
                    // Money cells are parsed back with StringUtils.FromMoney, which must invert
                    // AsMoney for the balance totals to stay exact.
                    this._buyBalance += buyBalance - StringUtils.FromMoney(item1.SubItems["Balance"].Text);
                    item1.SubItems["Balance"].Text = StringUtils.AsMoney(buyBalance);
                    this._buyOpenBalance += buyOpenBalance - StringUtils.FromMoney(item1.SubItems["OpenBalance"].Text);
                    item1.SubItems["OpenBalance"].Text = StringUtils.AsMoney(buyOpenBalance);
                    // These two subitems exist only without auto-spot; reading them in auto-spot
                    // mode would fail the lookup by key.
                    if (!autoSpot)
                    {
                        this._buyAvlbQttT5 += buyAvlbQttT5 - long.Parse(item1.SubItems["AvlbQttT5"].Text);
                        item1.SubItems["AvlbQttT5"].Text = buyAvlbQttT5.ToString();
                        this._buySpotOutQtt += buySpotOutQtt - long.Parse(item1.SubItems["SpotOutQtt"].Text);
                        item1.SubItems["SpotOutQtt"].Text = buySpotOutQtt.ToString();
                    }
                }
            }
            if ((!direction.HasValue || !direction.Value) &&
                (!showNet || showNet && info.SellTotalQttDpst > 0))
            {
                if (item2 == null)
                {
                    if (sellTotalQttDpst != 0)
                    {
                        item2 = CreateListViewItem(contract, BuyOrSell.Sell, DepositReceiptType.DEPOSIT, sellTotalQttDpst, sellAvlbQttDpst, sellAvlbQttDpstT5, averageOpenSellDpst, averageSellDpst, sellBalanceDpst, sellOpenBalanceDpst, sellSpotOutQttDpst, info);
                        // A new sell deposit row goes just after the buy row of the same contract,
                        // or before its receipt row, so the contract's rows stay together.
                        if (item1 != null)
                            view.Items.Insert(item1.Index+1, item2);
                        else if (item3 != null)
                            view.Items.Insert(item3.Index, item2);
                        else
                            view.Items.Insert(positions.Items.Count - (direction.HasValue ? 1 : 2), item2);
                        this._sellTotalQttDpst += sellTotalQttDpst;
                        this._sellAvlbQttDpst += sellAvlbQttDpst;
                        this._sellAvlbQttDpstT5 += sellAvlbQttDpstT5;
                        this._sellBalanceDpst += sellBalanceDpst;
                        this._sellOpenBalanceDpst += sellOpenBalanceDpst;
                        this._sellSpotOutQttDpst += sellSpotOutQttDpst;
                    }
                }
                else
                {
                    this._sellTotalQttDpst += sellTotalQttDpst - long.Parse(item2.SubItems["TotalQtt"].Text);
                    item2.SubItems["TotalQtt"].Text = sellTotalQttDpst.ToString();
                    this._sellAvlbQttDpst += sellAvlbQttDpst - long.Parse(item2.SubItems["AvlbQtt"].Text);
                    item2.SubItems["AvlbQtt"].Text = sellAvlbQttDpst.ToString();
                    item2.SubItems["AverageOpen"].Text = StringUtils.AsMoney(averageOpenSellDpst);
                    item2.SubItems["Average"].Text = StringUtils.AsMoney(averageSellDpst);
                    this._sellBalanceDpst += sellBalanceDpst - StringUtils.FromMoney(item2.SubItems["Balance"].Text);
                    item2.SubItems["Balance"].Text = StringUtils.AsMoney(sellBalanceDpst);
                    this._sellOpenBalanceDpst += sellOpenBalanceDpst - StringUtils.FromMoney(item2.SubItems["OpenBalance"].Text);
                    item2.SubItems["OpenBalance"].Text = StringUtils.AsMoney(sellOpenBalanceDpst);
                    if (!autoSpot)
                    {
                        this._sellAvlbQttDpstT5 += sellAvlbQttDpstT5 - long.Parse(item2.SubItems["AvlbQttT5"].Text);
                        item2.SubItems["AvlbQttT5"].Text = sellAvlbQttDpstT5.ToString();
                        this._sellSpotOutQttDpst += sellSpotOutQttDpst - long.Parse(item2.SubItems["SpotOutQtt"].Text);
                        item2.SubItems["SpotOutQtt"].Text = sellSpotOutQttDpst.ToString();
                    }
                }
            }
            if ((!direction.HasValue || !direction.Value) &&
                (!showNet || showNet && info.SellTotalQttRcpt > 0))
            {
                if (item3 == null)
                {
                    if (sellTotalQttRcpt != 0)
                    {
                        item3 = CreateListViewItem(contract, BuyOrSell.Sell, DepositReceiptType.RECEIPT, sellTotalQttRcpt, sellAvlbQttRcpt, sellAvlbQttRcptT5, averageOpenSellRcpt, averageSellRcpt, sellBalanceRcpt, sellOpenBalanceRcpt, sellSpotOutQttRcpt, info);
                        // A new receipt row goes right after the buy row, or after the deposit row
                        // when there is no buy row, otherwise just above the sum rows.
                        if (item1 != null)
                            view.Items.Insert(item1.Index+1, item3);
                        else if (item2 != null)
                            view.Items.Insert(item2.Index+1, item3);
                        else
                            view.Items.Insert(positions.Items.Count - (direction.HasValue ? 1 : 2), item3);
                        this._sellTotalQttRcpt += sellTotalQttRcpt;
                        this._sellAvlbQttRcpt += sellAvlbQttRcpt;
                        this._sellAvlbQttRcptT5 += sellAvlbQttRcptT5;
                        this._sellBalanceRcpt += sellBalanceRcpt;
                        this._sellOpenBalanceRcpt += sellOpenBalanceRcpt;
                        this._sellSpotOutQttRcpt += sellSpotOutQttRcpt;
                    }
                }
                else
                {
                    this._sellTotalQttRcpt += sellTotalQttRcpt - long.Parse(item3.SubItems["TotalQtt"].Text);
                    item3.SubItems["TotalQtt"].Text = sellTotalQttRcpt.ToString();
                    this._sellAvlbQttRcpt += sellAvlbQttRcpt - long.Parse(item3.SubItems["AvlbQtt"].Text);
                    item3.SubItems["AvlbQtt"].Text = sellAvlbQttRcpt.ToString();
                    item3.SubItems["AverageOpen"].Text = StringUtils.AsMoney(averageOpenSellRcpt);
                    item3.SubItems["Average"].Text = StringUtils.AsMoney(averageSellRcpt);
                    this._sellBalanceRcpt += sellBalanceRcpt - StringUtils.FromMoney(item3.SubItems["Balance"].Text);
                    item3.SubItems["Balance"].Text = StringUtils.AsMoney(sellBalanceRcpt);
                    this._sellOpenBalanceRcpt += sellOpenBalanceRcpt - StringUtils.FromMoney(item3.SubItems["OpenBalance"].Text);
                    item3.SubItems["OpenBalance"].Text = StringUtils.AsMoney(sellOpenBalanceRcpt);
                    if (!autoSpot)
                    {
                        this._sellAvlbQttRcptT5 += sellAvlbQttRcptT5 - long.Parse(item3.SubItems["AvlbQttT5"].Text);
                        item3.SubItems["AvlbQttT5"].Text = sellAvlbQttRcptT5.ToString();
                        this._sellSpotOutQttRcpt += sellSpotOutQttRcpt - long.Parse(item3.SubItems["SpotOutQtt"].Text);
                        item3.SubItems["SpotOutQtt"].Text = sellSpotOutQttRcpt.ToString();
                    }
                }
            }
            // Runs after the cells and totals were updated, so when a row is removed because its
            // quantity dropped to zero, the totals already had its old values taken out.
            if ((item1 != null) && (!direction.HasValue || direction.Value))
            {
                // With showNet a negative quantity also removes the row; otherwise only zero does.
                if (buyTotalQtt == 0 || (showNet && buyTotalQtt <= 0))
                    item1.Remove();
                else
                    item1.Tag = info;
            }
            if ((item2 != null) && (!direction.HasValue || !direction.Value))
            {
                if (sellTotalQttDpst == 0 || (showNet && sellTotalQttDpst <= 0))
                    item2.Remove();
                else
                    item2.Tag = info;
            }
            if ((item3 != null) && (!direction.HasValue || !direction.Value))
            {
                if (sellTotalQttRcpt == 0 || (showNet && sellTotalQttRcpt <= 0))
                    item3.Remove();
                else
                    item3.Tag = info;
            }
        }
        /// <summary>
        /// 更新合计行
        /// </summary>
        /// <param name="direction"></param>
        private void UpdateSumItem(bool? direction)
        {
            if (!direction.HasValue || direction.Value)
            {
                var item = positions.Items["SumBuy"];
                item.SubItems["TotalQtt"].Text = _buyTotalQtt.ToString();
                item.SubItems["AvlbQtt"].Text = _buyAvlbQtt.ToString();
                item.SubItems["Balance"].Text = StringUtils.AsMoney(_buyBalance);
                item.SubItems["OpenBalance"].Text = StringUtils.AsMoney(_buyOpenBalance);
                if (!autoSpot)
                {
                    item.SubItems["AvlbQttT5"].Text = _buyAvlbQttT5.ToString();
                    item.SubItems["SpotOutQtt"].Text = _buySpotOutQtt.ToString();
                }
            }
            if (!direction.HasValue || !direction.Value)
            {
                var item = positions.Items["SumSell"];
                // The sell sum row always shows deposit plus receipt totals, matching how
                // CreateSumItem built it.
                item.SubItems["TotalQtt"].Text = (_sellTotalQttDpst+_sellTotalQttRcpt).ToString();
                item.SubItems["AvlbQtt"].Text = (_sellAvlbQttDpst+_sellAvlbQttRcpt).ToString();
                item.SubItems["Balance"].Text = StringUtils.AsMoney(_sellBalanceDpst+_sellBalanceRcpt);
                item.SubItems["OpenBalance"].Text = StringUtils.AsMoney(_sellOpenBalanceDpst+_sellOpenBalanceRcpt);
                if (!autoSpot)
                {
                    item.SubItems["AvlbQttT5"].Text = (_sellAvlbQttDpstT5+_sellAvlbQttRcptT5).ToString();
                    item.SubItems["SpotOutQtt"].Text = (_sellSpotOutQttDpst+_sellSpotOutQttRcpt).ToString();
                }
            }
        }

        /// <summary>
        /// Handles a single position change. The filters are copied first and checked with the same
        /// rule as OnPositionInit, so positions of other contracts or clients are ignored. Matching
        /// changes are queued to the list's UI thread, and any exception from the update or sum
        /// refresh is caught and ignored.
        /// </summary>
        private void PositionItems_Changed(object sender, DataEventArgs<Position> e)
        {
            var c = _contract;
            var cid = _clientId;
            var buydirection = _buyDirection;
            var contract = this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
            if ((c == null ||
                c.ExchangeId.Equals(e.Data.ExchangeId) &&
                c.ContractId.Equals(e.Data.ContractId)) && (cid == null || cid.Equals(e.Data.ClientId)))
            {
                positions.BeginInvoke(new Action<Position>(p => {
                    try
                    {
                        // The direction used here is the one copied when the event arrived, so a
                        // rebuild started meanwhile with another filter still gets an update
                        // computed with the old one.
                        UpdateItem(positions, p, buydirection, false);
                        UpdateSumItem(buydirection);
                    }
                    catch(Exception)
                    {
                    }
                }), e.Data);
            }
        }

        /// <summary>
        /// Stays false until OnLocalChanged has a client id; Init checks it, so combo-box events
        /// fired during setup do not start a load.
        /// </summary>
        private bool inited = false;
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "全部" entry is a string, so the cast gives null and no contract filter is
            // applied.
            _contract = cmbContractId.SelectedItem as ContractInfo;
            Init();
        }

        private void cboxNet_CheckedChanged(object sender, EventArgs e)
        {
            // Only triggers a rebuild; the showNet argument is always passed as false by the
            // callers.
            Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxValue<bool> cbv = cmbBuyOrSell.SelectedItem as ComboBoxValue<bool>;
            // A missing selection or the "全部" string gives null, meaning both directions;
            // otherwise the chosen true or false becomes the filter.
            _buyDirection = cbv == null ? null : new bool?(cbv.Value);
            Init();
        }

        private void positions_MouseClick(object sender, MouseEventArgs e)
        {
        }

        #region 转盘
        /// <summary>
        /// Reports whether the spot-out button is visible.
        /// </summary>
        public bool SpotButtonVisble
        {
            get { return btnSpotOut.Visible; }
            set { }
        }
        private Form formSpotOut = null;
        /// <summary>
        /// Opens the spot-out window for the selected row. The direction and deposit way are parsed
        /// back from the row's text cells and the price from its "Average" cell, while the quantity
        /// is the available amount from the Position in the row's Tag. Only one window exists at a
        /// time: later clicks show and focus the existing window, and the page keeps the values it
        /// was created with.
        /// </summary>
        private void btnSpotOut_Click(object sender, EventArgs e)
        {
            Position info;
            // A row with no Position in its Tag, such as a sum row, stops here with a prompt.
            if (positions.SelectedItems == null ||
                positions.SelectedItems.Count <= 0 ||
                (info = positions.SelectedItems[0].Tag as Position) == null)
            {
                MessageBox.Show("请选择需要转现货交割的持仓!", "提示", MessageBoxIcon.Asterisk, new string[] { "确定" });
                return;
            }
            var selectedItem = positions.SelectedItems[0];
            // The sum rows are the totals and have no single position behind them.
            if (selectedItem.Name == "SumBuy" || selectedItem.Name == "SumSell")
            {
                MessageBox.Show("合计持仓不能转现货交割!", "提示", MessageBoxIcon.Asterisk, new string[] { "确定" });
                return;
            }
            SpotOutInfo soi = new SpotOutInfo();
            soi.ExchangeId = info.ExchangeId;
            soi.ContractId = info.ContractId;
            soi.MemberId = this.Datas.MemberInfo.MemberId;
            soi.BuyDirection = BuyOrSell.TextParse(selectedItem.SubItems["Direction"].Text);
            soi.DepositWay = DepositReceiptType.TextParse(selectedItem.SubItems["DepositWay"].Text);
            // The displayed average is parsed as a double and converted back to the stored integer
            // form by StringUtils.DisplayToStorage.
            soi.Price = StringUtils.DisplayToStorage(double.Parse(selectedItem.SubItems["Average"].Text));
            // The quantity comes from the plain available fields, not the spot variants that rows
            // show in auto-spot mode; the deposit flag picks the deposit or receipt sell amount.
            if (soi.BuyDirection)
                soi.Qtt = (selectedItem.Tag as Position).BuyAvlbQtt;
            else
            {
                if (soi.DepositWay)
                {
                    soi.Qtt = (selectedItem.Tag as Position).SellAvlbQttDpst;
                }
                else
                {
                    soi.Qtt = (selectedItem.Tag as Position).SellAvlbQttRcpt;
                }
            }
            if (formSpotOut == null)
            {
                formSpotOut = new Form();
                formSpotOut.Height = 340;
                formSpotOut.Width = 180;
                formSpotOut.Padding = new Padding(0);
                formSpotOut.StartPosition = FormStartPosition.CenterScreen;
                formSpotOut.Text = String.Format("转现货交割");
                // The new window copies the maximum size, icon and background settings of the form
                // that hosts this page; FindForm must return that form as the Form type used here.
                formSpotOut.MaximumSize = FindForm().MaximumSize;
                formSpotOut.MaximizeBox = false;
                formSpotOut.MinimizeBox = false;
                formSpotOut.Icon = (FindForm() as Form).Icon;
                formSpotOut.Icon = this.FindForm().Icon;
                formSpotOut.BackgroundImage = (FindForm() as Form).BackgroundImage;
                formSpotOut.BackgroundImageLayout = (FindForm() as Form).BackgroundImageLayout;
                formSpotOut.TopWindowBackgroundImageLayout = (FindForm() as Form).TopWindowBackgroundImageLayout;
                formSpotOut.TopWindowBackgroundImage = (FindForm() as Form).TopWindowBackgroundImage;
                // The page starts below the custom title bar and fills the rest of the window; the
                // anchors make it resize with the window.
                var page = new SpotOutControl(soi)
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(0, formSpotOut.TopWindowBarHeight),
                    Size = new Size(formSpotOut.Size.Width, formSpotOut.Size.Height - formSpotOut.TopWindowBarHeight),
                    Padding = new Padding(3),
                };
                // Confirming in the page sends the request through Page_Confirmed; the reply comes
                // back later through Datas_EventSpotOutResponse.
                page.Confirmed += Page_Confirmed;
                // Closing fires the page's inactive event and clears the field, so the next click
                // builds a new window with freshly read values.
                formSpotOut.FormClosed += (ss, ee) =>
                {
                    DORVITECControl.FireInactive(page, this);
                    formSpotOut = null;
                };
                // The page is activated only after the window is shown, with the same sender, data
                // and events this page received.
                formSpotOut.Shown += (ss, ee) =>
                {
                    FireActive(page, this, this.Sender, this.Datas, this.ControlEvents);
                };
                formSpotOut.Controls.Add(page);
                formSpotOut.Show();
            }
            else
            {
                if (!formSpotOut.Visible)
                    formSpotOut.Show();
                formSpotOut.Focus();
            }
        }
        /// <summary>
        /// Forwards the confirmed spot-out data as a request, with the operator id as a string;
        /// nothing is sent when the event, its data or the stored datas is null.
        /// </summary>
        private void Page_Confirmed(object sender, DataEventArgs<SpotOutInfo> e)
        {
            if(e!=null && e.Data!=null && datas!=null)
            {
                datas.SpotOutRequest(e.Data.MemberId, e.Data.ContractId, e.Data.ExchangeId, e.Data.BuyDirection, e.Data.DepositWay, e.Data.Qtt, this.datas.OperatorId.ToString());
            }
        }
        /// <summary>
        /// 转现响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datas_EventSpotOutResponse(object sender, DataEventArgs<int, long> e)
        {
            BeginInvoke(new Action<DataEventArgs<int, long>>((result) =>
            {
                if (result != null && result.Data1 == 0)
                {
                    MessageBox.Show("转现货交割成功!", "提示", MessageBoxIcon.Asterisk, new string[] { "确定" });
                }
                else
                    MessageBox.Show("转现货交割失败!" + Resources.GetResultCode(result.Data1), "提示", MessageBoxIcon.Asterisk, new string[] { "确定" });
            }), e);
        }

        #endregion
        #region 提单转让
        private Form formOrderClose = null;
        /// <summary>
        /// Opens the bill-transfer window, built the same way as the spot-out window but 320 pixels
        /// high and with an OrderCloseControlT5 page that needs no selected position. One window at
        /// a time: a later click only shows and focuses it, and closing it clears the field so the
        /// next click builds a new one.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (formOrderClose == null)
            {
                formOrderClose = new Form();
                formOrderClose.Height = 320;
                formOrderClose.Width = 180;
                formOrderClose.Padding = new Padding(0);
                formOrderClose.StartPosition = FormStartPosition.CenterScreen;
                formOrderClose.Text = String.Format("提单转让");
                formOrderClose.MaximumSize = FindForm().MaximumSize;
                formOrderClose.MaximizeBox = false;
                formOrderClose.MinimizeBox = false;
                formOrderClose.Icon = (FindForm() as Form).Icon;
                formOrderClose.Icon = this.FindForm().Icon;
                formOrderClose.BackgroundImage = (FindForm() as Form).BackgroundImage;
                formOrderClose.BackgroundImageLayout = (FindForm() as Form).BackgroundImageLayout;
                formOrderClose.TopWindowBackgroundImageLayout = (FindForm() as Form).TopWindowBackgroundImageLayout;
                formOrderClose.TopWindowBackgroundImage = (FindForm() as Form).TopWindowBackgroundImage;
                var page = new OrderCloseControlT5()
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(0, formOrderClose.TopWindowBarHeight),
                    Size = new Size(formOrderClose.Size.Width, formOrderClose.Size.Height - formOrderClose.TopWindowBarHeight),
                    Padding = new Padding(3),
                };
                // Closing deactivates the page and clears the field; without this a later click
                // would try to show a closed window.
                formOrderClose.FormClosed += (ss, ee) =>
                {
                    DORVITECControl.FireInactive(page, this);
                    formOrderClose = null;
                };
                // Activation is deferred until the window is shown, passing on this page's sender,
                // data and control events.
                formOrderClose.Shown += (ss, ee) =>
                {
                    FireActive(page, this, this.Sender, this.Datas, this.ControlEvents);
                };
                formOrderClose.Controls.Add(page);
                formOrderClose.Show();
            }
            else
            {
                if (!formOrderClose.Visible)
                    formOrderClose.Show();
                formOrderClose.Focus();
            }
        }
        #endregion
    }
}
