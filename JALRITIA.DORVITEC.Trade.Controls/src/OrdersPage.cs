/*
 * Shows a client's orders in a grid, with five filter drop-downs above it and four running totals
 * below it. A local-params change picks the client and allows loading. After that, every filter
 * change calls Init, which asks Datas.OrderItems for a snapshot and rebuilds the rows and totals
 * in OnOrderInit. After each snapshot the page subscribes to order lifecycle events; each handler
 * applies the own-orders rule (where it checks it) and the same filter before patching rows or
 * totals. Row and total changes are posted with BeginInvoke on the grid, so they run on the UI
 * thread in the order they were queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Holds its state in the filter fields and running totals below. No rows or totals exist until
    /// OnLocalChanged has supplied a client id.
    /// </summary>
    public class OrdersPage : TradeControl
    {
        /// <summary>
        /// Running totals behind the four labels. They are written only inside BeginInvoke
        /// delegates, so only the UI thread changes them. A snapshot sets them outright, and event
        /// handlers then adjust them by deltas.
        /// </summary>
        private long _totalOrderQtt;
        private long _totalDealQtt;
        private long _totalLeftQtt;
        private long _canceledQtt;

        /// <summary>
        /// Current filter values, where null means the filter is off. Every handler copies them
        /// into locals first, so one pass uses one consistent set of values.
        /// </summary>
        private ContractInfo _contract;
        private String _clientId;
        private bool? _buyorsell;
        /// <summary>
        /// Holds an OpenClose value cast to int. The filter tests it against the order's offset
        /// flag together with its order type.
        /// </summary>
        private int? _openClose;
        private OrderState? _orderState;		

        /// <summary>
        /// Gates Init. It becomes true only after OnLocalChanged receives a non-empty client id, so
        /// filter changes before that load nothing.
        /// </summary>
        private bool inited;

        private DoubleBufferedListView orders;
        private FlashingLabel totalLeftQtt;
        private Panel ordersTotal;
        private FlashingLabel totalOrderQtt;
        private ComboBox clientId;
        private ComboBox contractId;
        private FlashingLabel totalDealQtt;
        private ComboBox openClose;
        private ComboBox buyorsell;
        private ComboBox orderState;
        private FlashingLabel canceledQtt;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		
		#region Initialization
		public OrdersPage() {
			InitializeComponent();

			// Columns 7 to 10 are order price, order quantity, remaining quantity and cancelled
			// quantity in CreateItem's order. The comparer sorts them as numbers, so 9 sorts
			// before 10 rather than after it.
			orders.SetColumnComparer(orders.NumberComparer, 7, 8, 9, 10);

            // Index 0 of each filter is a plain string, so the handler's cast to ComboBoxValue
            // gives null and the filter is off. Setting SelectedIndex fires the handlers wired in
            // InitializeComponent, but Init does nothing yet because inited is still false.
            buyorsell.Items.Add("全部");
            buyorsell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            buyorsell.SelectedIndex = 0;

            openClose.Items.Add("全部");
            openClose.Items.AddRange(new ComboBoxValue<int>[] { new ComboBoxValue<int>((int)OpenClose.Open, "开仓"), new ComboBoxValue<int>((int)OpenClose.Close, "平仓"), new ComboBoxValue<int>((int)OpenClose.CloseToday, "平今") });
            openClose.SelectedIndex = 0;

            orderState.Items.Add("全部");
            orderState.Items.AddRange(new ComboBoxValue<OrderState>[] { new ComboBoxValue<OrderState>(OrderState.NotDealed, "未成交"), new ComboBoxValue<OrderState>(OrderState.PartDealed, "部分成交"), new ComboBoxValue<OrderState>(OrderState.Dealed, "完全成交"), new ComboBoxValue<OrderState>(OrderState.Canceled, "已撤销"), new ComboBoxValue<OrderState>(OrderState.Ordering, "待挂牌处理"), new ComboBoxValue<OrderState>(OrderState.Canceling, "待撤销处理"), new ComboBoxValue<OrderState>(OrderState.CanceledOrdering, "撤销处理中") });
            orderState.SelectedIndex = 0;

            // Set after InitializeComponent, which overrides the false that the layout code
            // assigns.
            orders.IsAbsoluteUI = true;
		}
        #endregion

        #region Events
        /// <summary>
        /// Only LocalChanged is subscribed here. Order events are subscribed once the first
        /// snapshot arrives in OnOrderInit.
        /// </summary>
        protected override void OnActive(Object sender, Object messageSender, Object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            Datas.LocalChanged += OnLocalChanged;
        }
        /// <summary>
        /// Removes every handler that OnOrderInit adds, plus LocalChanged, so an inactive page gets
        /// no updates. The grid is emptied and filled again by the next snapshot.
        /// </summary>
        protected override void OnInactive(Object sender)
        {
            base.OnInactive(sender);
            Datas.OrderItems.Ordering -= OrderItems_Ordering;
            Datas.OrderItems.OrderFailed -= OrderItems_OrderFailed;
            Datas.OrderItems.Ordered -= OrderItems_Ordered;
            Datas.OrderItems.Canceling -= OrderItems_Canceling;
            Datas.OrderItems.CancelFailed -= OrderItems_CancelFailed;
            Datas.OrderItems.Canceled -= OrderItems_Canceled;
            Datas.OrderItems.OrderDealBulletin -= OrderItems_OrderDealBulletin;
            Datas.OrderItems.OrderCancelBulletin -= OrderItems_OrderCancelBulletin;
            Datas.LocalChanged -= OnLocalChanged;
            orders.ClearItems();
        }
        /// <summary>
        /// Resets the page for a new local context. The page is disabled through the grid's
        /// BeginInvoke so that this runs on the UI thread.
        /// </summary>
        private void OnLocalChanged(Object sender, DataEventArgs<LocalParams> e)
        {
            orders.BeginInvoke((MethodInvoker)delegate
            {
                Enabled = false;
            });
            // inited is false while the combos are refilled. The SelectedIndexChanged handlers
            // they fire therefore store the new values without loading, and the explicit Init
            // below loads exactly once.
            inited = false;
            contractId.Items.Clear();
            contractId.Items.Add("全部");
            contractId.SelectedIndex = 0;
            clientId.Items.Clear();
            // With an empty client id the page stays disabled and nothing loads until the next
            // change.
            if (!String.IsNullOrEmpty(e.Data.ClientId))
            {
                clientId.Items.Add(e.Data.ClientId);
                clientId.SelectedIndex = 0;
                inited = true;
                Init();
            }
        }
        #endregion

        #region Loading
        /// <summary>
        /// Look hands the snapshot to OnOrderInit. That method does all of its UI work through
        /// BeginInvoke, so it works whichever thread Look calls it from.
        /// </summary>
        void Init()
        {
            if (inited)
                Datas.OrderItems.Look(_clientId, OnOrderInit);
        }
        /// <summary>
        /// Builds one grid row. The subitem order matches the 15 layout columns, and each subitem
        /// Name is the key that event handlers use to patch a cell. The row Name is OrderId, or
        /// Seqeunce while the order has no id, so a pending row can later be found by sequence.
        /// </summary>
        private ListViewItem CreateItem(OrderInfo info, int decimalPlaces)
        {
            // CancelQtt shows LeftQtt only for cancelled orders; for example, an order of 10
            // cancelled with 4 left shows 4, and other states pass null to AsString. Buy rows take
            // the buy colour, and any other BuyDirection value takes the sell colour.
            return new ListViewItem(
                new ListViewItem.ListViewSubItem[] 
                                {
                                    new ListViewItem.ListViewSubItem() {Text = info.OrderId.AsString(), Name = "OrderId"},
                                    new ListViewItem.ListViewSubItem() {Text = info.OrderTime.AsDateTime(), Name = "OrderTime"},
                                    new ListViewItem.ListViewSubItem() {Text = info.ClientId, Name = "ClientId"},
                                    new ListViewItem.ListViewSubItem() {Text = info.ContractId, Name = "ContractId"},
                                    new ListViewItem.ListViewSubItem() {Text = BuyOrSell.Parse(info.BuyDirection).Text, Name = "BuyDirection"},
                                    new ListViewItem.ListViewSubItem() {Text = new OrderTypes(info.OffsetFlag, info.OrderType).Text, Name = "OrderType"},
                                    new ListViewItem.ListViewSubItem() {Text = DepositReceiptType.Parse(info.DepositWay).Text, Name = "DepositWay"},
                                    new ListViewItem.ListViewSubItem() {Text = info.OrderPrice.AsPrice(decimalPlaces), Name = "OrderPrice"},
                                    new ListViewItem.ListViewSubItem() {Text = info.OrderQtt.ToString(), Name = "OrderQtt"},
                                    new ListViewItem.ListViewSubItem() {Text = info.LeftQtt.ToString(), Name = "LeftQtt"},
                                    new ListViewItem.ListViewSubItem() {Text = (info.State == OrderState.Canceled ? info.LeftQtt.ToString() : null).AsString(), Name = "CancelQtt"},
                                    new ListViewItem.ListViewSubItem() {Text = OrderStates.Parse(info.State), Name = "State"},
                                    new ListViewItem.ListViewSubItem() {Text = Datas.GetUserId(info.Operator), Name = "Operator"},
                                    new ListViewItem.ListViewSubItem() {Text = Datas.GetUserId(info.CancelOperator).AsString(), Name = "CancelOperator"},
                                    new ListViewItem.ListViewSubItem() {Text = info.CancelTime.AsTime(), Name = "CancelTime"}
                                }, 0) { Name = info.OrderId ?? info.Seqeunce, ForeColor = info.BuyDirection == true ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color};
        }
        /// <summary>
        /// Rebuilds all rows and totals from a full snapshot. The handlers are removed first, so
        /// repeated Init calls never leave double subscriptions; they are added back at the end.
        /// </summary>
        private void OnOrderInit(ICollection<OrderInfo> orders)
        {
            Datas.OrderItems.Ordering -= OrderItems_Ordering;
            Datas.OrderItems.OrderFailed -= OrderItems_OrderFailed;
            Datas.OrderItems.Ordered -= OrderItems_Ordered;
            Datas.OrderItems.Canceling -= OrderItems_Canceling;
            Datas.OrderItems.CancelFailed -= OrderItems_CancelFailed;
            Datas.OrderItems.Canceled -= OrderItems_Canceled;
            Datas.OrderItems.OrderDealBulletin -= OrderItems_OrderDealBulletin;
            Datas.OrderItems.OrderCancelBulletin -= OrderItems_OrderCancelBulletin;
            // The page stays disabled until the queued fill below enables it again.
            this.orders.BeginInvoke((MethodInvoker)delegate
            {
                Enabled = false;
            });
            var totalOrderQtt = 0L;
            var totalDealQtt = 0L;
            var totalLeftQtt = 0L;
            var canceledQtt = 0L;
            // Copies the filters into locals so the whole pass uses one set of values, even if a
            // combo changes during the loop.
            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var result = new List<ListViewItem>();
            // Collects the contracts seen in the snapshot, keyed by contract id, so the fill can
            // add new ones to the contract drop-down.
            var cdic = new Dictionary<String, ContractInfo>();

            // The user's settings; when none exist, the own-orders rule is skipped and every order
            // goes on to the filter.
            UserSet p= UserSetData.GetUserSet(Datas.UserId);
            
            foreach (var order in orders)
            {
                // When own orders are requested, this skips orders placed by other operators,
                // except ids starting with F in either case. An order with an empty id is never
                // skipped here, which keeps pending rows.
                if(p!=null)//如果只显示自己
                    if(!string.IsNullOrEmpty(order.OrderId))// 如果订单号不为空
                        if (p.IsShowMyselfOrder && order.Operator != Datas.OperatorId && !order.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        continue;
                    }
                if (!cdic.ContainsKey(order.ContractId))
                    cdic[order.ContractId] = Datas.ContractItems[order.ExchangeId, order.ContractId];

                // Each null filter matches everything. For open or close, Open matches the Open
                // flag. Close matches CloseMatch or CloseMatchToday with a Limited type, and
                // CloseToday matches those same flags with a Today type. For example,
                // CloseMatchToday with OrderType.Today passes only the CloseToday choice.
                if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                      (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                      (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
                {
                    // The totals keep ordered = dealt + remaining + cancelled. Example: ordered
                    // 10, left 4 and cancelled, which gives dealt 6, cancelled 4 and remaining 0.
                    // If the same order were not cancelled, remaining would be 4.
                    // Pending rows are counted when their Ordered event arrives.
                    if (order.State != OrderState.Ordering)
                    {
                        totalOrderQtt += order.OrderQtt;
                        totalDealQtt += order.OrderQtt - order.LeftQtt;
                        if (order.State == OrderState.Canceled)
                            canceledQtt += order.LeftQtt;
                        else
                            totalLeftQtt += order.LeftQtt;
                    }
                    // Prices are formatted with the decimal places of the order's own contract
                    // entry.
                    result.Add(CreateItem(order, Datas.ContractItems[order.ExchangeId,order.ContractId].PriceDecimalPlaces));
                }
            }
            // The whole fill is posted as one UI call that gets the row array. It replaces every
            // row, then sets the totals outright and writes them to the labels.
            this.orders.BeginInvoke((Action<ListViewItem[]>)delegate(ListViewItem[] items)
            {
                this.orders.Items.Clear();
                this.orders.Items.AddRange(items);
                _totalOrderQtt = totalOrderQtt;
                _totalDealQtt = totalDealQtt;
                _totalLeftQtt = totalLeftQtt;
                _canceledQtt = canceledQtt;
                this.totalOrderQtt.Text = _totalOrderQtt.ToString();
                this.totalDealQtt.Text = _totalDealQtt.ToString();
                this.totalLeftQtt.Text = _totalLeftQtt.ToString();
                this.canceledQtt.Text = _canceledQtt.ToString();
                // Adds only contracts not yet in the drop-down. GoodsName is filled in from the
                // goods list before the contract is added, so the entry can show it.
                foreach (var c in cdic.Values)
                {
                    if (!contractId.Items.Contains(c))
                    {
                        c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                        contractId.Items.Add(c);
                    }
                }
                // The page is enabled again only here, after the rows and totals are in place.
                Enabled = true;
            }, new object[] { result.ToArray() });
            // Subscribed after the fill is queued. The handlers also queue their work through
            // BeginInvoke on the same grid, so their patches run after the fill.
            Datas.OrderItems.Ordering += OrderItems_Ordering;
            Datas.OrderItems.OrderFailed += OrderItems_OrderFailed;
            Datas.OrderItems.Ordered += OrderItems_Ordered;
            Datas.OrderItems.Canceling += OrderItems_Canceling;
            Datas.OrderItems.CancelFailed += OrderItems_CancelFailed;
            Datas.OrderItems.Canceled += OrderItems_Canceled;
            Datas.OrderItems.OrderDealBulletin += OrderItems_OrderDealBulletin;
            Datas.OrderItems.OrderCancelBulletin += OrderItems_OrderCancelBulletin;
        }
        /// <summary>
        /// Moves an order's remaining quantity into the cancelled total. It uses the same
        /// own-orders rule and filter as OnOrderInit.
        /// </summary>
        void OrderItems_OrderCancelBulletin(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet p = UserSetData.GetUserSet(Datas.UserId);
            if (p != null)//如果只显示自己
                if (!string.IsNullOrEmpty(e.Data.OrderId))// 如果订单号不为空
                    if (p.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        return;
                    }

            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    // Items with a string key finds a row by its Name. It gives null when the row
                    // is not shown, and then the totals are left alone.
                    var item = orders.Items[info.OrderId];
                    if (item != null)
                    {
                        var leftQtt = info.LeftQtt;
                        item.SubItems["CancelQtt"].Text = leftQtt.ToString();
                        item.SubItems["State"].Text = OrderStates.Parse(info.State);
                        item.SubItems["CancelOperator"].Text = Datas.GetUserId(info.CancelOperator).AsString();
                        item.SubItems["CancelTime"].Text = info.CancelTime.AsTime();
                        // For example, 4 remaining that get cancelled add 4 to the cancelled total
                        // and take 4 off the remaining total. When ForceCancel is set, only the
                        // cancelled total grows.
                        _canceledQtt += leftQtt;
                        canceledQtt.Text = _canceledQtt.ToString();
                        if (!info.ForceCancel)
                        {
                            _totalLeftQtt -= leftQtt;
                            totalLeftQtt.Text = _totalLeftQtt.ToString();
                        }
                    }
                }, order);
            }
        }
        /// <summary>
        /// Applies a fill to a shown row, taking the dealt amount from the grid's own remaining
        /// cell.
        /// </summary>
        void OrderItems_OrderDealBulletin(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet p = UserSetData.GetUserSet(Datas.UserId);
            if (p != null)//如果只显示自己
                if (!string.IsNullOrEmpty(e.Data.OrderId))// 如果订单号不为空
                    if (p.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        return;
                    }

            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
           


            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    var item = orders.Items[info.OrderId];
                    if (item != null)
                    {
                        // The delta is the shown remaining minus the new remaining. For example, a
                        // cell of 10 and info.LeftQtt of 7 give 3 dealt: the deal total gains 3,
                        // the remaining total loses 3, and the cell becomes 7. The cell must hold
                        // a plain number written by ToString for long.Parse to succeed.
                        long dealedQtt = long.Parse(item.SubItems["LeftQtt"].Text) - info.LeftQtt;
                        _totalDealQtt += dealedQtt;
                        _totalLeftQtt -= dealedQtt;
                        totalDealQtt.Text = _totalDealQtt.ToString();
                        totalLeftQtt.Text = _totalLeftQtt.ToString();
                        item.SubItems["LeftQtt"].Text = info.LeftQtt.ToString();
                        item.SubItems["State"].Text = OrderStates.Parse(info.State);
                    }
                }, order);
            }
        }
        /// <summary>
        /// Updates the state and the cancel operator and time only. The totals do not change here;
        /// the cancelled total moves in OrderItems_OrderCancelBulletin.
        /// </summary>
        void OrderItems_Canceled(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet p = UserSetData.GetUserSet(Datas.UserId);
            if (p != null)//如果只显示自己
                if (!string.IsNullOrEmpty(e.Data.OrderId))// 如果订单号不为空
                    if (p.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        return;
                    }

            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    var item = orders.Items[info.OrderId];
                    if (item != null)
                    {
                        item.SubItems["State"].Text = OrderStates.Parse(info.State);
                        item.SubItems["CancelOperator"].Text = Datas.GetUserId(info.CancelOperator).AsString();
                        item.SubItems["CancelTime"].Text = info.CancelTime.AsTime();
                    }
                }, order);
            }
        }
        /// <summary>
        /// Applies only the filter, not the own-orders rule. It sets the new state and blanks the
        /// cancel operator and time.
        /// </summary>
        void OrderItems_CancelFailed(object sender, DataEventArgs<OrderInfo> e)
        {
            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    var item = orders.Items[info.OrderId];
                    if (item != null)
                    {
                        item.SubItems["State"].Text = OrderStates.Parse(info.State);
                        item.SubItems["CancelOperator"].Text = String.Empty;
                        item.SubItems["CancelTime"].Text = String.Empty;
                    }
                }, order);
            }
        }
        /// <summary>
        /// Handles a batch of orders. Matching orders are collected so the UI gets one posted call,
        /// and nothing is posted when none match.
        /// </summary>
        void OrderItems_Canceling(object sender, DataEventArgs<OrderInfo[]> e)
        {
            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var list = new List<OrderInfo>();
            foreach (var order in e.Data)
            {
                // The user settings are read again for each order in the batch.
                UserSet p = UserSetData.GetUserSet(Datas.UserId);
                if (p != null)//如果只显示自己
                    if (!string.IsNullOrEmpty(order.OrderId))// 如果订单号不为空
                        if (p.IsShowMyselfOrder && order.Operator != Datas.OperatorId && !order.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                        {
                            continue;
                        }

                if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
                {
                    list.Add(order);
                }
            }
            if (list.Count > 0)
            {
                // The delegate parameter named orders hides the grid field, so the grid is reached
                // as this.orders.
                orders.BeginInvoke((Action<OrderInfo[]>)delegate(OrderInfo[] orders)
                {
                    foreach (var order in orders)
                    {
                        var item = this.orders.Items[order.OrderId];
                        if (item != null)
                        {
                            item.SubItems["State"].Text = OrderStates.Parse(order.State);
                            item.SubItems["CancelOperator"].Text = Datas.GetUserId(order.CancelOperator).AsString();
                        }
                    }
                }, new object[] { list.ToArray() });
            }
        }
        /// <summary>
        /// Turns a pending row into a placed order once it has an id.
        /// </summary>
        void OrderItems_Ordered(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet p = UserSetData.GetUserSet(Datas.UserId);
            if (p != null)//如果只显示自己
                if (!string.IsNullOrEmpty(e.Data.OrderId))// 如果订单号不为空
                    if (p.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        return;
                    }

            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    // Pending rows are keyed by sequence. The lookup falls back to OrderId for
                    // rows that already carry their id.
                    var item = orders.Items[info.Seqeunce];
                    if (item == null) item = orders.Items[info.OrderId];
                    if (item != null)
                    {
                        // Pending rows were counted neither at load nor when they were inserted.
                        // The full quantity is therefore added now to both the ordered and
                        // remaining totals; for example, an order of 5 adds 5 to each.
                        _totalOrderQtt += info.OrderQtt;
                        _totalLeftQtt += info.OrderQtt;
                        totalOrderQtt.Text = _totalOrderQtt.ToString();
                        totalLeftQtt.Text = _totalLeftQtt.ToString();
                        // Changing the key to OrderId lets later events, which look rows up by
                        // OrderId, find this row.
                        item.Text = item.Name = info.OrderId;
                        item.SubItems["OrderTime"].Text = info.OrderTime.AsDateTime();
                        item.SubItems["State"].Text = OrderStates.Parse(info.State);
                        item.SubItems["CancelOperator"].Text = Datas.GetUserId(info.CancelOperator).AsString();
                        item.SubItems["CancelTime"].Text = info.CancelTime.AsTime();
                    }
                }, order);
            }
        }
        /// <summary>
        /// Removes the pending row found by sequence. The totals stay as they are because pending
        /// rows were never counted.
        /// </summary>
        void OrderItems_OrderFailed(object sender, DataEventArgs<OrderInfo> e)
        {
            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                orders.BeginInvoke((Action<OrderInfo>)delegate(OrderInfo info)
                {
                    var item = orders.Items[info.Seqeunce];
                    if (item != null) item.Remove();
                }, order);
            }
        }
        /// <summary>
        /// Adds a pending row at the top of the grid. The totals wait for OrderItems_Ordered.
        /// </summary>
        void OrderItems_Ordering(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet p = UserSetData.GetUserSet(Datas.UserId);
            if (p != null)//如果只显示自己
                if (!string.IsNullOrEmpty(e.Data.OrderId))// 如果订单号不为空
                    if (p.IsShowMyselfOrder && e.Data.Operator != Datas.OperatorId && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    {
                        return;
                    }

            var contract = _contract;
            var clientId = _clientId;
            var buyorsell = _buyorsell;
            var openClose = _openClose;
            var orderState = _orderState;
            var order = e.Data;
            // The contract entry is fetched before the filter runs, so a newly seen contract can
            // be added to the drop-down.
            var contractInfo = Datas.ContractItems[order.ExchangeId, order.ContractId];
            if ((contract == null || (contract.ExchangeId.Equals(order.ExchangeId) && contract.ContractId.Equals(order.ContractId))) &&
                    (clientId == null || clientId.Equals(order.ClientId)) &&
                    ((!buyorsell.HasValue) || (buyorsell.Value == order.BuyDirection)) &&
                    ((!orderState.HasValue) || (orderState.Value == order.State)) &&
                    (!openClose.HasValue || ((order.OffsetFlag == OffsetFlag.Open && openClose.Value == (int)OpenClose.Open)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Limited && openClose.Value == (int)OpenClose.Close)) ||
                        (((order.OffsetFlag == OffsetFlag.CloseMatch || order.OffsetFlag == OffsetFlag.CloseMatchToday) && order.OrderType == OrderType.Today && openClose.Value == (int)OpenClose.CloseToday))))
            {
                // The row is built on the calling thread and handed to the UI delegate as its
                // argument.
                var item = CreateItem(order, Datas.ContractItems[order.ExchangeId, order.ContractId].PriceDecimalPlaces);
                orders.BeginInvoke((Action<ListViewItem>)delegate(ListViewItem i)
                {
                    orders.Items.Insert(0, i);
                    if (!contractId.Items.Contains(contractInfo))
                    {
                        contractInfo.GoodsName = Datas.GoodsItems[contractInfo.GoodsId].GoodsName;
                        contractId.Items.Add(contractInfo);
                    }
                }, item);
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Each filter handler stores its value and reloads through Init, which does nothing until
        /// inited is set. The contract's first entry is a string, so the cast to ContractInfo gives
        /// null and the filter is off.
        /// </summary>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            _contract = contractId.SelectedItem as ContractInfo;
            Init();
        }
        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null-conditional gives null for the first entry, which turns the direction
            // filter off.
            _buyorsell = (buyorsell.SelectedItem as ComboBoxValue<bool>)?.Value;
            Init();
        }
        private void openClose_SelectedIndexChanged(object sender, EventArgs e)
        {
            _openClose = (openClose.SelectedItem as ComboBoxValue<int>)?.Value;
            Init();
        }
        private void orderState_SelectedIndexChanged(object sender, EventArgs e)
        {
            _orderState = (orderState.SelectedItem as ComboBoxValue<OrderState>)?.Value;
            Init();
        }
        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The client drop-down holds only strings, so this is null only when nothing is
            // selected.
            _clientId = clientId.SelectedItem as String;
            Init();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// When disposing, this disposes the components container if one exists, then lets the base
        /// class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a filter panel docked at the top, a totals panel docked at the bottom, and the
        /// grid filling the rest. Subitems are shown by position, so the header order here must
        /// match the subitem order in CreateItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.orderState = new ComboBox();
            this.openClose = new ComboBox();
            this.buyorsell = new ComboBox();
            this.clientId = new ComboBox();
            this.contractId = new ComboBox();
            this.orders = new DoubleBufferedListView();
            this.totalLeftQtt = new FlashingLabel();
            this.ordersTotal = new Panel();
            this.totalDealQtt = new FlashingLabel();
            this.canceledQtt = new FlashingLabel();
            this.totalOrderQtt = new FlashingLabel();
            ColumnHeader columnHeader1 = new ColumnHeader();
            ColumnHeader columnHeader2 = new ColumnHeader();
            ColumnHeader columnHeader3 = new ColumnHeader();
            ColumnHeader columnHeader4 = new ColumnHeader();
            ColumnHeader columnHeader5 = new ColumnHeader();
            ColumnHeader columnHeader6 = new ColumnHeader();
            ColumnHeader columnHeader7 = new ColumnHeader();
            ColumnHeader columnHeader8 = new ColumnHeader();
            ColumnHeader columnHeader9 = new ColumnHeader();
            Label label3 = new Label();
            Label label4 = new Label();
            Panel panel1 = new Panel();
            Label label8 = new Label();
            Label label6 = new Label();
            Label label7 = new Label();
            Label label2 = new Label();
            Label label1 = new Label();
            ColumnHeader columnHeader10 = new ColumnHeader();
            ColumnHeader columnHeader11 = new ColumnHeader();
            Label label5 = new Label();
            ColumnHeader columnHeader12 = new ColumnHeader();
            ColumnHeader columnHeader13 = new ColumnHeader();
            ColumnHeader columnHeader14 = new ColumnHeader();
            ColumnHeader columnHeader15 = new ColumnHeader();
            Label label9 = new Label();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "挂牌单号";
            columnHeader1.Width = 142;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "挂牌时间";
            columnHeader2.Width = 130;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "客户编码";
            columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "交割期";
            columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "买/卖";
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "开仓/平仓";
            columnHeader6.Width = 80;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "订金/仓单";
            columnHeader7.Width = 80;
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "挂牌价格";
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "数量(手)";
            // 
            // label3
            // 
            label3.Location = new Point(0, 18);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Size = new Size(80, 18);
            label3.TabIndex = 0;
            label3.Text = "剩余数量：";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new Point(0, 0);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(80, 18);
            label4.TabIndex = 0;
            label4.Text = "挂牌数量：";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.orderState);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(this.openClose);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.buyorsell);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(this.clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(500, 50);
            panel1.TabIndex = 3;
            // 
            // orderState
            // 
            this.orderState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.orderState.FormattingEnabled = true;
            this.orderState.Location = new Point(204, 26);
            this.orderState.Margin = new Padding(0);
            this.orderState.Name = "orderState";
            this.orderState.Size = new Size(110, 25);
            this.orderState.TabIndex = 7;
            this.orderState.TabStop = false;
            this.orderState.SelectedIndexChanged += new EventHandler(this.orderState_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.Location = new Point(144, 26);
            label8.Margin = new Padding(0);
            label8.Name = "label8";
            label8.Size = new Size(60, 25);
            label8.TabIndex = 6;
            label8.Text = "挂牌状态";
            label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // openClose
            // 
            this.openClose.DropDownStyle = ComboBoxStyle.DropDownList;
            this.openClose.FormattingEnabled = true;
            this.openClose.Location = new Point(60, 26);
            this.openClose.Margin = new Padding(0);
            this.openClose.Name = "openClose";
            this.openClose.Size = new Size(80, 25);
            this.openClose.TabIndex = 7;
            this.openClose.TabStop = false;
            this.openClose.SelectedIndexChanged += new EventHandler(this.openClose_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.Location = new Point(0, 26);
            label6.Margin = new Padding(0);
            label6.Name = "label6";
            label6.Size = new Size(60, 25);
            label6.TabIndex = 6;
            label6.Text = "开/平";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buyorsell
            // 
            this.buyorsell.DropDownStyle = ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new Point(354, 0);
            this.buyorsell.Margin = new Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new Size(50, 25);
            this.buyorsell.TabIndex = 5;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // label7
            // 
            label7.Location = new Point(314, 0);
            label7.Margin = new Padding(0);
            label7.Name = "label7";
            label7.Size = new Size(40, 25);
            label7.TabIndex = 4;
            label7.Text = "买/卖";
            label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // clientId
            // 
            this.clientId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new Point(204, 0);
            this.clientId.Margin = new Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new Size(110, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.Location = new Point(144, 0);
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.Size = new Size(60, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // contractId
            // 
            this.contractId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new Point(60, 0);
            this.contractId.Margin = new Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new Size(80, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(60, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // columnHeader10
            // 
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "剩余数量(手)";
            columnHeader10.Width = 80;
            // 
            // columnHeader11
            // 
            columnHeader11.Name = "columnHeader11";
            columnHeader11.Text = "撤销数量";
            // 
            // label5
            // 
            label5.Location = new Point(167, 0);
            label5.Margin = new Padding(0);
            label5.Name = "label5";
            label5.Size = new Size(80, 18);
            label5.TabIndex = 2;
            label5.Text = "成交数量：";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "状态";
            columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            columnHeader13.Name = "columnHeader13";
            columnHeader13.Text = "操作员";
            // 
            // columnHeader14
            // 
            columnHeader14.Name = "columnHeader14";
            columnHeader14.Text = "撤销操作员";
            columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            columnHeader15.Name = "columnHeader15";
            columnHeader15.Text = "撤销时间";
            // 
            // label9
            // 
            label9.Location = new Point(168, 18);
            label9.Margin = new Padding(0);
            label9.Name = "label9";
            label9.Size = new Size(80, 18);
            label9.TabIndex = 0;
            label9.Text = "撤销数量：";
            label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // orders
            // 
            this.orders.AllowColumnReorder = true;
            this.orders.Columns.AddRange(new ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader5,
            columnHeader6,
            columnHeader7,
            columnHeader8,
            columnHeader9,
            columnHeader10,
            columnHeader11,
            columnHeader12,
            columnHeader13,
            columnHeader14,
            columnHeader15});
            this.orders.Dock = DockStyle.Fill;
            this.orders.FullRowSelect = true;
            this.orders.GridLines = true;
            this.orders.IsAbsoluteUI = false;
            this.orders.Location = new Point(0, 50);
            this.orders.Margin = new Padding(0);
            this.orders.Name = "orders";
            this.orders.ShowItemToolTips = true;
            this.orders.Size = new Size(500, 214);
            this.orders.TabIndex = 4;
            this.orders.TabStop = false;
            this.orders.UseCompatibleStateImageBehavior = false;
            this.orders.View = View.Details;
            // 
            // totalLeftQtt
            // 
            this.totalLeftQtt.FlashingTime = 500D;
            this.totalLeftQtt.ForeColor = Color.Black;
            this.totalLeftQtt.Location = new Point(80, 18);
            this.totalLeftQtt.Margin = new Padding(0);
            this.totalLeftQtt.Name = "totalLeftQtt";
            this.totalLeftQtt.Size = new Size(86, 18);
            this.totalLeftQtt.TabIndex = 1;
            this.totalLeftQtt.Text = "0";
            this.totalLeftQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalDealQtt);
            this.ordersTotal.Controls.Add(label5);
            this.ordersTotal.Controls.Add(this.canceledQtt);
            this.ordersTotal.Controls.Add(this.totalLeftQtt);
            this.ordersTotal.Controls.Add(label9);
            this.ordersTotal.Controls.Add(this.totalOrderQtt);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = DockStyle.Bottom;
            this.ordersTotal.Location = new Point(0, 264);
            this.ordersTotal.Margin = new Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new Size(500, 36);
            this.ordersTotal.TabIndex = 5;
            // 
            // totalDealQtt
            // 
            this.totalDealQtt.FlashingTime = 500D;
            this.totalDealQtt.ForeColor = Color.Black;
            this.totalDealQtt.Location = new Point(247, 0);
            this.totalDealQtt.Margin = new Padding(0);
            this.totalDealQtt.Name = "totalDealQtt";
            this.totalDealQtt.Size = new Size(86, 18);
            this.totalDealQtt.TabIndex = 3;
            this.totalDealQtt.Text = "0";
            this.totalDealQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // canceledQtt
            // 
            this.canceledQtt.FlashingTime = 500D;
            this.canceledQtt.ForeColor = Color.Black;
            this.canceledQtt.Location = new Point(248, 18);
            this.canceledQtt.Margin = new Padding(0);
            this.canceledQtt.Name = "canceledQtt";
            this.canceledQtt.Size = new Size(86, 18);
            this.canceledQtt.TabIndex = 1;
            this.canceledQtt.Text = "0";
            this.canceledQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // totalOrderQtt
            // 
            this.totalOrderQtt.FlashingTime = 500D;
            this.totalOrderQtt.ForeColor = Color.Black;
            this.totalOrderQtt.Location = new Point(80, 0);
            this.totalOrderQtt.Margin = new Padding(0);
            this.totalOrderQtt.Name = "totalOrderQtt";
            this.totalOrderQtt.Size = new Size(86, 18);
            this.totalOrderQtt.TabIndex = 1;
            this.totalOrderQtt.Text = "0";
            this.totalOrderQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // OrdersPage
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.orders);
            this.Controls.Add(this.ordersTotal);
            this.Controls.Add(panel1);
            this.Margin = new Padding(0);
            this.Name = "OrdersPage";
            this.Size = new Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
