/*
 * Shows a client's orders and deals in two list views, each with a totals strip, and keeps them
 * current from data events. OnActive subscribes only to client changes. Each change rebuilds both
 * lists through OnOrderList and OnDealList, and only then are the per-order and per-deal event
 * handlers attached. Handlers may run off the UI thread: they update the running totals where they
 * run and post row and label changes through BeginInvoke. Modifying an order takes three steps
 * tracked in two locked dictionaries: cancel the old order, resubmit the remaining quantity at the
 * new price, then report the outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;
using Form = JALRITIA.DORVITEC.Controls.Form;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class OrderDealPageT5 : TradeControl
    {
        /// <summary>
        /// Running sums behind the five total labels. OnOrderList and OnDealList reset them, event
        /// handlers adjust them, and UI-thread callbacks copy them into the labels.
        /// </summary>
        private long _totalOrderQtt;
        private long _totalLeftQtt;
        private long _totalDealQtt;
        /// <summary>
        /// Adds up the raw Balance of every deal shown, including receipt deals, whose Balance cell
        /// CreateDealItem displays as zero.
        /// </summary>
        private long _totalBalance;
        private long _totalPoundage;

        /// <summary>
        /// Built on the first right click by InitContextMemuStrip and reused afterwards.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem updateOrderMenuItem;
        /// <summary>
        /// The one open modification form, or null when none is open. UpdateOrderForm_FormClosed
        /// resets it, and while it is set a right click shows no menu.
        /// </summary>
        private UpdateOrderForm updateOrderForm;
        /// <summary>
        /// The right-click point plus two pixels, offset by the parent form's location. The next
        /// modification form opens at this point.
        /// </summary>
        private Point location = new Point();

        /// <summary>
        /// Hides the base Datas with an IUserData view. The cast throws if the base data is any
        /// other type.
        /// </summary>
        private new IUserData Datas { get { return (IUserData)base.Datas; } }

        public OrderDealPageT5()
        {
            InitializeComponent();

            //挂单列表
            this.orders.SetColumnComparer(orders.NumberComparer, 4, 5, 6);
            // Columns 4–6 of orders (price, quantity, remaining) and 4–7 of deals (price,
            // quantity, transfer P&L, fee) sort as numbers. The indices refer to the column order
            // at construction, before SetSpotAuto can remove deal column 6.
            this.deals.SetColumnComparer(deals.NumberComparer, 4, 5, 6, 7);

            // Overrides the false value set in InitializeComponent.
            this.orders.IsAbsoluteUI = true;
            this.deals.IsAbsoluteUI = true;

        }

        /// <summary>
        /// Per-item events are not subscribed here. They are attached by OnOrderList and OnDealList
        /// once the first lists arrive.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            this.Datas.LocalChanged += OnLocalChanged;
        }



        /// <summary>
        /// Detaches every handler that OnOrderList, OnDealList and OnActive attached, then empties
        /// both lists so stale rows are not shown on the next activation.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);

            this.Datas.OrderItems.Ordering -= OnOrdering;

            this.Datas.OrderItems.OrderFailed -= OnOrderFailed;

            this.Datas.OrderItems.Ordered -= OnOrdered;

            this.Datas.OrderItems.Canceling -= OnCanceling; 

            this.Datas.OrderItems.CancelFailed -= OnCancelFailed;

            this.Datas.OrderItems.Canceled -= OnCanceled;

            this.Datas.OrderItems.OrderCancelBulletin -= OnOrderCancelBulletin;

            this.Datas.OrderItems.OrderDealBulletin -= OnOrderDealBulletin;

            this.Datas.DealItems.Dealed -= OnDealed;

            this.Datas.LocalChanged -= OnLocalChanged;

            this.orders.ClearItems();
            this.deals.ClearItems();
        }

        /// <summary>
        /// OnOrderList and OnDealList attach the handlers on each call, so they are detached first.
        /// Without this, every client change would add another copy, and each event would update
        /// rows and totals once per copy.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            this.Datas.OrderItems.Ordering -= OnOrdering;
            this.Datas.OrderItems.OrderFailed -= OnOrderFailed;
            this.Datas.OrderItems.Ordered -= OnOrdered;
            this.Datas.OrderItems.Canceling -= OnCanceling;
            this.Datas.OrderItems.CancelFailed -= OnCancelFailed;
            this.Datas.OrderItems.Canceled -= OnCanceled;
            this.Datas.OrderItems.OrderCancelBulletin -= OnOrderCancelBulletin;
            this.Datas.OrderItems.OrderDealBulletin -= OnOrderDealBulletin;
            this.Datas.DealItems.Dealed -= OnDealed;

            // Look calls back with the client's current orders and deals. Those callbacks rebuild
            // both lists and attach the handlers again.
            this.Datas.OrderItems.Look(e.Data.ClientId, OnOrderList);
            this.Datas.DealItems.Look(e.Data.ClientId, OnDealList);
        }

        /// <summary>
        /// Builds one order row whose fifteen cells follow the orders column order. Each cell has a
        /// Name so handlers can reach it by key ("State", "LeftQtt", "OrderId" and so on). The
        /// row's Name is OrderId, or Seqeunce while OrderId is null, which is how OnOrdered and
        /// OnOrderFailed find rows still pending. Tag holds the OrderInfo for the double-click and
        /// menu handlers.
        /// </summary>
        private ListViewItem CreateOrderItem(OrderInfo info, int decimalPlaces)
        {
            var contract = this.Datas.ContractItems[info.ExchangeId, info.ContractId];

            long cost = TradingUtils.Cost(info.OrderPrice, info.OrderQtt, contract.ExchangeRate);
            // leftCost and deposit feed the first finance cell. For a non-receipt sell order it
            // shows leftCost − deposit; for example 10000 − 2000 shows AsMoney(8000). Every other
            // order shows 0, and an order in LSuccess shows 0 in both finance cells.
            long leftCost = TradingUtils.Cost(info.OrderPrice, info.LeftQtt, contract.ExchangeRate);
            long deposit = TradingUtils.Deposit(info.OrderPrice, info.LeftQtt, info.DepositRate, info.DepositRatio, contract.ExchangeRate);

            return new ListViewItem(new ListViewItem.ListViewSubItem[]
            {
                new ListViewItem.ListViewSubItem
                {
                    // The direction cell adds "+" for an opening order and "-" for any other
                    // offset flag.
                    Text = StringUtils.AsDateTime(info.OrderTime),
                    Name = "OrderTime"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = contract.DeliveryMonth,
                    Name = "ContractId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = BuyOrSell.Parse(info.BuyDirection).ToString() + " " + (info.OffsetFlag == OffsetFlag.OpenPosition ? "+" : "-"),
                    Name = "BuyDirection"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = DepositReceiptType.Parse(info.DepositWay, info.OrderType, info.BuyDirection).ToString(),
                    Name = "DepositWay"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.AsPrice(info.OrderPrice,decimalPlaces).ToString(),
                    Name = "OrderPrice"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.OrderQtt.ToString(),
                    Name = "OrderQtt"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.LeftQtt.ToString(),
                    Name = "LeftQtt"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = OrderStates.Parse(info.State),
                    Name = "State"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.ClientId,
                    Name = "ClientId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = this.Datas.GetUserId(info.Operator),
                    Name = "Operator"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.AsString(info.OrderId),
                    Name = "OrderId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = this.Datas.GoodsItems[contract.GoodsId].GoodsName,
                    Name = "GoodsId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.DeliveryPlace,
                    Name = "DeliveryPlace"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.State == OrderState.LSuccess ? 
                        StringUtils.AsMoney(0L) :
                        StringUtils.AsMoney(info.OrderType != OrderType.Receipt && info.BuyDirection == false ? 
                            leftCost - deposit : 0L),
                    Name = "FinanceDepositLeft"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.State == OrderState.LSuccess ? "0" : 
                        (info.OrderType == OrderType.Receipt && info.BuyDirection == true ? info.LeftQtt : 0L).ToString(),
                    Name = "FinanceRceiptLeft"
                }


            }, 0) { Name = (info.OrderId == null ? info.Seqeunce : info.OrderId), ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color, Tag = info };
        }

        /// <summary>
        /// Called back by Look with the full order set, possibly off the UI thread. It disables the
        /// list, rebuilds the rows and totals off-thread, then posts one UI update that replaces
        /// all rows at once.
        /// </summary>
        private void OnOrderList(ICollection<OrderInfo> infos)
        {
            this.orders.BeginInvoke(new MethodInvoker(() =>
            {
                this.orders.Enabled = false;
            }));

            // Totals restart from zero because this method rebuilds them from the full set.
            this._totalOrderQtt = this._totalLeftQtt = 0;

            List<ListViewItem> list = new List<ListViewItem>();

            // Filter: when IsShowMyselfOrder is on, an order placed by another operator is
            // skipped, unless its OrderId is null or empty or starts with "F" in either case. The
            // same test is repeated in OnOrdering, OnOrdered and OnOrderCancelBulletin.
            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);
            foreach (var item in infos)
            {
                if (set != null && set.IsShowMyselfOrder && item.Operator != this.Datas.OperatorId && !string.IsNullOrEmpty(item.OrderId) && !item.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                {
                    continue;
                }

                // Orders in LFailing or LSuccess are never listed.
                if (item.State == OrderState.LFailing || item.State == OrderState.LSuccess)
                    continue;

                list.Add(this.CreateOrderItem(item, this.Datas.ContractItems[item.ExchangeId, item.ContractId].PriceDecimalPlaces));

                // Orders still in the default state are listed but left out of both totals.
                if (item.State != default(OrderState))
                {
                    this._totalOrderQtt += item.OrderQtt;
                    this._totalLeftQtt += item.LeftQtt;
                }
            }

            // The finished array is passed as an argument. The UI thread clears the old rows, adds
            // the new ones and re-enables the list that was disabled above.
            this.orders.BeginInvoke(new Action<ListViewItem[]>((o) =>
            {
                this.totalOrderQtt.Text = this._totalOrderQtt.ToString();
                this.totalLeftQtt.Text = this._totalLeftQtt.ToString();

                this.orders.Items.Clear();

                if (o.Length > 0)
                    this.orders.Items.AddRange(o);

                this.orders.Enabled = true;
            }), new object[] { list.ToArray() });

            // Live order events are attached only after the snapshot has been queued to the UI.
            this.Datas.OrderItems.Ordering += OnOrdering;

            this.Datas.OrderItems.OrderFailed += OnOrderFailed;

            this.Datas.OrderItems.Ordered += OnOrdered;

            this.Datas.OrderItems.Canceling += OnCanceling;
            

            this.Datas.OrderItems.CancelFailed += OnCancelFailed;

            this.Datas.OrderItems.Canceled += OnCanceled;

            this.Datas.OrderItems.OrderDealBulletin += OnOrderDealBulletin;
            this.Datas.OrderItems.OrderCancelBulletin += OnOrderCancelBulletin;
        }

        /// <summary>
        /// Adds a pending order at the top without touching the totals, which OnOrdered adjusts
        /// once the order is accepted. The row is keyed by Seqeunce whenever OrderId is still null.
        /// </summary>
        private void OnOrdering(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);
            if (set != null && set.IsShowMyselfOrder && e.Data.Operator != this.Datas.OperatorId && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                return;

            var item = this.CreateOrderItem(e.Data, this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId].PriceDecimalPlaces);

            this.orders.BeginInvoke(new Action<ListViewItem>((o) =>
            {
                this.orders.Items.Insert(0, o);

            }), new object[] { item });

        }

        /// <summary>
        /// Removes the pending row found by Seqeunce; the string indexer yields null when no row
        /// has that name. If the sequence belongs to a resubmitted modification, MarkUpdateOrder
        /// then shows the "modify failed" notice.
        /// </summary>
        private void OnOrderFailed(object sender, DataEventArgs<OrderInfo> e)
        {
            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                ListViewItem listViewItem = this.orders.Items[order.Seqeunce];
                if (listViewItem != null)
                    listViewItem.Remove();

                MarkUpdateOrder(order.Seqeunce, "改单失败");
            }), new object[] { e.Data });
        }

        /// <summary>
        /// Accepts a confirmed order. The totals are added on the calling thread. On the UI thread
        /// the row is looked up by Seqeunce first and by OrderId second.
        /// </summary>
        private void OnOrdered(object sender, DataEventArgs<OrderInfo> e)
        {
            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);
            if (set != null && set.IsShowMyselfOrder && e.Data.Operator != this.Datas.OperatorId && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                return;

            this._totalOrderQtt += e.Data.OrderQtt;
            this._totalLeftQtt += e.Data.LeftQtt;

            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                var find = this.orders.Items[order.Seqeunce];

                if (find == null)
                    find = this.orders.Items[order.OrderId];

                // The totals labels refresh only when a row is found; otherwise the next label
                // refresh shows the new sums. The row is renamed to OrderId so handlers that key
                // on OrderId can find it later.
                if (find != null)
                {
                    this.totalOrderQtt.Text = this._totalOrderQtt.ToString();
                    this.totalLeftQtt.Text = this._totalLeftQtt.ToString();

                    find.Name = order.OrderId;
                    find.SubItems[0].Text = StringUtils.AsDateTime(order.OrderTime);
                    find.SubItems["OrderId"].Text = order.OrderId;
                    find.SubItems["State"].Text = OrderStates.Parse(OrderState.LInput);
                }

                // Shown only when this sequence was a modification's resubmission.
                MarkUpdateOrder(order.Seqeunce, "改单成功");
            }), new object[] { e.Data });
        }

        /// <summary>
        /// A batch of cancel requests. Each matching row's State text is updated, and rows not in
        /// the list are skipped.
        /// </summary>
        private void OnCanceling(object sender, DataEventArgs<OrderInfo[]> e)
        {
            this.orders.BeginInvoke(new Action<OrderInfo[]>((orders) =>
            {
                foreach (var item in orders)
                {
                    ListViewItem listViewItem = this.orders.Items[item.OrderId];
                    if (listViewItem != null)
                    {
                        listViewItem.SubItems["State"].Text = OrderStates.Parse(item.State);
                    }
                }
            }), new object[] { e.Data });
        }

        /// <summary>
        /// Shows the new state. It then hands the remaining quantity to UpdateOrder, which
        /// resubmits only if this cancel was the first step of a modification.
        /// </summary>
        private void OnCanceled(object sender, DataEventArgs<OrderInfo> e)
        {
            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                ListViewItem listViewItem = this.orders.Items[order.OrderId];
                if (listViewItem != null)
                {
                    listViewItem.SubItems["State"].Text = OrderStates.Parse(order.State);
                }

                UpdateOrder(order.OrderId, order.LeftQtt);

            }), new object[] { e.Data });
        }

        /// <summary>
        /// Restores the state text and clears any modification waiting on this cancel, telling the
        /// user it failed.
        /// </summary>
        private void OnCancelFailed(object sender, DataEventArgs<OrderInfo> e)
        {
            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                ListViewItem listViewItem = this.orders.Items[order.OrderId];
                if (listViewItem != null)
                {
                    listViewItem.SubItems["State"].Text = OrderStates.Parse(order.State);
                }

                MarkUpdateCancel(order.OrderId, "改单失败");
            }), new object[] { e.Data });
        }

        /// <summary>
        /// The order has left the book, so its row is removed. Unless ForceCancel is set, its full
        /// and remaining quantities come off the totals; for example 10 ordered with 4 left lowers
        /// the totals by 10 and 4.
        /// </summary>
        private void OnOrderCancelBulletin(object sender, DataEventArgs<OrderInfo> e)
        {


            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);
            if (set != null && set.IsShowMyselfOrder && e.Data.Operator != this.Datas.OperatorId && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                return;

            if (!e.Data.ForceCancel)
            {
                this._totalOrderQtt -= e.Data.OrderQtt;
                this._totalLeftQtt -= e.Data.LeftQtt;
            }

            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                this.totalOrderQtt.Text = this._totalOrderQtt.ToString();
                this.totalLeftQtt.Text = this._totalLeftQtt.ToString();

                ListViewItem listViewItem = this.orders.Items[order.OrderId];
                if (listViewItem != null)
                    listViewItem.Remove();

            }), new object[] { e.Data });
        }


        /// <summary>
        /// This filter differs from the others. With IsShowMyselfOrder on and an OrderId not
        /// starting with "F", the listed copy of the order with the same OrderId is looked up, and
        /// the trade is shown only if that copy's Operator is this operator. An OrderId not in the
        /// client's orders is therefore skipped.
        /// </summary>
        private void OnOrderDealBulletin(object sender, DataEventArgs<OrderInfo> e)
        {


            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);

            if (set != null && set.IsShowMyselfOrder &&
                !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
            {
                bool IsShow = false;

                this.Datas.OrderItems.Look(e.Data.ClientId, (ICollection<OrderInfo> infos) =>
                {
                    foreach (var info in infos)
                    {
                        if (e.Data.OrderId.Equals(info.OrderId))
                        {
                            if (info.Operator == this.Datas.OperatorId)
                                IsShow = true;

                            break;
                        }
                    }

                });

                // IsShow is read as soon as Look returns, so only a callback that Look runs before
                // returning can set it.
                if (!IsShow)
                    return;
            }

            this.orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
            {
                ListViewItem listViewItem = this.orders.Items[order.OrderId];

                if (listViewItem != null)
                {
                    long leftQtt = order.LeftQtt;

                    ListViewItem.ListViewSubItem subItem = listViewItem.SubItems["LeftQtt"];

                    // The remaining total drops by the change in the row's remaining quantity. For
                    // example, a row showing 10 with a new LeftQtt of 6 lowers the total by 4.
                    this._totalLeftQtt -= long.Parse(subItem.Text) - leftQtt;
                    this.totalLeftQtt.Text = this._totalLeftQtt.ToString();

                    // A fully filled order also takes its OrderQtt off the order total and its row
                    // is removed. A partial fill updates the row in place.
                    if (leftQtt == 0)
                    {
                        this._totalOrderQtt -= order.OrderQtt;
                        this.totalOrderQtt.Text = this._totalOrderQtt.ToString();

                        listViewItem.Remove();
                    }
                    else
                    {
                        subItem.Text = leftQtt.ToString();
                        listViewItem.SubItems["State"].Text = OrderStates.Parse(order.State);

                        // Recomputes both finance cells with the same rules as CreateOrderItem,
                        // from the remaining quantity.
                        var contract = this.Datas.ContractItems[order.ExchangeId, order.ContractId];

                        long leftCost = TradingUtils.Cost(order.OrderPrice, order.LeftQtt, contract.ExchangeRate);
                        long leftDeposit = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, contract.ExchangeRate);

                        listViewItem.SubItems["FinanceDepositLeft"].Text = StringUtils.AsMoney(order.OrderType != OrderType.Receipt && order.BuyDirection == false ?
                            leftCost - leftDeposit : 0L);
                        listViewItem.SubItems["FinanceRceiptLeft"].Text = (order.OrderType == OrderType.Receipt && order.BuyDirection == true ? order.LeftQtt : 0L).ToString();
                    }
                }
            }), new object[] { e.Data });
        }

        /// <summary>
        /// Keeps the deals columns in step with CreateDealItem. With auto spot the transfer P&amp;L
        /// column is removed, matching the row's removed "Balance" cell; without it the column is
        /// put back at index 6. The Contains checks make repeated calls harmless. Calls from other
        /// threads are run synchronously through deals.Invoke.
        /// </summary>
        public void SetSpotAuto(bool auto)
        {
            if (InvokeRequired)
                deals.Invoke(new MethodInvoker(() =>
                {
                    SetSpotAuto(auto);
                }));
            else
            {
                if (auto)
                {
                    if (this.deals.Columns.Contains(columnHeader21))
                        this.deals.Columns.Remove(columnHeader21);
                }
                else
                {
                    if (!this.deals.Columns.Contains(columnHeader21))
                        this.deals.Columns.Insert(6, columnHeader21);
                }
            }
        }


        /// <summary>
        /// Builds one deal row whose fifteen cells follow the deals column order. The row's Name is
        /// the OrderId, so several deals from one order share a name. No Tag is set.
        /// </summary>
        private ListViewItem CreateDealItem(DealInfo info, int decimalPlaces)
        {
            var contract = this.Datas.ContractItems[info.ExchangeId, info.ContractId];

            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[]
            {
                new ListViewItem.ListViewSubItem
                {
                    // Only the time of day is shown, not the date.
                    Text = info.DealTime.ToString("HH:mm:ss"),
                    Name = "DealTime"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = contract.DeliveryMonth,
                    Name = "ContractId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = BuyOrSell.Parse(info.BuyDirection).ToString(),
                    Name = "BuyDirection"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = DepositReceiptType.Parse(info.Receipt == 0).ToString(),
                    Name = "DepositWay"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.AsPrice(info.DealPrice,decimalPlaces),
                    Name = "DealPrice"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.DealQtt.ToString(),
                    Name = "DealQtt"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.AsMoney(info.DealType == OrderType.Receipt ? 0L : info.Balance),
                    Name = "Balance"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.AsMoney(info.Poundage),
                    Name = "Poundage"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.ClientId,
                    Name = "ClientId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.OrderId,
                    Name = "OrderId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.DealId,
                    Name = "DealId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = StringUtils.MemberIdFormatDisplay(info.OppMemberId),
                    Name = "OppMemberId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.DeliveryPlace,
                    Name = "DeliveryPlace"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = this.Datas.GoodsItems[contract.GoodsId].GoodsName,
                    Name = "GoodsId"
                },
                new ListViewItem.ListViewSubItem
                {
                    Text = info.OffsetFlag == OffsetFlag.OpenPosition ? "-" : StringUtils.AsMoney(info.DealType == OrderType.Receipt ? info.Balance : 0L),
                    Name = "SpotBalance"
                }
            }, 0) { Name = info.OrderId, ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color };

            // Removing this cell keeps the later cells under the right headers once SetSpotAuto
            // has removed the matching column.
            if (this.Datas.MemberInfo.IsAutoSpot)
            {
                item.SubItems.RemoveByKey("Balance");
            }

            return item;
        }

        /// <summary>
        /// Rebuilds the deal list and totals from the full set, mirroring OnOrderList. The filter
        /// uses IsShowMyselfDeal together with the same operator lookup as OnOrderDealBulletin.
        /// </summary>
        private void OnDealList(ICollection<DealInfo> infos)
        {
            this.deals.BeginInvoke(new MethodInvoker(() =>
            {
                this.deals.Enabled = false;
            }));

            this._totalPoundage = this._totalBalance = this._totalDealQtt = 0;

            List<ListViewItem> items = new List<ListViewItem>();

            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);

            foreach (var info in infos)
            {
                if (set != null && set.IsShowMyselfDeal &&
                    !string.IsNullOrEmpty(info.OrderId) && !info.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                {
                    bool IsShow = false;

                    this.Datas.OrderItems.Look(info.ClientId, (ICollection<OrderInfo> orderinfos) =>
                    {
                        foreach (var orderinfo in orderinfos)
                        {
                            if (info.OrderId.Equals(orderinfo.OrderId))
                            {
                                if (orderinfo.Operator == this.Datas.OperatorId)
                                    IsShow = true;

                                break;
                            }
                        }

                    });

                    // IsShow is read right after Look returns, so the deal stays hidden unless
                    // Look ran its callback before returning.
                    if (!IsShow)
                        continue;
                }

                items.Add(this.CreateDealItem(info, this.Datas.ContractItems[info.ExchangeId, info.ContractId].PriceDecimalPlaces));

                this._totalDealQtt += info.DealQtt;
                this._totalBalance += info.Balance;
                this._totalPoundage += info.Poundage;
            }

            // Already on the UI thread here, so SetSpotAuto runs directly and sets the columns
            // before the rows are added.
            this.deals.BeginInvoke(new MethodInvoker(() =>
            {
                this.SetSpotAuto(this.Datas.MemberInfo.IsAutoSpot);

                this.deals.Items.Clear();

                this.deals.Items.AddRange(items.ToArray());

                this.totalDealQtt.Text = this._totalDealQtt.ToString();
                this.totalBalance.Text = StringUtils.AsMoney(this._totalBalance);
                this.totalPoundage.Text = StringUtils.AsMoney(this._totalPoundage);

                this.deals.Enabled = true;
            }));

            // Attached after the snapshot is queued. OnLocalChanged and OnInactive detach it.
            this.Datas.DealItems.Dealed += OnDealed;
        }

        /// <summary>
        /// Applies the same filter as OnDealList, then puts the deal at the top and adds
        /// it to the totals.
        /// </summary>
        private void OnDealed(object sender, DataEventArgs<DealInfo> e)
        {
            UserSet set = UserSetData.GetUserSet(this.Datas.UserId);

            if (set != null && set.IsShowMyselfDeal &&
               !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
            {
                bool IsShow = false;

                this.Datas.OrderItems.Look(e.Data.ClientId, (ICollection<OrderInfo> infos) =>
                {
                    foreach (var info in infos)
                    {
                        if (e.Data.OrderId.Equals(info.OrderId))
                        {
                            if (info.Operator == this.Datas.OperatorId)
                                IsShow = true;

                            break;
                        }
                    }

                });

                if (!IsShow)
                    return;
            }

            var item = this.CreateDealItem(e.Data, this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId].PriceDecimalPlaces);

            // The sums change on the calling thread. The posted callback reads them when it runs,
            // so it shows whatever they hold at that moment.
            this._totalDealQtt += e.Data.DealQtt;
            this._totalBalance += e.Data.Balance;
            this._totalPoundage += e.Data.Poundage;

            this.deals.BeginInvoke(new Action<ListViewItem>((o) =>
            {
                this.deals.Items.Insert(0, o);

                this.totalDealQtt.Text = this._totalDealQtt.ToString();
                this.totalBalance.Text = StringUtils.AsMoney(this._totalBalance);

                this.totalPoundage.Text = StringUtils.AsMoney(this._totalPoundage);
            }), new object[] { item });
        }



        /// <summary>
        /// Splits the height left after both totals strips evenly between the two lists, and any
        /// odd pixel goes just above the deals list. For example, at height 301 with 18-pixel
        /// strips, 265 remains: each list gets 132, deals starts at 151 and dealsTotal at 283.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            int newHeight = this.ClientSize.Height;

            newHeight -= this.ordersTotal.Height + this.dealsTotal.Height;

            int tmp = newHeight / 2;
            int val = newHeight % 2;

            this.orders.Height = tmp;
            this.ordersTotal.Location = new Point(0, tmp);

            this.deals.Location = new Point(0, tmp + val + ordersTotal.Height);
            this.deals.Height = tmp;
            this.dealsTotal.Location = new Point(0, tmp * 2 + val + ordersTotal.Height);
        }

        /// <summary>
        /// Sends a cancel request for one or more orders of a client. The outcome arrives later
        /// through the Canceling, Canceled and CancelFailed events.
        /// </summary>
        private void DoCancelOrder(string clientId, params string[] cancelOrderId)
        {
            Sender.CancelOrder(clientId, null, null, cancelOrderId);
        }

        /// <summary>
        /// Cancels the selected order on double-click, but only an order that has an OrderId and
        /// belongs to this operator.
        /// </summary>
        private void orders_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.orders.SelectedItems.Count > 0)
            {
                try
                {
                    ListViewItem item = this.orders.SelectedItems[0];

                    //如果还没有真正挂单成功
                    if (item.SubItems["OrderId"].Text == string.Empty)
                        return;

                    OrderInfo info = item.Tag as OrderInfo;

                    // With IsCheckOnCancel on, a dialog asks to confirm, and a result of 1 leaves
                    // without cancelling.
                    if (info.Operator == this.Datas.OperatorId)
                    {
                        if (UserSetData.GetUserSet(this.Datas.UserId).IsCheckOnCancel &&
                            MessageBox.Show(this.FindForm(),
                                string.Format("是否撤销 合同{0},以{1}{2}{3}剩余{4}手？",
                                    item.SubItems["ContractId"].Text,
                                    item.SubItems["OrderPrice"].Text,
                                    Datas.ContractItems[info.ExchangeId, info.ContractId].PriceUnitName,
                                    info.BuyDirection ? "买入" : "卖出",
                                    item.SubItems["LeftQtt"].Text), "询问",
                                MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
                            return;

                        DoCancelOrder(item.SubItems["ClientId"].Text, item.SubItems["OrderId"].Text);

                    }
                    else
                    {
                        MessageBox.Show(this.FindForm(), "不能撤销非自己的申挂牌", "警告", MessageBoxIcon.Exclamation, "确定");
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Creates the menu with its single "modify order" item and wires ItemClicked once.
        /// </summary>
        private void InitContextMemuStrip()
        {
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            this.contextMenuStrip.Name = "contextMemuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(181, 26);

            this.updateOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateOrderMenuItem.Name = "updateOrderMenuItem";
            this.updateOrderMenuItem.Size = new System.Drawing.Size(122, 22);
            this.updateOrderMenuItem.Text = "改单";
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { updateOrderMenuItem });

            this.contextMenuStrip.ItemClicked += contextMenuStrip_ItemClicked;
        }

        private void orders_MouseClick(object sender, MouseEventArgs e)
        {

            // The menu appears only while no modification form is open. The click point is saved,
            // offset by the form's position, as the place where the form will open.
            if (e.Button == MouseButtons.Right)
            {
                if (updateOrderForm == null)
                {
                    if (this.contextMenuStrip == null)
                        InitContextMemuStrip();

                    Point point = new Point(e.Location.X + 2, e.Location.Y + 2);
                    Point xy = this.FindForm().Location;
                    this.location = new Point(point.X + xy.X, point.Y + xy.Y);
                    this.contextMenuStrip.Show(this, point);
                }
            }

        }

        /// <summary>
        /// Opens the modification form for the selected order. The order must have an OrderId and
        /// belong to this operator. Any form already open is closed first, so at most one exists.
        /// </summary>
        private void contextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (this.orders.SelectedItems.Count == 0) return;

            ListViewItem item = this.orders.SelectedItems[0];

            //如果还没有真正挂单成功
            if (item.SubItems["OrderId"].Text == string.Empty) return;

            OrderInfo info = item.Tag as OrderInfo;

            if (!(info.Operator == this.Datas.OperatorId))
            {
                MessageBox.Show(this.FindForm(), "不能修改非自己的挂单", "警告", MessageBoxIcon.Exclamation, "确定");
                return;
            }

            if (e.ClickedItem == this.updateOrderMenuItem)
            {
                if (updateOrderForm != null)
                {
                    updateOrderForm.Close();
                    updateOrderForm = null;
                }

                var item2 = this.updateOrderForm = new UpdateOrderForm(info);
                item2.StartPosition = FormStartPosition.Manual;
                item2.Text = string.Format("{0}", "改单");
                item2.MaximumSize = this.FindForm().MaximumSize;
                item2.MaximizeBox = false;
                item2.MinimizeBox = false;
                // FindForm() must return the library Form type: the as-cast gives null otherwise,
                // and reading its properties throws.
                updateOrderForm.Icon = (this.FindForm() as Form).Icon;
                ((System.Windows.Forms.Form)updateOrderForm).Icon = this.FindForm().Icon;
                updateOrderForm.BackgroundImage = (this.FindForm() as Form).BackgroundImage;
                updateOrderForm.BackgroundImageLayout = (this.FindForm() as Form).BackgroundImageLayout;
                updateOrderForm.TopWindowBackgroundImageLayout = (this.FindForm() as Form).TopWindowBackgroundImageLayout;
                updateOrderForm.TopWindowBackgroundImage = (this.FindForm() as Form).TopWindowBackgroundImage;
                updateOrderForm.Location = this.location;
                updateOrderForm.FormClosed += UpdateOrderForm_FormClosed;
                updateOrderForm.OnUpdateOrder += UpdateOrderForm_OnUpdateOrder;
                updateOrderForm.Show(this);
            }
        }

        /// <summary>
        /// Raised by the form when the user submits a new price. The confirmation shows the price
        /// with 2 decimals whatever the contract's setting. Confirming starts the modification with
        /// UpdateCancel.
        /// </summary>
        private void UpdateOrderForm_OnUpdateOrder(object sender, DataEventArgs<OrderInfo, UpdateOrderInfo> e)
        {
            OrderInfo order = e.Data1;
            UpdateOrderInfo updateOrder = e.Data2;

            if (order.Operator == this.Datas.OperatorId)
            {
                if (UserSetData.GetUserSet(this.Datas.UserId).IsCheckOnCancel &&
                    MessageBox.Show(this.FindForm(), string.Format("是否确认修改报单价格为{0}？", StringUtils.AsPrice(updateOrder.UpdatePrice, 2).ToString()), "询问",
                        MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
                    return;

                UpdateCancel(updateOrder);

            }
            else
            {
                MessageBox.Show(this.FindForm(), "不能修改非自己的挂单", "警告", MessageBoxIcon.Exclamation, "确定");
            }
        }

        private void UpdateOrderForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            updateOrderForm = null;
        }

        /// <summary>
        /// Guards dicUpdateCancel, which holds modifications keyed by OrderId from the cancel
        /// request until the cancel succeeds or fails. Event handlers and UI actions may touch it
        /// from different threads.
        /// </summary>
        object lockerCancel = new object();
        Dictionary<string, UpdateOrderInfo> dicUpdateCancel = new Dictionary<string, UpdateOrderInfo>();

        /// <summary>
        /// Step one of a modification: record it, then cancel the old order. OnCanceled continues
        /// with UpdateOrder, and OnCancelFailed ends it with MarkUpdateCancel.
        /// </summary>
        private void UpdateCancel(UpdateOrderInfo updateOrder)
        {
            lock (lockerCancel)
            {
                // A second modification of the same order replaces the first entry.
                dicUpdateCancel[updateOrder.Order.OrderId] = updateOrder;
            }

            DoCancelOrder(updateOrder.Order.ClientId, updateOrder.Order.OrderId);
        }

        /// <summary>
        /// Removes a pending modification and shows the message, but only if one was recorded.
        /// Cancels not started by a modification show nothing.
        /// </summary>
        private void MarkUpdateCancel(string orderId, string mark)
        {
            bool ismark = false;

            lock (lockerCancel)
            {
                if (dicUpdateCancel.ContainsKey(orderId))
                {
                    ismark = true;
                    dicUpdateCancel.Remove(orderId);
                }
            }

            if (ismark)
                MarkInfo(mark);
        }

        /// <summary>
        /// Step two: when the canceled order was being modified, sends a new order with the same
        /// fields, the new price and qty, which is the canceled order's remaining quantity. For
        /// example, 10 ordered with 3 filled resubmits 7. The entry is removed inside the lock so
        /// only one caller can take it.
        /// </summary>
        private void UpdateOrder(string orderId, long qtt)
        {
            UpdateOrderInfo updateOrder = null;
            lock (lockerCancel)
            {
                if (dicUpdateCancel.ContainsKey(orderId))
                {
                    updateOrder = dicUpdateCancel[orderId];
                    dicUpdateCancel.Remove(orderId);
                }

            }

            if (updateOrder != null)
            {
                var contract = this.Datas.ContractItems[updateOrder.Order.ExchangeId, updateOrder.Order.ContractId];

                OrderInfo newOrder = Sender.CreateOrderRequest(contract, updateOrder.Order.ClientId, updateOrder.Order.BuyDirection, updateOrder.Order.OffsetFlag, updateOrder.Order.OrderType, updateOrder.Order.DepositWay, updateOrder.UpdatePrice, qtt, updateOrder.Order.DeliveryPlace);

                // After the send completes, the new order is recorded by Seqeunce. OnOrdered or
                // OnOrderFailed can then report the result through MarkUpdateOrder.
                int result = Sender.Order(newOrder, (IAsyncResult ia) =>
                {
                    lock (lockerOrder)
                    {
                        dicUpdateOrder[newOrder.Seqeunce] = newOrder;
                    }

                }, null);

                // A result code other than NO_ERROR reports failure at once.
                if (result != (int)ResultCode.NO_ERROR)
                {
                    MarkInfo("改单失败");
                }
            }
        }
        /// <summary>
        /// Guards dicUpdateOrder, which holds resubmitted orders keyed by Seqeunce until Ordered or
        /// OrderFailed reports them.
        /// </summary>
        object lockerOrder = new object();
        Dictionary<string, OrderInfo> dicUpdateOrder = new Dictionary<string, OrderInfo>();

        /// <summary>
        /// Step three: shows the outcome only for sequences recorded by UpdateOrder. Removing the
        /// entry ensures the message appears once.
        /// </summary>
        private void MarkUpdateOrder(string seq, string mark)
        {
            bool ismark = false;

            lock (lockerOrder)
            {
                if (dicUpdateOrder.ContainsKey(seq))
                {
                    ismark = true;

                    dicUpdateOrder.Remove(seq);
                }
            }

            if (ismark)
                MarkInfo(mark);
        }

        /// <summary>
        /// Shows a warning box with the given text, posting itself to the UI thread first when
        /// called from another thread. The object argument is only there to fit
        /// Action&lt;object&gt;.
        /// </summary>
        private void MarkInfo(string mark)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new Action<object>((o) =>
                {
                    MarkInfo(mark);
                }), new object());
            else
                MessageBox.Show(this.FindForm(), mark, "提示", MessageBoxIcon.Warning, "确定");
        }
    }
}
