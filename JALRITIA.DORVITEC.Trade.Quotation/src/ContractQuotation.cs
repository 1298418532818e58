/*
 * Shows a live quote for one contract: a depth grid with sell levels on top, the latest price row
 * in the middle and buy levels below, over a fixed summary table of high, low, limits, average,
 * change, volume and position. A background thread polls QuotationInfo. It compares each new quote
 * with the last one it displayed and, only when they differ, calls Invoke to run
 * OnQuotationChanged on the UI thread. OnQuotationChanged calls LevelInit to rebuild the grid when
 * the number of levels changes, fills in texts and colors, and stores the quote in Tag. Clicks on
 * prices or quantities become ItemClicked events built from Tag, a typed code, the stored value
 * and the depth level.
 */
using JALRITIA.DORVITEC.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuotationColors = JALRITIA.DORVITEC.Trade.Quotation.Colors;

namespace JALRITIA.DORVITEC.Trade.Quotation {
    public class ContractQuotation : DORVITECControl {

        /// <summary>
        /// The latest-price caption, price and quantity labels are created once and re-added to
        /// every grid that LevelInit builds, so the same instances move from the old panel to the
        /// new one.
        /// </summary>
        private Label newLabel;
        private Label newPrice;
        private Label newQtt;
        /// <summary>
        /// Separator bars around the latest row. The 1-pixel absolute row styles in LevelInit give
        /// them their height.
        /// </summary>
        private Label splitup;
        private Label splitdown;
        /// <summary>
        /// The current depth grid. LevelInit removes it and replaces it whenever the level counts
        /// change.
        /// </summary>
        private TableLayoutPanel panel;

        #region 价格、数量请求。
        /// <summary>
        /// 当用户选中了表格的价格、数量是触发的系统。
        /// </summary>
        public event EventHandler<ContractQuotationEventArgs> ItemClicked;
        #endregion

        #region 刷新请求机制。
        /// <summary>
        /// 用于初始换刷新请求的过程。
        /// </summary>
        private Thread timer;
        /// <summary>
        /// 页面中出现价格数量使用的
        /// </summary>
        private IColors colors;

        /// <summary>
        /// The setter indexes the new palette at once, so assigning null throws. The depth cells
        /// are not recolored here; OnQuotationChanged recolors their prices and volumes on each
        /// update.
        /// </summary>
        public IColors Colors {
            get {
                return colors;
            }
            set {
                colors = value;

                newLabel.ForeColor = this.Colors[QuotationColors.White];
                newPrice.ForeColor = this.Colors[QuotationColors.White];
                newQtt.ForeColor = this.Colors[QuotationColors.White];

                highPrice.ForeColor = this.Colors[QuotationColors.White];
                lowPrice.ForeColor = this.Colors[QuotationColors.White];

                // Captions are found by the names assigned in InitializeComponent. If either a
                // caption or the panel is renamed, the Controls lookup returns null and the
                // chained access throws.
                this.Controls["tableLayoutPanel2"].Controls["label11"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label12"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label13"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label14"].ForeColor = this.Colors[QuotationColors.White];

                this.Controls["tableLayoutPanel2"].Controls["label15"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label16"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label17"].ForeColor = this.Colors[QuotationColors.White];
                this.Controls["tableLayoutPanel2"].Controls["label18"].ForeColor = this.Colors[QuotationColors.White];

                highLimitPrice.ForeColor = this.Colors[QuotationColors.Red];
                lowLimitPrice.ForeColor = this.Colors[QuotationColors.Green];
                averagePrice.ForeColor = this.Colors[QuotationColors.White];
                changePersent.ForeColor = this.Colors[QuotationColors.White];
                dealQtt.ForeColor = this.Colors[QuotationColors.Red];
                positionQtt.ForeColor = this.Colors[QuotationColors.White];

                contractName.ForeColor = this.Colors[QuotationColors.Gold];
            }
        }
        /// <summary>
        /// InitializeComponent has to run first because later lines set properties on the summary
        /// labels it creates. The colors must be set before any label reads this.Colors. The thread
        /// starts last, once every field it touches exists. The depth grid is not built until the
        /// first quote arrives.
        /// </summary>
        public ContractQuotation() {
            InitializeComponent();

            Control.CheckForIllegalCrossThreadCalls = false;

            colors = new DefaultColors();

            newLabel = new Label() {
                TextAlign = ContentAlignment.MiddleRight,
                ForeColor = this.Colors[QuotationColors.White],
                Text = "最新", Dock = DockStyle.Fill,
            };

            // The latest price and quantity raise ItemClicked with level 0, like the summary
            // cells.
            newPrice = new DrawingLabel() {
                ForeColor = this.Colors[QuotationColors.White],
                Text = "-", Dock = DockStyle.Fill,
            };
            newPrice.Click += NewPrice_Click;

            newQtt = new DrawingLabel() {
                ForeColor = this.Colors[QuotationColors.White],
                Text = "-", Dock = DockStyle.Fill,
            };
            newQtt.Click += NewQtt_Click;

            splitup = new Label() {
                BackColor = this.Colors[QuotationColors.Red],
                Dock = DockStyle.Fill,
            };
            splitdown = new Label() {
                BackColor = this.Colors[QuotationColors.Red],
                Dock = DockStyle.Fill
            };

            highLimitPrice.ForeColor = this.Colors[QuotationColors.Red];
            lowLimitPrice.ForeColor = this.Colors[QuotationColors.Green];
            averagePrice.ForeColor = this.Colors[QuotationColors.White];
            changePersent.ForeColor = this.Colors[QuotationColors.White];
            dealQtt.ForeColor = this.Colors[QuotationColors.Red];
            positionQtt.ForeColor = this.Colors[QuotationColors.Red];

            highPrice.Click += HighPrice_Click;
            lowPrice.Click += LowPrice_Click;
            highLimitPrice.Click += HighLimitPrice_Click;
            lowLimitPrice.Click += LowLimitPrice_Click;
            averagePrice.Click += AveragePrice_Click;

            // Set to the same value as the DefaultValue attribute. The refresh loop itself waits
            // WAIT_INTERVAL.
            RefreshInterval = 500;
            // A background thread does not keep the process alive after the main form closes.
            timer = new Thread(DoRefresh) {
                IsBackground = true,
                Name = "MainQuotationRefresh",
                Priority = ThreadPriority.Highest
            };

            timer.Start();
        }

        /// <summary>
        /// Summary-table clicks always pass level 0. Depth cells pass the level stored in their Tag
        /// instead.
        /// </summary>
        private void AveragePrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.AVERAGE, averagePrice.Text, 0);
        }
        private void HighPrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.HIGHEST, highPrice.Text, 0);
        }
        private void LowPrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.LOWEST, lowPrice.Text, 0);
        }
        private void HighLimitPrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.DOWN, highLimitPrice.Text, 0);
        }
        private void LowLimitPrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.UP, lowLimitPrice.Text, 0);
        }
        private void NewQtt_Click(object sender, EventArgs e) {
            FireQtyClick(RowType.NEW, newQtt.Text, 0);
        }
        private void NewPrice_Click(object sender, EventArgs e) {
            FirePriceClick(RowType.NEW, newPrice.Text, 0);
        }

        /// <param name="level">[1- x] , 1为最新价格。降低一个单位，增加1个单位。</param>
        private void FireQtyClick(RowType type, string qty, int level) {

            // "-" is the placeholder for a zero or missing value, so it raises no event. Other
            // text comes from Int64.ToString, so parsing it gives back the same number.
            if (qty.Equals("-")) return;
            // A bit is ORed into the row type, and FirePriceClick uses a different bit, so
            // listeners can tell a quantity click from a price click on the same row.
            FireClick((int)type | 2097152, Int64.Parse(qty), level);
        }
        private void FirePriceClick(RowType type, string value, int level) {

            if (value.Equals("-")) return;
            // The displayed price text is converted back into the stored Int64 form before it is
            // sent.
            FireClick((int)type | 1048576, MoneyTransfer.DisplayToStorage(value), level);
        }

        private void FireClick(int type, Int64 value, int level) {
            if (ItemClicked != null) {
                // Any text other than "-" appears only after OnQuotationChanged has run, and that
                // method ends by storing the quote in Tag, so q carries the exchange and contract
                // of the quote on screen.
                var q = Tag as QuotationInfo;
                ItemClicked(this, new ContractQuotationEventArgs(q.ExchangeId, q.ContractId, type, value, level));
            }
        }

        /// <summary>
        /// 报价的刷新频率。
        /// </summary>
        [DefaultValue(500)]
        public int RefreshInterval { get; set; }

        /// <summary>
        /// The last quote pushed to the UI. Only the refresh thread reads and assigns it.
        /// </summary>
        private QuotationInfo old;
        /// <summary>
        /// The poll period in milliseconds. Each loop pass waits up to this long.
        /// </summary>
        private const int WAIT_INTERVAL = 200;
        /// <summary>
        /// Reset after each read of the quote. Dispose sets it so the wait in DoRefresh returns
        /// immediately instead of running the full interval.
        /// </summary>
        private ManualResetEvent mre = new ManualResetEvent(false);
        /// <summary>
        /// Compares only the price and quantity columns of each level and assumes l2 has at least
        /// as many rows as l1. The caller has already checked that the lengths match.
        /// </summary>
        private static bool Equals(Int64[][] l1, Int64[][] l2) {
            for (int i = 0; i < l1.Length; i++) {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1]) return false;
            }
            return true;
        }
        /// <summary>
        /// High, Low, Average, BasePrice, ContractName, PriceDecimalPlaces and LastPosition are not
        /// compared. A quote that differs only in those fields is not redrawn until a compared
        /// field also changes.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2) {
            bool t = q1.ExchangeId.Equals(q2.ExchangeId)
                && q1.ContractId.Equals(q2.ContractId)
                && q1.Buy.Length == q2.Buy.Length
                && q1.Sell.Length == q2.Sell.Length
                && q1.New == q2.New
                && q1.Qtt == q2.Qtt
                && q1.Volume == q2.Volume
                && q1.Position == q2.Position
                && q1.UpLimit == q2.UpLimit
                && q1.DownLimit == q2.DownLimit;
            // The per-level comparison runs only after both lengths have matched, so every index
            // stays in range.
            if (t) t = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            return t;

        }
        private void DoRefresh() {
            while (!this.Disposing && !this.IsDisposed) {
                mre.WaitOne(WAIT_INTERVAL);
                QuotationInfo q;
                // Uses the same lock as the QuotationInfo setter, so the quote read here is the
                // one most recently assigned.
                lock (this) {
                    q = this.QuotationInfo;
                    mre.Reset();
                }

                // Invoke needs a window handle, so the loop keeps polling until both a quote and a
                // handle exist.
                if (q == null || !this.IsHandleCreated) continue;
                // A null old forces the first quote to be drawn.
                if (old == null || !Equals(old, q)) {
                    // Invoke blocks this thread until the UI finishes. The argument array is built
                    // left to right on this thread: with old = A and q = B it becomes {A, B}, and
                    // old is already B before the UI runs. qs[1] is the new quote and qs[0] the
                    // previous one.
                    this.Invoke(new Action<QuotationInfo[]>((qs) => {
                        OnQuotationChanged(qs[1], qs[0]);
                    }), new object[] { new QuotationInfo[] { old, (old = q) } });
                }
            }
        }

        #endregion

        /// <summary>
        /// Each entry holds the caption, price and volume labels. In both lists, index i holds
        /// level i + 1, matching info.Buy[i] and info.Sell[i].
        /// </summary>
        private List<Label[]> buy = new List<Label[]>();
        private List<Label[]> sell = new List<Label[]>();

        #region TableLayoutManager
        /// <summary>
        /// Rebuilds the depth grid only when the buy or sell row count changes. For example, going
        /// from 5/5 levels to 4/6 rebuilds the grid, so buy.Count and sell.Count then match the
        /// incoming arrays.
        /// </summary>
        private void LevelInit(Int32 buyLevel, Int32 sellLevel) {
            if (buyLevel == buy.Count && sellLevel == sell.Count) return;

            // Adding the shared latest-row labels and the separators to the new panel below moves
            // them out of the removed one.
            if (panel != null) Controls.Remove(panel);
            buy.Clear();
            sell.Clear();

            // Three columns: a 50-pixel caption column, then price and volume splitting the
            // remaining width.
            panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.ColumnCount = 3;
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            for (int i = buyLevel; i > 0; i--) {
                // Places buy rows below the sell rows and the three middle rows. With 5 buy and 5
                // sell levels, i = 1 gives 13 - 5 = 8 and i = 5 gives 12, so buy level 1 sits
                // right under the middle rows.
                var r = buyLevel + sellLevel + 3 - (buyLevel - i + 1);
                var buyVolume = new DrawingLabel() {
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "-", Dock = DockStyle.Fill, Tag = i
                };
                // The Tag holds the level, and the click handler unboxes it into the event.
                buyVolume.Click += (s, e) => {
                    FireQtyClick(RowType.BUY, (s as Label).Text, (int)(s as Label).Tag);
                };
                panel.Controls.Add(buyVolume, 2, r);
                var buyPrice = new DrawingLabel() {
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "-", Dock = DockStyle.Fill, Tag = i
                };
                buyPrice.Click += (s, e) => {
                    FirePriceClick(RowType.BUY, (s as Label).Text, (int)(s as Label).Tag);
                };
                panel.Controls.Add(buyPrice, 1, r);
                var buyLabel = new Label() {
                    TextAlign = ContentAlignment.MiddleRight,
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "买" + QuotationLevelString.LevelString[i],
                    Dock = DockStyle.Fill,
                };

                panel.Controls.Add(buyLabel, 0, r);
                // Inserting at the front while i counts down leaves buy[0] as level 1 when the
                // loop ends.
                buy.Insert(0, new Label[] { buyLabel, buyPrice, buyVolume });
                // Level 1 is the row next to the latest price, and it is drawn in bold.
                if (i == 1) {
                    /// Font override.
                    buyPrice.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                    buyVolume.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                }
            }
            // With 5 sell levels, splitup goes in row 7, the latest row in row 6 and splitdown in
            // row 5.
            int row = sellLevel + 2;
            panel.Controls.Add(splitup, 0, row);
            panel.SetColumnSpan(splitup, 3);
            row--;
            panel.Controls.Add(newQtt, 2, row);
            panel.Controls.Add(newPrice, 1, row);
            panel.Controls.Add(newLabel, 0, row);
            row--;
            panel.Controls.Add(splitdown, 0, row);
            panel.SetColumnSpan(splitdown, 3);

            for (int i = sellLevel; i > 0; i--) {
                // Sell level 1 goes in row sellLevel - 1 and the deepest level in row 0, so levels
                // rise toward the top.
                var r = i - 1;

                var sellVolume = new DrawingLabel() {
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "-", Dock = DockStyle.Fill,
                    Tag = sellLevel - i + 1
                };
                sellVolume.Click += (s, e) => {
                    FireQtyClick(RowType.SELL, (s as Label).Text, (int)(s as Label).Tag);
                };
                panel.Controls.Add(sellVolume, 2, r);
                var sellPrice = new DrawingLabel() {
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "-", Dock = DockStyle.Fill,
                    Tag = sellLevel - i + 1
                };
                sellPrice.Click += (s, e) => {
                    FirePriceClick(RowType.SELL, (s as Label).Text, (int)(s as Label).Tag);
                };
                panel.Controls.Add(sellPrice, 1, r);
                var sellLabel = new Label() {
                    TextAlign = ContentAlignment.MiddleRight,
                    ForeColor = this.Colors[QuotationColors.White],
                    Text = "卖" + QuotationLevelString.LevelString[sellLevel - i + 1],
                    Dock = DockStyle.Fill,
                };

                panel.Controls.Add(sellLabel, 0, r);

                // i counts down while the level (sellLevel - i + 1) counts up, so Add leaves
                // sell[0] as level 1.
                sell.Add(new Label[] { sellLabel, sellPrice, sellVolume });
                if (i == sellLevel) {
                    /// Font override.
                    sellPrice.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                    sellVolume.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                }
            }

            panel.Margin = new Padding(0);
            panel.RowCount = buyLevel + sellLevel + 3;
            // Each side splits 50 percent of the height among its rows. For example, 5 levels get
            // 10 percent each.
            var buyRowPer = 50.0F / buyLevel;
            for (int i = 0; i < buyLevel; i++) {
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, buyRowPer));
            }
            panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1));
            panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 18));
            panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 1));
            var sellRowPer = 50.0F / sellLevel;
            for (int i = 0; i < sellLevel; i++) {
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, sellRowPer));
            }
            // Allows 30 pixels per level plus 30. For example, 5 buy and 5 sell levels give 330.
            Height = 30 + buy.Count * 30 + sell.Count * 30;
            this.Controls.Add(panel);
            // Index 0 is docked last, so the Fill panel takes the space left between contractName
            // at the top and the summary table at the bottom.
            this.Controls.SetChildIndex(panel, 0);
        }

        /// <summary>
        /// Caps the height at the value LevelInit computes. Setting Height raises this method
        /// again, but the condition is then false, so it does not recurse. Before the first quote
        /// both lists are empty and the cap is 30.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            if ((Height > 30 + buy.Count * 30 + sell.Count * 30)) {
                Height = 30 + buy.Count * 30 + sell.Count * 30;
            }
        }

       
        #endregion

        #region 报价数据
        /// <summary>
        /// Written from any thread under lock(this) and read under the same lock by DoRefresh.
        /// </summary>
        private QuotationInfo quo;
        /// <summary>
        /// 获取或设置报价数据。
        /// </summary>
        public QuotationInfo QuotationInfo {
            get {
                return quo;
            }
            set {
                lock (this) {
                    quo = value;
                }
            }
        }

        #region 五行数据
        /// <summary>
        /// 当报价信息发生改变时触发。
        /// </summary>
        /// <param name="info">新的数据</param>
        private void OnQuotationChanged(QuotationInfo info, QuotationInfo infoOld) {
            // For example, the name "X" with the ID "A1" gives "X(A1)". An empty ID adds nothing.
            contractName.Text = info.ContractName + (string.IsNullOrEmpty(info.ContractId) ? string.Empty : "(" + info.ContractId + ")");
            // Must come before the loops, which index buy and sell by the incoming array lengths.
            LevelInit(info.Buy.Length, info.Sell.Length);

            for (int i = 0; i < info.Buy.Length; i++) {
                var c = buy[i];
                // The price and the volume of a level share one color, chosen by XColors.Get from
                // the palette, the base price and that level's price.
                var color = XColors.Get(this.Colors, info.BasePrice, info.Buy[i][0]);
                (c[1] as DrawingLabel).ForeColor = color;
                (c[2] as DrawingLabel).ForeColor = color;
                // Zero is shown as "-", which the click handlers treat as not clickable.
                c[1].Text = info.Buy[i][0] == 0 ? "-" : MoneyTransfer.AsPrice(info.Buy[i][0], info.PriceDecimalPlaces);
                c[2].Text = info.Buy[i][1] == 0 ? "-" : info.Buy[i][1].ToString();
            }

            for (int i = 0; i < info.Sell.Length; i++) {
                var c = sell[i];
                var color = XColors.Get(this.Colors, info.BasePrice, info.Sell[i][0]);
                (c[1] as DrawingLabel).ForeColor = color;
                (c[2] as DrawingLabel).ForeColor = color;
                c[1].Text = info.Sell[i][0] == 0 ? "-" : MoneyTransfer.AsPrice(info.Sell[i][0], info.PriceDecimalPlaces);
                c[2].Text = info.Sell[i][1] == 0 ? "-" : info.Sell[i][1].ToString();
            }
            var newColor = XColors.Get(this.Colors, info.BasePrice, info.New);
            newPrice.ForeColor = newColor;
            newQtt.ForeColor = newColor;
            newPrice.Text = info.New == 0 ? "-" : MoneyTransfer.AsPrice(info.New, info.PriceDecimalPlaces);
            // A zero quantity keeps the previous text, unless the contract changed, in which case
            // it resets to "-".
            if (info.Qtt != 0 || (infoOld != null && !infoOld.ContractId.Equals(info.ContractId))) newQtt.Text = info.Qtt == 0 ? "-" : info.Qtt.ToString();

            highPrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.High);
            highPrice.Text = info.High == 0 ? "-" : MoneyTransfer.AsPrice(info.High, info.PriceDecimalPlaces);
            lowPrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.Low);
            lowPrice.Text = info.Low == 0 ? "-" : MoneyTransfer.AsPrice(info.Low, info.PriceDecimalPlaces);
            highLimitPrice.Text = info.UpLimit == 0 ? "-" : MoneyTransfer.AsPrice(info.UpLimit, info.PriceDecimalPlaces);
            lowLimitPrice.Text = info.DownLimit == 0 ? "-" : MoneyTransfer.AsPrice(info.DownLimit, info.PriceDecimalPlaces);
            averagePrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.Average);
            averagePrice.Text = info.Average == 0 ? "-" : MoneyTransfer.AsPrice(info.Average, info.PriceDecimalPlaces);
            changePersent.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.New);
            // For example, New 1050 and BasePrice 1000 give 0.05, which the "P" format shows as
            // about 5.00%. The exact symbol and spacing follow the current culture.
            changePersent.Text = ((info.BasePrice == 0 || info.New == 0) ? "-" : ((1.0 * (info.New - info.BasePrice)) / info.BasePrice).ToString("P"));
            dealQtt.Text = info.Volume == 0 ? "-" : info.Volume.ToString();
            // The color compares the position with LastPosition. The text shows the change in
            // brackets: for example, 1200 against 1150 gives "1200 (50)".
            positionQtt.ForeColor = XColors.Get(this.Colors, info.LastPosition, info.Position);
            positionQtt.Text = (info.Position == 0
                ? "-"
                : info.Position.ToString()
                + " (" + (info.Position - info.LastPosition).ToString() + ")");
            // FireClick reads the exchange and contract from here.
            this.Tag = info;
        }



        #endregion

        #endregion

        #region 销毁
        /// <summary>
        /// 由 <see cref="ContractQuotation.Dispose(bool)"/>  方法使用的 Container。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The wait is released before joining, so the refresh thread is not left sleeping for
            // the whole interval. The event is closed only after the join attempt.
            mre.Set();
            if (!timer.Join(10)) timer.Abort();
            mre.Close();
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// These summary labels are created in InitializeComponent, and both the constructor and
        /// the Colors setter depend on them.
        /// </summary>
        private DrawingLabel averagePrice;
        private DrawingLabel changePersent;
        private DrawingLabel dealQtt;
        private DrawingLabel positionQtt;
        private DrawingLabel lowLimitPrice;
        private DrawingLabel lowPrice;
        private DrawingLabel highLimitPrice;
        private DrawingLabel highPrice;
        private DrawingLabel contractName;

        /// <summary>
        /// Builds the summary table docked at the bottom and contractName docked at the top. The
        /// captions label11 to label18 are locals and can later be reached only by their Name
        /// through the tableLayoutPanel2 control, which is how the Colors setter finds them.
        /// </summary>
        private void InitializeComponent() {
            this.positionQtt = new DrawingLabel();
            this.dealQtt = new DrawingLabel();
            this.changePersent = new DrawingLabel();
            this.averagePrice = new DrawingLabel();
            this.lowLimitPrice = new DrawingLabel();
            this.lowPrice = new DrawingLabel();
            this.highLimitPrice = new DrawingLabel();
            this.highPrice = new DrawingLabel();
            this.contractName = new DrawingLabel();
            DrawingLabel label18 = new DrawingLabel();
            DrawingLabel label17 = new DrawingLabel();
            DrawingLabel label16 = new DrawingLabel();
            DrawingLabel label15 = new DrawingLabel();
            DrawingLabel label14 = new DrawingLabel();
            DrawingLabel label13 = new DrawingLabel();
            DrawingLabel label11 = new DrawingLabel();
            DrawingLabel label12 = new DrawingLabel();
            TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label14
            // 
            label14.Dock = DockStyle.Fill;
            label14.ForeColor = Color.White;
            label14.ImeMode = ImeMode.NoControl;
            label14.Location = new Point(130, 15);
            label14.Margin = new Padding(0);
            label14.Name = "label14";
            label14.Size = new Size(41, 15);
            label14.TabIndex = 6;
            label14.Text = "跌停";
            label14.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            label13.Dock = DockStyle.Fill;
            label13.ForeColor = Color.White;
            label13.ImeMode = ImeMode.NoControl;
            label13.Location = new Point(130, 0);
            label13.Margin = new Padding(0);
            label13.Name = "label13";
            label13.Size = new Size(41, 15);
            label13.TabIndex = 6;
            label13.Text = "涨停";
            label13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            label11.Dock = DockStyle.Fill;
            label11.ForeColor = Color.White;
            label11.ImeMode = ImeMode.NoControl;
            label11.Location = new Point(0, 0);
            label11.Margin = new Padding(0);
            label11.Name = "label11";
            label11.Size = new Size(41, 15);
            label11.TabIndex = 6;
            label11.Text = "最高";
            label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            label12.Dock = DockStyle.Fill;
            label12.ForeColor = Color.White;
            label12.ImeMode = ImeMode.NoControl;
            label12.Location = new Point(0, 15);
            label12.Margin = new Padding(0);
            label12.Name = "label12";
            label12.Size = new Size(41, 15);
            label12.TabIndex = 6;
            label12.Text = "最低";
            label12.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            label15.Dock = DockStyle.Fill;
            label15.ForeColor = Color.White;
            label15.ImeMode = ImeMode.NoControl;
            label15.Location = new Point(0, 0);
            label15.Margin = new Padding(0);
            label15.Name = "label15";
            label15.Size = new Size(41, 15);
            label15.TabIndex = 6;
            label15.Text = "均价";
            label15.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            label16.Dock = DockStyle.Fill;
            label16.ForeColor = Color.White;
            label16.ImeMode = ImeMode.NoControl;
            label16.Location = new Point(0, 15);
            label16.Margin = new Padding(0);
            label16.Name = "label16";
            label16.Size = new Size(41, 15);
            label16.TabIndex = 6;
            label16.Text = "幅度";
            label16.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            label17.Dock = DockStyle.Fill;
            label17.ForeColor = Color.White;
            label17.ImeMode = ImeMode.NoControl;
            label17.Location = new Point(0, 0);
            label17.Margin = new Padding(0);
            label17.Name = "label17";
            label17.Size = new Size(41, 15);
            label17.TabIndex = 6;
            label17.Text = "成交";
            label17.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            label18.Dock = DockStyle.Fill;
            label18.ForeColor = Color.White;
            label18.ImeMode = ImeMode.NoControl;
            label18.Location = new Point(0, 0);
            label18.Margin = new Padding(0);
            label18.Name = "label18";
            label18.Size = new Size(41, 15);
            label18.TabIndex = 6;
            label18.Text = "订货";
            label18.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 4;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 41F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 41F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Controls.Add(this.positionQtt, 1, 4);
            tableLayoutPanel2.SetColumnSpan(this.positionQtt, 3);
            tableLayoutPanel2.Controls.Add(label18, 0, 4);
            tableLayoutPanel2.Controls.Add(this.dealQtt, 1, 3);
            tableLayoutPanel2.SetColumnSpan(this.dealQtt, 3);
            tableLayoutPanel2.Controls.Add(label17, 0, 3);
            tableLayoutPanel2.Controls.Add(this.changePersent, 3, 2);
            tableLayoutPanel2.Controls.Add(label16, 2, 2);
            tableLayoutPanel2.Controls.Add(this.averagePrice, 1, 2);
            tableLayoutPanel2.Controls.Add(label15, 0, 2);
            tableLayoutPanel2.Controls.Add(this.lowLimitPrice, 3, 1);
            tableLayoutPanel2.Controls.Add(this.lowPrice, 1, 1);
            tableLayoutPanel2.Controls.Add(label11, 0, 0);
            tableLayoutPanel2.Controls.Add(this.highLimitPrice, 3, 0);
            tableLayoutPanel2.Controls.Add(label14, 2, 1);
            tableLayoutPanel2.Controls.Add(label13, 2, 0);
            tableLayoutPanel2.Controls.Add(this.highPrice, 1, 0);
            tableLayoutPanel2.Controls.Add(label12, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Bottom;
            tableLayoutPanel2.Location = new Point(0, 230);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel2.Size = new Size(260, 80);
            tableLayoutPanel2.TabIndex = 7;
            // 
            // lowLimitPrice
            // 
            this.lowLimitPrice.Dock = DockStyle.Fill;
            this.lowLimitPrice.ForeColor = Color.Green;
            this.lowLimitPrice.ImeMode = ImeMode.NoControl;
            this.lowLimitPrice.Location = new Point(171, 15);
            this.lowLimitPrice.Margin = new Padding(0);
            this.lowLimitPrice.Name = "lowLimitPrice";
            this.lowLimitPrice.Size = new Size(89, 15);
            this.lowLimitPrice.TabIndex = 7;
            this.lowLimitPrice.Text = "-";
            this.lowLimitPrice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lowPrice
            // 
            this.lowPrice.Dock = DockStyle.Fill;
            this.lowPrice.ForeColor = Color.White;
            this.lowPrice.ImeMode = ImeMode.NoControl;
            this.lowPrice.Location = new Point(41, 15);
            this.lowPrice.Margin = new Padding(0);
            this.lowPrice.Name = "lowPrice";
            this.lowPrice.Size = new Size(89, 15);
            this.lowPrice.TabIndex = 7;
            this.lowPrice.Text = "-";
            this.lowPrice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // highLimitPrice
            // 
            this.highLimitPrice.Dock = DockStyle.Fill;
            this.highLimitPrice.ForeColor = Color.Red;
            this.highLimitPrice.ImeMode = ImeMode.NoControl;
            this.highLimitPrice.Location = new Point(171, 0);
            this.highLimitPrice.Margin = new Padding(0);
            this.highLimitPrice.Name = "highLimitPrice";
            this.highLimitPrice.Size = new Size(89, 15);
            this.highLimitPrice.TabIndex = 7;
            this.highLimitPrice.Text = "-";
            this.highLimitPrice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // highPrice
            // 
            this.highPrice.Dock = DockStyle.Fill;
            this.highPrice.ForeColor = Color.White;
            this.highPrice.ImeMode = ImeMode.NoControl;
            this.highPrice.Location = new Point(41, 0);
            this.highPrice.Margin = new Padding(0);
            this.highPrice.Name = "highPrice";
            this.highPrice.Size = new Size(89, 15);
            this.highPrice.TabIndex = 7;
            this.highPrice.Text = "-";
            this.highPrice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // averagePrice
            // 
            this.averagePrice.Dock = DockStyle.Fill;
            this.averagePrice.ForeColor = Color.White;
            this.averagePrice.ImeMode = ImeMode.NoControl;
            this.averagePrice.Location = new Point(41, 0);
            this.averagePrice.Margin = new Padding(0);
            this.averagePrice.Name = "averagePrice";
            this.averagePrice.Size = new Size(89, 15);
            this.averagePrice.TabIndex = 7;
            this.averagePrice.Text = "-";
            this.averagePrice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // changePersent
            // 
            this.changePersent.Dock = DockStyle.Fill;
            this.changePersent.ForeColor = Color.White;
            this.changePersent.ImeMode = ImeMode.NoControl;
            this.changePersent.Location = new Point(41, 0);
            this.changePersent.Margin = new Padding(0);
            this.changePersent.Name = "changePersent";
            this.changePersent.Size = new Size(89, 15);
            this.changePersent.TabIndex = 7;
            this.changePersent.Text = "-";
            this.changePersent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dealQtt
            // 
            this.dealQtt.Dock = DockStyle.Fill;
            this.dealQtt.ForeColor = Color.White;
            this.dealQtt.ImeMode = ImeMode.NoControl;
            this.dealQtt.Location = new Point(41, 0);
            this.dealQtt.Margin = new Padding(0);
            this.dealQtt.Name = "dealQtt";
            this.dealQtt.Size = new Size(89, 15);
            this.dealQtt.TabIndex = 7;
            this.dealQtt.Text = "-";
            this.dealQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // positionQtt
            // 
            this.positionQtt.Dock = DockStyle.Fill;
            this.positionQtt.ForeColor = Color.White;
            this.positionQtt.ImeMode = ImeMode.NoControl;
            this.positionQtt.Location = new Point(41, 0);
            this.positionQtt.Margin = new Padding(0);
            this.positionQtt.Name = "positionQtt";
            this.positionQtt.Size = new Size(89, 15);
            this.positionQtt.TabIndex = 7;
            this.positionQtt.Text = "-";
            this.positionQtt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // contractName
            // 
            this.contractName.Dock = DockStyle.Top;
            this.contractName.Font = new Font("Microsoft YaHei", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.contractName.ForeColor = Color.Gold;
            this.contractName.Location = new Point(0, 0);
            this.contractName.Margin = new Padding(0);
            this.contractName.Name = "contractName";
            this.contractName.Size = new Size(260, 17);
            this.contractName.TabIndex = 8;
            this.contractName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ContractQuotation
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.contractName);
            this.Controls.Add(tableLayoutPanel2);
            this.Margin = new Padding(0);
            this.Name = "ContractQuotation";
            this.Size = new Size(260, 260);
            tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
