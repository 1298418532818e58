/*
 * A WinForms user control that lists the current user's bulletins for a date range, filtered by
 * market, contract, bulletin type and read state. Each filter's change handler stores the chosen
 * value in a private field and calls Init. Init does nothing until the exchange list has raised
 * its selection event after activation; it then clears the list and loads day by day on a
 * thread-pool delegate, passing matching items back to the UI thread with BeginInvoke. Selecting
 * rows or pressing the read-all button marks bulletins read, saves them with BulletinData.Modify
 * and raises BulletinReadOne for each one. Clicking a bulletin flagged IsPop shows its text as
 * HTML in one shared popup form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class BulletinPage : TradeControl
    {
        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DoubleBufferedListView bulletins;
        private System.Windows.Forms.DateTimePicker endTime;
        private System.Windows.Forms.DateTimePicker startTime;
        private System.Windows.Forms.Button readAll;
        private System.Windows.Forms.ComboBox exchangeId;
        private System.Windows.Forms.ComboBox bulletinType;
        private System.Windows.Forms.ComboBox contractId;
        private System.Windows.Forms.ComboBox readType;
        /// <summary>
        /// The single popup window reused for IsPop bulletins; it is null when no popup exists and
        /// is reset to null when the form closes.
        /// </summary>
        private JALRITIA.DORVITEC.Controls.Form contentForm = null;


        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.startTime = new System.Windows.Forms.DateTimePicker();
            this.endTime = new System.Windows.Forms.DateTimePicker();
            this.exchangeId = new System.Windows.Forms.ComboBox();
            this.bulletinType = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.readType = new System.Windows.Forms.ComboBox();
            this.readAll = new System.Windows.Forms.Button();
            this.bulletins = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(80, 25);
            label1.TabIndex = 0;
            label1.Text = "开始日期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // label3
            // 
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Location = new System.Drawing.Point(0, 25);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 25);
            label3.TabIndex = 2;
            label3.Text = "结束日期";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "";
            columnHeader1.Width = 30;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "标题";
            columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "内容";
            columnHeader3.Width = 180;
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "时间";
            columnHeader4.Width = 130;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "已读";
            columnHeader5.Width = 40;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.startTime, 1, 0);
            this.tableLayoutPanel1.Controls.Add(label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.endTime, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.exchangeId, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.bulletinType, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.contractId, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.readType, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.readAll, 4, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(560, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // startTime
            // 
            this.startTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.startTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startTime.Location = new System.Drawing.Point(80, 0);
            this.startTime.Margin = new System.Windows.Forms.Padding(0);
            this.startTime.Name = "startTime";
            this.startTime.Size = new System.Drawing.Size(160, 23);
            this.startTime.TabIndex = 4;
            this.startTime.TabStop = false;
            this.startTime.ValueChanged += new System.EventHandler(this.startTime_ValueChanged);
            // 
            // endTime
            // 
            this.endTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.endTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.endTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTime.Location = new System.Drawing.Point(80, 25);
            this.endTime.Margin = new System.Windows.Forms.Padding(0);
            this.endTime.Name = "endTime";
            this.endTime.Size = new System.Drawing.Size(160, 23);
            this.endTime.TabIndex = 5;
            this.endTime.TabStop = false;
            this.endTime.ValueChanged += new System.EventHandler(this.endTime_ValueChanged);
            // 
            // exchangeId
            // 
            this.exchangeId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exchangeId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.exchangeId.FormattingEnabled = true;
            this.exchangeId.Location = new System.Drawing.Point(240, 0);
            this.exchangeId.Margin = new System.Windows.Forms.Padding(0);
            this.exchangeId.Name = "exchangeId";
            this.exchangeId.Size = new System.Drawing.Size(120, 25);
            this.exchangeId.TabIndex = 7;
            this.exchangeId.TabStop = false;
            this.exchangeId.SelectedIndexChanged += new System.EventHandler(this.exchangeId_SelectedIndexChanged);
            // 
            // bulletinType
            // 
            this.bulletinType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bulletinType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bulletinType.FormattingEnabled = true;
            this.bulletinType.Location = new System.Drawing.Point(240, 25);
            this.bulletinType.Margin = new System.Windows.Forms.Padding(0);
            this.bulletinType.Name = "bulletinType";
            this.bulletinType.Size = new System.Drawing.Size(120, 25);
            this.bulletinType.TabIndex = 7;
            this.bulletinType.TabStop = false;
            this.bulletinType.SelectedIndexChanged += new System.EventHandler(this.bulletinType_SelectedIndexChanged);
            // 
            // contractId
            // 
            this.contractId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(360, 0);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(120, 25);
            this.contractId.TabIndex = 7;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // readType
            // 
            this.readType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.readType.FormattingEnabled = true;
            this.readType.Location = new System.Drawing.Point(360, 25);
            this.readType.Margin = new System.Windows.Forms.Padding(0);
            this.readType.Name = "readType";
            this.readType.Size = new System.Drawing.Size(120, 25);
            this.readType.TabIndex = 7;
            this.readType.TabStop = false;
            this.readType.SelectedIndexChanged += new System.EventHandler(this.readType_SelectedIndexChanged);
            // 
            // readAll
            // 
            this.readAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readAll.Location = new System.Drawing.Point(480, 25);
            this.readAll.Margin = new System.Windows.Forms.Padding(0);
            this.readAll.Name = "readAll";
            this.readAll.Size = new System.Drawing.Size(80, 25);
            this.readAll.TabIndex = 6;
            this.readAll.TabStop = false;
            this.readAll.Text = "全标记已读";
            this.readAll.UseVisualStyleBackColor = true;
            this.readAll.Click += new System.EventHandler(this.readAll_Click);
            // 
            // bulletins
            // 
            this.bulletins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader5});
            this.bulletins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bulletins.FullRowSelect = true;
            this.bulletins.GridLines = true;
            this.bulletins.IsAbsoluteUI = false;
            this.bulletins.Location = new System.Drawing.Point(0, 50);
            this.bulletins.Margin = new System.Windows.Forms.Padding(0);
            this.bulletins.Name = "bulletins";
            this.bulletins.ShowItemToolTips = true;
            this.bulletins.Size = new System.Drawing.Size(560, 250);
            this.bulletins.SortBaseColumns = null;
            this.bulletins.TabIndex = 1;
            this.bulletins.UseCompatibleStateImageBehavior = false;
            this.bulletins.View = System.Windows.Forms.View.Details;
            this.bulletins.SelectedIndexChanged += new System.EventHandler(this.bulletins_SelectedIndexChanged);
            this.bulletins.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bulletins_MouseClick);
            // 
            // BulletinPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bulletins);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BulletinPage";
            this.Size = new System.Drawing.Size(560, 300);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Copies of the picker values used by the background load; each picker's value is also the
        /// bound (MinDate or MaxDate) of the other picker.
        /// </summary>
        private DateTime _startTime;

        private DateTime _endTime;

        /// <summary>
        /// Null means all; false shows unread and true shows read bulletins.
        /// </summary>
        private bool? _readType = null;

        /// <summary>
        /// Null means every bulletin type.
        /// </summary>
        private BulletinType? _bulletinType = null;

        /// <summary>
        /// Null means every contract; set from the contract combo box.
        /// </summary>
        private ContractInfo _contract = null;

        /// <summary>
        /// Null means every market; set from the exchange combo box.
        /// </summary>
        private ExchangeInfo _exchange = null;

        /// <summary>
        /// Gate for Init: it becomes true on the first exchange selection and false on
        /// deactivation, so filter changes made while the page is hidden or still being built do
        /// not start a load.
        /// </summary>
        private bool inited = false;

        public BulletinPage()
        {
            InitializeComponent();
           
            bulletins.IsAbsoluteUI = true;

            // Defaults to today from 00:00:00 to 23:59:59; the ValueChanged handlers fill the
            // fields, and Init returns at once because inited is still false.
            startTime.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            endTime.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

            readType.Items.Add("全部");
            readType.Items.AddRange(new ComboBoxValue<bool>[]{ new ComboBoxValue<bool>(false, "未读"), new ComboBoxValue<bool>(true, "已读") });
            // Index 0 is the plain "all" string and index 1 is the unread entry, so the page
            // starts by showing unread bulletins only.
            readType.SelectedIndex = 1;

            bulletinType.Items.Add("所有公告");
            bulletinType.Items.AddRange(new ComboBoxValue<BulletinType>[] { 
                new ComboBoxValue<BulletinType>(BulletinType.Deal, "成交回报"),
                new ComboBoxValue<BulletinType>(BulletinType.Cancel, "撤销回报"), 
                new ComboBoxValue<BulletinType>(BulletinType.Normal, "市场公告"), 
            });
            // Index 0 is a plain string, so the handler's cast yields null and all types are
            // shown.
            bulletinType.SelectedIndex = 0;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            // The market list is rebuilt on each activation; selecting index 0 in the cleared list
            // raises exchangeId_SelectedIndexChanged, which sets inited and starts the first load.
            exchangeId.Items.Clear();
            exchangeId.Items.Add("所有市场");
            exchangeId.Items.AddRange(Datas.ExchangeItems.Exchanges);
            exchangeId.SelectedIndex = 0;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);

            // Turning inited off stops later filter changes from loading anything until the page
            // is active again.
            inited = false;

            bulletins.ClearItems();
        }

        private void startTime_ValueChanged(object sender, EventArgs e)
        {
            // The chained assignment also sets endTime.MinDate, so the end picker cannot be set
            // earlier than the start.
            _startTime = endTime.MinDate = startTime.Value;
            Init();
        }

        private void endTime_ValueChanged(object sender, EventArgs e)
        {
            // Likewise sets startTime.MaxDate, so the start cannot be set after the end.
            _endTime = startTime.MaxDate = endTime.Value;
            Init();
        }

        private void Init()
        {
            if (!inited)
                return;

            // The page stays disabled while loading; the last queued UI call enables it again.
            this.Enabled = false;

            bulletins.ClearItems();

            // The delegate's BeginInvoke runs the loading loop on a thread-pool thread, so the UI
            // is not blocked.
            new MethodInvoker(() =>
            {
                // Steps in whole days from midnight of the start date, e.g. start at 14:00 on day
                // 1 and end at 10:00 on day 3 loads days 1, 2 and 3, because day 3's midnight is
                // still at or before the end.
                for (DateTime time = _startTime.Date; time <= _endTime; time += new TimeSpan(1, 0, 0, 0))
                {
                    BulletinData.Load(Datas.UserId, time, info =>
                    {
                        // Daily loads return whole days, so the exact time bounds are checked here
                        // as well; in the example above, entries before 14:00 on day 1 are
                        // dropped.
                        if ((!_readType.HasValue || _readType.Value == info.IsRead) &&
                            (!_bulletinType.HasValue || _bulletinType.Value == info.BulletinType) &&
                            (_exchange == null || _exchange.ExchangeId.Equals(info.ExchangeId)) &&
                            (_contract == null || _contract.ContractId.Equals(info.ContractId)) &&
                            info.DateTime.CompareTo(_startTime) >= 0 && info.DateTime.CompareTo(_endTime) <= 0)
                        {
                            // List items must be created on the UI thread, so each match is posted
                            // to the list control's thread.
                            bulletins.BeginInvoke(new Action<BulletinInfo>(o =>
                            {
                                bulletins.Items.Add(CreateItem(o));
                            }), info);
                        }
                    });
                }

                // Posted after the adds queued during the loop, so the page is enabled again after
                // those items arrive.
                bulletins.BeginInvoke(new MethodInvoker(() =>
                {
                    this.Enabled = true;
                }));
            }).BeginInvoke(null, null);
        }

        private ListViewItem CreateItem(BulletinInfo info)
        {
            // The number column is the list's count at the time the item is added, so rows are
            // numbered in the order they arrive; removing rows later does not renumber the rest.
            return new ListViewItem(new ListViewItem.ListViewSubItem[]
            {
                new ListViewItem.ListViewSubItem(){ Text = (bulletins.Items.Count+1).ToString(), Name = "Index"},
                new ListViewItem.ListViewSubItem(){ Text = info.Title, Name = "Title"},
                new ListViewItem.ListViewSubItem(){ Text = info.IsPop ? "[点击查询内容]" : info.Text, Name = "Text"},
                new ListViewItem.ListViewSubItem(){ Text = StringUtils.AsDateTime(info.DateTime), Name = "DateTime"},
                new ListViewItem.ListViewSubItem(){ Text = info.IsRead ? "已读" : "未读", Name = "IsRead"}
            }, 0)
            {
                // Unread bulletins are shown in bold; Name holds the bulletin id and Tag holds the
                // BulletinInfo that the click and read handlers use.
                Name = info.Id, Font = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size, info.IsRead ? this.Font.Style : (this.Font.Style | System.Drawing.FontStyle.Bold)),
                Tag = info
            };
        }

        /// <summary>
        /// Raised once for each bulletin that changes from unread to read, whether by selection or
        /// by the read-all button.
        /// </summary>
        public event EventHandler BulletinReadOne;

        private void bulletins_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in bulletins.SelectedItems)
            {
                BulletinInfo info = item.Tag as BulletinInfo;

                // Only unread bulletins change, so selecting a row that is already read does
                // nothing.
                if (!info.IsRead)
                {
                    info.IsRead = true;
                    // Setting the plain control font removes the bold used for unread rows.
                    item.Font = this.Font;
                    item.SubItems["IsRead"].Text = "已读";
                    
                    // Saved at once on the UI thread, unlike the read-all path.
                    BulletinData.Modify(Datas.UserId, info);

                    if (BulletinReadOne != null)
                        BulletinReadOne.Invoke(this, new EventArgs());
                }
            }
        }

        private void readAll_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ListViewItem item in bulletins.Items)
            {
                BulletinInfo info = item.Tag as BulletinInfo;

                if (!info.IsRead)
                {
                    info.IsRead = true;
                    item.Font = this.Font;
                    item.SubItems["IsRead"].Text = "已读";

                    // When the filter shows unread only, rows that are now read no longer match;
                    // they are collected and removed after the loop, because the collection being
                    // enumerated must not change during it.
                    if (_readType.HasValue && _readType == false)
                        items.Add(item);

                    // Each save runs on a thread-pool delegate, so the click does not wait for
                    // storage.
                    new Action<BulletinInfo>(b => BulletinData.Modify(Datas.UserId, b)).BeginInvoke(info, null, null);

                    if (BulletinReadOne != null)
                        BulletinReadOne.Invoke(this, new EventArgs());
                }
            }

            foreach (ListViewItem item in items)
            {
                bulletins.Items.Remove(item);
            }

            this.Enabled = true;
        }

        private void exchangeId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "all markets" entry is a string, so the cast yields null, which means no market
            // filter.
            _exchange = exchangeId.SelectedItem as ExchangeInfo;

            contractId.Items.Clear();
            contractId.Items.Add("所有合同");

            if (_exchange != null)
            {
                // The contract list is looked up by the selected market's ExchangeId.
                contractId.Items.AddRange(Datas.ContractItems[_exchange.ExchangeId]);
            }

            // Raises contractId_SelectedIndexChanged, which resets _contract to null for the
            // placeholder before the load below.
            contractId.SelectedIndex = 0;

            // The first exchange selection is what turns loading on.
            inited = true;
            Init();
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            _contract = contractId.SelectedItem as ContractInfo;

            Init();
        }

        private void bulletinType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null-conditional yields null for the "all" string entry, which clears the type
            // filter.
            _bulletinType = (bulletinType.SelectedItem as ComboBoxValue<BulletinType>)?.Value;

            Init();
        }

        private void readType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same applies here: the "all" entry clears the read filter.
            _readType = (readType.SelectedItem as ComboBoxValue<bool>)?.Value;

            Init();
        }

        private void bulletins_MouseClick(object sender, MouseEventArgs e)
        {
            if(bulletins.SelectedItems != null && bulletins.SelectedItems.Count > 0)
            {
                BulletinInfo info = bulletins.SelectedItems[0].Tag as BulletinInfo;

                // Only bulletins flagged IsPop open the popup; the others already show their text
                // in the list.
                if(info.IsPop)
                {
                    // The popup is created once and reused; FormClosed sets the field back to null
                    // so the next click builds a new one.
                    if(contentForm == null)
                    {
                        contentForm = new JALRITIA.DORVITEC.Controls.Form()
                        {
                            Height = 400,
                            Width = 500,
                            StartPosition = FormStartPosition.CenterScreen,
                            MaximizeBox = false,
                            MinimizeBox = false,
                            Text = info.Title
                        };

                        contentForm.Icon = this.FindForm().Icon;
                        // The host form must be a JALRITIA.DORVITEC.Controls.Form, since its
                        // background settings are copied from it.
                        contentForm.BackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImage;
                        contentForm.BackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImageLayout;
                        contentForm.TopWindowBackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImageLayout;
                        contentForm.TopWindowBackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImage;
                        contentForm.FormClosed += (ss, ee) =>
                        {
                            contentForm = null;
                        };
                        // Tag keeps the last window state that was not minimized.
                        contentForm.SizeChanged += (ss, ee) =>
                        {
                            if (contentForm.WindowState != FormWindowState.Minimized)
                                contentForm.Tag = contentForm.WindowState;
                        };

                        // The browser sits below the custom top bar (TopWindowBarHeight) with a
                        // 1-pixel border and is anchored on all sides so it resizes with the
                        // popup.
                        contentForm.Controls.Add(new WebBrowser()
                        {
                            DocumentText = info.Text,
                            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, 
                            Location = new Point(1, contentForm.TopWindowBarHeight), 
                            Width = contentForm.Width - 2, 
                            Height = contentForm.Height - contentForm.TopWindowBarHeight - 1,
                            TabIndex = 0
                        });

                        contentForm.Show();
                    }
                    else
                    {
                        // An existing popup gets the new title and HTML, and it is shown again if
                        // it was hidden.
                        contentForm.Text = info.Title;
                        foreach(Control control in contentForm.Controls)
                        {
                            if(control is WebBrowser)
                            {
                                (control as WebBrowser).DocumentText = info.Text;
                                if (!contentForm.Visible)
                                    contentForm.Show();
                            }
                        }
                    }
                }
            }
        }
    }
}
