/*
 * Shows a depth-of-market quote for one contract: sell levels stacked above a last-price row, buy
 * levels below it, and a fixed grid of high, low, limits, average, change, volume and position at
 * the bottom. Callers assign a quote to QuotationInfo. A background thread polls that property,
 * skips a quote equal to the one last drawn, and sends the rest to the UI thread. There
 * OnQuotationChanged rebuilds the level grid through LevelInit when the level counts differ, then
 * fills in text and colours and stores the quote in Tag. Price and size clicks raise ItemClicked,
 * level buttons raise DelistingClicked, and both read the quote back from Tag. The height is held
 * to 30 px per level plus 30.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using System.Threading;
using System.ComponentModel;
using System.Drawing;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// A WinForms control with three docked parts: contractName at the top, the summary grid at the
    /// bottom, and the level panel, which fills the space between them once the first quote
    /// arrives.
    /// </summary>
    public class ContractQuotationGp : DORVITECControl
    {

        /// <summary>
        /// The type code is a RowType ORed with 0x100000 for a price or 0x200000 for a size. The
        /// value is the stored long price or the parsed size, and level is 0 for rows outside the
        /// level grid.
        /// </summary>
        public event EventHandler<ContractQuotationEventArgs> ItemClicked;
        /// <summary>
        /// Raised only from a level's button, and only when that level has a non-zero price and
        /// lots.
        /// </summary>
        public event EventHandler<DelistingEventArgs> DelistingClicked;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent, because LevelInit adds these
        /// same instances to every level panel it builds.
        /// </summary>
        Label newLabel, newPrice, newQtt, splitup, splitdown;
        /// <summary>
        /// The level grid. It stays null until the first quote is drawn and is replaced whenever
        /// the level counts change.
        /// </summary>
        System.Windows.Forms.TableLayoutPanel panel;
        /// <summary>
        /// The thread that runs DoRefresh. Dispose wakes it through mre and then joins it.
        /// </summary>
        System.Threading.Thread timer;
        IColors colors;
        /// <summary>
        /// The latest quote assigned by a caller. The setter writes it under lock (this), and
        /// DoRefresh reads it under the same lock.
        /// </summary>
        QuotationInfo quo;
        DrawingLabel averagePrice;
        DrawingLabel changePersent;
        DrawingLabel dealQtt;
        DrawingLabel positionQtt;
        DrawingLabel lowLimitPrice;
        DrawingLabel lowPrice;
        DrawingLabel highLimitPrice;
        DrawingLabel highPrice;
        DrawingLabel contractName;
        /// <summary>
        /// Setting this reapplies foreground colours to the fixed labels only. The level rows take
        /// their colours when LevelInit builds them and when OnQuotationChanged fills them.
        /// </summary>
        public IColors Colors
        {
            get { return colors; }
            set
            {
                colors = value;
                // The setter uses fields that the constructor creates, so it can only run on a
                // constructed control.
                newLabel.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                newPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                newQtt.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                highPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                lowPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];

                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label11"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label12"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label13"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label14"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label15"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label16"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label17"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                ((Label)((TableLayoutPanel)this.Controls["tableLayoutPanel2"]).Controls["label18"]).ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                // The two limits get fixed colours here. OnQuotationChanged changes their text but
                // not their colour.
                highLimitPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red];
                lowLimitPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Green];
                averagePrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                changePersent.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
                dealQtt.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red];
                positionQtt.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];

                contractName.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Gold];
            }
        }

        /// <summary>
        /// Index 0 is level 1. Each entry holds {level name, price, size} and is read by position
        /// in OnQuotationChanged.
        /// </summary>
        List<Label[]> buy = new List<Label[]>();
        List<Label[]> sell = new List<Label[]>();
        /// <summary>
        /// Index i holds the button for quote level i. FireDelistingClick relies on this order.
        /// </summary>
        List<LinkLabel> buyButton = new List<LinkLabel>();
        List<LinkLabel> sellButton = new List<LinkLabel>();
        /// <summary>
        /// Starts unset. DoRefresh waits on it with a timeout, so a pass runs every WAIT_INTERVAL
        /// unless Dispose sets it first.
        /// </summary>
        System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// The quote last sent to the UI thread. DoRefresh is the only code that reads or writes
        /// it.
        /// </summary>
        QuotationInfo old;
        const int WAIT_INTERVAL = 200;

        /// <summary>
        /// When true, the button column is 0 px wide and the level buttons are hidden.
        /// </summary>
        bool isAutoSpot = false;

        /// <summary>
        /// A public table that callers fill. The key is the exchange id, a NUL character and the
        /// contract id, as built in OnQuotationChanged.
        /// </summary>
        public Dictionary<string, GoodsInfo> dicGoodsContracts = new Dictionary<string, GoodsInfo>();
        private System.ComponentModel.IContainer components = null;
        public ContractQuotationGp()
        {

            // Must run first: it creates highLimitPrice and the other labels that are used below.
            InitializeComponent();
            // Turns off the WinForms check that throws when a control is accessed from a thread
            // other than the one that created it.
            CheckForIllegalCrossThreadCalls = false;
            // Assigned to the field rather than through the Colors setter, because that setter
            // writes to newLabel and the other labels, which are not created until the lines
            // below.
            this.colors = new DefaultColors();
            this.newLabel = new Label { TextAlign = ContentAlignment.MiddleRight, ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White], Text = "最新", Dock = DockStyle.Fill };
            this.newPrice = new DrawingLabel { ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White], Text = "-", Dock = DockStyle.Fill };
            this.newPrice.Click += NewPrice_Click;
            this.newQtt = new DrawingLabel { ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White], Text = "-", Dock = DockStyle.Fill };
            this.newQtt.Click += NewQtt_Click;
            // The two split labels fill the 1 px rows that LevelInit puts around the last-price
            // row, so they show as thin red lines.
            this.splitup = new Label { BackColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red], Dock = DockStyle.Fill };
            this.splitdown = new Label { BackColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red], Dock = DockStyle.Fill };

            this.highLimitPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red];
            this.lowLimitPrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Green];
            this.averagePrice.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
            this.changePersent.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White];
            this.dealQtt.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red];
            this.positionQtt.ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.Red];
            // The summary labels start as "-". The click handlers ignore that text, so nothing is
            // raised before a quote is drawn.
            highPrice.Click += HighPrice_Click;
            lowPrice.Click += LowPrice_Click;
            highLimitPrice.Click += HighLimitPrice_Click;
            lowLimitPrice.Click += LowLimitPrice_Click;
            averagePrice.Click += AveragePrice_Click;
          
            this.RefreshInterval = 500;
            // The refresh loop runs on its own background thread and passes every redraw to the UI
            // thread through Invoke.
            this.timer = new Thread(DoRefresh) { IsBackground = true, Name = "MainQuotationRefresh", Priority = ThreadPriority.Highest };
            this.timer.Start();
        }

        void AveragePrice_Click(object sender, EventArgs e)
        {
            // Level 0 marks a click outside the level grid.
            FirePriceClick(RowType.AVERAGE, averagePrice.Text, 0);
        }

        void HighPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.HIGHEST, highPrice.Text, 0);
        }

        void LowPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.LOWEST, lowPrice.Text, 0);
        }

        void HighLimitPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.DOWN, highLimitPrice.Text, 0);
        }

        void LowLimitPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.UP, lowLimitPrice.Text, 0);
        }

        void NewQtt_Click(object sender, EventArgs e)
        {
            FireQtyClick(RowType.NEW, newQtt.Text, 0);
        }

        void NewPrice_Click(object sender, EventArgs e)
        {
            FirePriceClick(RowType.NEW, newPrice.Text, 0);
        }


        /// <summary>
        /// The "-" placeholder marks an empty value and sends no event. 0x200000 marks a quantity
        /// and 0x100000 marks a price, ORed onto the row type so one handler can tell them apart.
        /// </summary>
        void FireQtyClick(RowType type, string qty, int level)
        {
            // The text came from Qtt.ToString() or a level size, so long.Parse gets a plain
            // integer.
            if (qty.Equals("-"))
                return;
            // For example, a handler can test (type & 0x200000) != 0 to see that the value is a
            // size and not a price.
            this.FireClick((int)type | 0x200000, long.Parse(qty), level);
        }

        void FirePriceClick(RowType type, string value, int level)
        {
            if (value.Equals("-"))
                return;
            // The displayed price text is converted back to the stored long form before it is
            // reported.
            this.FireClick((int)type | 0x100000, MoneyTransfer.DisplayToStorage(value), level);
        }


        void FireClick(int type, long value, int level)
        {
            // With no subscriber, nothing is read.
            if (ItemClicked != null)
            {
                // Tag holds the quote last drawn by OnQuotationChanged, so clicks report what the
                // user sees, not a newer quote that is still pending.
                var quo = this.Tag as QuotationInfo;
                // Tag is set at the end of OnQuotationChanged. Until then every clickable label
                // shows "-", and the callers return early on that text.
                ItemClicked.Invoke(this, new ContractQuotationEventArgs(quo.ExchangeId, quo.ContractId, type, value, level));
            }
        }

        /// <summary>
        /// index is a position in buyButton or sellButton, which lines up with quo.Buy or quo.Sell.
        /// An out-of-range index, a zero price or zero lots raises nothing.
        /// </summary>
        void FireDelistingClick(int index, bool buysell)
        {
            if (DelistingClicked != null)
            {
                // Reads the quote last drawn, so the price and lots match what the button's row
                // shows.
                var quo = this.Tag as QuotationInfo;
                long price = 0, lots = 0;
                if (buysell)
                {
                    if (index >= 0 && index < quo.Buy.Length)
                    {
                        // Each level is a two-element array: [0] is the price and [1] is the lots.
                        price = quo.Buy[index][0];
                        lots = quo.Buy[index][1];
                    }
                }
                else
                {
                    if (index >= 0 && index < quo.Sell.Length)
                    {
                        price = quo.Sell[index][0];
                        lots = quo.Sell[index][1];
                    }
                }
                // An empty level, or an index of -1 from IndexOf, leaves both values 0 and raises
                // nothing.
                if (price != 0 && lots != 0)
                    DelistingClicked.Invoke(this, new DelistingEventArgs(quo.ExchangeId, quo.ContractId, price, lots, buysell, index, quo));
            }
        }

        /// <summary>
        /// Only tells the designer the default. The constructor sets the value to 500.
        /// </summary>
        [DefaultValue(500)]
        public int RefreshInterval { get; set; }

        /// <summary>
        /// Assumes l2 is at least as long as l1. The caller checks the lengths first and only
        /// compares levels when they match.
        /// </summary>
        static bool Equals(long[][] l1, long[][] l2)
        {
            // Walks l1 only, so a shorter l2 would throw here. That is why the caller compares
            // lengths first.
            for (int i = 0; i < l1.Length; i++)
            {
                // A level counts as equal only when both its price and its size match.
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Compares only identity, the level counts, the last price and size, volume, position and
        /// limits, plus every bid and ask level. A change only in high, low, average or base price
        /// does not count as a change here.
        /// </summary>
        static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            // The length checks come before the level comparison, which meets the precondition of
            // the array overload.
            bool result = q1.ExchangeId.Equals(q2.ExchangeId) && q1.ContractId.Equals(q2.ContractId) &&
                q1.Buy.Length == q2.Buy.Length &&
                q1.Sell.Length == q2.Sell.Length &&
            q1.New == q2.New && q1.Qtt == q2.Qtt && q1.Volume == q2.Volume && q1.Position == q2.Position &&
            q1.UpLimit == q2.UpLimit &&
            q1.DownLimit == q2.DownLimit;
            if (result)
                result = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);

            return result;
        }
        void DoRefresh()
        {
            // The loop ends once Dispose has started, which also ends the thread.
            while (!this.Disposing && !this.IsDisposed)
            {
                // Waits at most WAIT_INTERVAL (200 ms) per pass. Dispose sets the event, so the
                // loop wakes early and can see the disposed state.
                mre.WaitOne(WAIT_INTERVAL, false);

                QuotationInfo qu;
                // Shares its lock with the QuotationInfo setter, so a quote being assigned is
                // never read at the same moment. Reset runs under the same lock.
                lock (this)
                {
                    // The quote is copied under the lock. The comparison and drawing below then
                    // work on this local reference.
                    qu = this.QuotationInfo;
                    mre.Reset();
                }

                // De duplication.
                if (qu != null && (old == null || !Equals(old, qu)))
                {
                    // Without a window handle Invoke cannot run. The quote is skipped and old
                    // stays unchanged, so the same quote is drawn on a later pass once the handle
                    // exists.
                    if (this.IsHandleCreated)
                        this.Invoke(new Action<QuotationInfo[]>(qus => { OnQuotationChanged(qus[1], qus[0]); }),
                            new object[] { new QuotationInfo[] { old, old = qu } });
                }
            }
        }

        /// <summary>
        /// Builds a new level panel for the given counts. For 5 and 5 it makes 13 rows: sell rows
        /// 0–4, splitdown 5, the last-price row 6, splitup 7 and buy rows 8–12.
        /// </summary>
        void LevelInit(int buyLevel, int sellLevel)
        {
            // 根据行情的档数来初始化表格。
            if (buyLevel == buy.Count && sellLevel == sell.Count)
                return;

            #region 如果行数是固定不变的，这个函数还是省略吧

            // The old panel is taken off the control. Its shared labels (newLabel, newPrice,
            // newQtt and the split lines) are added again to the new panel below.
            if (this.panel != null)
                this.Controls.Remove(this.panel);

            buy.Clear();
            sell.Clear();
            buyButton.Clear();
            sellButton.Clear();

            this.panel = new System.Windows.Forms.TableLayoutPanel();
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            // The columns are the level name (40 px), the price (55%), the size (45%) and the
            // button (50 px).
            this.panel.ColumnCount = 4;
            this.panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));

            // Must come after the four ColumnStyles.Add calls, because it replaces entry 3.
            this.SetBtnColumnStyle();

            for (int i = buyLevel; i > 0; i--)
            {
                // Buy rows fill the bottom of the grid. With 5 and 5 levels there are 13 rows:
                // level 1 goes to row 8, next to the split line, and level 5 goes to row 12.
                int rowindex = buyLevel + sellLevel + 3 - (buyLevel - i + 1);
                System.Windows.Forms.Label num = new DrawingLabel
                {                   
                    TextAlign = ContentAlignment.MiddleLeft,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "-",
                    Dock = DockStyle.Fill,
                    Tag = i
                };
                // The label's Tag holds its 1-based level, which is passed as the level argument
                // of the click event.
                num.Click += (s, e) =>
                { FireQtyClick(RowType.BUY, ((Label)s).Text, (int)((Label)s).Tag); };
                this.panel.Controls.Add(num, 2, rowindex);
                System.Windows.Forms.Label price = new DrawingLabel
                {
                    TextAlign = ContentAlignment.MiddleLeft,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "-",
                    Dock = DockStyle.Fill,
                    Tag = i
                };
                price.Click += (s, e) =>
                { FirePriceClick(RowType.BUY, ((Label)s).Text, (int)((Label)s).Tag); };
                this.panel.Controls.Add(price, 1, rowindex);
                System.Windows.Forms.Label level = new System.Windows.Forms.Label
                {
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "买" + QuotationLevelString.LevelString[i],
                    Dock = DockStyle.Fill
                };
                this.panel.Controls.Add(level, 0, rowindex);
                // The loop runs from the deepest level to level 1 and inserts at the front, so
                // buy[0] and buyButton[0] hold level 1. This matches info.Buy[0] and the index
                // that FireDelistingClick uses.
                buy.Insert(0, new Label[] { level, price, num });
                // The level nearest the last price is shown in bold.
                if (i == 1)
                {
                    price.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                    num.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                }

                LinkLabel buybtn = new System.Windows.Forms.LinkLabel
                {
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "摘牌",
                    Dock = DockStyle.Fill,
                    Tag = i
                };
                buybtn.Click += BuyBtn_Click;
                this.panel.Controls.Add(buybtn, 3, rowindex);
                buyButton.Insert(0, buybtn);

            }
            // With 5 sell levels, splitup is row 7, the last-price row is 6 and splitdown is row
            // 5. Sell rows take rows 0–4.
            int splitindex = sellLevel + 2;
            this.panel.Controls.Add(splitup, 0, splitindex);
            this.panel.SetColumnSpan(splitup, 4);
            splitindex--;
            this.panel.Controls.Add(newQtt, 2, splitindex);
            this.panel.Controls.Add(newPrice, 1, splitindex);
            this.panel.Controls.Add(newLabel, 0, splitindex);
            splitindex--;
            this.panel.Controls.Add(splitdown, 0, splitindex);
            this.panel.SetColumnSpan(splitdown, 4);


            // Walks from the deepest sell level to level 1, so the level number is sellLevel - i +
            // 1.
            for (int i = sellLevel; i > 0; i--)
            {
                // Sell level 1 sits in row sellLevel-1, just above the split, and deeper levels go
                // upward. sell.Add keeps sell[0] as level 1.
                int rowindex = i - 1;
                System.Windows.Forms.Label num = new DrawingLabel
                {
                    TextAlign = ContentAlignment.MiddleLeft,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "-",
                    Dock = DockStyle.Fill,
                    Tag = sellLevel - i + 1
                };
                num.Click += (s, e) =>
                { FireQtyClick(RowType.SELL, ((Label)s).Text, (int)((Label)s).Tag); };
                this.panel.Controls.Add(num, 2, rowindex);
                System.Windows.Forms.Label price = new DrawingLabel
                {
                    TextAlign = ContentAlignment.MiddleLeft,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "-",
                    Dock = DockStyle.Fill,
                    Tag = sellLevel - i + 1
                };
                price.Click += (s, e) =>
                { FirePriceClick(RowType.SELL, ((Label)s).Text, (int)((Label)s).Tag); };
                this.panel.Controls.Add(price, 1, rowindex);
                System.Windows.Forms.Label level = new System.Windows.Forms.Label
                {
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "卖" + QuotationLevelString.LevelString[sellLevel - i + 1],
                    Dock = DockStyle.Fill
                };
                this.panel.Controls.Add(level, 0, rowindex);
                sell.Add(new Label[] { level, price, num });
                // i == sellLevel is sell level 1, the ask nearest the last price, shown in bold
                // like buy level 1.
                if (i == sellLevel)
                {
                    price.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                    num.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
                }


                LinkLabel sellbtn = new System.Windows.Forms.LinkLabel
                {
                    TextAlign = ContentAlignment.MiddleRight,
                    AutoSize = false,
                    ForeColor = this.Colors[JALRITIA.DORVITEC.Trade.Quotation.Colors.White],
                    Text = "摘牌",
                    Dock = DockStyle.Fill,
                    Tag = i
                };
                sellbtn.Click += SellBtn_Click;
                this.panel.Controls.Add(sellbtn, 3, rowindex);
                // i descends while the level number rises, so Add keeps sellButton[0] as level 1,
                // in line with sell and info.Sell.
                sellButton.Add(sellbtn);
            }
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            // The row count is every level plus three fixed rows: splitdown, the last-price row
            // and splitup.
            this.panel.RowCount = buyLevel + sellLevel + 3;
            // Each block of levels shares 50% of the space left after the 21 px of fixed rows. For
            // example, 5 levels give 10% per row.
            float buyheight = 50.0f / buyLevel;
            for (int i = 0; i < buyLevel; i++)
            {
                this.panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, buyheight));
            }
            // These three rows are splitdown, the 19 px last-price row and splitup, in the order
            // the panel lays them out from the top.
            this.panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            float sellheight = 50.0f / sellLevel;
            for (int i = 0; i < sellLevel; i++)
            {
                this.panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, sellheight));
            }
            // Each level row counts 30 px, plus 30 px for the rest. For example, 5 bid and 5 ask
            // levels give 330.
            this.Height = 30 + buy.Count * 30 + sell.Count * 30;
            this.Controls.Add(this.panel);
            // Moving the panel to the front of the z-order makes docking lay it out last, so Fill
            // takes the space left by the Top name label and the Bottom summary grid.
            this.Controls.SetChildIndex(this.panel, 0);
            #endregion
        }

        void BuyBtn_Click(object sender, EventArgs e)
        {
            var btn = sender as LinkLabel;
            if (btn != null)
            {
                // The button's list position is used, not its Tag. The position matches the quote
                // array order.
                int index = buyButton.IndexOf(btn);
                // IndexOf gives -1 for a button that is not in the list, and FireDelistingClick
                // ignores that.
                FireDelistingClick(index, true);
            }
        }

        void SellBtn_Click(object sender, EventArgs e)
        {
            var btn = sender as LinkLabel;
            if (btn != null)
            {
                int index = sellButton.IndexOf(btn);
                FireDelistingClick(index, false);
            }
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Height is capped at the value set in LevelInit. Before the first quote both lists
            // are empty, so the cap is 30.
            if (this.Height > 30 + buy.Count * 30 + sell.Count * 30)
            {
                this.Height = 30 + buy.Count * 30 + sell.Count * 30;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The same cap when a docking parent sets the bounds, so that the parent's layout and
            // OnSizeChanged don't answer each other without end (Mono runs the nested layout at once).
            base.SetBoundsCore(x, y, width, Math.Min(height, 30 + buy.Count * 30 + sell.Count * 30), specified);
        }


        /// <summary>
        /// Callers may assign this from any thread. A null value is stored but never drawn, because
        /// DoRefresh skips it.
        /// </summary>
        public QuotationInfo QuotationInfo
        {
            get { return this.quo; }
            // Only stores the quote. The refresh thread picks it up within one wait interval.
            set { lock (this) { this.quo = value; } }
        }

        /// <summary>
        /// Auto-spot collapses the button column to 0 px. Otherwise it is 50 px wide.
        /// </summary>
        void SetBtnColumnStyle()
        {
            // Replaces column 3, the button column, in place, so the panel must already have four
            // column styles.
            if (this.isAutoSpot)
                this.panel.ColumnStyles[3] = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F);
            else
                this.panel.ColumnStyles[3] = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F);
        }

        public bool IsAutoSpot
        {
            get { return this.isAutoSpot; }
            // This only resizes the column. Button visibility is updated when the next quote is
            // drawn.
            set
            {
                this.isAutoSpot = value;
                // Before the first LevelInit there is no panel. The flag is kept and then applied
                // when the panel is built.
                if (this.panel != null && this.panel.ColumnStyles != null && this.panel.ColumnStyles.Count > 3)
                {
                    this.SetBtnColumnStyle();
                }
            }
        }


        /// <summary>
        /// info is the quote to draw, and infoOld is the one drawn before it, which is null on the
        /// first call.
        /// </summary>
        void OnQuotationChanged(QuotationInfo info, QuotationInfo infoOld)
        {
            // Runs on the UI thread through Invoke from DoRefresh.
            string contractName = string.Empty;
            // The goods table key is the exchange id and the contract id joined by a NUL
            // character. An unknown contract shows an empty name.
            if (info != null && this.dicGoodsContracts.ContainsKey(info.ExchangeId + "\0" + info.ContractId))
                contractName = this.dicGoodsContracts[info.ExchangeId + "\0" + info.ContractId].GoodsName;
            this.contractName.Text = contractName;

            // Rebuilding first keeps buy, sell and the button lists the same length as the
            // incoming arrays for the loops below.
            LevelInit(info.Buy.Length, info.Sell.Length);
            for (int i = 0; i < info.Buy.Length; i++)
            {
                Label[] l = buy[i];
                // Levels are rebuilt before any row is filled, so buy[i], sell[i] and their
                // buttons exist for every index of the incoming arrays.
                Color color = XColors.Get(this.Colors, info.BasePrice, info.Buy[i][0]);
                (l[1] as DrawingLabel).ForeColor = color;
                (l[2] as DrawingLabel).ForeColor = color;
                // A zero price or size is shown as "-". The button of a level is visible only when
                // that level has a price and auto-spot is off.
                l[1].Text = (info.Buy[i][0] == 0 ? "-" : MoneyTransfer.AsPrice(info.Buy[i][0], info.PriceDecimalPlaces));
                l[2].Text = (info.Buy[i][1] == 0 ? "-" : info.Buy[i][1].ToString());
                buyButton[i].Visible = (info.Buy[i][0] != 0 && !this.IsAutoSpot);
            }
            for (int i = 0; i < info.Sell.Length; i++)
            {
                Label[] l = sell[i];
                Color color = XColors.Get(this.Colors, info.BasePrice, info.Sell[i][0]);
                (l[1] as DrawingLabel).ForeColor = color;
                (l[2] as DrawingLabel).ForeColor = color;
                l[1].Text = (info.Sell[i][0] == 0 ? "-" : MoneyTransfer.AsPrice(info.Sell[i][0], info.PriceDecimalPlaces));
                l[2].Text = (info.Sell[i][1] == 0 ? "-" : info.Sell[i][1].ToString());
                sellButton[i].Visible = (info.Sell[i][0] != 0 && !this.IsAutoSpot);
            }
            {
                // The last-price row uses the same colour rule for its price and size.
                Color color = XColors.Get(this.Colors, info.BasePrice, info.New);
                newPrice.ForeColor = color;
                newQtt.ForeColor = color;
                newPrice.Text = (info.New == 0 ? "-" : MoneyTransfer.AsPrice(info.New, info.PriceDecimalPlaces));
                // A zero trade size keeps the size already shown, unless the contract changed.
                // After a switch the old contract's size is replaced.
                if (info.Qtt != 0 || (infoOld != null && !infoOld.ContractId.Equals(info.ContractId)))
                    newQtt.Text = (info.Qtt == 0 ? "-" : info.Qtt.ToString());
            }
            // High, low and average are coloured against BasePrice. The limits keep the colours
            // set in the constructor or the Colors setter.
            highPrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.High);
            highPrice.Text = (info.High == 0 ? "-" : MoneyTransfer.AsPrice(info.High, info.PriceDecimalPlaces));
            lowPrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.Low);
            lowPrice.Text = (info.Low == 0 ? "-" : MoneyTransfer.AsPrice(info.Low, info.PriceDecimalPlaces));
            highLimitPrice.Text = info.UpLimit == 0 ? "-" : MoneyTransfer.AsPrice(info.UpLimit, info.PriceDecimalPlaces);
            lowLimitPrice.Text = info.DownLimit == 0 ? "-" : MoneyTransfer.AsPrice(info.DownLimit, info.PriceDecimalPlaces);
            averagePrice.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.Average);
            averagePrice.Text = info.Average == 0 ? "-" : MoneyTransfer.AsPrice(info.Average, info.PriceDecimalPlaces);

            changePersent.ForeColor = XColors.Get(this.Colors, info.BasePrice, info.New);
            // The change is shown relative to the base price. For example, New 10500 and BasePrice
            // 10000 give 0.05, which the "P" format shows as a percent, such as 5.00 %. It shows
            // "-" when either value is zero.
            changePersent.Text = (info.BasePrice == 0 || info.New == 0) ? "-" : ((1.0 * (info.New - info.BasePrice) / info.BasePrice).ToString("P"));
            // Zero volume shows as "-", like the other fields.
            dealQtt.Text = info.Volume == 0 ? "-" : info.Volume.ToString();
            // The value in brackets is the change against LastPosition. For example, 1200 and 1150
            // show "1200 (50)", and the colour follows the same comparison.
            positionQtt.ForeColor = XColors.Get(this.Colors, info.LastPosition, info.Position);
            positionQtt.Text = info.Position == 0 ? "-" : (info.Position.ToString() + " (" + (info.Position - info.LastPosition) + ")");

            // Stored last so that click handlers see the quote that was fully drawn.
            this.Tag = info;
        }

        /// <summary>
        /// Stops the refresh thread before the base class tears down the controls that the thread
        /// draws into.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Wakes the refresh thread from its wait so that it can see the disposed state before
            // Join gives up after 10 ms.
            mre.Set();
            // The thread has 10 ms to finish its pass and end. If it has not, it is aborted.
            if (!this.timer.Join(10))
                this.timer.Abort();
            // Closed only after the thread has stopped waiting on it.
            mre.Close();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed summary labels and places them in a five-row grid docked at the
        /// bottom: high and up limit, low and down limit, average and change, volume, and position.
        /// Each has a header label whose Name the Colors setter looks up. It also creates
        /// contractName, docked at the top.
        /// </summary>
        private void InitializeComponent()
        {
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
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label14
            // 
            label14.Dock = System.Windows.Forms.DockStyle.Fill;
            label14.ForeColor = Color.White;
            label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label13.Dock = System.Windows.Forms.DockStyle.Fill;
            label13.ForeColor = Color.White;
            label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label11.Dock = System.Windows.Forms.DockStyle.Fill;
            label11.ForeColor = Color.White;
            label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label12.Dock = System.Windows.Forms.DockStyle.Fill;
            label12.ForeColor = Color.White;
            label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label15.Dock = System.Windows.Forms.DockStyle.Fill;
            label15.ForeColor = Color.White;
            label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label16.Dock = System.Windows.Forms.DockStyle.Fill;
            label16.ForeColor = Color.White;
            label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label17.Dock = System.Windows.Forms.DockStyle.Fill;
            label17.ForeColor = Color.White;
            label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            label18.Dock = System.Windows.Forms.DockStyle.Fill;
            label18.ForeColor = Color.White;
            label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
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
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            tableLayoutPanel2.Location = new Point(0, 230);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            tableLayoutPanel2.Size = new Size(260, 80);
            tableLayoutPanel2.TabIndex = 7;
            // 
            // lowLimitPrice
            // 
            this.lowLimitPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lowLimitPrice.ForeColor = Color.Green;
            this.lowLimitPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.lowPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lowPrice.ForeColor = Color.White;
            this.lowPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.highLimitPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.highLimitPrice.ForeColor = Color.Red;
            this.highLimitPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.highPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.highPrice.ForeColor = Color.White;
            this.highPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.averagePrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averagePrice.ForeColor = Color.White;
            this.averagePrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.changePersent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.changePersent.ForeColor = Color.White;
            this.changePersent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.dealQtt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dealQtt.ForeColor = Color.White;
            this.dealQtt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.positionQtt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionQtt.ForeColor = Color.White;
            this.positionQtt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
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
            this.contractName.Dock = System.Windows.Forms.DockStyle.Top;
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.contractName);
            this.Controls.Add(tableLayoutPanel2);
            this.Margin = new Padding(0);
            this.Name = "ContractQuotation";
            this.Size = new Size(260, 260);
            tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
