/*
 * A WinForms page that lists the spot bills handed to its constructor and lets the user pick one
 * to import. Each activation queues a refill of the list view on its own thread, and each
 * deactivation empties it. Rows are built by looking up each bill's contract and goods through the
 * inherited Datas property, and each row carries its bill in Tag. Import raises Confirmed with the
 * first selected bill and then closes the hosting form, while Close only closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 卖出现货入库页面
    /// </summary>
    public class PositionSpotInPageT5 : TradeControl
    {
        /// <summary>
        /// Set on each activation by an as-cast, so it is null when the activation data is some
        /// other type.
        /// </summary>
        private Datas datas;
        /// <summary>
        /// The constructor replaces this empty list with the caller's list, which may be null;
        /// OnActive treats null like an empty list.
        /// </summary>
        private List<SpotInInfo> spotInInfos = new List<SpotInInfo>();

        private DoubleBufferedListView lvSpotInfo;
        private Button btnSpotIn;
        private Label lblInfo;
        private Button btnClose;

        /// <summary>
        /// InitializeComponent never creates this, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 确定操作
        /// </summary>
        public event EventHandler<DataEventArgs<SpotInInfo>> Confirmed;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PositionSpotInPageT5(List<SpotInInfo> infos)
        {
            // This must come first, because the list view field is created inside
            // InitializeComponent and the lines below would otherwise find it null.
            InitializeComponent();
            // Column 3 is the importable-quantity column, so it sorts by number rather than text.
            // This relies on the subitem order in CreateItems.
            lvSpotInfo.SetColumnComparer(lvSpotInfo.NumberComparer, new int[] { 3 });
            lvSpotInfo.UnSortBottomRows = 0;
            // These override the values InitializeComponent assigns, so they must stay after that
            // call.
            lvSpotInfo.IsAbsoluteUI = true;
            // The caller's list is kept by reference and read again at each activation.
            this.spotInInfos = infos;
        }

        /// <summary>
        /// 当页面被激活时触发的事件
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            // The base activation runs before the field is set and before the fill is queued.
            base.OnActive(sender, messageSender, datas, events);
            this.datas = datas as Datas;
            // Filling is queued on the list view's thread. The Action argument is unused, and the
            // object only fills the parameter.
            this.lvSpotInfo.BeginInvoke(new Action<object>((o) =>
            {
                // Clearing first keeps a repeated activation from adding the bills twice.
                this.lvSpotInfo.Items.Clear();
                if (spotInInfos != null && spotInInfos.Count > 0)
                {
                    // The copy lets CreateItems take an array, and rows follow the list's order.
                    var items = CreateItems(spotInInfos.ToArray());
                    // If every bill has a quantity of zero or less, CreateItems returns an empty
                    // array, so no rows are added and the label is left unchanged.
                    if (items != null && items.Length > 0) this.lvSpotInfo.Items.AddRange(items);
                }
                else
                {
                    this.lblInfo.Text = "没有可以导入的现货提单！";
                }
            }), new object());
        }        
        
        /// <summary>
        /// 当页面失去激活时触发的事件
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // No data is lost here, since the next activation rebuilds the rows from spotInInfos.
            this.lvSpotInfo.ClearItems();
        }

        /// <summary>
        /// A true direction gives the "can sell" text and false gives "can buy", while CreateItems
        /// colours true rows with the buy colour.
        /// </summary>
        private string ParseBuyDirection(bool buyDirection)
        {
            return buyDirection ? "可卖" : "可买";
        }

        /// <summary>
        /// This returns an empty array, never null, for null or empty input. For example, bills
        /// with quantities 5, 0 and 3 produce two rows.
        /// </summary>
        private ListViewItem[] CreateItems(SpotInInfo[] infos)
        {
            List<ListViewItem> items = new List<ListViewItem>();
            if (infos != null && infos.Length > 0)
            {
                foreach (var info in infos)
                {
                    // Bills with zero or negative quantity are not listed.
                    if (info.SpotMatchQtt <= 0) continue;
                    // The contract is keyed by the local exchange id and the bill's contract id,
                    // and its GoodsId then selects the goods whose name fills the first column.
                    var contractInfo = this.Datas.ContractItems[this.Datas.LocalExchange.ExchangeId, info.ContractId];
                    var goodsInfo = this.Datas.GoodsItems[contractInfo.GoodsId];
                    // Subitem order must match the columns: goods, delivery month, direction,
                    // quantity.
                    ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[]
                                   {
                                       new ListViewItem.ListViewSubItem(){ Text = goodsInfo.GoodsName, Name = "GoodsName"}, // 品名
                                       new ListViewItem.ListViewSubItem(){ Text = contractInfo.DeliveryMonth.ToString(), Name = "DeliveryMonth"}, // 交割期
                                       new ListViewItem.ListViewSubItem(){ Text = this.ParseBuyDirection(info.BuyDirection), Name = "BuyDirection"}, // 可买/可卖
                                       new ListViewItem.ListViewSubItem(){ Text = info.SpotMatchQtt.ToString(), Name = "SpotMatchQtt"}, // 总量
                                   }, 0)
                    {
                        // btnSpotIn_Click reads the chosen bill back from Tag.
                        Tag = info,
                        ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
                    };
                    items.Add(item);
                };
            }
            return items.ToArray();
        }

        private void btnSpotIn_Click(object sender, EventArgs e)
        {
            SpotInInfo selectedItem = null;
            // Only the first selected row is used, and selectedItem is assigned inside the
            // condition.
            if (this.lvSpotInfo.SelectedItems == null || this.lvSpotInfo.SelectedItems.Count <= 0 || (selectedItem = this.lvSpotInfo.SelectedItems[0].Tag as SpotInInfo) == null)
            {
                // The event is not raised and the form stays open, so the user can choose again.
                JALRITIA.DORVITEC.Controls.MessageBox.Show("请选择需要导入的现货提单!", "提示", MessageBoxIcon.Asterisk, new string[] { "确定" });
                return;
            }
            // Subscribers run before the form closes.
            if (this.Confirmed != null) this.Confirmed(sender, new DataEventArgs<SpotInInfo>(selectedItem));
            // The form is closed only after every Confirmed handler has returned.
            this.FindForm().Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing here never raises Confirmed.
            this.FindForm().Close();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Six column headers are configured, but only four are added, in the order goods, delivery
        /// month, buy/sell and importable quantity. Index 3 is therefore the quantity column that
        /// the constructor sorts by number.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.lblInfo = new Label();
            this.btnSpotIn = new Button();
            this.lvSpotInfo = new DoubleBufferedListView();
            ColumnHeader columnHeader6 = new ColumnHeader();
            ColumnHeader columnHeader1 = new ColumnHeader();
            ColumnHeader columnHeader3 = new ColumnHeader();
            ColumnHeader columnHeader7 = new ColumnHeader();
            Panel panel1 = new Panel();
            ColumnHeader columnHeader18 = new ColumnHeader();
            ColumnHeader columnHeader2 = new ColumnHeader();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "总量";
            columnHeader6.Width = 80;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "交割期";
            columnHeader1.Width = 129;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "买/卖";
            columnHeader3.Width = 90;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "品种";
            columnHeader7.Width = 91;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.btnClose);
            panel1.Controls.Add(this.lblInfo);
            panel1.Controls.Add(this.btnSpotIn);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 273);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(522, 27);
            panel1.TabIndex = 6;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(443, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 25);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = DockStyle.Left;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(186, 27);
            this.lblInfo.TabIndex = 9;
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSpotIn
            // 
            this.btnSpotIn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSpotIn.Location = new Point(362, 1);
            this.btnSpotIn.Name = "btnSpotIn";
            this.btnSpotIn.Size = new Size(80, 25);
            this.btnSpotIn.TabIndex = 8;
            this.btnSpotIn.Text = "提单导入";
            this.btnSpotIn.UseVisualStyleBackColor = true;
            this.btnSpotIn.Click += new EventHandler(this.btnSpotIn_Click);
            // 
            // lvSpotInfo
            // 
            this.lvSpotInfo.AllowColumnReorder = true;
            this.lvSpotInfo.Columns.AddRange(new ColumnHeader[] {
                columnHeader7,
                columnHeader1,
                columnHeader3,
                columnHeader18});
            this.lvSpotInfo.Dock = DockStyle.Fill;
            this.lvSpotInfo.FullRowSelect = true;
            this.lvSpotInfo.GridLines = true;
            this.lvSpotInfo.HideSelection = false;
            this.lvSpotInfo.IsAbsoluteUI = false;
            this.lvSpotInfo.Location = new Point(0, 0);
            this.lvSpotInfo.Margin = new Padding(0);
            this.lvSpotInfo.Name = "lvSpotInfo";
            this.lvSpotInfo.ShowItemToolTips = true;
            this.lvSpotInfo.Size = new Size(522, 273);
            this.lvSpotInfo.SortBaseColumns = null;
            this.lvSpotInfo.SortedAble = true;
            this.lvSpotInfo.TabIndex = 7;
            this.lvSpotInfo.TabStop = false;
            this.lvSpotInfo.UnSortBottomRows = 0;
            this.lvSpotInfo.UseCompatibleStateImageBehavior = false;
            this.lvSpotInfo.View = View.Details;
            // 
            // columnHeader18
            // 
            columnHeader18.Name = "columnHeader18";
            columnHeader18.Text = "可导入数量";
            columnHeader18.Width = 110;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "定金/仓单";
            columnHeader2.Width = 80;
            // 
            // PositionSpotInPageT5
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvSpotInfo);
            this.Controls.Add(panel1);
            this.Margin = new Padding(0);
            this.Name = "PositionSpotInPageT5";
            this.Size = new Size(522, 300);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
