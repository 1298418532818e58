/*
 * Shows a client's position details in a sortable list with running totals, filtered by contract,
 * client, buy/sell and today/yesterday selection. When local parameters change, OnLocalChanged
 * rebuilds the client and contract drop-downs and calls Init, which passes OnPositionDetailInit to
 * PositionDetailItems.Look. OnPositionDetailInit filters the positions and builds rows and totals
 * off the UI thread, then swaps them in with one BeginInvoke. From then on,
 * PositionDetailItems_Changed applies single-position changes, either inserting new rows or
 * letting UpdateItem adjust a row and the totals by difference. The four filter fields and four
 * total fields are shared by these paths, and once inited is set, every filter change reloads
 * through Init.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class PositionDetailPageT5 : TradeControl
    {
        /// <summary>
        /// Running totals behind the four summary labels: quantity is split by deposit way (true
        /// adds to Dpst, false to Rcpt), and the money sums are longs on the scale that
        /// StringUtils.AsMoney formats and DisplayToStorage converts back to. OnPositionDetailInit
        /// replaces them, while the change handler and UpdateItem adjust them by difference.
        /// </summary>
        private long _totalNetQttDpst;
        private long _totalNetQttRcpt;
        private long _totalBalance;
        private long _totalOpenBalance;

        /// <summary>
        /// Current filters, where null means no restriction. They are copied into locals at the
        /// start of each load or change event, so one pass uses one consistent selection.
        /// </summary>
        private ContractInfo _contract;
        private string _clientId;
        private bool? _buyDirection;
        private bool? _new;
        /// <summary>
        /// Stays false until OnLocalChanged has a client id. While it is false, Init does nothing,
        /// so the SelectedIndexChanged events fired while the combos are being filled start no
        /// loads.
        /// </summary>
        private bool inited = false;

        /// <summary>
        /// Created on the first export click and reused afterwards.
        /// </summary>
        private Tools.ExportUtil export = null;

        public PositionDetailPageT5()
        {
            InitializeComponent();

            // Indexes follow CreateItem's sub-item order: columns 4 to 10, from OpenPrice through
            // OppMemberId, sort with the number comparer.
            details.SetColumnComparer(details.NumberComparer, 4, 5, 6, 7, 8, 9, 10);
            // Index 0 is a plain string, so the handler's as-cast yields null for it and the
            // filter becomes unrestricted. Selecting it here fires the handler while inited is
            // still false, so no load starts.
            buyorsell.Items.Add("全部");
            buyorsell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            buyorsell.SelectedIndex = 0;

            newOrOld.Items.Add("全部");
            newOrOld.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "今仓"), new ComboBoxValue<bool>(false, "昨仓") });
            newOrOld.SelectedIndex = 0;

            details.IsAbsoluteUI = true; //直接定位到绝对行
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // The position change subscription is not added here but in OnPositionDetailInit,
            // after each load.
            Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // Each handler is removed with a new delegate for the same method and instance, which
            // equals the one that was added. Clearing the rows leaves the total fields as they are
            // until the next load replaces them.
            Datas.PositionDetailItems.Changed -= new EventHandler<DataEventArgs<PositionDetail>>(PositionDetailItems_Changed);
            Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            details.ClearItems();
        }

        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The page stays disabled until OnPositionDetailInit's queued update sets Enabled to
            // true, and with no client id it stays disabled.
            details.BeginInvoke(new MethodInvoker(() => { Enabled = false; }));
            inited = false;
            // Selecting the leading string entry makes contractId_SelectedIndexChanged set
            // _contract to null. Its Init call does nothing because inited was just cleared.
            contractId.Items.Clear();
            contractId.Items.Add("全部");
            contractId.SelectedIndex = 0;
            // Resets the drop-down width to the box width; later loads only widen it to fit the
            // longest contract text.
            contractId.DropDownWidth = contractId.Width;
            clientId.Items.Clear();
            if (e.Data.ClientId != null)
            {
                // inited is set only after the client is selected, so the handler fired by
                // SelectedIndex just stores _clientId, and the explicit Init below runs the single
                // load.
                clientId.Items.Add(e.Data.ClientId);
                clientId.SelectedIndex = 0;
                inited = true;
                Init();
            }
        }

        /// <summary>
        /// Builds the row name that ties a list row to one position; NUL characters separate the
        /// three parts. Sequence A7, buy, deposit way true gives A7, NUL, 1, NUL, 1, and the same
        /// sequence as a sell gets a row of its own.
        /// </summary>
        private string Key(string detailSeq, bool buyDirection, bool depositWay)
        {
            return detailSeq + '\0' + (buyDirection ? "1" : "0") + '\0' + (depositWay ? "1" : "0");
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run the recursive call, where InvokeRequired is
        /// false. Auto mode drops the PositionDays and OppMemberId columns; otherwise they are
        /// reinserted at 9 and then 10, which restores their order. CreateItem removes the matching
        /// sub-items under the same IsAutoSpot flag, so cells stay under their headers.
        /// </summary>
        public void SetSpotAuto(bool auto)
        {
            if (InvokeRequired)
            {
                details.Invoke(new MethodInvoker(() =>
                {
                    SetSpotAuto(auto);
                }));
            }
            else
            {
                if (auto)
                {
                    if (details.Columns.Contains(columnHeader7)) details.Columns.Remove(columnHeader7);
                    if (details.Columns.Contains(columnHeader10)) details.Columns.Remove(columnHeader10);
                }
                else
                {
                    if (!details.Columns.Contains(columnHeader7)) details.Columns.Insert(9, columnHeader7);
                    if (!details.Columns.Contains(columnHeader10)) details.Columns.Insert(10, columnHeader10);
                }
            }
        }

        private ListViewItem CreateItem(PositionDetail info, ContractInfo contract)
        {
            // i supplies the delivery month and goods id, and contract supplies the price decimals
            // and exchange rate. Both callers pass the same ContractItems entry that i looks up.
            ContractInfo i = Datas.ContractItems[info.ExchangeId, info.ContractId];
            // Sub-item order must match the designer's column order, and each Name is the key that
            // UpdateItem and RemoveByKey use. OpenBalance is Balance plus TradingUtils.Balance
            // over open price, position price and PositionQtt, the same formula the loaders use
            // for their totals.
            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[] 
            {
                new ListViewItem.ListViewSubItem { Text = StringUtils.AsDateTime(info.DealTime), Name = "DealTime" },
                new ListViewItem.ListViewSubItem { Text = i.DeliveryMonth, Name = "ContractId" },
                new ListViewItem.ListViewSubItem { Text = BuyOrSell.Parse(info.BuyDirection).Text, Name = "BuyDirection" },
                new ListViewItem.ListViewSubItem { Text = DepositReceiptType.Parse(info.DepositWay).Text, Name = "DepositWay" },
                new ListViewItem.ListViewSubItem { Text = StringUtils.AsPrice(info.OpenPrice, contract.PriceDecimalPlaces), Name = "OpenPrice" },
                new ListViewItem.ListViewSubItem { Text = StringUtils.AsPrice(info.PositionPrice, contract.PriceDecimalPlaces), Name = "PositionPrice" },
                new ListViewItem.ListViewSubItem { Text = info.NetQtt.ToString(), Name = "NetQtt" },
                new ListViewItem.ListViewSubItem { Text = StringUtils.AsMoney(info.Balance), Name = "Balance" },
                new ListViewItem.ListViewSubItem { Text = StringUtils.AsMoney(info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, contract.ExchangeRate)), Name = "OpenBalance" },
                new ListViewItem.ListViewSubItem { Text = info.PositionDays.ToString(), Name = "PositionDays" },
                new ListViewItem.ListViewSubItem { Text = StringUtils.MemberIdFormatDisplay(info.OppMemberId), Name = "OppMemberId" },
                new ListViewItem.ListViewSubItem { Text = info.DeliveryPlace, Name = "DeliveryPlace" },
                new ListViewItem.ListViewSubItem { Text = Datas.GoodsItems[i.GoodsId].GoodsName, Name = "GoodsId" }
            }, 0)
            { 
                // This name lets the change handler find the row with details.Items[key].
                Name = Key(info.DetailSeq, info.BuyDirection, info.DepositWay),
                ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
            };

            //自动转现货订单，隐藏持仓天数和对手会员
            if(Datas.MemberInfo.IsAutoSpot)
            {
                item.SubItems.RemoveByKey("PositionDays");
                item.SubItems.RemoveByKey("OppMemberId");
            }
            return item;
        }

        /// <summary>
        /// Adjusts the totals by the difference between the new values and what the row currently
        /// displays, so the totals track the visible rows without a rescan. Old values are read
        /// back from the cell text; Balance and OpenBalance go through double.Parse and
        /// DisplayToStorage. Only the quantity and the two money cells are rewritten, and the other
        /// cells keep their creation values.
        /// </summary>
        private void UpdateItem(ListViewItem item, PositionDetail info, ContractInfo contract)
        {
            long newNetQttDpst = info.NetQtt;
            long newBalance = info.Balance;
            long newLockQtt = info.LockQtt;
            long newPositionQtt = info.PositionQtt;
            long newFrzDelivery = info.FrzDelivery;
            long newOpenBalance = info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, contract.ExchangeRate);

            // Example: the row shows 5 and NetQtt is now 3, so the deposit or receipt total,
            // chosen by DepositWay, drops by 2.
            if (info.DepositWay)
                _totalNetQttDpst += newNetQttDpst - long.Parse(item.SubItems["NetQtt"].Text);
            else
                _totalNetQttRcpt += newNetQttDpst - long.Parse(item.SubItems["NetQtt"].Text);
            // When the quantity reaches zero, the new money value counts as 0, so the row's whole
            // displayed amount leaves the totals before the row is removed below.
            _totalBalance += (newNetQttDpst == 0L ? 0L : newBalance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["Balance"].Text));
            _totalOpenBalance += (newNetQttDpst == 0L ? 0L : newOpenBalance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["OpenBalance"].Text));

            item.SubItems["NetQtt"].Text = newNetQttDpst.ToString();
            item.SubItems["Balance"].Text = StringUtils.AsMoney(newBalance);
            item.SubItems["OpenBalance"].Text = StringUtils.AsMoney(newOpenBalance);
            totalNetQttDpst.Text = _totalNetQttDpst.ToString();
            totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
            totalBalance.Text = StringUtils.AsMoney(_totalBalance);
            totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
            // A position with no remaining quantity drops out of the list once its amounts have
            // left the totals.
            if (newNetQttDpst == 0L)
                item.Remove();
        }

        private void Init()
        {
            // Look receives the current client id with OnPositionDetailInit as its callback. Until
            // OnLocalChanged sets inited, this does nothing.
            if (inited)
                Datas.PositionDetailItems.Look(_clientId, OnPositionDetailInit);
        }

        private void OnPositionDetailInit(ICollection<PositionDetail> infos)
        {
            //暂停监听持仓明细的变化
            Datas.PositionDetailItems.Changed -= new EventHandler<DataEventArgs<PositionDetail>>(PositionDetailItems_Changed);
            // Rows and totals are computed on the calling thread; only the display swap below is
            // marshalled to the UI thread.
            details.BeginInvoke(new MethodInvoker(() =>
            {
                Enabled = false;
            }));
            var contract = _contract;
            var clientId = _clientId;
            var buyDirection = _buyDirection;
            var todayPosition = _new;
            List<ListViewItem> itemList = new List<ListViewItem>();
            long netQttDpst = 0L;
            long netQttRcpt = 0L;
            long balance = 0L;
            long openBalance = 0L;
            Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();
            //抽取新的数据
            foreach (var info in infos)
            {
                // Positions with no quantity are skipped, both for rows and for the contract list.
                if (info.NetQtt <= 0L)
                    continue;
                
                // Contracts are collected before the filter test, so the contract drop-down lists
                // every contract with an open position, not only the filtered ones. The dictionary
                // is keyed by contract id alone.
                if(!cdic.ContainsKey(info.ContractId))
                    cdic[info.ContractId] = Datas.ContractItems[info.ExchangeId, info.ContractId];
                
                // && binds tighter than ||, so a null contract lets every position through;
                // otherwise both the exchange id and the contract id must match.
                if ((contract == null || info.ExchangeId.Equals(contract.ExchangeId) && info.ContractId.Equals(contract.ContractId))
                    && (clientId == null || clientId.Equals(info.ClientId))
                    && (!buyDirection.HasValue || info.BuyDirection == buyDirection.Value)
                    && (!todayPosition.HasValue || info.TodayPosition == todayPosition.Value))
                {
                    if (info.DepositWay)
                        netQttDpst += info.NetQtt;
                    else
                        netQttRcpt += info.NetQtt;
                    balance += info.Balance;
                    openBalance += info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                    itemList.Add(CreateItem(info, Datas.ContractItems[info.ExchangeId, info.ContractId]));
                }
            }
            //更新显示
            details.BeginInvoke(new Action<ListViewItem[]>((o) =>
            {
                // o is the array built above. It is cast to object at the call, so BeginInvoke's
                // params object[] takes it as one argument instead of spreading its items. Totals
                // and rows are replaced, not added to, so every reload starts clean.
                SetSpotAuto(Datas.MemberInfo.IsAutoSpot);
                _totalNetQttDpst = netQttDpst;
                _totalNetQttRcpt = netQttRcpt;
                _totalBalance = balance;
                _totalOpenBalance = openBalance;
                totalNetQttDpst.Text = _totalNetQttDpst.ToString();
                totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
                totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
                details.Items.Clear();
                details.Items.AddRange(o);
                foreach (var c in cdic.Values)
                {
                    // Only contracts not yet in the box are added, with GoodsName filled in first.
                    // The drop-down grows to the widest measured text plus one, so 93.4 becomes
                    // 94.
                    if (!contractId.Items.Contains(c))
                    {
                        c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                        contractId.Items.Add(c);
                        using (Graphics g = contractId.CreateGraphics())
                        {
                            SizeF size = g.MeasureString(c.ToString(), contractId.Font);
                            if (size.Width > contractId.DropDownWidth)
                                contractId.DropDownWidth = (int)(size.Width + 1);
                        }
                    }
                }
                // The page is re-enabled only after the new rows are in place. The Changed
                // subscription is added right after this update is queued, so the UI work of later
                // change events lines up behind it.
                Enabled = true;
            }), (object)itemList.ToArray());
            //重新监听持仓明细的变化
            Datas.PositionDetailItems.Changed += new EventHandler<DataEventArgs<PositionDetail>>(PositionDetailItems_Changed);
        }

        /// <summary>
        /// Applies one position change. The filter test runs on the raising thread against copies
        /// of the filter fields, while the row lookup and all list and total edits run later on the
        /// UI thread.
        /// </summary>
        private void PositionDetailItems_Changed(object sender, DataEventArgs<PositionDetail> e)
        {
            var contract = _contract;
            var clientId = _clientId;
            var buyDirection = _buyDirection;
            var todayPosition = _new;
            var info = e.Data;
            ContractInfo i = Datas.ContractItems[info.ExchangeId, info.ContractId];
            if ((contract == null || info.ExchangeId.Equals(contract.ExchangeId) && info.ContractId.Equals(contract.ContractId))
                && (clientId == null || clientId.Equals(info.ClientId))
                && (!buyDirection.HasValue || info.BuyDirection == buyDirection.Value)
                && (!todayPosition.HasValue || info.TodayPosition == todayPosition.Value))
            {
                //更新明细信息
                details.BeginInvoke(new Action<PositionDetail>((detail) =>
                {
                    // Looks the row up by the name built in Key. A null result means no row is
                    // shown for this sequence, direction and deposit way.
                    ListViewItem item = details.Items[Key(detail.DetailSeq, detail.BuyDirection, detail.DepositWay)];
                    // This is a position not yet shown. Its amounts go into the totals and a row
                    // is added, both only when NetQtt is positive.
                    if (item == null)
                    {
                        long newNetQttDpst = detail.NetQtt;
                        long newBalance = detail.Balance;
                        long newOpenBalance = detail.Balance + TradingUtils.Balance(detail.OpenPrice, detail.PositionPrice, detail.PositionQtt, detail.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                        long newPositionQtt = detail.PositionQtt;
                        long newFrzDelivery = detail.FrzDelivery;
                        long newLockQtt = detail.LockQtt;

                        if (newNetQttDpst > 0L)
                        {
                            if (detail.DepositWay)
                                _totalNetQttDpst += newNetQttDpst;
                            else
                                _totalNetQttRcpt += newNetQttDpst;
                            _totalBalance += newBalance;
                            _totalOpenBalance += newOpenBalance;
                        }
                        totalNetQttDpst.Text = _totalNetQttDpst.ToString();
                        totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
                        totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                        totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);

                        //构建新明细
                        if (newNetQttDpst > 0L)
                        {
                            // New positions go to the top of the list, and their contract joins
                            // the filter box the same way as in OnPositionDetailInit.
                            details.Items.Insert(0, CreateItem(detail, Datas.ContractItems[detail.ExchangeId, detail.ContractId]));
                            if (!contractId.Items.Contains(i))
                            {
                                i.GoodsName = Datas.GoodsItems[i.GoodsId].GoodsName;
                                contractId.Items.Add(i);
                                using (Graphics g = contractId.CreateGraphics())
                                {
                                    SizeF size = g.MeasureString(i.ToString(), contractId.Font);
                                    if (size.Width > contractId.DropDownWidth)
                                        contractId.DropDownWidth = (int)(size.Width + 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        //更新已有的明细
                        UpdateItem(item, detail, i);
                    }
                }), info);
            }
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The leading string entry yields null here, meaning all contracts. Each filter
            // handler then reloads the whole set through Init.
            _contract = contractId.SelectedItem as ContractInfo;
            Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ?.Value gives a null bool? for the leading string entry, so no direction filter
            // applies.
            _buyDirection = (buyorsell.SelectedItem as ComboBoxValue<bool>)?.Value;
            Init();
        }

        private void newOrOld_SelectedIndexChanged(object sender, EventArgs e)
        {
            _new = (newOrOld.SelectedItem as ComboBoxValue<bool>)?.Value;
            Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            _clientId = clientId.SelectedItem as string;
            Init();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (export == null)
            {
                export = new Tools.ExportUtil("订货明细数据导出", this, details);
            }
            export.Export();
        }
    }
}
