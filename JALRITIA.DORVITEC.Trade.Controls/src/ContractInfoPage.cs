/*
 * Shows every contract of the local exchange in one list, with its trading dates, deposit and fee
 * settings, quantity limits, price limits and exchange rates, next to a second list of the user's
 * favourite contract ids. OnActive only subscribes to two data events, and OnActive itself calls
 * neither handler, so the lists fill when one of those events fires. Each event rebuilds both
 * lists from Datas and from the favourites saved for the current user and exchange. Deactivation
 * unsubscribes and empties the full list. Double-clicking a row in the full list toggles that
 * contract in favourites, double-clicking a favourite removes it, and both paths end with Save
 * writing the whole favourite list back. Rows in both lists use the contract id as their key, and
 * that key is what links the two lists.
 */
#region 使用空间引用

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using JALRITIA;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;
using System.Drawing;

#endregion

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 合约信息切换窗口控件
    /// </summary>
    public class ContractInfoPage : TradeControl
    {
        #region 窗体组件

        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Favourite list with one column; each row's text and key are both the contract id.
        /// </summary>
        private DoubleBufferedListView userContracts;
        /// <summary>
        /// Full contract list; each row is keyed by contract id and its Tag holds the ContractInfo
        /// it was built from.
        /// </summary>
        private DoubleBufferedListView contracts;
        /// <summary>
        /// This header and columnHeader18 are the last two columns of the full list, showing the
        /// current and previous exchange rate; CreateItem's last two subitems fill them.
        /// </summary>
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader18;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 窗体构造器

        public ContractInfoPage()
        {
            InitializeComponent();
            // Sorting on column 0 must come after InitializeComponent, because the favourite
            // list's only column is added there.
            userContracts.Sort(0);

        }

        #endregion

        #region 重载父类方法

        /// <summary>
        /// 窗体激活方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="messageSender"></param>
        /// <param name="datas"></param>
        /// <param name="events"></param>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            // These pair with the removals in OnInactive, so repeated show and hide cycles do not
            // stack handlers.
            Datas.LocalChanged += OnLocalChanged;
            Datas.ContractDepositAndFeeChanged += OnContractDepositAndFeeChanged;
        }

        /// <summary>
        /// 窗体结束激活方法
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
          
            // Only the full contract list is emptied here; the favourite list stays until the next
            // rebuild.
            Datas.ContractDepositAndFeeChanged -= OnContractDepositAndFeeChanged;
            Datas.LocalChanged -= OnLocalChanged;
            contracts.ClearItems();
        }
        #endregion

        #region 私有方法和邦定事件
        /// <summary>
        /// Reads a yyyyMMddHHmm string: characters 0-3 are the year, 4-5 the month, 6-7 the day,
        /// 8-9 the hour and 10-11 the minute. Seconds are always 0 and anything past the twelfth
        /// character is ignored. Shorter or non-numeric input throws.
        /// </summary>
        private DateTime Parse(string time)
        {
            // Out-of-range parts, such as month 13 or minute 75, pass int.Parse but make the
            // DateTime constructor throw, and CreateItem's catch turns that into a skipped row.
            int year = int.Parse(time.Substring(0, 4));
            int month = int.Parse(time.Substring(4, 2));
            int day = int.Parse(time.Substring(6, 2));
            int hour = int.Parse(time.Substring(8, 2));
            int min = int.Parse(time.Substring(10, 2));
            return new DateTime(year, month, day, hour, min, 0);

        }
        /// <summary>
        /// Builds one row of the contract list. The subitems must stay in the same order as the
        /// columns added in InitializeComponent. The row key is the contract id, and Tag holds the
        /// ContractInfo that the double-click handler reads.
        /// </summary>
        private ListViewItem CreateItem(ContractInfo info)
        {
            // The quotation lookup sits outside the try, so an exception here is not turned into a
            // skipped row and instead reaches the rebuild loop. The quotation is used only for the
            // two price-limit cells, which are formatted with the contract's own price decimal
            // places.
            QuotationInfo quotation = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            try
            {
                // Each deposit or fee cell is shown as a rate when its ratio flag is set, and as
                // an amount otherwise.
                return new ListViewItem(
                   new ListViewItem.ListViewSubItem[] {
                            new ListViewItem.ListViewSubItem(){ Text = info.ContractId, Name= "ContractId"},
                            new ListViewItem.ListViewSubItem(){ Text =  Parse(info.BeginDay).ToString("yyyy-MM-dd HH:mm"), Name= "BeginDay"},
                            new ListViewItem.ListViewSubItem(){ Text = Parse(info.EndDay).ToString("yyyy-MM-dd HH:mm"), Name= "EndDay"},
                            new ListViewItem.ListViewSubItem(){ Text = info.DepositRate.BuyRatio ? StringUtils.DespositAsRate(info.DepositRate.Buy) : StringUtils.DespositAsMoney(info.DepositRate.Buy), Name = "BuyDeposit"},
                            new ListViewItem.ListViewSubItem(){ Text = info.DepositRate.SellRatio ? StringUtils.DespositAsRate(info.DepositRate.Sell) : StringUtils.DespositAsMoney(info.DepositRate.Sell), Name = "SellDeposit"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.OPEN].BuyRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.OPEN].Buy) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.OPEN].Buy), Name = "BuyOpenPoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.OPEN].SellRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.OPEN].Sell) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.OPEN].Sell), Name = "SellOpenPoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.CLOSE].BuyRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.CLOSE].Buy) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.CLOSE].Buy), Name = "BuyClosePoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.CLOSE].SellRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.CLOSE].Sell) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.CLOSE].Sell), Name = "SellClosePoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.CLOSE_TODAY].BuyRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.CLOSE_TODAY].Buy) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.CLOSE_TODAY].Buy), Name = "BuyCloseTodayPoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.FeeRate[ItemId.CLOSE_TODAY].SellRatio ? StringUtils.FeeAsRate(info.FeeRate[ItemId.CLOSE_TODAY].Sell) : StringUtils.FeeAsMoney(info.FeeRate[ItemId.CLOSE_TODAY].Sell), Name = "SellCloseTodayPoundage"},
                            new ListViewItem.ListViewSubItem(){ Text = info.MaxQtt.ToString(), Name = "MaxQtt"},
                            new ListViewItem.ListViewSubItem(){ Text = info.MinQtt.ToString(), Name = "MinQtt"},
                            new ListViewItem.ListViewSubItem(){ Text = StringUtils.AsPrice(quotation.FuseUpLimit,info.PriceDecimalPlaces), Name = "FuseUpLimit"},
                            new ListViewItem.ListViewSubItem(){ Text = StringUtils.AsPrice(quotation.FuseDownLimit,info.PriceDecimalPlaces), Name = "FuseDownLimit"},
                            new ListViewItem.ListViewSubItem(){ Text = info.ExchangeRate.ToString(), Name = "ExchangeRate"},
                            new ListViewItem.ListViewSubItem(){ Text = info.ExchangeRateLast.ToString(), Name = "ExchangeRateLast"},
                    }, 0){ Name = info.ContractId, Tag = info };
            }
            catch (Exception ex)
            {
                // A row that cannot be built, for example one with a bad date string, is logged
                // and returned as null. The caller skips it, so the rest of the list still loads.
                Warn(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds both lists. It runs directly as the deposit and fee handler and is also called
        /// by OnLocalChanged.
        /// </summary>
        private void OnContractDepositAndFeeChanged(object sender, EventArgs e)
        {
            // Data events may arrive off the UI thread, so the call is queued again on that
            // thread. The original sender and arguments are not passed on, and neither is used.
            if (contracts.InvokeRequired)
                contracts.BeginInvoke(new EventHandler(OnContractDepositAndFeeChanged));
            else
            {
                // Both lists are rebuilt from scratch for the current local exchange, so switching
                // exchange also switches the saved favourites.
                ExchangeInfo info = Datas.LocalExchange;
                // The full list shows only the contracts of the exchange that is local at the
                // moment of the rebuild.
                ContractInfo[] items = Datas.ContractItems[info.ExchangeId];
                // Clearing before re-adding keeps a rebuild from duplicating rows.
                contracts.Items.Clear();
                foreach (ContractInfo item in items)
                {
                    ListViewItem i = CreateItem(item);
                    if (i != null) contracts.Items.Add(i);
                }
                // Favourites are read back from storage on each rebuild; because every edit calls
                // Save straight away, storage and the list normally hold the same ids.
                string[] ss = UserContractData.Load(Datas.UserId, info.ExchangeId);
                userContracts.Items.Clear();
                foreach (string s in ss)
                {
                    // Favourite rows are keyed by contract id so the contract list's double-click
                    // can find or remove them.
                    userContracts.Items.Add(new ListViewItem(
                    new ListViewItem.ListViewSubItem[] {
                            new ListViewItem.ListViewSubItem(){ Text = s}
                    }, 0) { Name = s });
                }
            }
        }
        /// <summary>
        /// The event arguments are not read; only the fact that something changed matters.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // A change of local parameters rebuilds the page the same way as a deposit or fee
            // change.
            OnContractDepositAndFeeChanged(this, new EventArgs());
        }
        private void contracts_DoubleClick(object sender, EventArgs e)
        {
            // Each selected contract toggles: it is added to favourites if absent and removed if
            // already there.
            foreach (ListViewItem item in contracts.SelectedItems)
            {
                // CreateItem sets Tag on every row it builds, and only those rows are added to
                // this list, so the cast finds a ContractInfo.
                ContractInfo info = item.Tag as ContractInfo;
                // Looking up an item by a key that no row has returns null, which is the "not yet
                // a favourite" test. For example, with A already a favourite, double-clicking a
                // selection of A and B removes A and adds B.
                if (userContracts.Items[info.ContractId] == null)
                {
                    // The new favourite is appended at the end, so Save stores it last.
                    userContracts.Items.Add(new ListViewItem(
                    new ListViewItem.ListViewSubItem[] {
                            new ListViewItem.ListViewSubItem(){ Text = info.ContractId}
                    }, 0) { Name = info.ContractId });
                }
                else
                    userContracts.Items.RemoveByKey(info.ContractId);
            }
            // The whole favourite list is written again after every change.
            Save();
        }

        private void userContracts_DoubleClick(object sender, EventArgs e)
        {
            // Selected items are copied first, because removing them directly would change
            // SelectedItems while it is being enumerated.
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ListViewItem item in userContracts.SelectedItems)
            {
                items.Add(item);
            }
            foreach (ListViewItem item in items)
            {
                // Removing the copied references from Items deletes the same rows that were
                // selected.
                userContracts.Items.Remove(item);
            }
            // The ids that remain are written back, so removed favourites do not return on the
            // next rebuild.
            Save();
        }

        /// <summary>
        /// Overwrites the stored favourites with the current contents of the favourite list.
        /// </summary>
        private void Save()
        {
            // Favourites are saved by row key in their current list order, for this user and the
            // local exchange.
            List<string> ss = new List<string>();
            foreach (ListViewItem item in userContracts.Items)
            {
                // The row key is the contract id at both places where favourite rows are added, so
                // only ids are stored, not display text.
                ss.Add(item.Name);
            }
            // The exchange id is read at save time, so the list is stored under whichever exchange
            // is local at the moment of the double-click.
            UserContractData.Write(Datas.UserId, Datas.LocalExchange.ExchangeId, ss.ToArray());
        }
        #endregion

        #region Windows窗体设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose runs in every case, after this control's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.userContracts = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.contracts = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader12 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader13 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader14 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader15 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader16 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(400, 18);
            label1.TabIndex = 0;
            label1.Text = "所有合同(双击自选/取消自选)";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Location = new System.Drawing.Point(400, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(100, 18);
            label2.TabIndex = 1;
            label2.Text = "自选合同";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "合同编码";
            columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "开始交易日";
            columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "最后交易日";
            columnHeader4.Width = 120;
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "买入订金";
            columnHeader6.Width = 70;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "卖出订金";
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "买开手续费";
            columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "卖开手续费";
            columnHeader9.Width = 80;
            // 
            // columnHeader10
            // 
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "买平手续费";
            columnHeader10.Width = 80;
            // 
            // columnHeader11
            // 
            columnHeader11.Name = "columnHeader11";
            columnHeader11.Text = "卖平手续费";
            columnHeader11.Width = 80;
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "买平今手续费";
            columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            columnHeader13.Name = "columnHeader13";
            columnHeader13.Text = "卖平今手续费";
            columnHeader13.Width = 100;
            // 
            // columnHeader14
            // 
            columnHeader14.Name = "columnHeader14";
            columnHeader14.Text = "最大挂牌数量";
            columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            columnHeader15.Name = "columnHeader15";
            columnHeader15.Text = "最小挂牌数量";
            columnHeader15.Width = 100;
            // 
            // columnHeader16
            // 
            columnHeader16.Name = "columnHeader16";
            columnHeader16.Text = "当前价格上限";
            columnHeader16.Width = 100;
            // 
            // columnHeader17
            // 
            columnHeader17.Name = "columnHeader17";
            columnHeader17.Text = "当前价格下限";
            columnHeader17.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "汇率";
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "昨日汇率";
            // 
            // userContracts
            // 
            this.userContracts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1});
            this.userContracts.Dock = System.Windows.Forms.DockStyle.Right;
            this.userContracts.FullRowSelect = true;
            this.userContracts.GridLines = true;
            this.userContracts.IsAbsoluteUI = false;
            this.userContracts.Location = new System.Drawing.Point(400, 18);
            this.userContracts.Margin = new System.Windows.Forms.Padding(0);
            this.userContracts.Name = "userContracts";
            this.userContracts.Size = new System.Drawing.Size(100, 282);
            this.userContracts.SortBaseColumns = null;
            this.userContracts.TabIndex = 1;
            this.userContracts.UseCompatibleStateImageBehavior = false;
            this.userContracts.View = System.Windows.Forms.View.Details;
            this.userContracts.DoubleClick += new System.EventHandler(this.userContracts_DoubleClick);
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "自选合同";
            columnHeader1.Width = 80;
            // 
            // contracts
            // 
            this.contracts.AllowColumnReorder = true;
            this.contracts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader6,
            columnHeader7,
            columnHeader8,
            columnHeader9,
            columnHeader10,
            columnHeader11,
            columnHeader12,
            columnHeader13,
            columnHeader14,
            columnHeader15,
            columnHeader16,
            columnHeader17,
            this.columnHeader5,
            this.columnHeader18});
            this.contracts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contracts.FullRowSelect = true;
            this.contracts.GridLines = true;
            this.contracts.IsAbsoluteUI = false;
            this.contracts.Location = new System.Drawing.Point(0, 18);
            this.contracts.Margin = new System.Windows.Forms.Padding(0);
            this.contracts.Name = "contracts";
            this.contracts.Size = new System.Drawing.Size(400, 282);
            this.contracts.SortBaseColumns = null;
            this.contracts.TabIndex = 2;
            this.contracts.UseCompatibleStateImageBehavior = false;
            this.contracts.View = System.Windows.Forms.View.Details;
            this.contracts.DoubleClick += new System.EventHandler(this.contracts_DoubleClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 18);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ContractInfoPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contracts);
            this.Controls.Add(this.userContracts);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ContractInfoPage";
            this.Size = new System.Drawing.Size(500, 300);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
