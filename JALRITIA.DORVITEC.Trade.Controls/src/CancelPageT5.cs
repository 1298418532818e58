/*
 * A WinForms page lists the current client's live orders (state New or PartialFilled) so they can
 * be cancelled, filtered by contract, buy/sell direction and client, with running totals of
 * ordered and remaining quantity. A LocalChanged event resets the filter boxes and, when it
 * carries a client id, calls Init, which asks OrderItems.Look for that client's orders and
 * receives them in OnOrderInit. OnOrderInit builds the rows, applies them through BeginInvoke, and
 * then subscribes to order events whose handlers adjust individual rows and the totals in place.
 * Any filter change calls Init again for a full rebuild, and deactivation detaches every handler
 * and empties the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALRITIA.DORVITEC;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
	public class CancelPageT5 : TradeControl
	{
		/// <summary>
		/// Sum of OrderQtt over the displayed rows. OnOrderInit sets it, and the Ordered, deal and
		/// cancel-bulletin handlers adjust it.
		/// </summary>
		private long _totalOrderQtt = 0;
		/// <summary>
		/// Sum of LeftQtt over the displayed rows, maintained by the same handlers as
		/// _totalOrderQtt.
		/// </summary>
		private long _totalLeftQtt = 0;
		/// <summary>
		/// Direction filter from buyorsell; null means both directions.
		/// </summary>
		private bool? _buyDirection = null;
		/// <summary>
		/// Contract filter; null when the first, plain-string entry is selected, because the 'as
		/// ContractInfo' cast yields null.
		/// </summary>
		private ContractInfo _contractId = null;
		/// <summary>
		/// Client filter taken from the clientId combo box; null means no client restriction.
		/// </summary>
		private string _clientId = null;
		/// <summary>
		/// Flipped by the select-all button and copied into each new row's Checked flag by
		/// CreateItem; OnActive resets it to false.
		/// </summary>
		private bool selectedAll = false;
		/// <summary>
		/// Gate for Init. It is true only after OnLocalChanged has supplied a non-empty client id.
		/// </summary>
		private bool inited = false;
		private ComboBox contractId;
		private ComboBox clientId;
		private Button selectAllButton;
		private Button cancelButton;
		private ColumnHeader columnHeader0;
		private DoubleBufferedListView orders;
		private Panel ordersTotal;
		private FlashingLabel totalLeftQtt;
		private FlashingLabel totalOrderQtt;
		private ComboBox buyorsell;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader15;
		private ColumnHeader columnHeader16;

		public CancelPageT5()
		{
			this.InitializeComponent();
			// Indexes 4, 5 and 6 are price, order quantity and remaining quantity in the column
			// order, so those columns sort as numbers.
			orders.SetColumnComparer(orders.NumberComparer, 4, 5, 6);

			// Index 0 is a plain string, so buyorsell_SelectedIndexChanged gets null from its cast
			// and clears the direction filter. Selecting it fires that handler, but Init returns
			// at once because inited is still false.
			buyorsell.Items.Add("全部");
			buyorsell.Items.AddRange(new object[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
			buyorsell.SelectedIndex = 0;
			orders.IsAbsoluteUI = true;
		}

		/// <summary>
		/// On active.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="datas">Datas.</param>
		/// <param name="events">events.</param>
		protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
		{
			// Only LocalChanged is attached here; the order-event handlers are attached in
			// OnOrderInit once a snapshot has been built.
			base.OnActive(sender, messageSender, datas, events);
			selectedAll = false;
			this.Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
		}

		/// <summary>
		/// On inactive.
		/// </summary>
		/// <param name="sender">Sender.</param>
		protected override void OnInactive(object sender)
		{
			base.OnInactive(sender);
			// Removes the same handlers that OnOrderInit and OnActive attach, so later order
			// events no longer touch the emptied list.
			this.Datas.OrderItems.Canceling -= new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
			this.Datas.OrderItems.Canceled -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
			this.Datas.OrderItems.CancelFailed -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
			this.Datas.OrderItems.OrderCancelBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
			this.Datas.OrderItems.OrderDealBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
			this.Datas.OrderItems.Ordered -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);
			this.Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
			orders.ClearItems();
		}

		/// <summary>
		/// The control is disabled through BeginInvoke; only OnOrderInit's UI block sets Enabled
		/// back to true, so with an empty client id the page stays disabled.
		/// </summary>
		private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
		{
			orders.BeginInvoke(new MethodInvoker(() => { base.Enabled = false; }));
			// inited must be false while the combo boxes are refilled. Selecting an entry below
			// fires the SelectedIndexChanged handlers, which call Init, and this gate turns those
			// calls into no-ops until the explicit Init call below.
			inited = false;
			contractId.Items.Clear();
			contractId.Items.Add("全部");
			contractId.SelectedIndex = 0;
			// Resets the drop-down to the box width. OnOrderInit and OrderItems_Ordered widen it
			// again when a contract's text measures wider.
			this.contractId.DropDownWidth = contractId.Width;
			clientId.Items.Clear();
			if (!string.IsNullOrEmpty(e.Data.ClientId))
			{
				clientId.Items.Add(e.Data.ClientId);
				clientId.SelectedIndex = 0;
				inited = true;
				Init();
			}
		}

		/// <summary>
		/// The sub-items must stay in the same order as the columns added in InitializeComponent.
		/// Their Name values are the keys that the event handlers use to rewrite State, LeftQtt and
		/// the two finance columns.
		/// </summary>
		private ListViewItem CreateItem(OrderInfo info, int decimalPlaces)
		{
			ContractInfo contract = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
			long cost = TradingUtils.Cost(info.OrderPrice, info.OrderQtt, contract.ExchangeRate);
			// Both are computed on the remaining quantity and feed only the FinanceDepositLeft
			// cell, which shows finalCost minus finalDeposit for Transition sell orders and 0
			// otherwise.
			long finalCost = TradingUtils.Cost(info.OrderPrice, info.LeftQtt, contract.ExchangeRate);
			long finalDeposit = TradingUtils.Deposit(info.OrderPrice, info.LeftQtt, info.DepositRate, info.DepositRatio, contract.ExchangeRate);
			return new ListViewItem(
					new ListViewItem.ListViewSubItem[] { 
						new ListViewItem.ListViewSubItem() { Text = string.Empty, Name = "Checked" },
						new ListViewItem.ListViewSubItem() { Text = contract.DeliveryMonth, Name = "ContractId" },
						new ListViewItem.ListViewSubItem() { Text = BuyOrSell.Parse(info.BuyDirection).Text, Name = "BuyDirection" },
						new ListViewItem.ListViewSubItem() { Text = DepositReceiptType.Parse(info.DepositWay, info.OrderType, info.BuyDirection).Text, Name = "DepositWay" },
						new ListViewItem.ListViewSubItem() { Text = StringUtils.AsPrice(info.OrderPrice, decimalPlaces), Name = "OrderPrice" },
						new ListViewItem.ListViewSubItem() { Text = info.OrderQtt.ToString(), Name = "OrderQtt" },
						new ListViewItem.ListViewSubItem() { Text = info.LeftQtt.ToString(), Name = "LeftQtt" },
						new ListViewItem.ListViewSubItem() { Text = OrderStates.Parse(info.State), Name = "State" },
						new ListViewItem.ListViewSubItem() { Text = info.OrderId, Name = "OrderId" },
						new ListViewItem.ListViewSubItem() { Text = info.ClientId, Name = "ClientId" },
						new ListViewItem.ListViewSubItem() { Text = this.Datas.GetUserId(info.Operator), Name = "Operator" },
						new ListViewItem.ListViewSubItem() { Text = this.Datas.GoodsItems[contract.GoodsId].GoodsName, Name = "GoodsId" },
						new ListViewItem.ListViewSubItem(){Text = info.State == OrderState.Extracted ? StringUtils.AsMoney(0L) : StringUtils.AsMoney(info.OrderType == OrderType.Transition && !info.BuyDirection ? finalCost - finalDeposit : 0L), Name = "FinanceDepositLeft"},
						new ListViewItem.ListViewSubItem(){Text = info.State == OrderState.Extracted ? "0" : (info.OrderType == OrderType.Transition && info.BuyDirection ? info.LeftQtt : 0L).ToString(), Name = "FinanceRceiptLeft"}
					}, 0)
					{
						// The item Name is the order id, so orders.Items[orderId] finds the row.
						// Tag keeps the OrderInfo that the cancel handlers read for operator and
						// state.
						Name = info.OrderId,
						Checked = selectedAll,
						Tag = info,
						ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
					};
		}

		/// <summary>
		/// Does nothing until inited is set. Look receives the current _clientId and hands the
		/// matching orders to OnOrderInit.
		/// </summary>
		private void Init()
		{
			if (!inited) return;
			this.Datas.OrderItems.Look(_clientId, OnOrderInit);
		}

		private void OnOrderInit(ICollection<OrderInfo> orders)
		{
			// Handlers are detached before the rebuild so that repeated calls from filter changes
			// do not stack subscriptions; they are attached again at the end.
			this.orders.BeginInvoke(new MethodInvoker(() => { this.Enabled = false; }));
			this.Datas.OrderItems.Canceling -= new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
			this.Datas.OrderItems.Canceled -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
			this.Datas.OrderItems.CancelFailed -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
			this.Datas.OrderItems.OrderCancelBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
			this.Datas.OrderItems.OrderDealBulletin -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
			this.Datas.OrderItems.Ordered -= new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);
			long totalOrderQtt = 0L;
			long totalLeftQtt = 0L;
			// The filters are copied into locals so that one consistent set is applied to the
			// whole batch, even if a field changes meanwhile.
			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			List<ListViewItem> items = new List<ListViewItem>();
			Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();
			// With IsShowMyselfOrder set, orders from other operators are hidden unless their id
			// starts with F or f. The same rule is repeated in the Ordered and cancel-bulletin
			// handlers.
			var us = UserSetData.GetUserSet(this.Datas.UserId);
			foreach (var info in orders)
			{
                if (us != null && us.IsShowMyselfOrder
                    && info.Operator != this.Datas.OperatorId
                    && !string.IsNullOrEmpty(info.OrderId) && !info.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                    continue;

				// Only New and PartialFilled orders can be cancelled, so every other state is
				// skipped before any totals are counted.
				if (info.State != OrderState.New && info.State != OrderState.PartialFilled)
				{
					continue;
				}
				// Contracts are collected for every live order, whatever the filters, so the
				// contract box lists all of them. The dictionary is keyed by contract id alone, so
				// the first exchange seen for an id is kept.
				if (!cdic.ContainsKey(info.ContractId))
					cdic[info.ContractId] = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
				if ((contractId == null 
					|| (contractId.ExchangeId.Equals(info.ExchangeId) 
						&& contractId.ContractId.Equals(info.ContractId))) 
					&& (buyDirection == null || buyDirection.Value == info.BuyDirection)
					&& (clientId == null || clientId.Equals(info.ClientId)))
				{
					// For example, two matching orders of 10 with 4 left and 5 with 5 left give
					// totals of 15 and 9.
					totalOrderQtt += info.OrderQtt;
					totalLeftQtt += info.LeftQtt;
					items.Add(CreateItem(info, this.Datas.ContractItems[info.ExchangeId, info.ContractId].PriceDecimalPlaces));
				}
			}
			// This block runs on the list's UI thread. It replaces all rows, publishes the totals,
			// adds any contracts not yet in the box, and re-enables the control.
			this.orders.BeginInvoke(new Action<ListViewItem[]>(o =>
			{
				this.orders.Items.Clear();
				this.orders.Items.AddRange(o);
				_totalOrderQtt = totalOrderQtt;
				_totalLeftQtt = totalLeftQtt;
				this.totalOrderQtt.Text = _totalOrderQtt.ToString();
				this.totalLeftQtt.Text = _totalLeftQtt.ToString();
				foreach (var info in cdic.Values)
				{
					if (!this.contractId.Items.Contains(info))
					{
						info.GoodsName = this.Datas.GoodsItems[info.GoodsId].GoodsName;
						this.contractId.Items.Add(info);
						using (Graphics g = this.contractId.CreateGraphics())
						{
							SizeF size = g.MeasureString(info.ToString(), this.contractId.Font);
							if (size.Width > this.contractId.DropDownWidth)
								this.contractId.DropDownWidth = (int)(size.Width + 1);
						}
					}
				}
				this.Enabled = true;
			}), new object[] { items.ToArray() });
			
			// Handlers are attached after the snapshot is queued, so their row lookups run after
			// the queued rows are added.
			this.Datas.OrderItems.Ordered += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Ordered);
			this.Datas.OrderItems.Canceling += new EventHandler<DataEventArgs<OrderInfo[]>>(OrderItems_Canceling);
			this.Datas.OrderItems.Canceled += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_Canceled);
			this.Datas.OrderItems.CancelFailed += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_CancelFailed);
			this.Datas.OrderItems.OrderCancelBulletin += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
			this.Datas.OrderItems.OrderDealBulletin += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderDealBulletin);
		}

		private void Orders_ColumnReordered(object sender, ColumnReorderedEventArgs e)
		{
			// Cancelling a move of the checkbox column keeps it first, where the ListView draws
			// the check boxes.
			e.Cancel = "columnHeader0".Equals(e.Header.Name);
		}

		/// <summary>
		/// A failed cancel keeps the row and only refreshes its State text.
		/// </summary>
		private void OrderItems_CancelFailed(object sender, DataEventArgs<OrderInfo> e)
		{
			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			if ((contractId == null
				|| (contractId.ExchangeId.Equals(e.Data.ExchangeId)
					&& contractId.ContractId.Equals(e.Data.ContractId)))
				&& (buyDirection == null || buyDirection.Value == e.Data.BuyDirection)
				&& (clientId == null || clientId.Equals(e.Data.ClientId)))
			{
				orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
				{
					var item = orders.Items[order.OrderId];
					if (item != null)
					{
						item.SubItems["State"].Text = OrderStates.Parse(order.State);
					}
				}), e.Data);
			}
		}

		/// <summary>
		/// A batch of orders whose cancel is pending; each order that passes the filters gets its
		/// own queued State update.
		/// </summary>
		private void OrderItems_Canceling(object sender, DataEventArgs<OrderInfo[]> e)
		{
			List<OrderInfo> list = new List<OrderInfo>();
			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			foreach (var info in e.Data)
			{
				if ((contractId == null
				|| (contractId.ExchangeId.Equals(info.ExchangeId)
					&& contractId.ContractId.Equals(info.ContractId)))
				&& (buyDirection == null || buyDirection.Value == info.BuyDirection)
				&& (clientId == null || clientId.Equals(info.ClientId)))
				{
					list.Add(info);
				}
			}
			if (list.Count > 0)
			{
				foreach (var info in list)
				{
					orders.BeginInvoke(new Action<OrderInfo>((OrderInfo o) =>
					{
						var item = orders.Items[o.OrderId];
						if (item != null)
						{
							item.SubItems["State"].Text = OrderStates.Parse(o.State);
						}
					}), info);
				}
			}
		}

		/// <summary>
		/// Only the State text changes here. The row and the totals are removed by
		/// OrderItems_OrderCancelBulletin.
		/// </summary>
		private void OrderItems_Canceled(object sender, DataEventArgs<OrderInfo> e)
		{
			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			if ((contractId == null
				|| (contractId.ExchangeId.Equals(e.Data.ExchangeId)
					&& contractId.ContractId.Equals(e.Data.ContractId)))
				&& (buyDirection == null || buyDirection.Value == e.Data.BuyDirection)
				&& (clientId == null || clientId.Equals(e.Data.ClientId)))
			{
				orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
				{
					var item = orders.Items[order.OrderId];
					if (item != null)
					{
						item.SubItems["State"].Text = OrderStates.Parse(order.State);
					}
				}), e.Data);
			}
		}

		/// <summary>
		/// A row missing from the list, for instance one hidden by the operator rule, makes the
		/// lookup return null and leaves the totals untouched.
		/// </summary>
		private void OrderItems_OrderDealBulletin(object sender, DataEventArgs<OrderInfo> e)
		{
			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			if ((contractId == null
				|| (contractId.ExchangeId.Equals(e.Data.ExchangeId)
					&& contractId.ContractId.Equals(e.Data.ContractId)))
				&& (buyDirection == null || buyDirection.Value == e.Data.BuyDirection)
				&& (clientId == null || clientId.Equals(e.Data.ClientId)))
			{
				orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
				{
					var item = orders.Items[order.OrderId];
					if (item != null)
					{
						long leftQtt = order.LeftQtt;
						// The remaining total drops by the difference between the displayed and
						// the new remaining quantity. A row showing 10 that now has 6 left lowers
						// _totalLeftQtt by 4.
						_totalLeftQtt -= long.Parse(item.SubItems["LeftQtt"].Text) - leftQtt;
						totalLeftQtt.Text = _totalLeftQtt.ToString();
						// A fully filled order also takes its order quantity off the order total,
						// and its row is removed.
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

							// Uses the selected contract when the filter is set; otherwise the
							// contract is looked up from the order.
							var contract = contractId ?? this.Datas.ContractItems[order.ExchangeId, order.ContractId];
							long cost = TradingUtils.Cost(order.OrderPrice, order.LeftQtt, contract.ExchangeRate);
							long deposit = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, contract.ExchangeRate);

							item.SubItems["FinanceDepositLeft"].Text = StringUtils.AsMoney(order.OrderType == OrderType.Transition && !order.BuyDirection ? cost - deposit : 0L);
							item.SubItems["FinanceRceiptLeft"].Text = (order.OrderType == OrderType.Transition && order.BuyDirection ? order.LeftQtt : 0L).ToString();
						}
					}
				}), e.Data);
			}
		}

		private void OrderItems_OrderCancelBulletin(object sender, DataEventArgs<OrderInfo> e)
		{
            var us = UserSetData.GetUserSet(this.Datas.UserId);
            if (us != null && us.IsShowMyselfOrder
                && e.Data.Operator != this.Datas.OperatorId
                && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                return;

			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			if ((contractId == null
				|| (contractId.ExchangeId.Equals(e.Data.ExchangeId)
					&& contractId.ContractId.Equals(e.Data.ContractId)))
				&& (buyDirection == null || buyDirection.Value == e.Data.BuyDirection)
				&& (clientId == null || clientId.Equals(e.Data.ClientId)))
			{
				// Both totals are reduced here, before the row lookup. The labels are refreshed,
				// and the row removed, only when the row is found on the UI thread.
				_totalOrderQtt -= e.Data.OrderQtt;
				_totalLeftQtt -= e.Data.LeftQtt;
				orders.BeginInvoke(new Action<OrderInfo>((OrderInfo order) =>
				{
					var item = orders.Items[order.OrderId];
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
		/// Unlike OnOrderInit, a new order is not checked for state before it is added. The row is
		/// built by CreateItem on the calling thread, because it is the BeginInvoke argument.
		/// </summary>
		private void OrderItems_Ordered(object sender, DataEventArgs<OrderInfo> e)
		{
            var us = UserSetData.GetUserSet(this.Datas.UserId);
            if (us != null && us.IsShowMyselfOrder
                && e.Data.Operator != this.Datas.OperatorId
                && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                return;

			var contractId = _contractId;
			var buyDirection = _buyDirection;
			var clientId = _clientId;
			var contract = this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
			if ((contractId == null
				|| (contractId.ExchangeId.Equals(e.Data.ExchangeId)
					&& contractId.ContractId.Equals(e.Data.ContractId)))
				&& (buyDirection == null || buyDirection.Value == e.Data.BuyDirection)
				&& (clientId == null || clientId.Equals(e.Data.ClientId)))
			{
				_totalOrderQtt += e.Data.OrderQtt;
				_totalLeftQtt += e.Data.LeftQtt;
				orders.BeginInvoke(new Action<ListViewItem>((ListViewItem item) =>
				{
					totalOrderQtt.Text = _totalOrderQtt.ToString();
					totalLeftQtt.Text = _totalLeftQtt.ToString();
					// New orders go to the top of the list, and a contract not yet listed is added
					// to the filter box with the same widening as in OnOrderInit.
					orders.Items.Insert(0, item);
					if (!this.contractId.Items.Contains(contract))
					{
						contract.GoodsName = this.Datas.GoodsItems[contract.GoodsId].GoodsName;
						this.contractId.Items.Add(contract);
						using (Graphics g = this.contractId.CreateGraphics())
						{
							SizeF size = g.MeasureString(contract.ToString(), this.contractId.Font);
							if (size.Width > this.contractId.DropDownWidth)
								this.contractId.DropDownWidth = (int)(size.Width + 1);
						}
					}
				}), CreateItem(e.Data, this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId].PriceDecimalPlaces));
			}
		}

		private void selectAllButton_Click(object sender, EventArgs e)
		{
			// Also decides the Checked state of rows created later by CreateItem.
			selectedAll = !selectedAll;
			foreach (ListViewItem item in orders.Items)
			{
				item.Checked = selectedAll;
			}
		}

		private void DoCancelOrder(params string[] cancelOrderIds)
		{
			// Sends the client id currently selected in the box together with the order ids; the
			// two middle arguments are passed as null.
			Sender.CancelOrder(clientId.SelectedItem as string, null, null, cancelOrderIds);
		}

		private void orders_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// With no row selected this indexer throws, and the empty catch below turns that
				// into doing nothing.
				ListViewItem item = orders.SelectedItems[0];
				if (item != null)
				{
					if (item.SubItems["OrderId"].Text.Length > 0)
					{
						OrderInfo order = item.Tag as OrderInfo;
						// Only orders placed by the current operator can be cancelled; any other
						// order shows a warning instead.
						if (order.Operator == this.Datas.OperatorId)
						{
							// When IsCheckOnCancel is set, a result of 1, the second button,
							// aborts the cancel.
							if (UserSetData.GetUserSet(this.Datas.UserId).IsCheckOnCancel && MessageBox.Show(FindForm(), string.Format("是否撤销 合同{0},以{1}{2}{3}剩余{4}手？",
                                item.SubItems["ContractId"].Text,
								item.SubItems["OrderPrice"].Text,
								this.Datas.ContractItems[order.ExchangeId, order.ContractId].PriceUnitName,
								order.BuyDirection ? "买入" : "卖出",
								item.SubItems["LeftQtt"].Text), "询问", MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
								return;
							DoCancelOrder(new string[] { item.SubItems["OrderId"].Text });
						}
						else
						{
							MessageBox.Show(FindForm(), "不能撤销非自己的申挂牌", "警告", MessageBoxIcon.Warning, new string[] { "确定" }); 
						}
					}
				}
			}
			catch (Exception)
			{

			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			List<string> list = new List<string>();
			int count = 0;
			foreach (ListViewItem item in orders.CheckedItems)
			{
				OrderInfo order = item.Tag as OrderInfo;
				// Orders that are Candidate, Canceling or Extracted are skipped without being
				// counted. Other operators' orders are counted so the prompt can report them as
				// ignored; for example 3 own and 2 foreign gives a prompt for 3 that mentions 2
				// ignored.
				if (order.State == OrderState.Candidate || order.State == OrderState.Canceling || order.State == OrderState.Extracted) continue;
				if (item.SubItems["OrderId"].Text.Length > 0)
				{
					if (order.Operator == this.Datas.OperatorId)
						list.Add(order.OrderId);
					else
						count++;
				}
			}
			if (list.Count > 0)
			{
				if (UserSetData.GetUserSet(this.Datas.UserId).IsCheckOnCancel && MessageBox.Show(FindForm(),
					string.Format("是否撤销{0}条挂单？{1}", list.Count, count > 0 ? "(" + count + "条非自己的挂牌被忽略)" : string.Empty),
					"询问", MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
					return;
				// One CancelOrder request is sent for each order id, after a single confirmation
				// for the whole batch.
				foreach (string id in list)
				{
					DoCancelOrder(new string[] { id });
				}
			}
		}
		

		private void contractId_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each filter change rebuilds the list through Init rather than filtering the existing
			// rows.
			_contractId = contractId.SelectedItem as ContractInfo;
			Init();
		}

		private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The plain first entry yields null here, which clears the direction filter.
			var item = buyorsell.SelectedItem as ComboBoxValue<bool>;
			_buyDirection = (item == null ? null : (bool?)item.Value);
			Init();
		}

		private void clientId_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The box only ever holds the client id supplied by OnLocalChanged.
			_clientId = clientId.SelectedItem as string;
			Init();
		}


		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases designer-created components before the base control disposes itself.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cancelButton = new System.Windows.Forms.Button();
			this.buyorsell = new System.Windows.Forms.ComboBox();
			this.selectAllButton = new System.Windows.Forms.Button();
			this.clientId = new System.Windows.Forms.ComboBox();
			this.contractId = new System.Windows.Forms.ComboBox();
			this.columnHeader0 = new System.Windows.Forms.ColumnHeader();
			this.orders = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.ordersTotal = new System.Windows.Forms.Panel();
			this.totalLeftQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
			this.totalOrderQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
			panel1.SuspendLayout();
			this.ordersTotal.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.Controls.Add(this.cancelButton);
			panel1.Controls.Add(this.buyorsell);
			panel1.Controls.Add(label7);
			panel1.Controls.Add(this.selectAllButton);
			panel1.Controls.Add(this.clientId);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(this.contractId);
			panel1.Controls.Add(label1);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Margin = new System.Windows.Forms.Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(500, 28);
			panel1.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.cancelButton.Location = new System.Drawing.Point(420, 0);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(40, 28);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "撤销";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// buyorsell
			// 
			this.buyorsell.Dock = System.Windows.Forms.DockStyle.Left;
			this.buyorsell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.buyorsell.FormattingEnabled = true;
			this.buyorsell.Location = new System.Drawing.Point(346, 0);
			this.buyorsell.Margin = new System.Windows.Forms.Padding(0);
			this.buyorsell.Name = "buyorsell";
			this.buyorsell.Size = new System.Drawing.Size(50, 25);
			this.buyorsell.TabIndex = 7;
			this.buyorsell.TabStop = false;
			this.buyorsell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
			// 
			// label7
			// 
			label7.Dock = System.Windows.Forms.DockStyle.Left;
			label7.Location = new System.Drawing.Point(306, 0);
			label7.Margin = new System.Windows.Forms.Padding(0);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(40, 28);
			label7.TabIndex = 6;
			label7.Text = "买/卖";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// selectAllButton
			// 
			this.selectAllButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.selectAllButton.Location = new System.Drawing.Point(460, 0);
			this.selectAllButton.Margin = new System.Windows.Forms.Padding(0);
			this.selectAllButton.Name = "selectAllButton";
			this.selectAllButton.Size = new System.Drawing.Size(40, 28);
			this.selectAllButton.TabIndex = 2;
			this.selectAllButton.Text = "全选";
			this.selectAllButton.UseVisualStyleBackColor = true;
			this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
			// 
			// clientId
			// 
			this.clientId.Dock = System.Windows.Forms.DockStyle.Left;
			this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.clientId.FormattingEnabled = true;
			this.clientId.Location = new System.Drawing.Point(196, 0);
			this.clientId.Margin = new System.Windows.Forms.Padding(0);
			this.clientId.Name = "clientId";
			this.clientId.Size = new System.Drawing.Size(110, 25);
			this.clientId.TabIndex = 1;
			this.clientId.TabStop = false;
			this.clientId.SelectedIndexChanged += new System.EventHandler(this.clientId_SelectedIndexChanged);
			// 
			// label2
			// 
			label2.Dock = System.Windows.Forms.DockStyle.Left;
			label2.Location = new System.Drawing.Point(136, 0);
			label2.Margin = new System.Windows.Forms.Padding(0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(60, 28);
			label2.TabIndex = 0;
			label2.Text = "客户编码";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// contractId
			// 
			this.contractId.Dock = System.Windows.Forms.DockStyle.Left;
			this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.contractId.DropDownWidth = 160;
			this.contractId.FormattingEnabled = true;
			this.contractId.Location = new System.Drawing.Point(46, 0);
			this.contractId.Margin = new System.Windows.Forms.Padding(0);
			this.contractId.Name = "contractId";
			this.contractId.Size = new System.Drawing.Size(90, 25);
			this.contractId.TabIndex = 1;
			this.contractId.TabStop = false;
			this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
			// 
			// label1
			// 
			label1.Dock = System.Windows.Forms.DockStyle.Left;
			label1.Location = new System.Drawing.Point(0, 0);
			label1.Margin = new System.Windows.Forms.Padding(0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(46, 28);
			label1.TabIndex = 0;
			label1.Text = "交割期";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// columnHeader1
			// 
			columnHeader1.Name = "columnHeader1";
			columnHeader1.Text = "客户编码";
			columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			columnHeader2.Name = "columnHeader2";
			columnHeader2.Text = "交割期";
			columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			columnHeader3.Name = "columnHeader3";
			columnHeader3.Text = "买/卖";
			// 
			// columnHeader5
			// 
			columnHeader5.Name = "columnHeader5";
			columnHeader5.Text = "订金/仓单";
			columnHeader5.Width = 80;
			// 
			// columnHeader6
			// 
			columnHeader6.Name = "columnHeader6";
			columnHeader6.Text = "挂牌价格";
			// 
			// columnHeader7
			// 
			columnHeader7.Name = "columnHeader7";
			columnHeader7.Text = "数量(手)";
			// 
			// columnHeader8
			// 
			columnHeader8.Name = "columnHeader8";
			columnHeader8.Text = "剩余数量(手)";
			columnHeader8.Width = 80;
			// 
			// columnHeader9
			// 
			columnHeader9.Name = "columnHeader9";
			columnHeader9.Text = "挂牌号";
			columnHeader9.Width = 142;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(332, 0);
			label3.Margin = new System.Windows.Forms.Padding(0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(80, 18);
			label3.TabIndex = 0;
			label3.Text = "剩余数量：";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(0, 0);
			label4.Margin = new System.Windows.Forms.Padding(0);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(80, 18);
			label4.TabIndex = 0;
			label4.Text = "挂牌数量：";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// columnHeader10
			// 
			columnHeader10.Name = "columnHeader10";
			columnHeader10.Text = "状态";
			// 
			// columnHeader11
			// 
			columnHeader11.Name = "columnHeader11";
			columnHeader11.Text = "操作员";
			// 
			// columnHeader0
			// 
			this.columnHeader0.Name = "columnHeader0";
			this.columnHeader0.Text = "";
			this.columnHeader0.Width = 30;
			// 
			// orders
			// 
			this.orders.AllowColumnReorder = true;
			this.orders.CheckBoxes = true;
			this.orders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader0,
            columnHeader2,
            columnHeader3,
            columnHeader5,
            columnHeader6,
            columnHeader7,
            columnHeader8,
            columnHeader10,
            columnHeader9,
            columnHeader1,
            columnHeader11,
            this.columnHeader12,
            this.columnHeader14,
            this.columnHeader16});
			this.orders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.orders.FullRowSelect = true;
			this.orders.GridLines = true;
			this.orders.HideSelection = false;
			this.orders.IsAbsoluteUI = false;
			this.orders.Location = new System.Drawing.Point(0, 28);
			this.orders.Margin = new System.Windows.Forms.Padding(0);
			this.orders.Name = "orders";
			this.orders.ShowItemToolTips = true;
			this.orders.Size = new System.Drawing.Size(500, 254);
			this.orders.SortBaseColumns = null;
			this.orders.SortedAble = true;
			this.orders.TabIndex = 1;
			this.orders.TabStop = false;
			this.orders.UnSortBottomRows = 0;
			this.orders.UseCompatibleStateImageBehavior = false;
			this.orders.View = System.Windows.Forms.View.Details;
			this.orders.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.Orders_ColumnReordered);
			this.orders.DoubleClick += new System.EventHandler(this.orders_DoubleClick);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Name = "columnHeader12";
			this.columnHeader12.Text = "品种";
			// 
			// columnHeader14
			// 
			this.columnHeader14.Name = "columnHeader14";
			this.columnHeader14.Text = "调剂金额";
			this.columnHeader14.Width = 100;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Name = "columnHeader16";
			this.columnHeader16.Text = "调剂数量";
			this.columnHeader16.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Name = "columnHeader4";
			this.columnHeader4.Text = "挂牌/转现";
			this.columnHeader4.Width = 80;
			// 
			// ordersTotal
			// 
			this.ordersTotal.Controls.Add(this.totalLeftQtt);
			this.ordersTotal.Controls.Add(this.totalOrderQtt);
			this.ordersTotal.Controls.Add(label3);
			this.ordersTotal.Controls.Add(label4);
			this.ordersTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ordersTotal.Location = new System.Drawing.Point(0, 282);
			this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
			this.ordersTotal.Name = "ordersTotal";
			this.ordersTotal.Size = new System.Drawing.Size(500, 18);
			this.ordersTotal.TabIndex = 2;
			// 
			// totalLeftQtt
			// 
			this.totalLeftQtt.FlashingTime = 500D;
			this.totalLeftQtt.ForeColor = System.Drawing.Color.Black;
			this.totalLeftQtt.Location = new System.Drawing.Point(412, 0);
			this.totalLeftQtt.Margin = new System.Windows.Forms.Padding(0);
			this.totalLeftQtt.Name = "totalLeftQtt";
			this.totalLeftQtt.Size = new System.Drawing.Size(86, 18);
			this.totalLeftQtt.TabIndex = 1;
			this.totalLeftQtt.Text = "0";
			this.totalLeftQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// totalOrderQtt
			// 
			this.totalOrderQtt.FlashingTime = 500D;
			this.totalOrderQtt.ForeColor = System.Drawing.Color.Black;
			this.totalOrderQtt.Location = new System.Drawing.Point(80, 0);
			this.totalOrderQtt.Margin = new System.Windows.Forms.Padding(0);
			this.totalOrderQtt.Name = "totalOrderQtt";
			this.totalOrderQtt.Size = new System.Drawing.Size(86, 18);
			this.totalOrderQtt.TabIndex = 1;
			this.totalOrderQtt.Text = "0";
			this.totalOrderQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Name = "columnHeader13";
			this.columnHeader13.Text = "调剂金额";
			this.columnHeader13.Width = 100;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Name = "columnHeader15";
			this.columnHeader15.Text = "调剂数量";
			this.columnHeader15.Width = 100;
			// 
			// CancelPageT5
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.orders);
			this.Controls.Add(this.ordersTotal);
			this.Controls.Add(panel1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CancelPageT5";
			this.Size = new System.Drawing.Size(500, 300);
			panel1.ResumeLayout(false);
			this.ordersTotal.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
