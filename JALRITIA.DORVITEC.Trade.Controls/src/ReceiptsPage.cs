/*
 * Shows warehouse receipts in a list, one row per goods id, optionally filtered by the goods
 * chosen in the combo box. On activation the combo is refilled, Init takes a snapshot from
 * Datas.ReceiptItems through Look, and OnInit rebuilds every row. After that, the Changed event
 * patches single rows, and deactivation unsubscribes and empties the list. All list changes are
 * posted to the UI thread with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class ReceiptsPage : TradeControl
    {
        /// <summary>
        /// The goods the list is filtered to, or null to show all goods. Selecting "全部" also gives
        /// null, because that entry is a string and the as-cast fails.
        /// </summary>
        private GoodsInfo goodsInfo;
        /// <summary>
        /// Stays false while the combo is refilled, so the SelectedIndexChanged raised during the
        /// refill does not start a load of its own.
        /// </summary>
        private bool inited;

        public ReceiptsPage()
        {
            this.InitializeComponent();
            this.receipts.IsAbsoluteUI = true;
        }

        protected override void OnActive(Object sender, Object messageSender, Object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            inited = false;
            this.goods.Items.Clear();
            this.goods.Items.Add("全部");
            this.goods.Items.AddRange(Datas.GoodsItems.ToArray());
            this.goods.SelectedIndex = 0;
            inited = true;
            Init(); 
        }

        protected override void OnInactive(Object sender)
        {
            base.OnInactive(sender);
            // Unsubscribing here stops change updates from posting rows to a page that is no
            // longer shown.
            Datas.ReceiptItems.Changed -= this.OnReceiptItems_Changed;
            this.receipts.ClearItems();
        }

        private void Init()
        {
            if (inited) Datas.ReceiptItems.Look(OnInit);
        }

        private void OnInit(ICollection<ReceiptInfo> infos)
        {
            // Removing the handler before adding it again keeps exactly one subscription, even
            // though OnInit runs again on every filter change.
            Datas.ReceiptItems.Changed -= this.OnReceiptItems_Changed;
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ReceiptInfo info in infos)
            {
                if (this.goodsInfo == null || this.goodsInfo.GoodsId.Equals(info.GoodsId))
                {
                    items.Add(CreateItem(info));
                }
            }

            // The rows are built first and then swapped in as one batch on the UI thread,
            // replacing whatever the previous filter showed.
            this.receipts.BeginInvoke(new Action<ListViewItem[]>(
                (ListViewItem[] o) =>
                {
                    this.receipts.Items.Clear();
                    this.receipts.Items.AddRange(o);

                }), new Object[] { items.ToArray() });

            // The subscription comes after the batch is posted, so a change update is queued
            // behind the batch and applies to the new rows.
            Datas.ReceiptItems.Changed += this.OnReceiptItems_Changed;
        }

        private ListViewItem CreateItem(ReceiptInfo info)
        {
            // The sub-item Names are the keys UpdateItem looks up. The item Name is the goods id
            // so a row can be found with Items[goodsId], and the first cell shows the goods name
            // from Datas.GoodsItems.
            return new ListViewItem(new ListViewItem.ListViewSubItem[] {
                        new ListViewItem.ListViewSubItem(){ Text = Datas.GoodsItems[info.GoodsId].GoodsName, Name = "GoodsId"},
                        new ListViewItem.ListViewSubItem(){ Text = info.TotalQtt.ToString(), Name = "TotalQtt"},
                        new ListViewItem.ListViewSubItem(){ Text = info.AvlbQtt.ToString(), Name = "AvlbQtt"},
                        new ListViewItem.ListViewSubItem(){ Text = info.FrzOrder.ToString(), Name = "FrzOrder"},
                        new ListViewItem.ListViewSubItem(){ Text = info.FrzRisk.ToString(), Name = "FrzRisk"},
                        new ListViewItem.ListViewSubItem(){ Text = info.PositionOccp.ToString(), Name = "PositionOccp"},
                        new ListViewItem.ListViewSubItem(){ Text = info.FrzDelivery.ToString(), Name = "FrzDelivery"},
                        new ListViewItem.ListViewSubItem(){ Text = info.DeliveriedQtt.ToString(), Name = "DeliveriedQtt"}

                    }, 0)
            { Name = info.GoodsId };
        }

        private void UpdateItem(ListViewItem item, ReceiptInfo info)
        {
            item.SubItems["TotalQtt"].Text = info.TotalQtt.ToString();
            item.SubItems["AvlbQtt"].Text = info.AvlbQtt.ToString();
            item.SubItems["FrzOrder"].Text = info.FrzOrder.ToString();
            item.SubItems["FrzRisk"].Text = info.FrzRisk.ToString();
            item.SubItems["PositionOccp"].Text = info.PositionOccp.ToString();
            item.SubItems["FrzDelivery"].Text = info.FrzDelivery.ToString();
            item.SubItems["DeliveriedQtt"].Text = info.DeliveriedQtt.ToString();
        }

        private void OnReceiptItems_Changed(object sender, DataEventArgs<ReceiptInfo> e)
        {
            if (this.goodsInfo == null || this.goodsInfo.GoodsId.Equals(e.Data.GoodsId))
            {
                this.receipts.BeginInvoke(new Action<ReceiptInfo>(
                    (ReceiptInfo info) =>
                    {
                        // The key lookup returns null for goods not listed yet, and then a new row
                        // is appended instead of updated.
                        ListViewItem item = this.receipts.Items[info.GoodsId];
                        if (item == null) this.receipts.Items.Add(CreateItem(info));
                        else UpdateItem(item, info);
                    }), new Object[] { e.Data });
            }
        }

        private void goods_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.goodsInfo = this.goods.SelectedItem as GoodsInfo;
            Init();
        }
    }
}
