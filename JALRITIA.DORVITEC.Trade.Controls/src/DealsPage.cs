/*
 * A Windows Forms page that shows trade deals in a list, with four filter combos, a totals bar and
 * an export button. Each filter handler stores its choice in a field and calls Init, which asks
 * DealItems.Look for the chosen client's deals and passes them to OnDealInfoInit. OnDealInfoInit
 * filters and sums the deals, swaps the rows, totals and contract choices in on the UI thread, and
 * then subscribes to Dealed. DealItems_Dealed puts each live deal through the same filters and
 * adds it to the existing totals. OnLocalChanged resets the combos and allows loading once a
 * client id is known, and OnInactive detaches the handlers and empties the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;


namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Lists one client's deals under the contract, client, buy/sell and open/close filters, keeps
    /// running totals, and inserts live deals at the top.
    /// </summary>
    public class DealsPage : TradeControl
    {
        private Tools.ExportUtil export = null;     // 导出类
        /// <summary>
        /// These three fields are set from the sums of a reload and then raised by each live deal
        /// that passes the filters, so they match the rows on screen.
        /// </summary>
        private long _totalDealQtt;     // 成交数量统计
        private long _totalBalance;     // 成交额统计
        private long _totalPoundage;    // 手续费统计
        /// <summary>
        /// Null means every contract. The reload and the live handler each copy this to a local
        /// before filtering.
        /// </summary>
        private ContractInfo _contract;
        /// <summary>
        /// Also passed to DealItems.Look as the client whose deals are loaded. Null matches every
        /// client in the filter.
        /// </summary>
        private string _clientId;
        /// <summary>
        /// Null means both directions; true is buy, matching DealInfo.BuyDirection.
        /// </summary>
        private bool? _buyorsell;
        /// <summary>
        /// Null means no open/close filter; otherwise 1, 2 or 3, as the constructor sets.
        /// </summary>
        private int? _openClose;
        /// <summary>
        /// Stays false until OnLocalChanged receives a non-null ClientId. While it is false, Init
        /// does nothing, so filter events raised during setup load nothing.
        /// </summary>
        private bool inited;

        private System.Windows.Forms.ComboBox buyorsell;
        private System.Windows.Forms.ComboBox clientId;
        private System.Windows.Forms.ComboBox contractId;
        private System.Windows.Forms.Panel ordersTotal;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalBalance;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalDealQtt;
        private System.Windows.Forms.ComboBox openClose;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalPoundage;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExport;
        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView deals;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.ComponentModel.IContainer components = null;

        public DealsPage()
        {
            // This wires the SelectedIndexChanged handlers, so setting SelectedIndex below already
            // runs them.
            InitializeComponent();
            // Indexes 8 to 11 are price, quantity, profit and fee in CreateItem's subitem order,
            // so reordering subitems means updating these.
            deals.SetColumnComparer(deals.NumberComparer, 8, 9, 10, 11);
            // "全部" stays a plain string at index 0, so the as-casts in the change handlers yield
            // null, which means no filter.
            this.buyorsell.Items.Add("全部");
            this.buyorsell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            // Runs buyorsell_SelectedIndexChanged, which sets _buyorsell to null. Its Init call is
            // a no-op because inited is still false.
            this.buyorsell.SelectedIndex = 0;
            this.openClose.Items.Add("全部");
            // The filter treats 1 as open, 2 as close with DealType Transation, and 3 as close
            // with DealType Trust.
            this.openClose.Items.AddRange(new ComboBoxValue<int>[] 
                { new ComboBoxValue<int>(1, "开仓"), new ComboBoxValue<int>(2, "平仓"), new ComboBoxValue<int>(3, "平今") });
            this.openClose.SelectedIndex = 0;
            // This runs after InitializeComponent, so it overrides the designer's false.
            deals.IsAbsoluteUI = true;
        }

        /// <summary>
        /// Only LocalChanged is subscribed here; Dealed is subscribed by OnDealInfoInit after a
        /// load.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            Datas.LocalChanged += OnLocalChanged;
        }

        /// <summary>
        /// Detaching Dealed here is harmless when no load has attached it. The totals labels and
        /// the combos keep their values until the next load.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            Datas.DealItems.Dealed -= this.DealItems_Dealed;
            Datas.LocalChanged -= this.OnLocalChanged;
            deals.ClearItems();
        }

        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The page is re-enabled only by the reload's UI callback. When ClientId is null no
            // reload runs, so the page stays disabled.
            deals.BeginInvoke(new MethodInvoker(() => { Enabled = false; }));
            // 初始化过程
            inited = false;
            this.contractId.Items.Clear();
            this.contractId.Items.Add("全部");
            // Items.Clear left the index at -1, so this fires contractId_SelectedIndexChanged and
            // resets _contract to null.
            this.contractId.SelectedIndex = 0;
            if (e.Data.ClientId != null)
            {
                this.clientId.Items.Clear();
                this.clientId.Items.Add(e.Data.ClientId);
                // This fires clientId_SelectedIndexChanged, which sets _clientId. Its Init call
                // loads nothing because inited becomes true only afterwards, so the explicit Init
                // below makes the single reload.
                this.clientId.SelectedIndex = 0;
                inited = true;
                Init();
            }
        }

        /// <summary>
        /// Builds a row of 13 subitems in column order, and the first one supplies the item text.
        /// The contract gives the decimal places for the price, and the deposit column is chosen by
        /// whether Receipt is zero.
        /// </summary>
        private ListViewItem CreateItem(DealInfo info, ContractInfo contract)
        {
            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[]
            { 
                new ListViewItem.ListViewSubItem(){ Text = info.DealId, Name = "DealId" },
                new ListViewItem.ListViewSubItem(){ Text = info.OrderId, Name = "OrderId" },
                new ListViewItem.ListViewSubItem(){ Text = info.DealTime.AsTime(), Name = "DealTime" },
                new ListViewItem.ListViewSubItem(){ Text = info.ClientId, Name = "ClientId" },
                new ListViewItem.ListViewSubItem(){ Text = info.ContractId, Name = "ContractId" },
                new ListViewItem.ListViewSubItem(){ Text = BuyOrSell.Parse(info.BuyDirection).Text, Name = "BuyDirection" },
                new ListViewItem.ListViewSubItem(){ Text = new OrderTypes(info.OffsetFlag, info.DealType,info.OperateType).Text, Name = "DealType" },
                new ListViewItem.ListViewSubItem(){ Text = DepositReceiptType.Parse(info.Receipt == 0L).Text, Name = "DepositWay" },
                new ListViewItem.ListViewSubItem(){ Text = info.DealPrice.AsPrice(contract.PriceDecimalPlaces), Name = "DealPrice" },
                new ListViewItem.ListViewSubItem(){ Text = info.DealQtt.ToString(), Name = "DealQtt" },
                new ListViewItem.ListViewSubItem(){ Text = info.Balance.AsMoney(), Name = "Balance" },
                new ListViewItem.ListViewSubItem(){ Text = info.Poundage.AsMoney(), Name = "Poundage" },
                new ListViewItem.ListViewSubItem(){ Text = info.ExchangeRate.ToString(), Name = "ExchangeRate" }
            }, 0);
            // Row colour follows the direction, using the colours defined on BuyOrSell.
            item.ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color;
            return item;
        }

        /// <summary>
        /// Every filter handler calls this, so any filter change reloads the whole list instead of
        /// filtering the rows already shown.
        /// </summary>
        private void Init()
        {
            // Reloads only after OnLocalChanged has chosen a client.
            if (this.inited) Datas.DealItems.Look(_clientId, this.OnDealInfoInit);
        }

        /// <summary>
        /// Builds rows and totals from the supplied collection, then hands them to the UI thread
        /// with BeginInvoke.
        /// </summary>
        private void OnDealInfoInit(ICollection<DealInfo> infos)
        {
            // Keeps the filters unusable until the UI callback below re-enables the page.
            deals.BeginInvoke(new MethodInvoker(() => { Enabled = false; }));
            // Dealed is detached while the list rebuilds and reattached at the end, so repeated
            // Init calls leave one handler. Deals raised while detached are not inserted by this
            // page.
            Datas.DealItems.Dealed -= this.DealItems_Dealed;
    
            List<ListViewItem> list = new List<ListViewItem>();
            // Filters are copied to locals so the whole pass uses one set even if a combo changes
            // meanwhile.
            ContractInfo contract = this._contract;
            string clientId = this._clientId;
            bool? buyorsell = this._buyorsell;
            int? openClose = this._openClose;
            // 计算统计
            long dealQtt = 0L;
            long balance = 0L;
            long poundage = 0L;
            // 查询选项
            Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();

            // Read once per reload. A null user set means no own-order check is made.
            UserSet userSet = UserSetData.GetUserSet(Datas.UserId);
            foreach (DealInfo info in infos)
            {
                // With IsShowMyselfDeal set, a deal whose OrderId does not start with "F" or "f"
                // is shown only if its order is found with Operator equal to OperatorId. A deal
                // whose order is not found is hidden.
                if (userSet != null && userSet.IsShowMyselfDeal && !string.IsNullOrEmpty(info.OrderId) && !info.OrderId.Substring(0, 1).ToUpper().Equals("F"))
                {
                    bool IsShow = false;
                    Datas.OrderItems.Look(info.ClientId, (ICollection<OrderInfo> orderinfos) =>
                    {
                        foreach (OrderInfo o in orderinfos)
                        {
                            if (o.OrderId.Equals(info.OrderId))
                            {
                                if (o.Operator == Datas.OperatorId)
                                    IsShow = true;
                                // The search stops at the first order with a matching id, whether
                                // or not its operator matched.
                                break;
                            }
                        }
                    });
                    // IsShow is read right after Look returns, so this relies on the callback
                    // having run by then.
                    if (!IsShow)
                    {
                        continue;
                    }
                }

                // Contracts are collected before the filters apply, so the contract combo offers
                // every contract, not only those matching.
                if (!cdic.ContainsKey(info.ContractId)) cdic[info.ContractId] = Datas.ContractItems[info.ExchangeId, info.ContractId];
                // Close and CloseYesterday both count as closing. Any other offset flag matches
                // only when open/close is "全部".
                if ((contract == null || (contract.ExchangeId.Equals(info.ExchangeId) && contract.ContractId.Equals(info.ContractId))) &&
                    (clientId == null || clientId.Equals(info.ClientId)) &&
                    (!buyorsell.HasValue || buyorsell.Value == info.BuyDirection) &&
                    (!openClose.HasValue || 
                        (info.OffsetFlag == OffsetFlag.Open && openClose.Value == 1) ||
                            ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseYesterday) && 
                                info.DealType == OrderType.Transation && openClose.Value == 2) ||
                            ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseYesterday) && 
                                info.DealType==OrderType.Trust &&openClose.Value==3)))
                {
                    // Totals cover only the deals that pass the filters.
                    dealQtt += info.DealQtt;
                    balance += info.Balance;
                    poundage += info.Poundage;
                    // The contract is looked up again here to give the row its price decimal
                    // places.
                    list.Add(CreateItem(info,Datas.ContractItems[info.ExchangeId, info.ContractId]));
                }
            }

            // The list, totals and contract combo are replaced together on the UI thread, which
            // also re-enables the page.
            deals.BeginInvoke(new Action<ListViewItem[]>((o) =>
            {
                // Clearing inside the callback keeps the old rows visible until the new ones are
                // ready to add.
                this.deals.Items.Clear();
                // Totals are assigned, not added, so anything counted from live deals before this
                // reload is replaced by the fresh sums.
                this._totalDealQtt = dealQtt;
                this._totalBalance = balance;
                this._totalPoundage = poundage;
                this.totalDealQtt.Text = this._totalDealQtt.ToString();
                this.totalBalance.Text = this._totalBalance.AsMoney();
                this.totalPoundage.Text = this._totalPoundage.AsMoney();
                this.deals.Items.AddRange(o);
                foreach (ContractInfo c in cdic.Values)
                {
                    // Contracts are only added, so the combo grows until the next LocalChanged.
                    if (!this.contractId.Items.Contains(c))
                    {
                        // Fills GoodsName on the ContractInfo from the goods lookup before it is
                        // added to the combo.
                        c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                        this.contractId.Items.Add(c);
                    }
                }
                this.Enabled = true;
            }), new object[] { list.ToArray() });

            // This is reattached after the UI callback has been queued. A live deal's BeginInvoke
            // therefore lands after it, and its increment applies to the fresh totals.
            Datas.DealItems.Dealed += this.DealItems_Dealed;
        }

        /// <summary>
        /// Handles one live deal. It skips it through the own-order check or the filters, otherwise
        /// it adds the deal to the totals, inserts it at the top and offers its contract.
        /// </summary>
        private void DealItems_Dealed(object sender, DataEventArgs<DealInfo> e)
        {
            // 检查是否显示我下的单产生的成交
            UserSet userSet = UserSetData.GetUserSet(Datas.UserId);
            // The same own-order check as the initial load, keyed on IsShowMyselfDeal.
            if (userSet != null && userSet.IsShowMyselfDeal && !string.IsNullOrEmpty(e.Data.OrderId) && !e.Data.OrderId.Substring(0, 1).ToUpper().Equals("F"))
            {
                bool IsShow = false;
                Datas.OrderItems.Look(e.Data.ClientId, (ICollection<OrderInfo> infos) =>
                {
                    foreach (OrderInfo o in infos)
                    {
                        if (e.Data.OrderId.Equals(o.OrderId))
                        {
                            if (o.Operator == Datas.OperatorId)
                                IsShow = true;
                            break;
                        }
                    }
                });
                // A hidden own-order deal neither adds to the totals nor shows its contract.
                if (!IsShow) return;
            }
            // A snapshot of the filters, as in the reload, so one deal is judged against a single
            // set of filters.
            ContractInfo contract = this._contract;
            string clientId = this._clientId;
            bool? buyorsell = this._buyorsell;
            int? openClose = this._openClose;
            DealInfo info = e.Data;
            // Resolved before the filter because the UI callback needs it for the contract combo.
            ContractInfo c = Datas.ContractItems[info.ExchangeId, info.ContractId];

            // This must stay identical to the reload's filter, or live rows would disagree with
            // the rows a reload builds.
            if ((contract == null || (contract.ExchangeId.Equals(info.ExchangeId) && contract.ContractId.Equals(info.ContractId))) &&
                (clientId == null || clientId.Equals(info.ClientId)) &&
                (!buyorsell.HasValue || buyorsell.Value == info.BuyDirection) &&
                (!openClose.HasValue || 
                    (info.OffsetFlag == OffsetFlag.Open && openClose.Value == 1) ||
                        ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseYesterday) && 
                            info.DealType == OrderType.Transation && openClose.Value == 2) ||
                        ((info.OffsetFlag == OffsetFlag.Close || info.OffsetFlag == OffsetFlag.CloseYesterday) && 
                            info.DealType==OrderType.Trust &&openClose.Value==3)))
            {
                deals.BeginInvoke(new Action<ListViewItem>((item) =>
                {
                    // The totals are only changed inside BeginInvoke callbacks, so the reload and
                    // live updates never race on them.
                    this._totalDealQtt += e.Data.DealQtt;
                    this._totalBalance += e.Data.Balance;
                    this._totalPoundage += e.Data.Poundage;
                    this.totalDealQtt.Text = this._totalDealQtt.ToString();
                    this.totalBalance.Text = this._totalBalance.AsMoney();
                    this.totalPoundage.Text = this._totalPoundage.AsMoney();
                    // Newest first. Rows from a reload keep the order of the collection.
                    this.deals.Items.Insert(0, item);
                    // Unlike the reload, a live deal adds its contract only when it passes the
                    // filters.
                    if (!this.contractId.Items.Contains(c))
                    {
                        c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                        this.contractId.Items.Add(c);
                    }
                }), new object[] { this.CreateItem(info, Datas.ContractItems[info.ExchangeId, info.ContractId]) });
            }
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "全部" is not a ContractInfo, so choosing it clears the contract filter.
            this._contract = contractId.SelectedItem as ContractInfo;
            // Reloads the whole list with the new contract filter.
            this.Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Yields null for "全部", which means both directions.
            this._buyorsell = (buyorsell.SelectedItem as ComboBoxValue<bool>)?.Value;
            this.Init();
        }

        private void openClose_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null for "全部"; otherwise the 1, 2 or 3 given in the constructor.
            this._openClose = (openClose.SelectedItem as ComboBoxValue<int>)?.Value;
            this.Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OnLocalChanged puts only one client id in this combo, so this is either that id or
            // null while the combo is empty.
            _clientId = clientId.SelectedItem as string;
            Init();
        }

        //导出 
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Created on first use and reused, always bound to the deals list.
            if (export == null)
            {
                // The title, the owner control and the deals list are fixed when the exporter is
                // created.
                export = new Tools.ExportUtil("成交数据导出", this, deals);
            }
            export.Export();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the designer container; the controls themselves are released by
                // base.Dispose.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the filter panel is docked top, the totals and export panels are docked
        /// bottom, and the list fills the rest. The handlers for the four combos and the button are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.openClose = new System.Windows.Forms.ComboBox();
            this.buyorsell = new System.Windows.Forms.ComboBox();
            this.clientId = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.ordersTotal = new System.Windows.Forms.Panel();
            this.totalPoundage = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalDealQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.deals = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader12 = new System.Windows.Forms.ColumnHeader();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.openClose);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(this.buyorsell);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(500, 25);
            panel1.TabIndex = 6;
            // 
            // openClose
            // 
            this.openClose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.openClose.FormattingEnabled = true;
            this.openClose.Location = new System.Drawing.Point(448, 0);
            this.openClose.Margin = new System.Windows.Forms.Padding(0);
            this.openClose.Name = "openClose";
            this.openClose.Size = new System.Drawing.Size(50, 25);
            this.openClose.TabIndex = 3;
            this.openClose.TabStop = false;
            this.openClose.SelectedIndexChanged += new System.EventHandler(this.openClose_SelectedIndexChanged);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(408, 0);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(40, 25);
            label5.TabIndex = 2;
            label5.Text = "开/平";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buyorsell
            // 
            this.buyorsell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new System.Drawing.Point(354, 0);
            this.buyorsell.Margin = new System.Windows.Forms.Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new System.Drawing.Size(50, 25);
            this.buyorsell.TabIndex = 1;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(314, 0);
            label6.Margin = new System.Windows.Forms.Padding(0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(40, 25);
            label6.TabIndex = 0;
            label6.Text = "买/卖";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clientId
            // 
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(202, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(110, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new System.EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(142, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // contractId
            // 
            this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(60, 0);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(80, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(166, 0);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 18);
            label3.TabIndex = 0;
            label3.Text = "转让盈亏：";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 0);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 18);
            label4.TabIndex = 0;
            label4.Text = "成交数量：";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(334, 0);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(80, 18);
            label7.TabIndex = 2;
            label7.Text = "手续费：";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "开仓/平仓";
            columnHeader7.Width = 80;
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
            // columnHeader11
            // 
            columnHeader11.Name = "columnHeader11";
            columnHeader11.Text = "转让盈亏";
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "手续费";
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalPoundage);
            this.ordersTotal.Controls.Add(label7);
            this.ordersTotal.Controls.Add(this.totalBalance);
            this.ordersTotal.Controls.Add(this.totalDealQtt);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ordersTotal.Location = new System.Drawing.Point(0, 282);
            this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new System.Drawing.Size(500, 18);
            this.ordersTotal.TabIndex = 8;
            // 
            // totalPoundage
            // 
            this.totalPoundage.FlashingTime = 500D;
            this.totalPoundage.ForeColor = System.Drawing.Color.Black;
            this.totalPoundage.Location = new System.Drawing.Point(414, 0);
            this.totalPoundage.Margin = new System.Windows.Forms.Padding(0);
            this.totalPoundage.Name = "totalPoundage";
            this.totalPoundage.Size = new System.Drawing.Size(86, 18);
            this.totalPoundage.TabIndex = 3;
            this.totalPoundage.Text = "0";
            this.totalPoundage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalBalance
            // 
            this.totalBalance.FlashingTime = 500D;
            this.totalBalance.ForeColor = System.Drawing.Color.Black;
            this.totalBalance.Location = new System.Drawing.Point(246, 0);
            this.totalBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalBalance.Name = "totalBalance";
            this.totalBalance.Size = new System.Drawing.Size(86, 18);
            this.totalBalance.TabIndex = 1;
            this.totalBalance.Text = "0";
            this.totalBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalDealQtt
            // 
            this.totalDealQtt.FlashingTime = 500D;
            this.totalDealQtt.ForeColor = System.Drawing.Color.Black;
            this.totalDealQtt.Location = new System.Drawing.Point(80, 0);
            this.totalDealQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalDealQtt.Name = "totalDealQtt";
            this.totalDealQtt.Size = new System.Drawing.Size(86, 18);
            this.totalDealQtt.TabIndex = 1;
            this.totalDealQtt.Text = "0";
            this.totalDealQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 258);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 24);
            this.panel2.TabIndex = 9;
            // 
            // btnExport
            // 
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExport.Location = new System.Drawing.Point(420, 0);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 24);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出数据";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // deals
            // 
            this.deals.AllowColumnReorder = true;
            this.deals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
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
            this.columnHeader13});
            this.deals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deals.FullRowSelect = true;
            this.deals.GridLines = true;
            this.deals.IsAbsoluteUI = false;
            this.deals.Location = new System.Drawing.Point(0, 25);
            this.deals.Margin = new System.Windows.Forms.Padding(0);
            this.deals.Name = "deals";
            this.deals.ShowItemToolTips = true;
            this.deals.Size = new System.Drawing.Size(500, 233);
            this.deals.SortBaseColumns = null;
            this.deals.TabIndex = 10;
            this.deals.TabStop = false;
            this.deals.UseCompatibleStateImageBehavior = false;
            this.deals.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Name = "columnHeader13";
            this.columnHeader13.Text = "汇率";
            // 
            // DealsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deals);
            this.Controls.Add(this.panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.ordersTotal);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DealsPage";
            this.Size = new System.Drawing.Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
