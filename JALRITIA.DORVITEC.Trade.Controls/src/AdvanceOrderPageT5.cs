/*
 * Shows one user's saved advance orders in a checkable list and lets the user check them all, send
 * them as orders, or delete them. When local parameters change, the list is reloaded from the
 * selected exchange's file through AdvanceOrderData.Load, and AppendOne adds newly saved orders to
 * it. Sending and deleting both remove rows from the list, clear the file of each affected
 * exchange, and then write the remaining rows back, so the list decides what stays on disk.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class AdvanceOrderPageT5 : TradeControl
    {
        public AdvanceOrderPageT5()
        {
            InitializeComponent();
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // Only LocalChanged is subscribed here; AppendOne is attached once a change of
            // exchange has loaded the list.
            Datas.LocalChanged += OnLocalChanged;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // Detaches both handlers and empties the list, so an inactive page does not collect
            // rows from appends.
            AdvanceOrderData.AppendOne -= AdvanceOrderData_AppendOne;
            Datas.LocalChanged -= OnLocalChanged;
            orders.ClearItems();
        }

        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            orders.ClearItems();
            AdvanceOrderData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId, OnLoad);
            // Removing before adding keeps exactly one AppendOne handler, however many times the
            // exchange changes.
            AdvanceOrderData.AppendOne -= AdvanceOrderData_AppendOne;
            AdvanceOrderData.AppendOne += AdvanceOrderData_AppendOne;
        }

        private void AdvanceOrderData_AppendOne(object sender, DataEventArgs<AdvanceOrder> e)
        {
            orders.Items.Add(CreateItem(e.Data, Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId]));
        }

        private ListViewItem CreateItem(AdvanceOrder order, ContractInfo info)
        {
            // The first cell is the row count plus one at creation time, and the check state
            // copies the current select-all toggle, so rows added after "check all" arrive already
            // checked. The order is kept in Tag for sending and rewriting.
            return new ListViewItem(new ListViewItem.ListViewSubItem[]{
                new ListViewItem.ListViewSubItem() {
                    Text = (orders.Items.Count + 1).ToString()}, 
                new ListViewItem.ListViewSubItem() {
                    Text = order.ClientId, Name = "ClientId"}, 
                new ListViewItem.ListViewSubItem() {
                    Text = order.ContractId, Name = "ContractId" }, 
                new ListViewItem.ListViewSubItem() {
                    Text = BuyOrSell.Parse(order.BuyDirection).Text, Name = "BuyDirection"}, 
                new ListViewItem.ListViewSubItem() { 
                    Text = DepositReceiptType.Parse(order.DepositWay, order.OrderType, order.BuyDirection).Text, Name = "DepositWay"}, 
                new ListViewItem.ListViewSubItem() { 
                    Text = StringUtils.AsPrice(order.OrderPrice, info.PriceDecimalPlaces), Name = "OrderPrice"}, 
                new ListViewItem.ListViewSubItem() {
                    Text = order.OrderQtt.ToString(), Name = "OrderQtt"}},
                0) { Checked = (selectAll.Tag != null && (bool)selectAll.Tag), Tag = order };
        }

        private void OnLoad(AdvanceOrder order)
        {
            orders.Items.Add(CreateItem(order, Datas.ContractItems[order.ExchangeId, order.ContractId]));
        }

        private void selectAll_Click(object sender, EventArgs e)
        {
            // A null Tag counts as false, so the first click checks every row and the next click
            // unchecks them.
            var check = !(selectAll.Tag != null && (bool)selectAll.Tag);
            selectAll.Tag = check;
            foreach (ListViewItem item in orders.Items)
            {
                item.Checked = check;
            }
        }

        private void order_Click(object sender, EventArgs e)
        {
            if (orders.CheckedItems.Count == 0)
                return;
            Enabled = false;
            var userSet = UserSetData.GetUserSet(Datas.UserId);
            // The prompt appears only when the user setting asks for it; a result of 1 cancels and
            // re-enables the page with nothing sent.
            if(userSet.IsCheckOnOrder && JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), string.Format("是否执行{0}条预挂牌？", orders.CheckedItems.Count), "询问", MessageBoxIcon.Question, new string[] { "是(&Y)", "否(&N)" }, 1) == 1)
            {
                Enabled = true;
                return;
            }
            var items = new List<ListViewItem>();
            var exchangeIds = new List<string>();
            foreach (ListViewItem item in orders.CheckedItems)
            {
                var order = item.Tag as AdvanceOrder;
                var contractInfo = Datas.ContractItems[order.ExchangeId, order.ContractId];
                var request = Sender.CreateOrderRequest(contractInfo, Datas.MemberInfo[contractInfo.ExchangeId],
                        order.BuyDirection, order.OffsetFlag, order.OrderType, order.DepositWay, order.OrderPrice, order.OrderQtt, string.Empty);
                // A return value of 0 counts as success; only those rows are removed, and the
                // failed rows stay in the list and are written back.
                if (Sender.Order(request, null, null) == 0)
                    items.Add(item);
                // Every checked order's exchange is collected whether or not it was sent, so each
                // of those files is rewritten.
                if(!exchangeIds.Contains(request.ExchangeId))
                    exchangeIds.Add(request.ExchangeId);
            }
            foreach (var item in items)
            {
                orders.Items.Remove(item);
            }
            foreach (var item in exchangeIds)
            {
                AdvanceOrderData.Clear(Datas.UserId, item);
            }
            var newOrders = new List<AdvanceOrder>();
            foreach (ListViewItem item in orders.Items)
            {
                newOrders.Add(item.Tag as AdvanceOrder);
            }
            // An exchange whose orders were all sent does not appear in newOrders, so its file
            // stays cleared; the others are rebuilt from the rows that remain.
            AdvanceOrderData.Write(Datas.UserId, newOrders.ToArray());
            Enabled = true;
        }

        private void delete_Click(object sender, EventArgs e)
        {
            Enabled = false;
            var exchangeIds = new List<string>();
            var items = new List<ListViewItem>();
            foreach (ListViewItem item in orders.CheckedItems)
            {
                var order = item.Tag as AdvanceOrder;
                if (!exchangeIds.Contains(order.ExchangeId))
                    exchangeIds.Add(order.ExchangeId);
                items.Add(item);
            }
            foreach (var item in items)
            {
                orders.Items.Remove(item);
            }
            // If nothing is checked, no file is cleared, and Write still rewrites the files of the
            // exchanges that have rows in the list.
            foreach (var item in exchangeIds)
            {
                AdvanceOrderData.Clear(Datas.UserId, item);
            }
            var newOrders = new List<AdvanceOrder>();
            foreach (ListViewItem item in orders.Items)
            {
                if(items.Contains(item))
                    continue;
                newOrders.Add(item.Tag as AdvanceOrder);
            }
            AdvanceOrderData.Write(Datas.UserId, newOrders.ToArray());
            Enabled = true;
        }
    }
}
