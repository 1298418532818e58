/*
 * Shows live quotes in a list, one row per contract, and lets the user add a row to the watchlist
 * or delete it from there. SetQuotationInfo is the entry point for each quote: it moves to the UI
 * thread, finds or creates the row by its exchange and contract key, keeps the quote in the row's
 * Tag, and rewrites every cell with a text and a color chosen against the base price. Raise reads
 * that Tag back when a menu item is clicked. After the base handling, OnColumnClick updates the
 * sort marks in the headers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using ColorKey = JALRITIA.DORVITEC.Trade.Quotation.Colors;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 行情列表: one row per contract, keyed by UserChoose.Key, with a context menu that adds the row
    /// to the watchlist or deletes it from there. Sorting (a header click) marks the column with
    /// UpFlag (ascending) or DownFlag (descending).
    /// </summary>
    public class Quotations : DoubleBufferedListView
    {
        /// <summary>
        /// The order here is the column index Cell uses, so column 0 is the name and column 17 the
        /// exchange.
        /// </summary>
        private static readonly string[] headers = { "合约", "代码", "最新价", "涨跌", "涨跌幅", "买价", "买量", "卖价", "卖量", "现手", "成交量", "持仓量", "开盘", "最高", "最低", "昨收", "均价", "交易所" };
        private readonly ToolStripMenuItem addItem = new ToolStripMenuItem("添加自选");
        private readonly ToolStripMenuItem deleteItem = new ToolStripMenuItem("删除自选");
        /// <summary>
        /// Kept beside each item's Available so that the menu's Opening check can read them.
        /// </summary>
        private bool addUserChooseVisible, deleteUserChooseVisible;
        /// <summary>
        /// -1 means no column is sorted yet, so the first click on any column is ascending.
        /// </summary>
        private int sortColumn = -1;
        private bool descending;

        /// <summary>
        /// 商品对应行情合约: its goods name is the row's tool tip.
        /// </summary>
        public Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo = new Dictionary<string, GoodsInfo>();

        /// <summary>Raised with a DataEventArgs&lt;QuotationInfo&gt; of the selected row.</summary>
        public event EventHandler<EventArgs> AddUserChoose;
        /// <summary>Raised with a DataEventArgs&lt;QuotationInfo&gt; of the row, after it is removed.</summary>
        public event EventHandler<EventArgs> DeleteUserChoose;

        public Quotations()
        {
            Colors = new DefaultColors();
            // An empty flag adds no mark to a sorted header and is skipped when marks are
            // stripped.
            UpFlag = string.Empty;
            DownFlag = string.Empty;
            View = View.Details;
            FullRowSelect = true;
            BackColor = Color.Black;
            for (int i = 0; i < headers.Length; i++)
                Columns.Add("columnHeader" + (i + 1), headers[i], i < 2 ? 80 : 70);
            // Columns 2 to 16 hold prices and counts and get NumberComparer; the name, code and
            // exchange columns keep the default comparison.
            SetColumnComparer(NumberComparer, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16);
            addItem.Click += (s, e) => Raise(AddUserChoose, false);
            // Only delete passes true, so adding leaves the row in place while deleting removes
            // it.
            deleteItem.Click += (s, e) => Raise(DeleteUserChoose, true);
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.AddRange(new ToolStripItem[] { addItem, deleteItem });
            // The menu does not open when no row is selected or when both items are hidden.
            ContextMenuStrip.Opening += (s, e) => e.Cancel = SelectedItems.Count == 0 || !(addUserChooseVisible || deleteUserChooseVisible);
            // Set through the properties so that both items start unavailable until a caller
            // enables them.
            AddUserChooseVisible = false;
            DeleteUserChooseVisible = false;
        }

        public Quotations(bool sortedAble, bool isUserChoose)
            : this()
        {
            SortedAble = sortedAble;
            IsUserChoose = isUserChoose;
        }

        public IColors Colors { get; set; }
        /// <summary>自选行情表: rows always show the contract name, never QuotationInfo.Name.</summary>
        public bool IsUserChoose { get; set; }
        public string UpFlag { get; set; }
        public string DownFlag { get; set; }

        public bool AddUserChooseVisible
        {
            get { return addUserChooseVisible; }
            set { addItem.Available = addUserChooseVisible = value; }
        }

        public bool DeleteUserChooseVisible
        {
            get { return deleteUserChooseVisible; }
            set { deleteItem.Available = deleteUserChooseVisible = value; }
        }

        /// <summary>
        /// Acts on the first selected row only; when removing, the row is gone before handlers run,
        /// and the event still carries its quote from Tag.
        /// </summary>
        private void Raise(EventHandler<EventArgs> handler, bool remove)
        {
            if (SelectedItems.Count == 0)
                return;
            ListViewItem item = SelectedItems[0];
            if (remove)
                Items.Remove(item);
            if (handler != null)
                handler(this, new DataEventArgs<QuotationInfo>(item.Tag as QuotationInfo));
        }

        /// <summary>
        /// Adds or refreshes the contract's row. Callable from any thread: the change is posted to
        /// the list's own thread.
        /// </summary>
        public void SetQuotationInfo(QuotationInfo info)
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns at once; the row is updated later on the list's thread, in
                // the order the quotes were posted.
                BeginInvoke(new Action<QuotationInfo>(SetQuotationInfo), info);
                return;
            }
            string key = UserChoose.Key(info.ExchangeId, info.ContractId);
            // Items is looked up by the key as the item's Name, which is why a new row gets Name =
            // key.
            ListViewItem item = Items[key];
            if (item == null)
            {
                // UseItemStyleForSubItems is off so that each cell's own ForeColor is drawn.
                item = new ListViewItem { Name = key, UseItemStyleForSubItems = false };
                // Adds 17 empty cells so that indexes 0 to 17 exist before Cell writes them.
                for (int i = 1; i < headers.Length; i++)
                    item.SubItems.Add(string.Empty);
                Items.Add(item);
            }
            item.Tag = info;
            GoodsInfo goods;
            if (dicQuoContractGoodsInfo != null && dicQuoContractGoodsInfo.TryGetValue(key, out goods))
                item.ToolTipText = goods.GoodsName;
            // Only the first depth level is shown; a zero or absent price also blanks its
            // quantity.
            long buy = info.Buy != null && info.Buy.Length > 0 ? info.Buy[0][0] : 0, buyQtt = buy == 0 ? 0 : info.Buy[0][1];
            long sell = info.Sell != null && info.Sell.Length > 0 ? info.Sell[0][0] : 0, sellQtt = sell == 0 ? 0 : info.Sell[0][1];
            // Both prices must be nonzero, which keeps the division below off zero. With New 10500
            // and BasePrice 10000, the change is 500 and the percent is 500 / 10000 = 0.05, shown
            // as a percent such as 5.00%.
            bool change = info.New != 0 && info.BasePrice != 0;
            // A quote marked IsBelongBroker gets its name in gold.
            Cell(item, 0, IsUserChoose || string.IsNullOrEmpty(info.Name) ? info.ContractName : info.Name, Colors[info.IsBelongBroker ? ColorKey.Gold : ColorKey.White]);
            Cell(item, 1, info.ContractId, Colors[ColorKey.White]);
            Cell(item, 2, Price(info, info.New), XColors.Get(Colors, info.BasePrice, info.New));
            Cell(item, 3, change ? MoneyTransfer.AsPrice(info.New - info.BasePrice, info.PriceDecimalPlaces) : "-", XColors.Get(Colors, info.BasePrice, info.New));
            Cell(item, 4, change ? ((1.0 * (info.New - info.BasePrice)) / info.BasePrice).ToString("P") : "-", XColors.Get(Colors, info.BasePrice, info.New));
            Cell(item, 5, Price(info, buy), XColors.Get(Colors, info.BasePrice, buy));
            Cell(item, 6, Number(buyQtt), Colors[ColorKey.White]);
            Cell(item, 7, Price(info, sell), XColors.Get(Colors, info.BasePrice, sell));
            Cell(item, 8, Number(sellQtt), Colors[ColorKey.White]);
            Cell(item, 9, Number(info.Qtt), Colors[ColorKey.White]);
            Cell(item, 10, Number(info.Volume), Colors[ColorKey.White]);
            // Open interest is colored against LastPosition, not against the base price.
            Cell(item, 11, Number(info.Position), XColors.Get(Colors, info.LastPosition, info.Position));
            Cell(item, 12, Price(info, info.Open), XColors.Get(Colors, info.BasePrice, info.Open));
            Cell(item, 13, Price(info, info.High), XColors.Get(Colors, info.BasePrice, info.High));
            Cell(item, 14, Price(info, info.Low), XColors.Get(Colors, info.BasePrice, info.Low));
            Cell(item, 15, Price(info, info.LastClose), Colors[ColorKey.White]);
            Cell(item, 16, Price(info, info.Average), XColors.Get(Colors, info.BasePrice, info.Average));
            Cell(item, 17, info.ExchangeId, Colors[ColorKey.White]);
        }

        private static void Cell(ListViewItem item, int column, string text, Color color)
        {
            ListViewItem.ListViewSubItem cell = item.SubItems[column];
            if (cell.Text != text)
                cell.Text = text;
            cell.ForeColor = color;
        }

        private static string Price(QuotationInfo info, long price)
        {
            // Zero stands for no price and shows as "-", as Number does for counts.
            return price == 0 ? "-" : MoneyTransfer.AsPrice(price, info.PriceDecimalPlaces);
        }

        private static string Number(long n)
        {
            return n == 0 ? "-" : n.ToString();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (!SortedAble)
                return;
            // The same rule as the base sort: a second click on the column reverses it.
            descending = e.Column == sortColumn && !descending;
            sortColumn = e.Column;
            foreach (ColumnHeader column in Columns)
            {
                string text = column.Text;
                // Both flags are stripped from every header before the current column gets its
                // mark, so the marks never pile up.
                foreach (string flag in new string[] { UpFlag, DownFlag })
                    if (!string.IsNullOrEmpty(flag) && text.EndsWith(flag))
                        text = text.Substring(0, text.Length - flag.Length);
                column.Text = text + (column.Index == sortColumn ? (descending ? DownFlag : UpFlag) : string.Empty);
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // The system draws headers and cells itself; these overrides add nothing else.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }
    }
}
