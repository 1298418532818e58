/*
 * A WinForms control that shows a header row and 20 data rows of four cells (direction, price,
 * quantity, delivery month) under a top contract-name label, plus a double-buffered label class
 * that paints its own text. A background thread wakes about once per second, takes the current
 * QuotationInfo under a lock on the control, and raises RefreshRequested with it on that thread.
 * Callers answer by passing order rows to RefreshOrderDetails, which queues the work to the UI
 * thread, where the grid is filled or blanked. Clicks on the latest price or quantity labels
 * become ItemClicked events carrying a flagged type code and the exchange and contract taken from
 * Tag. Contract names come from dicGoodsContracts, keyed by exchange id, a NUL character and
 * contract id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using JALRITIA.DORVITEC.Controls;
using System.Windows.Forms;
using ColorKey = JALRITIA.DORVITEC.Trade.Quotation.Colors;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class ContractQuotationList : DORVITECControl
    {
        /// <summary>
        /// Latest-value caption, price and quantity labels; the constructor creates them and the
        /// Colors setter recolours them, and clicks on the price and quantity ones lead to
        /// ItemClicked.
        /// </summary>
        private Label newLabel;
        private Label newPrice;
        private Label newQtt;
        private Label splitup;
        private Label splitdown;
        private TableLayoutPanel panel;
        /// <summary>
        /// Worker thread running DoRefresh; Dispose joins it or aborts it.
        /// </summary>
        private Thread timer;
        private List<Label[]> buy = new List<Label[]>();
        private List<Label[]> sell = new List<Label[]>();
        
        private IColors colors;

        /// <summary>
        /// Raised on the UI thread when a latest price or quantity label holding a value is
        /// clicked; the type code is the row type plus 0x100000 for a price or 0x200000 for a
        /// quantity.
        /// </summary>
        public event EventHandler<ContractQuotationEventArgs> ItemClicked;
        
        public IColors Colors
        {
            get { return colors; }
            // Setting the palette recolours only the three latest-value labels; grid cells get
            // colours the next time OnQuotationChanged or Init writes them.
            set
            {
                colors = value;
                this.newLabel.ForeColor = this.Colors[ColorKey.White];
                this.newPrice.ForeColor = this.Colors[ColorKey.White];
                this.newQtt.ForeColor = this.Colors[ColorKey.White];
            }
        }
        /// <summary>
        /// Stays unsignalled in normal running, so each DoRefresh wait lasts the full
        /// WAIT_INTERVAL; Dispose sets it to end the wait early, and DoRefresh resets it after each
        /// wake.
        /// </summary>
        private ManualResetEvent mre = new ManualResetEvent(false);

        public ContractQuotationList()
        {
            // Runs first so contractName exists before InitControls or any update touches it.
            InitializeComponent();
            
            Control.CheckForIllegalCrossThreadCalls = false;
            // Assigned to the field, not the Colors property, because the property setter writes
            // to newLabel, which is still null at this point.
            this.colors = new DefaultColors();
            this.newLabel = new Label { TextAlign = ContentAlignment.MiddleRight, ForeColor = this.Colors[ColorKey.White], Text = "最新", Dock = DockStyle.Fill }; 
            this.newPrice = new DrawingLabel { ForeColor = this.Colors[ColorKey.White], Text = "-", Dock = DockStyle.Fill };
            this.newPrice.Click += new EventHandler(NewPrice_Click);
            this.newQtt = new DrawingLabel { ForeColor = this.Colors[ColorKey.White], Text = "-", Dock = DockStyle.Fill };
            this.newQtt.Click += new EventHandler(NewQtt_Click);
            this.splitup = new Label { BackColor = this.Colors[ColorKey.Red], Dock = DockStyle.Fill };
            this.splitdown = new Label { BackColor = this.Colors[ColorKey.Red], Dock = DockStyle.Fill };

            RefreshInterval = 500;
            // A background thread does not keep the process alive after the UI closes; it starts
            // before InitControls builds the grid, and DoRefresh itself touches no labels.
            this.timer = new Thread(DoRefresh) {
                IsBackground = true, 
                Name = "MainQuotationRefreshDemo", 
                Priority = ThreadPriority.Highest
            };
            this.timer.Start();
            InitControls();
        }

        void NewQtt_Click(object sender, EventArgs e)
        {
            FireQtyClick(RowType.NEW, this.newQtt.Text, 0);
        }

        void NewPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.NEW, this.newPrice.Text, 0);
        }

        /// <summary>
        /// A "-" placeholder means the label holds no value, so no event is raised; any other text
        /// must parse as a whole number or long.Parse throws.
        /// </summary>
        private void FireQtyClick(RowType type, string qty, int level)
        {
            if(qty.Equals("-")) return;
            FireClick((int)type | 0x200000, long.Parse(qty), level);
        }

        /// <summary>
        /// Same placeholder rule as FireQtyClick; the display text is turned into its stored long
        /// form by MoneyTransfer.DisplayToStorage and tagged with 0x100000.
        /// </summary>
        private void FirePriceClick(RowType type, string value, int level)
        {
            if (value.Equals("-")) return;
            FireClick((int)type | 0x100000, MoneyTransfer.DisplayToStorage(value), level);
        }
  
        /// <summary>
        /// Exchange and contract come from the QuotationInfo kept in Tag, which only
        /// OnQuotationChanged(QuotationInfo, QuotationInfo) assigns.
        /// </summary>
        private void FireClick(int type, long value, int level)
        {
            if (this.ItemClicked != null)
            {                
                QuotationInfo info = this.Tag as QuotationInfo;
                ItemClicked(this, new ContractQuotationEventArgs(info.ExchangeId, info.ContractId, type, value, level));
            }
        }

        [DefaultValue(500)]
        public int RefreshInterval { get; set; }

        /// <summary>
        /// Compares only the price and quantity entries (indexes 0 and 1) of each level, walking
        /// l1's length; the QuotationInfo overload checks that both arrays have the same length
        /// before calling it, so l2 is indexed in range there.
        /// </summary>
        private static bool Equals(long[][] l1, long[][] l2)
        {
            for (int i = 0; i < l1.Length; i++)
            {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1])
                    return false; ;
            }
            return true;
        }

        /// <summary>
        /// The scalar and length checks run first; the per-level comparison runs only when they all
        /// match.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            bool rtn = q1.ExchangeId.Equals(q2.ExchangeId) &&
                q1.ContractId.Equals(q2.ContractId) &&
                q1.Buy.Length == q2.Buy.Length &&
                q1.Sell.Length == q2.Sell.Length &&
                q1.New == q2.New &&
                q1.Qtt == q2.Qtt &&
                q1.Volume == q2.Volume &&
                q1.Position == q2.Position &&
                q1.UpLimit == q2.UpLimit &&
                q1.DownLimit == q2.DownLimit;

            if(rtn)
                rtn = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            return rtn;
        }

        /// <summary>
        /// Each pass waits up to WAIT_INTERVAL (1000 ms) or until Dispose sets mre. It then copies
        /// QuotationInfo and resets the event under the same lock the setter uses, and raises
        /// RefreshRequested outside the lock on this worker thread, so handlers must move any UI
        /// work to the UI thread, as RefreshOrderDetails does.
        /// </summary>
        private void DoRefresh()
        {
            while (!this.Disposing && !this.IsDisposed)
            {
                mre.WaitOne(WAIT_INTERVAL, false); 

                QuotationInfo info; 

                lock (this) { 
                    info = this.QuotationInfo ; 

                    mre.Reset ( ) ; 
                }

                if(this.RefreshRequested != null) {
					DataEventArgs<QuotationInfo> eArgs = new DataEventArgs<QuotationInfo>(info);
                    RefreshRequested(this, eArgs);
				}
            }
        }

        /// <summary>
        /// Creates rowsCount × columnCount (21 × 4 = 84) labels in row-major order; label j*4+k
        /// sits in column k and panel row j+1, because panel row 0 is a zero-height spacer.
        /// </summary>
        private void InitControls()
        {
            float rowheight;

            for (int i = 0; i < this.rowsCount; i++)
            {
                for (int j = 0; j < this.columnCount; j++)
                {
                    this.lbls.Add(new DrawingLabel { ForeColor = this.Colors[ColorKey.White], Text = "", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
                }
            }

            this.panel = new TableLayoutPanel();
            this.panel.Dock = DockStyle.Fill;
            this.panel.RowCount = this.rowsCount + 1;
            this.panel.ColumnCount = this.columnCount;
            this.panel.ColumnCount = columnCount;
            // Column widths: 35 px for direction, 58% and 42% of the remaining width for price and
            // quantity, and 60 px for delivery month.
            this.panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35));
            this.panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58));
            this.panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42));
            this.panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));

            rowheight = 20 ; 

            // Zero-height first row, so the header labels start in panel row 1, followed by 21
            // rows of 20 px.
            this.panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0));
            for (int i = 0; i < this.rowsCount; i++)
            {
                this.panel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowheight));
            }

            for (int j = 0; j < this.rowsCount; j++)
            {
                for (int k = 0; k < this.columnCount; k++)
                {
                    panel.Controls.Add(this.lbls[j * this.columnCount + k], k, j+1);
                }
            }
            // Label 0 stays blank; labels 1 to 3 carry the bold header captions, and data row i
            // uses labels (i+1)*4 to (i+1)*4+3.
            this.lbls[1].Text = "价格";
            this.lbls[2].Text = "数量";
            this.lbls[3].Text = "交割月";
            this.lbls[1].Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);
            this.lbls[2].Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);
            this.lbls[3].Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);

            // 21 rows × 30 px gives a height of 630 px.
            this.Height = this.rowsCount * 30;
            this.Controls.Add(panel);
            // Index 0 puts the panel at the top of the z-order; WinForms docks controls in reverse
            // z-order, so the Fill panel takes the space left below the Top-docked contractName.
            this.Controls.SetChildIndex(panel, 0);
        }

        /// <summary>
        /// Number of data rows without the header: 21 - 1 = 20.
        /// </summary>
        public int RowCount
        {
            get { return this.rowsCount - 1; }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        
        private QuotationInfo quo;

        /// <summary>
        /// The setter takes the same lock on this that DoRefresh takes, so the worker reads either
        /// the old reference or the new one; the getter takes no lock.
        /// </summary>
        public QuotationInfo QuotationInfo
        {
            get { return quo; }
            set 
            {
                Monitor.Enter(this); 
                try {
                    quo = value; 
                } finally { 
                    Monitor.Exit(this) ; 
                }
            }
        }

        QuotationInfo old;
        /// <summary>
        /// Longest wait of one DoRefresh pass, in milliseconds.
        /// </summary>
        private const int WAIT_INTERVAL = 1000;


        /// <summary>
        /// Reads the last four characters as a two-digit year and then a month, e.g. "ab2405" gives
        /// 24年05月; null, empty or shorter ids give an empty string.
        /// </summary>
        private string ParseDeliveryPlace(string contractId)
        {
            string rtn = string.Empty;
            if (!string.IsNullOrEmpty(contractId) && contractId.Length >= 4)
                rtn = string.Format("{0}年{1}月", contractId.Substring(contractId.Length - 4, 2), contractId.Substring(contractId.Length - 2, 2));
            return rtn;
        }

        /// <summary>
        /// Each of the 20 data rows draws a fresh random cell number in 1..19 (Random.Next excludes
        /// its upper bound); cell / 5 gives a band and cell % 5 a level. For example, cell 7 gives
        /// band 1, which is odd and so a sell band, and level 2, which reads Sell[2].
        /// </summary>
        private void OnQuotationChanged(QuotationInfo info , QuotationInfo infoOld)
        {
            if (info == null)
                return;

            string gname = string.Empty;
            // The key has the same form as ContractInfo.Key; when the key is missing, the name
            // stays empty.
            if (info != null && this.dicGoodsContracts.ContainsKey(info.ExchangeId + "\0" + info.ContractId))
                gname = this.dicGoodsContracts[info.ExchangeId + "\0" + info.ContractId].GoodsName;
            this.contractName.Text = gname;
            this.contractName.ForeColor = this.Colors[ColorKey.Gold];

            this.lbls[1].ForeColor = this.Colors[ColorKey.White];
            this.lbls[2].ForeColor = this.Colors[ColorKey.White];
            this.lbls[3].ForeColor = this.Colors[ColorKey.White];
            
            int rows = this.rowsCount - 1;
            Random r = new Random();
            for (int i = 0; i < rows; i++)
            {
                int cell = r.Next(1, rows);
                int row = cell/5; /*奇数为卖出方向 偶数为买入方向*/
                int column = cell%5;

                String direction = "-";
                long price = 0;
                long qty = 0;
                Color cr = this.Colors[ColorKey.White];
                if (row % 2 == 0)
                {
                    if (info != null && column < info.Buy.Length)
                    {
                        price = info.Buy[column][0] ; 
                        // With a nonzero Qtt the quantity is reduced modulo Qtt, but an exact
                        // multiple shows Qtt itself: 25 with Qtt 10 gives 5, and 30 gives 10. A
                        // Qtt of 0 uses the raw quantity and skips the division.
                        if (info.Qtt == 0)
                            qty = info.Buy[column][1];
                        else
                            qty = info.Buy[column][1] % info.Qtt == 0 ? info.Qtt : info.Buy[column][1] % info.Qtt;
                        // The colour comes from XColors.Get, which compares the level price with
                        // BasePrice.
                        cr = XColors.Get(this.Colors, info.BasePrice, info.Buy[column][0]);
                        direction = "买入";
                    }
                }
                else
                {
                    if (info != null && column < info.Sell.Length)
                    {
                        price = info.Sell [ column ] [ 0 ] ; 
                        if (info.Qtt == 0)
                            qty = info.Sell[column][1];
                        else
                            qty = info.Sell[column][1] % info.Qtt == 0 ? info.Qtt : info.Sell[column][1] % info.Qtt;
                        cr = XColors.Get(this.Colors, info.BasePrice, info.Sell[column][0]);
                        direction = "卖出";
                    }
                }
                // When the chosen level is missing or zero, the row falls back to the top buy
                // level and then the top sell level. Each fallback is skipped when that side has
                // no levels.
                if ((price == 0 || qty == 0) && info.Buy.Length > 0)
                {
                    price = info.Buy[0][0];
                    if (info.Qtt == 0)
                        qty = info.Buy[0][1];
                    else
                        qty = info.Buy[0][1] % info.Qtt == 0 ? info.Qtt : info.Buy[0][1] % info.Qtt;
                }
                if ((price == 0 || qty == 0) && info.Sell.Length > 0)
                {
                    price = info.Sell[0][0];
                    if (info.Qtt == 0)
                        qty = info.Sell[0][1];
                    else
                        qty = info.Sell[0][1] % info.Qtt == 0 ? info.Qtt : info.Sell[0][1] % info.Qtt;
                }

                // Writes data row i+1, past the header; a zero price blanks all four cells with
                // "-", and ParseDeliveryPlace fills the month column.
                this.lbls[(i + 1) * this.columnCount].Text = price == 0 ? "-" : direction;
                this.lbls[(i + 1) * this.columnCount].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 1].Text = price == 0 ? "-" : MoneyTransfer.AsPrice(price, info.PriceDecimalPlaces);
                this.lbls[(i + 1) * this.columnCount + 1].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 2].Text = price == 0 ? "-" : qty.ToString();
                this.lbls[(i + 1) * this.columnCount + 2].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 3].Text = price == 0 ? "-" : ParseDeliveryPlace(info.ContractId);
                this.lbls[(i + 1) * this.columnCount + 3].ForeColor = cr;
            }
            // Kept for FireClick, which reads the exchange and contract from Tag.
            this.Tag = info;

        }

        /// <summary>
        /// Raised on the DoRefresh worker thread with the latest QuotationInfo snapshot, which is
        /// null until something is assigned.
        /// </summary>
        public event EventHandler<DataEventArgs<QuotationInfo>> RefreshRequested;


        /// <summary>
        /// Callable from any thread: the update is queued to the UI thread with BeginInvoke, but
        /// before the window handle exists the call does nothing and the data is dropped.
        /// </summary>
        public void RefreshOrderDetails(QuotationOrderInfo[] infos)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action<DataEventArgs<QuotationOrderInfo[]>>((qs) =>
                {
                    OnQuotationChanged(qs.Data);
                }), new DataEventArgs<QuotationOrderInfo[]>(infos));
        }


        /// <summary>
        /// Blanks every data row: with direction null, price and qty 0 and month empty, every
        /// conditional picks "-" and white, and the contract name shows "-".
        /// </summary>
        private void Init()
        {
            int rows = this.rowsCount - 1;
            this.contractName.Text = "-";
            this.contractName.ForeColor = this.Colors[ColorKey.Gold];

            this.lbls[1].ForeColor = this.Colors[ColorKey.White];
            this.lbls[2].ForeColor = this.Colors[ColorKey.White];
            this.lbls[3].ForeColor = this.Colors[ColorKey.White];
            bool? direction = null;
            long price = 0;
            long qty = 0;
            string month = string.Empty;
            Color cr = direction == null ? this.Colors[ColorKey.White] : (direction == true ? this.Colors[ColorKey.Red] : this.Colors[ColorKey.Green]);
            for (int i = 0; i < rows; i++)
            {
                this.lbls[(i + 1) * this.columnCount].Text = direction == null ? "-" : (direction == true ? "买入" : "卖出");
                this.lbls[(i + 1) * this.columnCount].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 1].Text = price == 0 ? "-" : MoneyTransfer.AsPrice(price, 2);
                this.lbls[(i + 1) * this.columnCount + 1].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 2].Text = qty == 0 ? "-" : qty.ToString();
                this.lbls[(i + 1) * this.columnCount + 2].ForeColor = cr;
                this.lbls[(i + 1) * this.columnCount + 3].Text = string.IsNullOrEmpty(month) ? "-" : month;
                this.lbls[(i + 1) * this.columnCount + 3].ForeColor = cr;
            }
        }
        /// <summary>
        /// Null or empty input blanks the grid through Init. Otherwise the name comes from the
        /// first order's key, and order i fills data row i+1. Rows after the last order get
        /// placeholders, and orders beyond the 20 data rows are not shown.
        /// </summary>
        private void OnQuotationChanged(QuotationOrderInfo[] infos)
        {
            if (infos == null || infos.Length == 0)
            {
                Init();
            }
            else
            {
                int totalCount = this.rowsCount - 1;

                string gname = string.Empty;
                if (this.dicGoodsContracts.ContainsKey(infos[0].ExchangeId + "\0" + infos[0].ContractId))
                    gname = this.dicGoodsContracts[infos[0].ExchangeId + "\0" + infos[0].ContractId].GoodsName;
                this.contractName.Text = gname;
                this.contractName.ForeColor = this.Colors[ColorKey.Gold];

                this.lbls[1].ForeColor = this.Colors[ColorKey.White];
                this.lbls[2].ForeColor = this.Colors[ColorKey.White];
                this.lbls[3].ForeColor = this.Colors[ColorKey.White];
                for (int i = 0; i < totalCount; i++)
                {
                    //委托买卖方向，委托价格，委托剩余数量
                    bool? direction = i >= infos.Length ? (bool?)null : infos[i].BuyDirection;
                    long price = i < infos.Length ? infos[i].OrderPrice : 0;
                    long qty = i < infos.Length ? infos[i].LeftQtt : 0;
                    string month = i < infos.Length ? infos[i].DeliveryMonth : string.Empty;
                    // Buy rows are red, sell rows green and empty rows white; prices here always
                    // use two decimal places.
                    Color cr = direction == null ? this.Colors[ColorKey.White] : (direction == true ? this.Colors[ColorKey.Red] : this.Colors[ColorKey.Green]);
                    this.lbls[(i + 1) * this.columnCount].Text = direction == null ? "-" : (direction == true ? "买入" : "卖出");
                    this.lbls[(i + 1) * this.columnCount].ForeColor = cr;
                    this.lbls[(i + 1) * this.columnCount + 1].Text = price == 0 ? "-" : MoneyTransfer.AsPrice(price, 2);
                    this.lbls[(i + 1) * this.columnCount + 1].ForeColor = cr;
                    this.lbls[(i + 1) * this.columnCount + 2].Text = qty == 0 ? "-" : qty.ToString();
                    this.lbls[(i + 1) * this.columnCount + 2].ForeColor = cr;
                    this.lbls[(i + 1) * this.columnCount + 3].Text = string.IsNullOrEmpty(month) ? "-" : month;
                    this.lbls[(i + 1) * this.columnCount + 3].ForeColor = cr;
                }
            }
        }

        /// <summary>
        /// Signals mre so the DoRefresh wait returns at once, then gives the thread 10 ms to end
        /// and aborts it if it has not. The event is closed only after that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            this.mre.Set();
            if (!this.timer.Join(10))
                this.timer.Abort();
            this.mre.Close();
            base.Dispose(disposing);
        }
        private IContainer components = null;

        /// <summary>
        /// All grid labels in row-major order, four per row; index r*4+c is row r, column c, and
        /// row 0 is the header.
        /// </summary>
        private List<DrawingLabel> lbls = new List<DrawingLabel>();
        private int columnCount = 4;
        /// <summary>
        /// One header row plus 20 data rows.
        /// </summary>
        private int rowsCount = 21;

        /// <summary>
        /// 合约名称的label
        /// </summary>
        private DrawingLabel contractName;

        /// <summary>
        /// 保存品种下各个合约对应的名称
        /// </summary>
        public Dictionary<string, GoodsInfo> dicGoodsContracts = new Dictionary<string, GoodsInfo>();

        private void InitializeComponent()
        {
            this.contractName = new DrawingLabel();

            // 
            // contractName
            // 
            this.contractName.Dock = DockStyle.Top;
            this.contractName.Font = new System.Drawing.Font("Microsoft YaHei", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contractName.ForeColor = System.Drawing.Color.Gold;
            this.contractName.Location = new System.Drawing.Point(0, 0);
            this.contractName.Margin = new System.Windows.Forms.Padding(0);
            this.contractName.Name = "contractName";
            this.contractName.Size = new System.Drawing.Size(260, 20);
            this.contractName.TabIndex = 8;
            this.contractName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Controls.Add(this.contractName);

            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Width = 260 ; 
            this.Height = 260 ;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ContractQuotationList";
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// A Label that paints its own text with double buffering, so cells that are rewritten often
    /// flicker less.
    /// </summary>
    public class DrawingLabel : Label
    {
        public DrawingLabel()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Replaces Label's text painting: base.OnPaint is not called, so the text is drawn from
        /// the top-left corner in ForeColor whatever TextAlign is set.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            // The brush is created and disposed on every paint.
            using (var brush = new SolidBrush(this.ForeColor)) e.Graphics.DrawString(this.text, this.Font, brush, new PointF(0, 0));
        }

        // Starts empty, not null: Mono cannot create the label's window with a null caption.
        string text = string.Empty;
        /// <summary>
        /// Setting the text stores it in the private field and repaints the label, without passing
        /// it on to the base Label.Text.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                this.Invalidate();
            }
        }
    }
}
