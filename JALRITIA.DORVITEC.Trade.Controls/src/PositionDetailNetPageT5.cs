/*
 * Shows a client's position details in a sortable list, filtered by contract, client, buy/sell and
 * today/yesterday, with four running totals below the list. Details whose open plus frozen
 * quantity is zero are left out. A local-parameter change that carries a client id refills the
 * client box and calls Init, which passes a snapshot callback to Datas.PositionDetailItems.Look.
 * That callback rebuilds the rows and totals on the UI thread, then subscribes to per-detail
 * change events, which add rows or adjust existing ones by difference. Rows are named by Key, so a
 * change finds its row by name, and deactivation unsubscribes and clears the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class PositionDetailNetPageT5 : TradeControl
    {
        /// <summary>
        /// Running totals in storage units, kept equal to the sum of the visible rows: set by the
        /// snapshot, moved by each change. The Dpst quantity sums rows whose DepositWay is true,
        /// and the Rcpt quantity sums the rest.
        /// </summary>
        private long _totalNetQttDpst;
        private long _totalNetQttRcpt;
        private long _totalBalance;
        private long _totalOpenBalance;
        private ContractInfo _contract;
        private string _clientId;
        /// <summary>
        /// For this filter and _new, null means the "全部" entry, so no filtering on that field.
        /// </summary>
        private bool? _buyDirection;
        private bool? _new;
        /// <summary>
        /// Set true only after a local change brings a client id, so the Init calls fired by combo
        /// selections made in the constructor and in OnLocalChanged query nothing.
        /// </summary>
        private bool inited = false;
        private FlashingLabel totalNetQttRcpt;
        private ComboBox buyorsell;
        private ComboBox clientId;
        private ComboBox contractId;
        private Panel ordersTotal;
        private FlashingLabel totalNetQttDpst;
        private FlashingLabel totalBalance;
        private FlashingLabel totalOpenBalance;
        private Panel panel2;
        private Button btnExport;
        private DoubleBufferedListView details;
        private ComboBox newOrOld;
        private Tools.ExportUtil export = null;

        public PositionDetailNetPageT5()
        {
            InitializeComponent();
            // Subitems 4 to 8 (OpenPrice through OpenBalance in CreateItem's order) sort as
            // numbers; the first four keep the default comparison.
            details.SetColumnComparer(details.NumberComparer, 4, 5, 6, 7, 8);

            // "全部" is a plain string, so the handlers' `as ComboBoxValue<bool>` gives null for it
            // and clears the filter. Setting SelectedIndex fires the handler, whose Init does
            // nothing while inited is false.
            buyorsell.Items.Add("全部");
            buyorsell.Items.AddRange(new ComboBoxValue<bool>[]{
                new ComboBoxValue<bool>(true, "买"),
                new ComboBoxValue<bool>(false, "卖"),
            });
            buyorsell.SelectedIndex = 0;

            newOrOld.Items.Add("全部");
            newOrOld.Items.AddRange(new ComboBoxValue<bool>[]{
                new ComboBoxValue<bool>(true, "今仓"),
                new ComboBoxValue<bool>(false, "昨仓"),
            });
            newOrOld.SelectedIndex = 0;

            details.IsAbsoluteUI = true;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // Only the local-change event is subscribed here; the detail Changed event is
            // subscribed once a snapshot has loaded.
            Datas.LocalChanged += OnLocalChanged;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // Both subscriptions go, so no queued row work reaches the cleared list from later
            // events.
            Datas.PositionDetailItems.Changed -= PositionDetailItems_Changed;
            Datas.LocalChanged -= OnLocalChanged;
            details.ClearItems();
        }

        /// <summary>
        /// Resets the page for a new local context. Clearing each combo and then selecting index 0
        /// fires its handler, which sets _contract to null and _clientId to the new id. inited is
        /// set only after those selections, so their Init calls are no-ops and the single load
        /// comes from the explicit Init. With no client id the page stays disabled.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            details.BeginInvoke(new MethodInvoker(() => { Enabled = false; }));
            this.inited = false;
            contractId.Items.Clear();
            contractId.Items.Add("全部");
            contractId.SelectedIndex = 0;
            contractId.DropDownWidth = contractId.Width;
            clientId.Items.Clear();
            if (e.Data.ClientId != null)
            {
                clientId.Items.Add(e.Data.ClientId);
                clientId.SelectedIndex = 0;
                this.inited = true;
                this.Init();
            }
        }

        /// <summary>
        /// Joins the three parts with NUL characters, so "A12", buy, deposit gives "A12\01\01" and
        /// the sequence cannot run into the flag digits. The result is the row's Name, which
        /// details.Items[key] looks up.
        /// </summary>
        private string Key(string detailSeq, bool buyDirection, bool depositWay)
        {
            return detailSeq + "\x0" + (buyDirection ? "1" : "0") + "\x0" + (depositWay ? "1" : "0");
        }

        /// <summary>
        /// Subitem order must match the column comparers set in the constructor, and the subitem
        /// Names are what UpdateItem reads back. OpenBalance is Balance plus TradingUtils.Balance
        /// of open price against position price for the held quantity, direction and the contract's
        /// exchange rate. Rows are coloured by direction.
        /// </summary>
        private ListViewItem CreateItem(PositionDetail info, ContractInfo contract)
        {
            return new ListViewItem(new ListViewItem.ListViewSubItem[]
            {
                new ListViewItem.ListViewSubItem{ Text=StringUtils.AsDateTime(info.DealTime),Name="DealTime"},
                new ListViewItem.ListViewSubItem{ Text=info.ContractId,Name="ContractId"},
                new ListViewItem.ListViewSubItem{ Text=BuyOrSell.Parse(info.BuyDirection).Text,Name="BuyDirection"},
                new ListViewItem.ListViewSubItem{ Text=DepositReceiptType.Parse(info.DepositWay).Text,Name="DepositWay"},
                new ListViewItem.ListViewSubItem{ Text=StringUtils.AsPrice(info.OpenPrice, contract.PriceDecimalPlaces),Name="OpenPrice"},
                new ListViewItem.ListViewSubItem{ Text=StringUtils.AsPrice(info.PositionPrice,contract.PriceDecimalPlaces),Name="PositionPrice"},
                new ListViewItem.ListViewSubItem{ Text=info.NetQtt.ToString(),Name="NetQtt"},
                new ListViewItem.ListViewSubItem{ Text=StringUtils.AsMoney(info.Balance),Name="Balance"},
                new ListViewItem.ListViewSubItem{ Text=StringUtils.AsMoney(info.Balance+TradingUtils.Balance(info.OpenPrice,info.PositionPrice,info.PositionQtt,info.BuyDirection,contract.ExchangeRate)),Name="OpenBalance"},
            }, 0)
            {
                Name = Key(info.DetailSeq, info.BuyDirection, info.DepositWay),
                ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
            };
        }

        /// <summary>
        /// Runs on the UI thread for a row that already exists. The previous values are read from
        /// the row's own text rather than stored anywhere else.
        /// </summary>
        private void UpdateItem(ListViewItem item, PositionDetail info, ContractInfo contract)
        {
            long balance = info.Balance;
            //持仓盈亏
            long openBalance = info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, contract.ExchangeRate);
            //报单被占用的数量
            long lockQtt = info.LockQtt;
            //持仓数量
            long positionQtt = info.PositionQtt;
            //冻结的交割
            long frzDelivery = info.FrzDelivery;

            // Totals move by the difference between the new value and the text the row shows. A
            // row showing 5 that now has NetQtt 3 lowers the total by 2. This only holds while
            // each row's text is the last value added to its total. A row that goes (the same zero
            // test the initial load uses to skip details) takes all it showed out of the totals.
            bool removed = positionQtt + frzDelivery == 0;
            // DepositWay chooses which quantity total takes the difference, in the same way the
            // initial load sums them.
            if (info.DepositWay)
                _totalNetQttDpst += (removed ? 0 : info.NetQtt) - long.Parse(item.SubItems["NetQtt"].Text);
            else
                _totalNetQttRcpt += (removed ? 0 : info.NetQtt) - long.Parse(item.SubItems["NetQtt"].Text);

            // Money totals stay exact only while
            // StringUtils.DisplayToStorage(double.Parse(AsMoney(x))) returns x for each stored
            // value.
            _totalBalance += (removed ? 0 : balance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["Balance"].Text));
            _totalOpenBalance += (removed ? 0 : openBalance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["OpenBalance"].Text));

            // Row text is written after the totals move, so the next change measures its
            // difference from these new values.
            item.SubItems["NetQtt"].Text = info.NetQtt.ToString();
            item.SubItems["Balance"].Text = StringUtils.AsMoney(balance);
            item.SubItems["OpenBalance"].Text = StringUtils.AsMoney(openBalance);

            totalNetQttDpst.Text = _totalNetQttDpst.ToString();
            totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
            totalBalance.Text = StringUtils.AsMoney(_totalBalance);
            totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);

            // Totals are updated before the row goes.
            if (removed)
                item.Remove();
        }

        /// <summary>
        /// Every filter change lands here and reloads a full snapshot for _clientId, instead of
        /// filtering the rows already shown.
        /// </summary>
        private void Init()
        {
            if (inited)
                Datas.PositionDetailItems.Look(_clientId, OnPositionDetailInit);
        }

        private void OnPositionDetailInit(ICollection<PositionDetail> infos)
        {
            // Unsubscribing first keeps change events off the rows during the rebuild. Both
            // BeginInvoke calls post to the same control in order, so change work queued after the
            // resubscribe runs after the rebuild.
            Datas.PositionDetailItems.Changed -= PositionDetailItems_Changed;
            details.BeginInvoke(new MethodInvoker(() => { Enabled = false; }));
            // The filters are copied once, so the whole loop tests one consistent set.
            ContractInfo filter_contract = _contract;
            string filter_clientId = _clientId;
            bool? filter_buyDirection = _buyDirection;
            bool? filter_new = _new;
            List<ListViewItem> itemslist = new List<ListViewItem>();
            long netQttDpst = 0;
            long netQttRcpt = 0;
            long balance = 0;
            long openBalance = 0;
            // Collects the contract of every nonzero detail, even those the filters drop, so the
            // contract box offers all contracts in the snapshot. It is keyed by ContractId alone.
            Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();
            foreach (PositionDetail info in infos)
            {
                // Same zero test UpdateItem uses to drop a row.
                if (info.PositionQtt + info.FrzDelivery == 0) continue;
                if (!cdic.ContainsKey(info.ContractId))
                    cdic[info.ContractId] = Datas.ContractItems[info.ExchangeId, info.ContractId];
                // A null filter, or one without a value, matches everything; the contract filter
                // compares both exchange and contract id.
                if (
                    (filter_contract == null 
                    || (info.ExchangeId.Equals(filter_contract.ExchangeId) && info.ContractId.Equals(filter_contract.ContractId)))
                    && (filter_clientId == null || filter_clientId.Equals(info.ClientId))
                    && (!filter_buyDirection.HasValue || info.BuyDirection == filter_buyDirection.Value)
                    && (!filter_new.HasValue || info.TodayPosition == filter_new.Value)
                    )
                {
                    if (info.DepositWay)
                        netQttDpst += info.NetQtt;
                    else
                        netQttRcpt += info.NetQtt;
                    balance += info.Balance;
                    openBalance += info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                    itemslist.Add(CreateItem(info, Datas.ContractItems[info.ExchangeId, info.ContractId]));
                }
            }
            // On the UI thread the totals are replaced, not added to, and the rows are swapped
            // wholesale. For example, three matching rows with NetQtt 2, 3 and 5 and deposit flags
            // true, false and true give Dpst 7 and Rcpt 3.
            details.BeginInvoke(new Action<ListViewItem[]>((ListViewItem[] itemarray) =>
                {
                    _totalNetQttDpst = netQttDpst;
                    _totalNetQttRcpt = netQttRcpt;
                    _totalBalance = balance;
                    _totalOpenBalance = openBalance;
                    totalNetQttDpst.Text = _totalNetQttDpst.ToString();
                    totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
                    totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                    totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
                    details.Items.Clear();
                    details.Items.AddRange(itemarray);
                    // Only contracts not yet listed are added. GoodsName is set before ToString is
                    // measured, and the drop-down widens to the longest text plus one pixel.
                    foreach (ContractInfo c in cdic.Values)
                    {
                        if (!contractId.Items.Contains(c))
                        {
                            c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                            contractId.Items.Add(c);
                            using (Graphics g = contractId.CreateGraphics())
                            {
                                SizeF cw = g.MeasureString(c.ToString(), contractId.Font);
                                if (cw.Width > contractId.DropDownWidth)
                                    contractId.DropDownWidth = (int)(cw.Width + 1);
                            }
                        }
                    }
                    // Re-enables the page disabled at the start of the load or by a local change.
                    Enabled = true;
                }), new object[]{itemslist.ToArray()});
            Datas.PositionDetailItems.Changed += PositionDetailItems_Changed;
        }

        private void PositionDetailItems_Changed(object sender, DataEventArgs<PositionDetail> e)
        {
            ContractInfo filter_contract = _contract;
            string filter_clientId = _clientId;
            bool? filter_buyDirection = _buyDirection;
            bool? filter_new = _new;
            PositionDetail info = e.Data;
            // Looked up once, then used both for the contract box and for UpdateItem's exchange
            // rate.
            ContractInfo contractInfo = Datas.ContractItems[info.ExchangeId, info.ContractId];

            // Same filter test as the snapshot, applied to one detail; a detail outside the
            // filters never reaches the list or the totals.
            if (
                (filter_contract == null
                || (info.ExchangeId.Equals(filter_contract.ExchangeId) && info.ContractId.Equals(filter_contract.ContractId)))
                && (filter_clientId == null || filter_clientId.Equals(info.ClientId))
                && (!filter_buyDirection.HasValue || info.BuyDirection == filter_buyDirection.Value)
                && (!filter_new.HasValue || info.TodayPosition == filter_new.Value)
                )
            {
                details.BeginInvoke((Action<PositionDetail>)((PositionDetail detail) =>
                {
                    // The string indexer returns null when no row has this name, which marks a
                    // detail not shown yet.
                    ListViewItem item = details.Items[Key(detail.DetailSeq, detail.BuyDirection, detail.DepositWay)];
                    if (item == null)
                    {
                        long detailNetQtt = detail.NetQtt;
                        long detailBalance = detail.Balance;
                        long detailOpenBalance = detail.Balance + TradingUtils.Balance(detail.OpenPrice, detail.PositionPrice, detail.PositionQtt, detail.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                        long detailPositionQtt = detail.PositionQtt;
                        long detailFrzDelivery = detail.FrzDelivery;
                        long detailLockQtt = detail.LockQtt;
                        // Only rows with an open or frozen quantity are shown and counted in the
                        // totals, matching the initial load.
                        if (detailPositionQtt + detailFrzDelivery != 0)
                        {
                            if (detail.DepositWay)
                                _totalNetQttDpst += detailNetQtt;
                            else
                                _totalNetQttRcpt += detailNetQtt;
                            _totalBalance += detailBalance;
                            _totalOpenBalance += detailOpenBalance;

                            totalNetQttDpst.Text = _totalNetQttDpst.ToString();
                            totalNetQttRcpt.Text = _totalNetQttRcpt.ToString();
                            totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                            totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);

                            // New rows go on top, and their contract joins the filter box the same
                            // way the snapshot adds them.
                            details.Items.Insert(0, CreateItem(detail, Datas.ContractItems[detail.ExchangeId, detail.ContractId]));
                            if (!contractId.Items.Contains(contractInfo))
                            {
                                contractInfo.GoodsName = Datas.GoodsItems[contractInfo.GoodsId].GoodsName;
                                contractId.Items.Add(contractInfo);
                                using (Graphics g = contractId.CreateGraphics())
                                {
                                    SizeF cw = g.MeasureString(contractInfo.ToString(), contractId.Font);
                                    if (cw.Width > contractId.DropDownWidth)
                                        contractId.DropDownWidth = (int)(cw.Width + 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An existing row is adjusted or removed by difference.
                        UpdateItem(item, detail, contractInfo);
                    }
                }), info);
            }
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "全部" string gives null here, which clears the contract filter.
            _contract = contractId.SelectedItem as ContractInfo;
            this.Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null-conditional turns the "全部" string into a null filter rather than throwing.
            _buyDirection = (buyorsell.SelectedItem as ComboBoxValue<bool>)?.Value;
            this.Init();
        }

        private void newOrOld_SelectedIndexChanged(object sender, EventArgs e)
        {
            _new = (newOrOld.SelectedItem as ComboBoxValue<bool>)?.Value;
            this.Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Client entries are plain strings taken from the local parameters.
            _clientId = clientId.SelectedItem as string;
            Init();
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The exporter is created on the first click and reused after that, bound to this page
            // and the details list.
            if (export == null)
            {
                export = new Tools.ExportUtil("净订货明细数据导出", this, this.details);
            }
            export.Export();
        }

        #region 组件设计器生成的代码
        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container, then the base control.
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
        /// The today/yesterday combo and its label are created hidden, and the list's column order
        /// here sets which subitem each header sits over.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.ColumnHeader chDealTime;
            System.Windows.Forms.ColumnHeader chContractId;
            System.Windows.Forms.ColumnHeader chBuyDirection;
            System.Windows.Forms.ColumnHeader chDepositWay;
            System.Windows.Forms.ColumnHeader chOpenPrice;
            System.Windows.Forms.ColumnHeader chNetQtt;
            System.Windows.Forms.ColumnHeader chBanlance;
            System.Windows.Forms.ColumnHeader PositionPrice;
            System.Windows.Forms.ColumnHeader OpenBalance;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.ColumnHeader columnHeader8;
            this.newOrOld = new System.Windows.Forms.ComboBox();
            this.buyorsell = new System.Windows.Forms.ComboBox();
            this.clientId = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.totalNetQttRcpt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.ordersTotal = new System.Windows.Forms.Panel();
            this.totalOpenBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalNetQttDpst = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.details = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            label6 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            chDealTime = new System.Windows.Forms.ColumnHeader();
            chContractId = new System.Windows.Forms.ColumnHeader();
            chBuyDirection = new System.Windows.Forms.ColumnHeader();
            chDepositWay = new System.Windows.Forms.ColumnHeader();
            chOpenPrice = new System.Windows.Forms.ColumnHeader();
            chNetQtt = new System.Windows.Forms.ColumnHeader();
            chBanlance = new System.Windows.Forms.ColumnHeader();
            PositionPrice = new System.Windows.Forms.ColumnHeader();
            OpenBalance = new System.Windows.Forms.ColumnHeader();
            panel1 = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            columnHeader8 = new System.Windows.Forms.ColumnHeader();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(312, 0);
            label6.Margin = new System.Windows.Forms.Padding(0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(40, 25);
            label6.TabIndex = 0;
            label6.Text = "买/卖";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(138, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(58, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(190, 0);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(100, 18);
            label3.TabIndex = 0;
            label3.Text = "仓单数量：";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 0);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(100, 18);
            label4.TabIndex = 0;
            label4.Text = "订金数量：";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            panel1.Controls.Add(newOrOld);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(buyorsell);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(500, 25);
            panel1.TabIndex = 9;
            // 
            // newOrOld
            // 
            this.newOrOld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newOrOld.FormattingEnabled = true;
            this.newOrOld.Location = new System.Drawing.Point(450, 0);
            this.newOrOld.Margin = new System.Windows.Forms.Padding(0);
            this.newOrOld.Name = "newOrOld";
            this.newOrOld.Size = new System.Drawing.Size(50, 25);
            this.newOrOld.TabIndex = 3;
            this.newOrOld.TabStop = false;
            this.newOrOld.Visible = false;
            this.newOrOld.SelectedIndexChanged += new System.EventHandler(this.newOrOld_SelectedIndexChanged);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(412, 0);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(40, 25);
            label5.TabIndex = 2;
            label5.Text = "今/昨";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label5.Visible = false;
            // 
            // buyorsell
            // 
            this.buyorsell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new System.Drawing.Point(352, 0);
            this.buyorsell.Margin = new System.Windows.Forms.Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new System.Drawing.Size(60, 25);
            this.buyorsell.TabIndex = 1;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // clientId
            // 
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(196, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(116, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new System.EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // contractId
            // 
            this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(58, 0);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(80, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(220, 21);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(70, 18);
            label7.TabIndex = 2;
            label7.Text = "账面价差：";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            label8.Location = new System.Drawing.Point(30, 21);
            label8.Margin = new System.Windows.Forms.Padding(0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(70, 18);
            label8.TabIndex = 4;
            label8.Text = "订立价差：";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chDealTime
            // 
            chDealTime.Name = "columnHeader1";
            chDealTime.Text = "交割期";
            chDealTime.Width = 80;
            // 
            // chContractId
            // 
            chContractId.Name = "columnHeader2";
            chContractId.Text = "买/卖";
            chContractId.Width = 50;
            // 
            // chBuyDirection
            // 
            chBuyDirection.Name = "columnHeader3";
            chBuyDirection.Text = "订货价格";
            // 
            // chDepositWay
            // 
            chDepositWay.Name = "columnHeader4";
            chDepositWay.Text = "订金/仓单";
            chDepositWay.Width = 80;
            // 
            // chOpenPrice
            // 
            chOpenPrice.Name = "columnHeader5";
            chOpenPrice.Text = "数量";
            // 
            // chNetQtt
            // 
            chNetQtt.Name = "columnHeader6";
            chNetQtt.Text = "订立时间";
            chNetQtt.Width = 130;
            // 
            // chBanlance
            // 
            chBanlance.Name = "columnHeader9";
            chBanlance.Text = "账面价差";
            chBanlance.Width = 80;
            // 
            // PositionPrice
            // 
            PositionPrice.Name = "columnHeader11";
            PositionPrice.Text = "持有价格";
            // 
            // OpenBalance
            // 
            OpenBalance.Name = "columnHeader12";
            OpenBalance.Text = "订立价差";
            OpenBalance.Width = 80;
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "订货数量";
            // 
            // totalNetQttRcpt
            // 
            this.totalNetQttRcpt.FlashingTime = 500D;
            this.totalNetQttRcpt.ForeColor = System.Drawing.Color.Black;
            this.totalNetQttRcpt.Location = new System.Drawing.Point(290, 0);
            this.totalNetQttRcpt.Margin = new System.Windows.Forms.Padding(0);
            this.totalNetQttRcpt.Name = "totalNetQttRcpt";
            this.totalNetQttRcpt.Size = new System.Drawing.Size(60, 18);
            this.totalNetQttRcpt.TabIndex = 1;
            this.totalNetQttRcpt.Text = "0";
            this.totalNetQttRcpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalOpenBalance);
            this.ordersTotal.Controls.Add(label8);
            this.ordersTotal.Controls.Add(this.totalBalance);
            this.ordersTotal.Controls.Add(label7);
            this.ordersTotal.Controls.Add(this.totalNetQttRcpt);
            this.ordersTotal.Controls.Add(this.totalNetQttDpst);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ordersTotal.Location = new System.Drawing.Point(0, 257);
            this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new System.Drawing.Size(500, 43);
            this.ordersTotal.TabIndex = 11;
            // 
            // totalOpenBalance
            // 
            this.totalOpenBalance.FlashingTime = 500D;
            this.totalOpenBalance.ForeColor = System.Drawing.Color.Black;
            this.totalOpenBalance.Location = new System.Drawing.Point(100, 21);
            this.totalOpenBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalOpenBalance.Name = "totalOpenBalance";
            this.totalOpenBalance.Size = new System.Drawing.Size(106, 18);
            this.totalOpenBalance.TabIndex = 5;
            this.totalOpenBalance.Text = "0";
            this.totalOpenBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalBalance
            // 
            this.totalBalance.FlashingTime = 500D;
            this.totalBalance.ForeColor = System.Drawing.Color.Black;
            this.totalBalance.Location = new System.Drawing.Point(290, 21);
            this.totalBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalBalance.Name = "totalBalance";
            this.totalBalance.Size = new System.Drawing.Size(106, 18);
            this.totalBalance.TabIndex = 3;
            this.totalBalance.Text = "0";
            this.totalBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalNetQttDpst
            // 
            this.totalNetQttDpst.FlashingTime = 500D;
            this.totalNetQttDpst.ForeColor = System.Drawing.Color.Black;
            this.totalNetQttDpst.Location = new System.Drawing.Point(100, 0);
            this.totalNetQttDpst.Margin = new System.Windows.Forms.Padding(0);
            this.totalNetQttDpst.Name = "totalNetQttDpst";
            this.totalNetQttDpst.Size = new System.Drawing.Size(96, 18);
            this.totalNetQttDpst.TabIndex = 1;
            this.totalNetQttDpst.Text = "0";
            this.totalNetQttDpst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 231);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 26);
            this.panel2.TabIndex = 12;
            // 
            // btnExport
            // 
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExport.Location = new System.Drawing.Point(420, 0);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 26);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出数据";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // details
            // 
            this.details.AllowColumnReorder = true;
            this.details.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chNetQtt,
            chDealTime,
            chContractId,
            chDepositWay,
            chBuyDirection,
            PositionPrice,
            chOpenPrice,
            chBanlance,
            OpenBalance});
            this.details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.details.FullRowSelect = true;
            this.details.GridLines = true;
            this.details.IsAbsoluteUI = false;
            this.details.Location = new System.Drawing.Point(0, 25);
            this.details.Margin = new System.Windows.Forms.Padding(0);
            this.details.Name = "details";
            this.details.ShowItemToolTips = true;
            this.details.Size = new System.Drawing.Size(500, 206);
            this.details.SortBaseColumns = null;
            this.details.SortedAble = true;
            this.details.TabIndex = 13;
            this.details.TabStop = false;
            this.details.UnSortBottomRows = 0;
            this.details.UseCompatibleStateImageBehavior = false;
            this.details.View = System.Windows.Forms.View.Details;
            // 
            // PositionDetailNetPageT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.details);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ordersTotal);
            this.Controls.Add(panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PositionDetailNetPageT5";
            this.Size = new System.Drawing.Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
