/*
 * Shows one client's working orders as a checked list with running quantity totals, and lets the
 * operator cancel their own orders by double-click or in bulk. Activation subscribes to
 * LocalChanged, which resets the filter boxes and calls Init once a client id is known. Init asks
 * Datas.OrderItems.Look for a snapshot, and OnOrderInit rebuilds the rows and totals before
 * attaching the live order events. Each live handler checks the order against the same three
 * filter fields and patches rows through orders.BeginInvoke. Any change to a filter box re-runs
 * Init, and deactivation detaches every handler and clears the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;
using System.Drawing.Imaging;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class CancelPage : TradeControl
    {
        /// <summary>
        /// Running sums of OrderQtt and LeftQtt over the rows shown, shown in the two totals labels
        /// and adjusted in place by the bulletin and Ordered handlers.
        /// </summary>
        private long _totalOrderQtt;
        private long _totalLeftQtt;
        /// <summary>
        /// Direction filter: null means both directions, true buy, false sell.
        /// </summary>
        private bool? _buyDirection;

        /// <summary>
        /// Contract filter from the contractId box; null when the string entry at index 0 is
        /// selected, which disables contract filtering.
        /// </summary>
        private ContractInfo _contractId;
        private string _clientId;

        /// <summary>
        /// Select-all toggle state; CreateItem also uses it to set Checked on new rows, so rows
        /// added later follow the current toggle.
        /// </summary>
        private bool selectedAll;
        /// <summary>
        /// Gate for Init, so SelectedIndexChanged events raised while OnLocalChanged rebuilds the
        /// boxes do not start a reload.
        /// </summary>
        private bool inited;

        public CancelPage()
        {
            InitializeComponent();
            // Registers orders.NumberComparer for the column indexes 5, 6 and 7.
            orders.SetColumnComparer(orders.NumberComparer, 5, 6, 7);
            buyorsell.Items.Add("全部");
            buyorsell.Items.AddRange(new ComboBoxValue<bool>[] {
                new ComboBoxValue<bool>(true, "买"),
                new ComboBoxValue<bool>(false, "卖")});
            // Raises buyorsell_SelectedIndexChanged; the selected entry is a plain string, so
            // _buyDirection becomes null, and Init does nothing yet because inited is still false.
            buyorsell.SelectedIndex = 0;

            orders.IsAbsoluteUI = true;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            selectedAll = false;

            // Paired with the removal in OnInactive.
            Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);

            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            Datas.OrderItems.Canceling -= new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
            Datas.OrderItems.Canceled -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
            Datas.OrderItems.CancelFailed -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
            Datas.OrderItems.OrderCancelBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
            Datas.OrderItems.OrderDealBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
            Datas.OrderItems.Ordered -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);
            Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            
            // Clears the rows on deactivation; the next load starts from a fresh snapshot.
            orders.ClearItems();
        }

        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            orders.BeginInvoke(new MethodInvoker(delegate()
            {
                // Disables the page until OnOrderInit re-enables it after a refill; with no client
                // id the page stays disabled.
                Enabled = false;
            }));
            // Cleared before touching the boxes, so the SelectedIndex assignments below raise
            // SelectedIndexChanged without triggering a reload.
            inited = false;
            contractId.Items.Clear();
            contractId.Items.Add("全部");
            // Resets _contractId to null through contractId_SelectedIndexChanged, since the
            // selected item is a string.
            contractId.SelectedIndex = 0;
            clientId.Items.Clear();

            if (!string.IsNullOrEmpty(e.Data.ClientId))
            {
                clientId.Items.Add(e.Data.ClientId);
                // Sets _clientId through clientId_SelectedIndexChanged; the reload happens only in
                // the explicit Init call below, after inited is set.
                clientId.SelectedIndex = 0;
                inited = true;
                Init();
            }
        }

        private ListViewItem CreateItem(OrderInfo info, int decimalPlaces)
        {
            // Builds 14 named subitems, one per designer column in the same order. The handlers
            // look subitems up by these names, so renaming one breaks the row updates.
            return new ListViewItem(new ListViewItem.ListViewSubItem[] {
                        new ListViewItem.ListViewSubItem { Text = string.Empty,Name = "Checked" },
                        new ListViewItem.ListViewSubItem { Text = info.ClientId,Name = "ClientId" },
                        new ListViewItem.ListViewSubItem { Text = info.ContractId,Name = "ContractId" },
                        new ListViewItem.ListViewSubItem { Text = BuyOrSell.Parse(info.BuyDirection).Text,Name = "BuyDirection" },
                        new ListViewItem.ListViewSubItem { Text = new OrderTypes(info.OffsetFlag,info.OrderType).Text,Name = "OrderType" },
                        new ListViewItem.ListViewSubItem { Text = DepositReceiptType.Parse(info.DepositWay).Text,Name = "DepositWay" },
                        new ListViewItem.ListViewSubItem { Text = info.OrderPrice.AsPrice(decimalPlaces),Name = "OrderPrice" },
                        new ListViewItem.ListViewSubItem { Text = info.OrderQtt.ToString(),Name = "OrderQtt" },
                        new ListViewItem.ListViewSubItem { Text = info.LeftQtt.ToString(),Name = "LeftQtt" },
                        new ListViewItem.ListViewSubItem { Text = info.OrderId,Name = "OrderId" },
                        new ListViewItem.ListViewSubItem { Text = OrderStates.Parse(info.State),Name = "State" },
                        new ListViewItem.ListViewSubItem { Text = Datas.GetUserId(info.Operator),Name = "Operator" },
                        new ListViewItem.ListViewSubItem { Text = Datas.GetUserId(info.CancelOperator).AsString(),Name = "CancelOperator" },
                        new ListViewItem.ListViewSubItem { Text = info.CancelTime.AsTime(),Name = "CancelTime" }
                    }, 0)
            {
                // The item key is the order id, which is what orders.Items[order.OrderId] in the
                // live handlers looks up; Tag keeps the OrderInfo for the cancel handlers.
                Name = info.OrderId,
                Checked = selectedAll,

                Tag = info,
                ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color,
            };
        }

        /// <summary>
        /// Requests the current orders for _clientId; OnOrderInit receives them and does every
        /// control update through BeginInvoke.
        /// </summary>
        private void Init()
        {
            if (inited)
                Datas.OrderItems.Look(_clientId, OnOrderInit);
        }

        private void OnOrderInit(ICollection<OrderInfo> orders)
        {
            this.orders.BeginInvoke(new MethodInvoker(delegate()
            {
                this.Enabled = false;
            }));
            // Handlers are detached before the snapshot is scanned and reattached after the refill
            // is queued. This keeps Init from subscribing twice when it runs repeatedly, and live
            // updates posted afterwards run after the refill on the UI thread.
            Datas.OrderItems.Canceling -= new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
            Datas.OrderItems.Canceled -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
            Datas.OrderItems.CancelFailed -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
            Datas.OrderItems.OrderCancelBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
            Datas.OrderItems.OrderDealBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
            Datas.OrderItems.Ordered -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);

            // Filter fields are copied to locals so the whole scan uses one consistent set of
            // values.
            long totalOrderQtt = 0;
            long totalLeftQtt = 0;
            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            List<ListViewItem> items = new List<ListViewItem>();

            // Collects the contract of every listed-state order, even ones the filters hide, so
            // the contract box still offers them; keyed by ContractId only, so the first exchange
            // seen wins.
            Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();

            var userset= UserSetData.GetUserSet(Datas.UserId);

            foreach (OrderInfo i in orders)
            {
                // When IsShowMyselfOrder is set, orders placed by another operator are skipped
                // unless their id is empty or starts with F or f.
                if (userset != null && userset.IsShowMyselfOrder && i.Operator != Datas.OperatorId && !string.IsNullOrEmpty(i.OrderId) && !i.OrderId.Substring(0, 1).ToUpper().Equals("F")) continue;

                // Only orders in the 申报 or 部分成交 states are listed; every other state is ignored
                // here.
                if(i.State == OrderState.申报 || i.State== OrderState.部分成交) {

                    if (!cdic.ContainsKey(i.ContractId))
                        cdic[i.ContractId] = Datas.ContractItems[i.ExchangeId,i.ContractId];

                    // && binds tighter than ||, so this reads "no contract filter, or both
                    // exchange and contract match". For example, with _contractId null,
                    // _buyDirection true and _clientId set, a sell order for that client fails
                    // only the second test and is skipped.
                    if ((contract == null || contract.ExchangeId.Equals(i.ExchangeId) && contract.ContractId.Equals(i.ContractId))
                    && (!buyDirection.HasValue || buyDirection.Value == i.BuyDirection)
                    && (clientId == null || clientId.Equals(i.ClientId)))
                    {
                        totalOrderQtt += i.OrderQtt;
                        totalLeftQtt += i.LeftQtt;

                        // Price text uses the contract's PriceDecimalPlaces.
                        items.Add(CreateItem(i, Datas.ContractItems[i.ExchangeId,i.ContractId].PriceDecimalPlaces));
                    }
                }
            }

            // The rows and totals are built on the calling thread and handed over as an array; the
            // UI thread replaces the list in one step.
            this.orders.BeginInvoke(new Action<ListViewItem[]>(o =>
            {
                this.orders.Items.Clear();
                this.orders.Items.AddRange(o);
                _totalOrderQtt = totalOrderQtt;
                _totalLeftQtt = totalLeftQtt;
                this.totalOrderQtt.Text = _totalOrderQtt.ToString();
                this.totalLeftQtt.Text = _totalLeftQtt.ToString();

                foreach (ContractInfo k in cdic.Values)
                {
                    // Contracts already in the box are not added again; new ones get GoodsName
                    // filled from GoodsItems first.
                    if (!contractId.Items.Contains(k))
                    {
                        k.GoodsName = Datas.GoodsItems[k.GoodsId].GoodsName;
                        contractId.Items.Add(k);
                    }
                }

                // Re-enables the page after the Enabled = false queued at the top of this method
                // has run.
                Enabled = true;
            }), new object[] { items.ToArray() });

            // Reattached only after the refill has been queued.
            Datas.OrderItems.Ordered += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);
            Datas.OrderItems.Canceling += new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
            Datas.OrderItems.Canceled += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
            Datas.OrderItems.CancelFailed += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
            Datas.OrderItems.OrderCancelBulletin += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
            Datas.OrderItems.OrderDealBulletin += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
        }

        private void Orders_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            // Cancels any reorder that moves the checkbox column, keeping it first.
            e.Cancel = "columnHeader0".Equals(e.Header.Name);
        }

        /// <summary>
        /// Restores the state text and clears the cancel operator set by OrderItems_Canceling,
        /// using the failed order's reported state.
        /// </summary>
        void OrderItems_CancelFailed(object sender, DataEventArgs<OrderInfo> e)
        {
            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            if ((contract == null || contract.ExchangeId.Equals(e.Data.ExchangeId) && contract.ContractId.Equals(e.Data.ContractId))
                && (!buyDirection.HasValue || buyDirection.Value == e.Data.BuyDirection)
                && (clientId == null || clientId.Equals(e.Data.ClientId)))
            {
                orders.BeginInvoke(new Action<OrderInfo>(delegate(OrderInfo order)
                {
                    // Orders not shown in the list give null here and are ignored.
                    ListViewItem item = orders.Items[order.OrderId];
                    if (item != null)
                    {
                        item.SubItems["State"].Text = OrderStates.Parse(order.State);
                        item.SubItems["CancelOperator"].Text = string.Empty;
                    }
                }), e.Data);
            }
        }

        /// <summary>
        /// Handles a batch: the filter picks matching orders first, then one UI update is posted
        /// per match, and each update marks the row's state and cancel operator.
        /// </summary>
        void OrderItems_Canceling(object sender, DataEventArgs<OrderInfo[]> e)
        {
            List<OrderInfo> items = new List<OrderInfo>();
            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;
            foreach (OrderInfo order in e.Data)
            {
                if ((contract == null || contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))
                    && (!buyDirection.HasValue || buyDirection.Value == order.BuyDirection)
                    && (clientId == null || clientId.Equals(order.ClientId)))
                {
                    items.Add(order);
                }
            }
            if (items.Count > 0)
            {
                foreach (OrderInfo i in items)
                {
                    orders.BeginInvoke(new Action<OrderInfo>(delegate(OrderInfo order)
                    {
                        ListViewItem item = orders.Items[order.OrderId];
                        if (item != null)
                        {
                            item.SubItems["State"].Text = OrderStates.Parse(order.State);
                            item.SubItems["CancelOperator"].Text = Datas.GetUserId(i.CancelOperator).AsString();
                        }
                    }), i);
                }
            }
        }
        /// <summary>
        /// Marks the row with its final state, cancel operator and cancel time, but leaves it in
        /// the list and the totals unchanged; removal comes from OrderItems_OrderCancelBulletin.
        /// </summary>
        void OrderItems_Canceled(object sender, DataEventArgs<OrderInfo> e)
        {
            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            if ((contract == null || contract.ExchangeId.Equals(e.Data.ExchangeId) && contract.ContractId.Equals(e.Data.ContractId))
                && (!buyDirection.HasValue || buyDirection.Value == e.Data.BuyDirection)
                && (clientId == null || clientId.Equals(e.Data.ClientId)))
            {
                orders.BeginInvoke(new Action<OrderInfo>(delegate(OrderInfo order)
                {
                    ListViewItem item = orders.Items[order.OrderId];
                    if (item != null)
                    {
                        item.SubItems["State"].Text = OrderStates.Parse(order.State);
                        item.SubItems["CancelOperator"].Text = Datas.GetUserId(order.CancelOperator).AsString();
                        item.SubItems["CancelTime"].Text = order.CancelTime.AsTime();
                    }
                }), e.Data);
            }
        }

        /// <summary>
        /// Applies a fill to a shown row: the change in remaining quantity is taken from the row's
        /// old LeftQtt text, and the row is removed once nothing is left.
        /// </summary>
        void OrderItems_OrderDealBulletin(object sender, DataEventArgs<OrderInfo> e)
        {
            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            if ((contract == null || contract.ExchangeId.Equals(e.Data.ExchangeId) && contract.ContractId.Equals(e.Data.ContractId))
                && (!buyDirection.HasValue || buyDirection.Value == e.Data.BuyDirection)
                && (clientId == null || clientId.Equals(e.Data.ClientId)))
            {
                orders.BeginInvoke(new Action<OrderInfo>(delegate(OrderInfo order)
                {
                    ListViewItem item = orders.Items[order.OrderId];
                    if (item != null)
                    {
                        long leftQtt = order.LeftQtt;
                        // Example: the row shows LeftQtt 10 and the bulletin reports 4, so the
                        // total left drops by 6.
                        _totalLeftQtt -= (long.Parse(item.SubItems["LeftQtt"].Text) - leftQtt);
                        totalLeftQtt.Text = _totalLeftQtt.ToString();
                        // Fully filled: the row's whole OrderQtt leaves the total, and LeftQtt
                        // already dropped to match above.
                        if (leftQtt == 0)
                        {
                            _totalOrderQtt -= long.Parse(item.SubItems["OrderQtt"].Text);
                            totalOrderQtt.Text = _totalOrderQtt.ToString();

                            item.Remove();
                        }
                        else
                        {
                            item.SubItems["State"].Text = OrderStates.Parse(order.State);
                            item.SubItems["LeftQtt"].Text = leftQtt.ToString();
                        }
                    }
                }), e.Data);
            }
        }

        /// <summary>
        /// Removes a cancelled order from the list, using the same own-orders filter as
        /// OnOrderInit.
        /// </summary>
        void OrderItems_OrderCancelBulletin(object sender, DataEventArgs<OrderInfo> e)
        {
            var userset = UserSetData.GetUserSet(Datas.UserId);
            if (userset != null && userset.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F")) return;

            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            if ((contract == null || contract.ExchangeId.Equals(e.Data.ExchangeId) && contract.ContractId.Equals(e.Data.ContractId))
                && (!buyDirection.HasValue || buyDirection.Value == e.Data.BuyDirection)
                && (clientId == null || clientId.Equals(e.Data.ClientId)))
            {
                // The totals drop on the calling thread as soon as the order passes the filter;
                // the labels are refreshed and the row removed only if the row is found.
                _totalOrderQtt -= e.Data.OrderQtt;
                _totalLeftQtt -= e.Data.LeftQtt;
                orders.BeginInvoke(new Action<OrderInfo>(delegate(OrderInfo order)
                 {
                     ListViewItem item = orders.Items[order.OrderId];
                     if (item != null)
                     {
                         totalOrderQtt.Text = _totalOrderQtt.ToString();
                         totalLeftQtt.Text = _totalLeftQtt.ToString();
                         item.Remove();
                     }
                 }), e.Data);
            }
        }

        /// <summary>
        /// Adds a newly placed order that passes the own-orders and page filters at the top of the
        /// list and adds it to the totals.
        /// </summary>
        void OrderItems_Ordered(object sender, DataEventArgs<OrderInfo> e)
        {
            var userset = UserSetData.GetUserSet(Datas.UserId);
            if (userset != null && userset.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F")) return;

            ContractInfo contract = _contractId;
            bool? buyDirection = _buyDirection;
            string clientId = _clientId;

            // Fetched here so the UI delegate can add the contract to the filter box when the box
            // lacks it.
            var citem = Datas.ContractItems[e.Data.ExchangeId,e.Data.ContractId];
            if ((contract == null || contract.ExchangeId.Equals(e.Data.ExchangeId) && contract.ContractId.Equals(e.Data.ContractId))
                && (!buyDirection.HasValue || buyDirection.Value == e.Data.BuyDirection)
                && (clientId == null || clientId.Equals(e.Data.ClientId)))
            {
                _totalOrderQtt += e.Data.OrderQtt;
                _totalLeftQtt += e.Data.LeftQtt;
                // The ListViewItem argument is built by CreateItem on the calling thread before
                // the post; only the insert and label updates run on the UI thread.
                orders.BeginInvoke(new Action<ListViewItem>(delegate(ListViewItem item)
                {
                    totalOrderQtt.Text = _totalOrderQtt.ToString();
                    totalLeftQtt.Text = _totalLeftQtt.ToString();
                    orders.Items.Insert(0, item);

                    if (!contractId.Items.Contains(citem))
                    {
                        citem.GoodsName = Datas.GoodsItems[citem.GoodsId].GoodsName;
                        contractId.Items.Add(citem);
                    }
                }),
                      CreateItem(e.Data, Datas.ContractItems[e.Data.ExchangeId,e.Data.ContractId].PriceDecimalPlaces));
            }
        }

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            // Each click flips the state: the first click checks every row, the next unchecks them
            // all.
            selectedAll = !selectedAll;
            foreach (ListViewItem item in orders.Items)
            {
                item.Checked = selectedAll;
            }
        }

        private void DoCancelOrder(params string[] cancelOrderIds)
        {
            // Cancels one order id for the client selected in the box; the two middle arguments
            // are passed as null.
            Sender.CancelOrder(clientId.SelectedItem as string, null, null, cancelOrderIds);
        }

        private void orders_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // With no selected row, SelectedItems[0] throws, and the empty catch below turns
                // the double-click into a no-op.
                ListViewItem item = orders.SelectedItems[0];
                if (item != null)
                {
                    if (item.SubItems["OrderId"].Text.Length > 0)
                    {
                        OrderInfo doi = item.Tag as OrderInfo;
                        // Only the operator's own orders can be cancelled here; any other order
                        // gets a warning box instead.
                        if (doi.Operator == Datas.OperatorId)
                        {
                            // When IsCheckOnCancel is set, the question box returns the index of
                            // the chosen button, and 1 is the second, "否", so the cancel is
                            // dropped. When the setting is off, the order is cancelled without
                            // asking.
                            if (UserSetData.GetUserSet(Datas.UserId).IsCheckOnCancel
                                     && JALRITIA.DORVITEC.Controls.MessageBox.Show(
                                FindForm(),
                                            string.Format("是否撤销 合同{0},以{1}{2}{3}{4}剩余{5}手？",
                                                          item.SubItems["ContractId"].Text,
                                                          item.SubItems["OrderPrice"].Text,
                                                          Datas.ContractItems[doi.ExchangeId,doi.ContractId].PriceUnitName,
                                                          doi.BuyDirection ? "买入" : "卖出",
                                                          new OrderTypes(doi.OffsetFlag, doi.OrderType).Text,
                                                          item.SubItems["LeftQtt"].Text), "询问", MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
                                return;
                            DoCancelOrder(item.SubItems["OrderId"].Text);
                        }
                        else
                        {
                            JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), "不能撤销非自己的挂单", "警告", MessageBoxIcon.Warning, "确定");
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Collects checked rows into a list of ids to cancel, then sends one cancel request per id
        /// after an optional confirmation.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            List<string> ls = new List<string>();
            int othersSkipped = 0;

            foreach (ListViewItem item in orders.CheckedItems)
            {
                var doi = item.Tag as OrderInfo;

                // Rows already rejected, cancelled or fully filled are skipped and not counted
                // among othersSkipped.
                if (doi.State == OrderState.已拒绝 || doi.State == OrderState.已撤销
                    || doi.State == OrderState.全部成交)
                {
                    continue;
                }

                if (item.SubItems["OrderId"].Text.Length > 0)
                {
                    // Only the operator's own orders are sent. Others are counted in othersSkipped and
                    // reported in the confirmation text.
                    if (doi.Operator == Datas.OperatorId)
                        ls.Add(doi.OrderId);
                    else
                        othersSkipped++;
                }
            }

            // If no own orders were collected, nothing is sent and no message is shown, even when
            // others' orders were skipped.
            if (ls.Count > 0)
            {
                // Example: three own orders and two others checked gives a prompt for 3 orders
                // with a note that 2 were ignored; choosing button 1 cancels none.
                if (UserSetData.GetUserSet(Datas.UserId).IsCheckOnCancel && JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), string.Format("是否撤销{0}条申挂牌？{1}", ls.Count, othersSkipped > 0 ? "(" + othersSkipped.ToString() + "条非自己的挂牌被忽略)" : string.Empty), "询问", MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
                    return;

                foreach (string item in ls)
                {
                    DoCancelOrder(item);
                }
            }
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The string entry at index 0 gives null here, which removes the contract filter.
            _contractId = contractId.SelectedItem as ContractInfo;
            Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxValue<bool> i = buyorsell.SelectedItem as ComboBoxValue<bool>;
            // The string entry at index 0 gives null, meaning both directions.
            _buyDirection = i == null ? new bool?() : i.Value;
            Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every filter change reloads through Init, which is skipped until inited is true.
            _clientId = clientId.SelectedItem as string;
            Init();
        }
    }
}
