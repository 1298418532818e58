/*
 * Shows the deal reports of one client in a list view, filtered by delivery period, client,
 * buy/sell and an open/close value, with running totals for quantity, balance and fee below the
 * list. A local-params change resets the filters and starts a full load through DealItems.Look,
 * whose callback OnDealInfoInit builds the rows, queues the rebuild onto the UI thread and only
 * then attaches the Dealed handler. From then on, each live deal passes the same checks and is
 * prepended. The filter fields are set by the combo handlers, and each change reloads everything.
 * The total fields are overwritten by a rebuild and added to by live deals, both on the UI thread.
 */
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 成交回报
    /// </summary>
    public class DealsPageT5 : TradeControl
    {
        /// <summary>
        /// Running totals. A full reload sets them, and each live deal that passes the filters adds
        /// to them.
        /// </summary>
        private long _totalDealQtt = 0;
        /// <summary>
        /// Sums the raw Balance of each shown deal, Spot deals included, although CreateItem shows
        /// 0 in their Balance cell. The designer hides the label that displays it.
        /// </summary>
        private long _totalBalance = 0;
        private long _totalPoundage = 0;

        /// <summary>
        /// Gates Init. It is false from construction until a local-params change carries a client
        /// id, so combo events before that load nothing.
        /// </summary>
        private bool inited;

        private ComboBox buyorsell;
        private ComboBox clientId;
        private ComboBox contractId;
        private Panel ordersTotal;
        private FlashingLabel totalBalance;
        private FlashingLabel totalDealQtt;
        private FlashingLabel totalPoundage;
        private Panel panel2;
        private Button btnExport;
        private DoubleBufferedListView deals;
        private ColumnHeader columnHeader7;
        /// <summary>
        /// Held as a field so SetSpotAuto can remove this transfer-balance column and later insert
        /// the same header back.
        /// </summary>
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader13;

        private IContainer components = null;

        public DealsPageT5()
        {
            // Must run first, because the lines below use deals and buyorsell, which it creates.
            InitializeComponent();
            // The numeric comparer applies to columns 4 to 7, which in designer order are price,
            // quantity, balance and fee.
            this.deals.SetColumnComparer(deals.NumberComparer, 4, 5, 6, 7);
            // The string entry at index 0 is the no-filter choice. The two ComboBoxValue entries
            // carry true for buy and false for sell and are compared with BuyDirection.
            this.buyorsell.Items.Add("全部");
            this.buyorsell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            // Fires the change handler, but Init does nothing until a client is known.
            this.buyorsell.SelectedIndex = 0;

            this.deals.IsAbsoluteUI = true;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            // The list first loads when the local params change. The Dealed handler is attached
            // only after that load.
            this.Datas.LocalChanged += OnLocalChanged;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);

            // Both handlers are detached, so an inactive page no longer receives deals.
            this.Datas.DealItems.Dealed -= DealItems_Dealed;
            this.Datas.LocalChanged -= OnLocalChanged;

            // Only the rows are cleared here. The totals and the delivery-period entries keep
            // their values until the next local change and load reset them.
            this.deals.ClearItems();
        }

        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The page stays disabled until OnDealInfoInit's UI callback re-enables it. If
            // ClientId is null, no load runs and it stays disabled.
            this.deals.BeginInvoke(new MethodInvoker(() => this.Enabled = false));

            // Cleared first so the SelectedIndexChanged events fired by the combo resets below
            // call Init as a no-op. The list then loads once, from the explicit Init call after
            // the client is set.
            this.inited = false;

            // Clear leaves no selection, so setting index 0 afterwards fires
            // contractId_SelectedIndexChanged, which sets _contract to null for "全部".
            this.contractId.Items.Clear();
            this.contractId.Items.Add("全部");
            this.contractId.SelectedIndex = 0;
            // The drop-down width starts at the combo's own width and is later only widened, to
            // fit the longest contract text.
            this.contractId.DropDownWidth = this.contractId.Width;

            // With a null ClientId, the clientId combo keeps its old entry and _clientId keeps its
            // old value.
            if (e.Data.ClientId != null)
            {
                this.clientId.Items.Clear();
                this.clientId.Items.Add(e.Data.ClientId);
                // Fires clientId_SelectedIndexChanged, which stores the id in _clientId while
                // inited is still false, so that Init call loads nothing and the load below
                // already has the client.
                this.clientId.SelectedIndex = 0;
                this.inited = true;

                Init();
            }
        }

        public void SetSpotAuto(bool auto)
        {
            // Marshals onto the UI thread. Invoke blocks until the column change is done.
            if (this.InvokeRequired == true)
                this.deals.Invoke(new MethodInvoker(() => SetSpotAuto(auto)));
            else
            {
                // The Contains checks let this run on every load without inserting the column
                // twice or removing one that is already gone.
                if (auto == false)
                {
                    // Index 6 puts the column back where the designer placed it, after quantity.
                    if (!this.deals.Columns.Contains(this.columnHeader11))
                        this.deals.Columns.Insert(6, this.columnHeader11);
                }
                else
                {
                    if (this.deals.Columns.Contains(this.columnHeader11))
                        this.deals.Columns.Remove(this.columnHeader11);
                }
            }
        }

        /// <summary>
        /// Builds one row whose 15 sub-items follow the designer's column order and are keyed by
        /// name. The contract argument only supplies price decimals. The delivery month and goods
        /// name come from a second lookup of the same exchange and contract ids. Example: a closing
        /// Spot deal shows 0 under Balance and its Balance under SpotBalance, while an opening deal
        /// shows "-" under SpotBalance.
        /// </summary>
        private ListViewItem CreateItem(DealInfo info, ContractInfo contract)
        {
            var info1 = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
            var item = new ListViewItem(new ListViewItem.ListViewSubItem[]
            {
                new ListViewItem.ListViewSubItem() { Text = StringUtils.AsTime(info.DealTime), Name="DealTime" },
                new ListViewItem.ListViewSubItem() { Text = info1.DeliveryMonth, Name="ContractId" },
                new ListViewItem.ListViewSubItem() { Text = BuyOrSell.Parse(info.BuyDirection).Text, Name = "BuyDirection" },
                new ListViewItem.ListViewSubItem() { Text = DepositReceiptType.Parse(info.Receipt == 0).Text, Name="DepositWay" },
                new ListViewItem.ListViewSubItem() { Text = StringUtils.AsPrice(info.DealPrice, contract.PriceDecimalPlaces), Name = "DealPrice" },
                new ListViewItem.ListViewSubItem() { Text = info.DealQtt.ToString(), Name = "DealQtt" },
                new ListViewItem.ListViewSubItem() { Text = StringUtils.AsMoney(info.DealType == OrderType.Spot ? 0 : info.Balance), Name = "Balance" },
                new ListViewItem.ListViewSubItem() { Text = StringUtils.AsMoney(info.Poundage), Name = "Poundage" },
                new ListViewItem.ListViewSubItem() { Text = info.ClientId, Name="ClientId" },
                new ListViewItem.ListViewSubItem() { Text = info.DealId, Name="DealId" },
                new ListViewItem.ListViewSubItem() { Text = info.OrderId, Name="OrderId" },
                new ListViewItem.ListViewSubItem() { Text = StringUtils.MemberIdFormatDisplay(info.OppMemberId), Name="OppMemberId" },
                new ListViewItem.ListViewSubItem() { Text = info.DeliveryPlace, Name="DeliveryPlace"},
                new ListViewItem.ListViewSubItem() { Text = this.Datas.GoodsItems[info1.GoodsId].GoodsName, Name="GoodsId" },
                new ListViewItem.ListViewSubItem() { Text = (info.OffsetFlag==OffsetFlag.Open)?"-":StringUtils.AsMoney(info.DealType==OrderType.Spot?info.Balance:0), Name="SpotBalance" }
            }, 0)
            {
                // Row colour follows direction, matching the colour of the buy/sell text.
                ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
            };

            // With auto spot, SetSpotAuto drops the transfer-balance column. Removing this
            // sub-item keeps the remaining cells under their headers.
            if (this.Datas.MemberInfo.IsAutoSpot)
            {
                item.SubItems.RemoveByKey("Balance");
            }

           
            return item;
        }

        /// <summary>
        /// Current filter values, written by the combo handlers and copied by the load and live
        /// paths. Null turns the filter off: _contract for "全部", _buyorsell for "全部", and _clientId
        /// when no client is selected.
        /// </summary>
        private ContractInfo _contract;
        private string _clientId;
        private bool? _buyorsell;
        private int? _openClose;

        /// <summary>
        /// Any filter change reloads the whole list from DealItems instead of filtering the rows
        /// already shown.
        /// </summary>
        private void Init()
        {
            if (this.inited)
                this.Datas.DealItems.Look(_clientId, OnDealInfoInit);
        }

        private void OnDealInfoInit(ICollection<DealInfo> infos)
        {
            // Disabled again here because Init is also reached from combo changes, not only from
            // OnLocalChanged.
            this.deals.BeginInvoke(new MethodInvoker(() => this.Enabled = false));

            // Detached while the list is rebuilt and reattached only after the rebuild is queued.
            // Live deals then land after the Clear, and repeated Init calls never attach the
            // handler twice.
            this.Datas.DealItems.Dealed -= this.DealItems_Dealed;

            var items = new List<ListViewItem>();
            // The filters are copied once so that a combo change during the loop cannot filter
            // part of the deals one way and the rest another.
            var contractFilter = _contract;
            var clientFilter = _clientId;
            var buyorsellFilter = _buyorsell;
            var openCloseFilter = _openClose;
            long dealQtt = 0, balance = 0, poundage = 0;
            // Keyed by ContractId alone, so for an id seen on two exchanges the first deal decides
            // which ContractInfo is kept.
            var cdic = new Dictionary<string, ContractInfo>();

            
            // A null user setting skips the own-deals check, so every deal goes on to the filters.
            var userset = UserSetData.GetUserSet(Datas.UserId);
            foreach (var info in infos)
            {
                // With the own-deals setting on, a deal shows only if its order was placed by the
                // current operator. Order ids starting with "F" in either case skip this check.
                // IsShow is read as soon as Look returns, so this relies on the callback having
                // run by then.
                if (userset!=null && userset.IsShowMyselfDeal == true && string.IsNullOrEmpty(info.OrderId) == false && !info.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                {
                    bool IsShow = false;
                    // Scans the client's orders for the deal's order id and stops at the first
                    // match. If no order matches, IsShow stays false and the deal is hidden.
                    Datas.OrderItems.Look(info.ClientId, delegate(ICollection<OrderInfo> orderinfos) 
                        {
                            foreach (var orderinfo in orderinfos)
                            {
                                if (orderinfo.OrderId.Equals(info.OrderId) == true)
                                {
                                    if (orderinfo.Operator == Datas.OperatorId) IsShow = true;
                                    break;
                                }
                            }
                        });
                    if (IsShow == false) continue;
                }

                // Collected before the filters apply, so the delivery-period list keeps every
                // contract of the client, not only the selected one.
                if (!cdic.ContainsKey(info.ContractId))
                    cdic[info.ContractId] = this.Datas.ContractItems[info.ExchangeId, info.ContractId];
                // The open/close filter takes 1 for opening deals, 2 for closing Order deals and 3
                // for closing Lock deals. Close and CloseToday count alike.
                if ((contractFilter == null || contractFilter.ExchangeId.Equals(info.ExchangeId) && contractFilter.ContractId.Equals(info.ContractId)) &&
                   (clientFilter == null || clientFilter.Equals(info.ClientId)) &&
                   (!buyorsellFilter.HasValue || buyorsellFilter.Value == info.BuyDirection) &&
                    (!openCloseFilter.HasValue
                    || (info.OffsetFlag == OffsetFlag.Open && openCloseFilter.Value == 1)
                    || ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseToday) && info.DealType == OrderType.Order && openCloseFilter.Value == 2)
                    || ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseToday) && info.DealType == OrderType.Lock && openCloseFilter.Value == 3)))
                {
                    // Only deals that pass every filter are summed, so the totals describe the
                    // rows in the list.
                    dealQtt += info.DealQtt;
                    balance += info.Balance;
                    poundage += info.Poundage;

                    items.Add(CreateItem(info, this.Datas.ContractItems[info.ExchangeId, info.ContractId]));
                }
            }

            // Rows are built off the UI thread. Only clearing, adding and updating the totals run
            // on it.
            deals.BeginInvoke(new Action<ListViewItem[]>(o =>
            {
                // Already on the UI thread here, so SetSpotAuto changes the columns directly. It
                // runs before AddRange, so the header set matches rows built with or without the
                // Balance sub-item.
                this.SetSpotAuto(this.Datas.MemberInfo.IsAutoSpot);

                // The totals are assigned, not added, so a reload replaces whatever live deals had
                // added before.
                this.deals.Items.Clear();

                _totalDealQtt = dealQtt;
                _totalBalance = balance;
                _totalPoundage = poundage;

                this.totalDealQtt.Text = _totalDealQtt.ToString();
                this.totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                this.totalPoundage.Text = StringUtils.AsMoney(_totalPoundage);

                this.deals.Items.AddRange(o);

                // The delivery-period list only grows here and is reset in OnLocalChanged. The
                // drop-down is widened to the widest entry, plus one pixel to cover the rounding
                // down of the measured width.
                foreach (var info in cdic.Values)
                {
                    if (!this.contractId.Items.Contains(info))
                    {
                        // GoodsName is filled in on the ContractInfo before the entry is added and
                        // its text measured.
                        info.GoodsName = this.Datas.GoodsItems[info.GoodsId].GoodsName;
                        this.contractId.Items.Add(info);

                        using (Graphics g = contractId.CreateGraphics())
                        {
                            SizeF size = g.MeasureString(info.ToString(), contractId.Font);
                            if (size.Width > contractId.DropDownWidth)
                                contractId.DropDownWidth = (int)(size.Width + 1);
                        }
                    }
                }

                // Re-enables the page disabled by OnLocalChanged or at the start of this method.
                this.Enabled = true;
            }), new object[] { items.ToArray() });

            this.Datas.DealItems.Dealed += DealItems_Dealed;
        }

        /// <summary>
        /// A live deal passes the same own-deals and filter checks as a full load. It is inserted
        /// at the top, so the newest deals come first.
        /// </summary>
        private void DealItems_Dealed(object sender, DataEventArgs<DealInfo> e)
        {
            var userset = UserSetData.GetUserSet(Datas.UserId);
            if (userset != null && userset.IsShowMyselfDeal == true && string.IsNullOrEmpty(e.Data.OrderId) == false && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
            {
                bool IsShow = false;
                Datas.OrderItems.Look(e.Data.ClientId, delegate(ICollection<OrderInfo> infos)
                    {
                        foreach (var info in infos)
                        {
                            if (e.Data.OrderId.Equals(info.OrderId) == true)
                            {
                                if (info.Operator == Datas.OperatorId) IsShow = true;
                                break;
                            }
                        }
                    });
                if (IsShow == false) return;
            }

            var contractFilter = _contract;
            var clientFilter = _clientId;
            var buyorsellFilter = _buyorsell;
            var openCloseFilter = _openClose;
            // The contract is looked up before queuing so the UI callback can add it to the
            // delivery-period list.
            var info = this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
            if ((contractFilter == null || contractFilter.ExchangeId.Equals(e.Data.ExchangeId) && contractFilter.ContractId.Equals(e.Data.ContractId)) &&
                (clientFilter == null || clientFilter.Equals(e.Data.ClientId)) &&
                (!buyorsellFilter.HasValue || buyorsellFilter.Value == e.Data.BuyDirection) &&
                (!openCloseFilter.HasValue
                || (e.Data.OffsetFlag == OffsetFlag.Open && openCloseFilter.Value == 1)
                || ((e.Data.OffsetFlag == OffsetFlag.Close || e.Data.OffsetFlag == OffsetFlag.CloseToday) && e.Data.DealType == OrderType.Order && openCloseFilter.Value == 2)
                || ((e.Data.OffsetFlag == OffsetFlag.Close || e.Data.OffsetFlag == OffsetFlag.CloseToday) && e.Data.DealType == OrderType.Lock && openCloseFilter.Value == 3)))
            {
                // The row is built on the calling thread and passed in as the argument. The
                // closure still reads e.Data for the totals.
                deals.BeginInvoke(new Action<ListViewItem>(item =>
                {
                    // The totals are updated on the UI thread, the same thread where a rebuild
                    // overwrites them, so an increment is never lost to a reload running at the
                    // same time.
                    this._totalDealQtt += e.Data.DealQtt;
                    this._totalBalance += e.Data.Balance;
                    this._totalPoundage += e.Data.Poundage;

                    this.totalDealQtt.Text = this._totalDealQtt.ToString();
                    this.totalBalance.Text = StringUtils.AsMoney(this._totalBalance);
                    this.totalPoundage.Text = StringUtils.AsMoney(this._totalPoundage);
 
                    this.deals.Items.Insert(0, item);

                    // Same handling as a full load: a contract first seen in a live deal joins the
                    // delivery-period list and can widen the drop-down.
                    if (!this.contractId.Items.Contains(info))
                    {
                        info.GoodsName = this.Datas.GoodsItems[info.GoodsId].GoodsName;
                        this.contractId.Items.Add(info);

                        using (Graphics g = contractId.CreateGraphics())
                        {
                            SizeF size = g.MeasureString(info.ToString(), contractId.Font);
                            if (size.Width > contractId.DropDownWidth)
                                contractId.DropDownWidth = (int)(size.Width + 1);
                        }
                    }
                }), CreateItem(e.Data, this.Datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId]));
            }
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "全部" entry is a string, so the cast gives null and the contract filter is off.
            _contract = this.contractId.SelectedItem as ContractInfo;

            Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Likewise, "全部" gives null, which shows both buys and sells.
            _buyorsell = (this.buyorsell.SelectedItem as ComboBoxValue<bool>)?.Value;

            Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The only entry is the client id set in OnLocalChanged. With no selection, the
            // as-cast gives null and Look is called with that null id.
            _clientId = this.clientId.SelectedItem as string;

            Init();
        }
        private Tools.ExportUtil export = null;
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Created once and then reused for later exports.
            if (export == null)
            {
                export = new Tools.ExportUtil("成交数据导出", this, deals);
            }
            // Each click exports again with the same exporter.
            export.Export();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Only the container's components are released here. The controls themselves go
                // through base.Dispose.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a filter bar on top, then the export button and the totals bar at the
        /// bottom, and the list filling the rest. The list's column order is time, delivery period,
        /// direction, deposit/receipt, price, quantity, transfer balance, fee, client, deal id,
        /// order id, opposite member, delivery place, goods and spot balance. This matches the
        /// sub-item order in CreateItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.buyorsell = new ComboBox();
            this.clientId = new ComboBox();
            this.contractId = new ComboBox();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.ordersTotal = new Panel();
            this.totalPoundage = new FlashingLabel();
            this.totalBalance = new FlashingLabel();
            this.totalDealQtt = new FlashingLabel();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.deals = new DoubleBufferedListView();
            this.columnHeader7 = new ColumnHeader();
            Panel panel1 = new Panel();
            Label label6 = new Label();
            Label label2 = new Label();
            Label label1 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label7 = new Label();
            ColumnHeader columnHeader1 = new ColumnHeader();
            ColumnHeader columnHeader2 = new ColumnHeader();
            ColumnHeader columnHeader3 = new ColumnHeader();
            ColumnHeader columnHeader4 = new ColumnHeader();
            ColumnHeader columnHeader5 = new ColumnHeader();
            ColumnHeader columnHeader6 = new ColumnHeader();
            ColumnHeader columnHeader8 = new ColumnHeader();
            ColumnHeader columnHeader9 = new ColumnHeader();
            ColumnHeader columnHeader10 = new ColumnHeader();
            ColumnHeader columnHeader12 = new ColumnHeader();
            ColumnHeader columnHeader14 = new ColumnHeader();
            ColumnHeader columnHeader15 = new ColumnHeader();
            ColumnHeader columnHeader16 = new ColumnHeader();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.buyorsell);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(500, 25);
            panel1.TabIndex = 6;
            // 
            // buyorsell
            // 
            this.buyorsell.Dock = DockStyle.Left;
            this.buyorsell.DropDownStyle = ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new Point(365, 0);
            this.buyorsell.Margin = new Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new Size(50, 25);
            this.buyorsell.TabIndex = 1;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.Dock = DockStyle.Left;
            label6.Location = new Point(325, 0);
            label6.Margin = new Padding(0);
            label6.Name = "label6";
            label6.Size = new Size(40, 25);
            label6.TabIndex = 0;
            label6.Text = "买/卖";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // clientId
            // 
            this.clientId.Dock = DockStyle.Left;
            this.clientId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new Point(215, 0);
            this.clientId.Margin = new Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new Size(110, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.Dock = DockStyle.Left;
            label2.Location = new Point(155, 0);
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.Size = new Size(60, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // contractId
            // 
            this.contractId.Dock = DockStyle.Left;
            this.contractId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.contractId.DropDownWidth = 160;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new Point(45, 0);
            this.contractId.Margin = new Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new Size(110, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Dock = DockStyle.Left;
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(45, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new Point(334, 0);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Size = new Size(80, 18);
            label3.TabIndex = 0;
            label3.Text = "转让盈亏：";
            label3.TextAlign = ContentAlignment.MiddleRight;
            label3.Visible = false;
            // 
            // label4
            // 
            label4.Location = new Point(0, 0);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(80, 18);
            label4.TabIndex = 0;
            label4.Text = "成交数量：";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            label7.Location = new Point(166, 0);
            label7.Margin = new Padding(0);
            label7.Name = "label7";
            label7.Size = new Size(80, 18);
            label7.TabIndex = 2;
            label7.Text = "手续费：";
            label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "成交号";
            columnHeader1.Width = 142;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "挂牌单号";
            columnHeader2.Width = 142;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "成交时间";
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "客户编码";
            columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "交割期";
            columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "买/卖";
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "订金/仓单";
            columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "成交价格";
            // 
            // columnHeader10
            // 
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "数量(手)";
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "手续费";
            // 
            // columnHeader14
            // 
            columnHeader14.Name = "columnHeader14";
            columnHeader14.Text = "意向交割地";
            columnHeader14.Width = 80;
            // 
            // columnHeader15
            // 
            columnHeader15.Name = "columnHeader15";
            columnHeader15.Text = "品种";
            // 
            // columnHeader16
            // 
            columnHeader16.Name = "columnHeader16";
            columnHeader16.Text = "匹配盈亏";
            columnHeader16.Width = 80;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Name = "columnHeader11";
            this.columnHeader11.Text = "转让盈亏";
            // 
            // columnHeader13
            // 
            this.columnHeader13.Name = "columnHeader13";
            this.columnHeader13.Text = "对手会员";
            this.columnHeader13.Width = 80;
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalPoundage);
            this.ordersTotal.Controls.Add(label7);
            this.ordersTotal.Controls.Add(this.totalBalance);
            this.ordersTotal.Controls.Add(this.totalDealQtt);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = DockStyle.Bottom;
            this.ordersTotal.Location = new Point(0, 282);
            this.ordersTotal.Margin = new Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new Size(500, 18);
            this.ordersTotal.TabIndex = 8;
            // 
            // totalPoundage
            // 
            this.totalPoundage.FlashingTime = 500D;
            this.totalPoundage.ForeColor = Color.Black;
            this.totalPoundage.Location = new Point(246, 0);
            this.totalPoundage.Margin = new Padding(0);
            this.totalPoundage.Name = "totalPoundage";
            this.totalPoundage.Size = new Size(86, 18);
            this.totalPoundage.TabIndex = 3;
            this.totalPoundage.Text = "0";
            this.totalPoundage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // totalBalance
            // 
            this.totalBalance.FlashingTime = 500D;
            this.totalBalance.ForeColor = Color.Black;
            this.totalBalance.Location = new Point(414, 0);
            this.totalBalance.Margin = new Padding(0);
            this.totalBalance.Name = "totalBalance";
            this.totalBalance.Size = new Size(86, 18);
            this.totalBalance.TabIndex = 1;
            this.totalBalance.Text = "0";
            this.totalBalance.TextAlign = ContentAlignment.MiddleLeft;
            this.totalBalance.Visible = false;
            // 
            // totalDealQtt
            // 
            this.totalDealQtt.FlashingTime = 500D;
            this.totalDealQtt.ForeColor = Color.Black;
            this.totalDealQtt.Location = new Point(80, 0);
            this.totalDealQtt.Margin = new Padding(0);
            this.totalDealQtt.Name = "totalDealQtt";
            this.totalDealQtt.Size = new Size(86, 18);
            this.totalDealQtt.TabIndex = 1;
            this.totalDealQtt.Text = "0";
            this.totalDealQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 258);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(500, 24);
            this.panel2.TabIndex = 9;
            // 
            // btnExport
            // 
            this.btnExport.Dock = DockStyle.Right;
            this.btnExport.Location = new Point(420, 0);
            this.btnExport.Margin = new Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(80, 24);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出数据";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // deals
            // 
            this.deals.AllowColumnReorder = true;
            this.deals.Columns.AddRange(new ColumnHeader[] {
            columnHeader3,
            columnHeader5,
            columnHeader6,
            columnHeader8,
            columnHeader9,
            columnHeader10,
            this.columnHeader11,
            columnHeader12,
            columnHeader4,
            columnHeader1,
            columnHeader2,
            this.columnHeader13,
            columnHeader14,
            columnHeader15,
            columnHeader16});
            this.deals.Dock = DockStyle.Fill;
            this.deals.FullRowSelect = true;
            this.deals.GridLines = true;
            this.deals.HideSelection = false;
            this.deals.IsAbsoluteUI = false;
            this.deals.Location = new Point(0, 25);
            this.deals.Margin = new Padding(0);
            this.deals.Name = "deals";
            this.deals.ShowItemToolTips = true;
            this.deals.Size = new Size(500, 233);
            this.deals.SortBaseColumns = null;
            this.deals.SortedAble = true;
            this.deals.TabIndex = 10;
            this.deals.TabStop = false;
            this.deals.UnSortBottomRows = 0;
            this.deals.UseCompatibleStateImageBehavior = false;
            this.deals.View = View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Name = "columnHeader7";
            this.columnHeader7.Text = "挂牌/转现";
            this.columnHeader7.Width = 80;
            // 
            // DealsPageT5
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.deals);
            this.Controls.Add(this.panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.ordersTotal);
            this.Margin = new Padding(0);
            this.Name = "DealsPageT5";
            this.Size = new Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
