/*
 * Provides a compact order-entry panel: contract, price and quantity inputs, plus buy and sell
 * buttons that show the price each side would trade at. Quotes for the selected contract are
 * stored by the QuotationChanged handler and pushed to the buttons by a 200 ms timer, which hands
 * the update to the UI thread. Clicks on position and quote rows elsewhere fill the inputs through
 * events that are hooked in OnActive and released in OnInactive. A buy or sell click runs
 * DoOrderClicked, which checks the inputs, builds one or more order requests, sends them and
 * writes the results into the mark box. Selecting a contract runs AutoMark, which sets the
 * exchange and contract fields that the quote handler filters on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using System.Timers;
using System.ComponentModel;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Controls;
using System.Reflection;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Handlers for order responses, quotes and local changes hand their control updates to the UI
    /// thread with BeginInvoke. Position-row clicks and selection changes work on the controls
    /// directly.
    /// </summary>
    public class FastOrderControl : TradeControl
    {
        /// <summary>
        /// Inside FastOrderControl this nested type hides System.Windows.Forms.Button. Every
        /// unqualified Button, including the casts in DoOrderClicked, means this class. It paints a
        /// price in the top third and a caption below a separator line.
        /// </summary>
        private class Button : System.Windows.Forms.Button
        {
            private string topText;
            private Font topFont;
            private string bottomText;
            private Font bottomFont;
            /// <summary>
            /// Holds a price in storage units. Null means no price is available, and DoOrderClicked
            /// refuses to send an order from a button in that state.
            /// </summary>
            private long? value;

            /// <summary>
            /// Double buffering keeps the frequent price repaints from flickering. Both fonts start
            /// as the control's Font, so OnPaint has a font before TopFont and BottomFont are set.
            /// </summary>
            public Button()
            {
                DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();
                topFont = Font;
                bottomFont = Font;
            }
            /// <summary>
            /// Every text and font setter calls Refresh, so a change repaints at once and must
            /// happen on the UI thread. Value meets this by queuing its TopText update with
            /// BeginInvoke.
            /// </summary>
            [DefaultValue(null)]
            public string TopText
            {
                get { return topText; }
                set
                {
                    topText = value;
                    this.Refresh();
                }
            }
            public Font TopFont
            {
                get { return topFont; }
                set
                {
                    topFont = value;
                    this.Refresh();
                }
            }
            [DefaultValue(null)]
            public string BottomText
            {
                get { return bottomText; }
                set
                {
                    bottomText = value;
                    this.Refresh();
                }
            }
            public Font BottomFont
            {
                get { return bottomFont; }
                set
                {
                    bottomFont = value;
                    this.Refresh();
                }
            }
            /// <summary>
            /// The base button is painted first, then the two texts are drawn over it. For a 56 px
            /// tall client area, topY is 18.67: the top text is centred in rows 0 to 18.67, the
            /// line is drawn at 19.67, and the bottom text is centred in the next band.
            /// </summary>
            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                SizeF size = pevent.Graphics.MeasureString(TopText, TopFont);
                float topY = ClientSize.Height / 3F;
                // X centres the measured text across the width. Y centres it vertically inside the
                // top third, then moves it down 2 px.
                RectangleF rect = new RectangleF((Width - size.Width) / 2, (topY - size.Height) / 2 + 2, ClientSize.Width, topY);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(TopText, TopFont, brush, rect);
                // The separator runs from 4 px in on the left to 5 px in from the right edge, one
                // pixel below the top third.
                using (var pen = new Pen(ForeColor)) pevent.Graphics.DrawLine(pen, new PointF(4, topY + 1),
                    new PointF(ClientSize.Width - 5, topY + 1));
                size = pevent.Graphics.MeasureString(BottomText, BottomFont);
                float middleY = topY;
                topY = ClientSize.Height * 2 / 3F;
                // For a 56 px height and a 20 px tall text, y = 18.67 + (37.33 − 20) / 2 + 2 =
                // 29.33, so the bottom caption sits below the separator.
                rect = new RectangleF((Width - size.Width) / 2, middleY + (topY - size.Height) / 2 + 2, ClientSize.Width, middleY +  topY);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(BottomText, BottomFont, brush, rect);
            }
            /// <summary>
            /// AutoMark sets this from the selected contract. It controls how many decimals AsPrice
            /// shows when Value is displayed.
            /// </summary>
            public int ContractPriceDecimalPlaces { get; set; }
            /// <summary>
            /// Storage-unit price shown in the top text. The OrderPrice handlers and the quote
            /// timer both set it.
            /// </summary>
            [DefaultValue(null)]
            public long? Value
            {
                get { return value; }
                set
                {
                    var oldValue = this.value;
                    this.value = value;
                    // A change is when exactly one side is null, or when both have values that
                    // differ. Setting the same value again queues no repaint.
                    if (!(this.value == null && oldValue == null || (this.value != null && oldValue != null && this.value.Value == oldValue.Value)))
                    {
                        // Value is set from several handlers, so the TopText update is queued onto
                        // the button's UI thread. Decimal places are read when the queued call
                        // runs, not when Value is set.
                        BeginInvoke(new MethodInvoker(() =>
                        {
                            // The assignment inside the parentheses stores the captured value
                            // again before it is formatted with the contract's decimal places.
                            TopText = StringUtils.AsPrice(this.value = value, ContractPriceDecimalPlaces);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Inside FastOrderControl this nested type hides System.Windows.Forms.ComboBox and is used
        /// only for orderPrice. When NumberOnly is on, it filters keystrokes and then normalises
        /// the typed text. A caption picked from the list passes through unchanged.
        /// </summary>
        private class ComboBox : System.Windows.Forms.ComboBox
        {
            /// <summary>
            /// This flag is set just before OnTextChanged writes normalised text back. The next
            /// OnTextChanged call then returns at once, which stops the write from recursing and
            /// keeps TextChanged from being raised for that write.
            /// </summary>
            private bool nodochange = false;

            /// <summary>
            /// Defaults allow up to 15 characters, two decimals, negative numbers and the full
            /// double range. Input methods are disabled so only plain key presses arrive.
            /// </summary>
            public ComboBox()
            {
                DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();
                NumberOnly = true;
                MaxLength = 15;
                DecimalEnabled = true;
                Decimals = 2;
                NegativeEnabled = true;
                MinValue = Double.MinValue;
                MaxValue = Double.MaxValue;
                ImeMode = ImeMode.Disable;
            }
            /// <summary>
            /// The setter ignores the value it is given and always stores Disable. This keeps input
            /// methods off whatever ImeMode is assigned.
            /// </summary>
            protected override ImeMode ImeModeBase
            {
                get
                {
                    return base.ImeModeBase;
                }
                set
                {
                    base.ImeModeBase = ImeMode.Disable;
                }
            }

            /// <summary>
            /// 获取或设置是否允许小数
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许小数")]
            public bool DecimalEnabled { get; set; }
            /// <summary>
            /// 获取或设置小数位数
            /// </summary>
            [DefaultValue(2)]
            [Description("获取或设置小数位数")]
            public int Decimals { get; set; }
            /// <summary>
            /// 获取或设置是否允许负数
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许负数")]
            public bool NegativeEnabled { get; set; }
            /// <summary>
            /// OnKeyPress checks each candidate text against MinValue and MaxValue.
            /// OrderPrice_GotFocus widens both to the long range when no contract is selected.
            /// </summary>
            [DefaultValue(Double.MinValue)]
            public double MinValue { get; set; }
            [DefaultValue(Double.MaxValue)]
            public double MaxValue { get; set; }
            /// <summary>
            /// When this is false, OnKeyPress and OnTextChanged do no filtering and no
            /// normalisation.
            /// </summary>
            [DefaultValue(true)]
            public bool NumberOnly { get; set; }

            /// <summary>
            /// Decides whether one typed character may be inserted at the caret, based on the
            /// current Text and selection. Control characters such as Backspace always pass.
            /// </summary>
            private bool AllowedChar(char c)
            {
                switch (c)
                {
                    // A decimal point needs DecimalEnabled and no existing point. It may not go in
                    // front of a leading minus, and it may not sit next to a minus on either side
                    // of the caret.
                    case '.':
                        if (DecimalEnabled)
                        {
                            if (Text.Contains(".")) return false;
                            if (Text.StartsWith("-") && SelectionStart == 0) return false;
                            if (SelectionStart - 1 >= 0 && Text[SelectionStart - 1] == '-') return false;
                            if (SelectionStart + 1 < Text.Length && Text[SelectionStart + 1] == '-') return false;
                        }
                        else return false;
                        break;
                    // A minus needs NegativeEnabled. It is accepted only at position 0 and only
                    // when the text does not already start with one.
                    case '-':
                        if (NegativeEnabled)
                        {
                            if (Text.StartsWith("-")) return false;
                            if (this.SelectionStart != 0) return false;
                        }
                        else return false;
                        break;
                    default:
                        // A digit may not be typed in front of a leading minus. Below, it is
                        // checked against the decimal limit using the text as it will look once
                        // the selection is removed.
                        if (Char.IsDigit(c))
                        {
                            if (Text.StartsWith("-") && this.SelectionStart == 0) return false;
                            string s = Text.Remove(SelectionStart, SelectionLength);
                            int index = s.IndexOf('.');
                            // The part from the point onward is counted before the digit goes in.
                            // With Decimals 2, "1.2" gives ".2" (length 2), so the third character
                            // is allowed; "1.25" gives ".25" (length 3), so a further digit is
                            // refused. Digits typed before the point are never limited here.
                            if (index != -1 && DecimalEnabled && Decimals >= 0 && SelectionStart > index)
                            {
                                s = s.Substring(index);
                                if (s.Length > Decimals) return false;
                            }
                        }
                        else if (!Char.IsControl(c)) return false;
                        break;
                }
                return true;
            }
            /// <summary>
            /// Up and Down are marked handled, which suppresses the combo box's own item stepping.
            /// The KeyDown event raised by base still reaches orderPrice_KeyDown, which steps the
            /// price instead.
            /// </summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                e.Handled = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down;
                base.OnKeyDown(e);
            }
            /// <summary>
            /// A refused character is marked handled so it never reaches the text. Allowed
            /// characters then get a range check below.
            /// </summary>
            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (!NumberOnly) return;
                e.Handled = !AllowedChar(e.KeyChar);
                // The text is rebuilt as it would look after the key: selection removed, character
                // inserted at the caret. Text that does not parse, such as a lone "-", is not
                // range-checked and passes.
                if (!Char.IsControl(e.KeyChar))
                {
                    string s = Text;
                    s = s.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                    if (!String.IsNullOrEmpty(s))
                    {
                        double d;
                        if (double.TryParse(s, out d))
                        {
                            if (d > MaxValue || d < MinValue) e.Handled = true;
                        }
                    }
                }
            }
            /// <summary>
            /// After NumberOnly text changes, rewrites Text into a normalised number and keeps the
            /// caret in place. A caption picked from the list skips this, and so does the echo of
            /// its own write-back.
            /// </summary>
            protected override void OnTextChanged(EventArgs e)
            {
                // A picked item's caption is shown as it is.
                if (!NumberOnly || (SelectedIndex != -1 && Text == GetItemText(SelectedItem)))
                {
                    base.OnTextChanged(e);
                    return;
                }
                if (nodochange)
                {
                    nodochange = false;
                    return;
                }
                base.OnTextChanged(e);
                string s = Text;
                int index = SelectionStart;
                // A leading point gets a zero in front, so ".5" becomes "0.5". The caret moves one
                // place right to stay behind the same character.
                if (Text.StartsWith("."))
                {
                    index = SelectionStart + 1;
                    s = "0" + Text;
                }

                // Empty text and a lone minus are left as typed, so a user can start a negative
                // number.
                if (DecimalEnabled && !String.IsNullOrEmpty(s) && !s.Equals("-"))
                {
                    string text = s;
                    int i = text.IndexOf('.');
                    double d = 0;
                    // Text that still does not parse is cleared. The nested OnTextChanged then
                    // finds empty text, which already matches, and stops.
                    if (!double.TryParse(s, out d))
                    {
                        Text = String.Empty;
                        return;
                    }
                    // Rounds to Decimals places and prints with "G", which drops trailing zeros.
                    // "1.50" becomes "1.5".
                    s = Math.Round(d, Decimals).ToString("G");
                    // When rounding has removed a point the user typed, the typed fraction is put
                    // back, cut to Decimals characters including the point. "1." gives "1" + "." =
                    // "1.", so a number can be typed one character at a time.
                    if (Decimals > 0 && i != -1)
                    {
                        if (!s.Contains("."))
                        {
                            text = text.Substring(i);
                            if (text.Length > Decimals) text = text.Substring(0, Decimals);
                            s += text;
                        }
                    }
                }
                // Only a real change is written back. nodochange makes the re-entry caused by that
                // write return at once, and the caret index saved earlier is restored.
                if (!s.Equals(Text))
                {
                    nodochange = true;
                    Text = s;
                    SelectionStart = index;
                }
            }
        }

        /// <summary>
        /// Picks which quote field fills the two buttons. The mapping is in
        /// refleshQuotationTimer_Elapsed and RefleshOrderButtonPrice, and OnPriceUpDown uses it to
        /// choose its starting price.
        /// </summary>
        private enum PriceType
        {
            OppPrice, //对手价
            ThisPrice, //挂牌价
            HighPrice, //涨停板
            LowPrice, //跌停板
            NowPrice //现价
        }

        /// <summary>
        /// Set by AutoMark from the selected contract. QuotaionItems_QuotationChanged keeps only
        /// quotes that match both of these fields.
        /// </summary>
        private ExchangeInfo exchange;
        private ContractInfo contract;
        /// <summary>
        /// The picked price mode. Null means a price was typed or stepped, and then the quote timer
        /// leaves the buttons alone.
        /// </summary>
        private ComboBoxValue<PriceType> price;
        /// <summary>
        /// refleshQuotationInfo is the latest matching quote, written on the quote event's thread.
        /// nowRefleshQuotation is the last quote the timer pushed to the buttons.
        /// </summary>
        private System.Timers.Timer refleshQuotationTimer;
        private QuotationInfo refleshQuotationInfo, nowRefleshQuotation;
        /// <summary>
        /// Set when the timer starts, so QuotaionItems_QuotationChanged creates the timer only
        /// once.
        /// </summary>
        private bool IsQuotationTimerInited = false;
        /// <summary>
        /// DateTime ticks of the last order click that passed the manual-mode checks. It is used
        /// with MinOrderDelim to throttle clicks.
        /// </summary>
        private long lastOrderTime = 0;
        /// <summary>
        /// The hint builder for whichever input last got focus. AutoMark calls it again after each
        /// contract change, so the mark box text follows the new contract.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent;

        /// <summary>
        /// Holds components created with it, such as the tooltip, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These are written with the full type name because the nested ComboBox class would
        /// otherwise be used.
        /// </summary>
        private System.Windows.Forms.ComboBox clientId;
        private System.Windows.Forms.ComboBox contractId;
        private System.Windows.Forms.RadioButton close;
        private System.Windows.Forms.RadioButton open;
        private System.Windows.Forms.RadioButton closeToday;
        private System.Windows.Forms.ComboBox depositReceipt;
        /// <summary>
        /// Both order buttons are the nested Button type. DoOrderClicked tells them apart by
        /// comparing the sender with these fields.
        /// </summary>
        private Button buyButton;
        private Button sellButton;
        private JALRITIA.DORVITEC.Controls.FlashTextBox mark;
        /// <summary>
        /// The only instance of the nested numeric ComboBox. Its items are the PriceType modes, and
        /// its free text is a typed price.
        /// </summary>
        private ComboBox orderPrice;
        private JALRITIA.DORVITEC.Controls.NumberTextBox orderQtt;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox contractLock;
        private System.Windows.Forms.CheckBox auto;

        /// <summary>
        /// 获取或设置挂牌时间间隔下限（100纳秒的整数倍）
        /// </summary>
        [DefaultValue(500000L)]
        [Description("Unit Ticks")]
        public long MinOrderDelim { get; set; }

        /// <summary>
        /// 500000 ticks of 100 ns each is 50 ms between accepted order clicks. InitializeComponent
        /// must run before the item lists below can be filled.
        /// </summary>
        public FastOrderControl()
        {
            MinOrderDelim = 500000;
            InitializeComponent();
            // The guarantee-type list holds DEPOSIT then RECEIPT, and index 0 selects DEPOSIT.
            depositReceipt.Items.AddRange(new object[]
            {
                DepositReceiptType.DEPOSIT,
                DepositReceiptType.RECEIPT
            });
            depositReceipt.SelectedIndex = 0;
            // Each entry pairs a PriceType with its caption. The price handlers read the type back
            // through SelectedItem.
            orderPrice.Items.AddRange(new ComboBoxValue<PriceType>[]
            {
                new ComboBoxValue<PriceType>(PriceType.OppPrice, "对手价"),
                new ComboBoxValue<PriceType>(PriceType.ThisPrice, "挂牌价"),
                new ComboBoxValue<PriceType>(PriceType.HighPrice, "涨停价"),
                new ComboBoxValue<PriceType>(PriceType.LowPrice, "跌停价"),
                new ComboBoxValue<PriceType>(PriceType.NowPrice, "最新价")
            });
            // NumberOnly is turned off while the first item is selected.
            orderPrice.NumberOnly = false;
            orderPrice.SelectedIndex = 0;
            orderPrice.NumberOnly = true;
        }

        /// <summary>
        /// Subscribes to order, cancel, local, position, contract-list and quote events. OnInactive
        /// removes the same handlers, so the two lists must be kept in step.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            var s = UserSetData.GetUserSet(Datas.UserId);
            Datas.OrderItems.OrderResponsed += OnOrderResponsed;
            Datas.OrderItems.CancelResponsed += OnCancelResponsed;
            Datas.LocalChanged += OnLocalChanged;
            ControlEvents.PositionRowClicked += OnPositionRowClicked;
            UserContractData.UserContractChanged += OnUserContractChanged;
            Datas.QuotaionItems.QuotationChanged += QuotaionItems_QuotationChanged;
            ControlEvents.ContractQuotationItemClicked += OnContractQuotationItemClicked;
            ControlEvents.QuotationRowClicked += ControlEvents_QuotationRowClicked;
        }

        /// <summary>
        /// Removes every handler added in OnActive, so an inactive panel gets no more data events.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            ControlEvents.QuotationRowClicked -= ControlEvents_QuotationRowClicked;
            ControlEvents.ContractQuotationItemClicked -= OnContractQuotationItemClicked;
            Datas.QuotaionItems.QuotationChanged -= QuotaionItems_QuotationChanged;
            UserContractData.UserContractChanged -= OnUserContractChanged;
            ControlEvents.PositionRowClicked -= OnPositionRowClicked;
            Datas.LocalChanged -= OnLocalChanged;
            Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
            Datas.OrderItems.CancelResponsed -= OnCancelResponsed;
        }

        /// <summary>
        /// Builds a numbered line per response, with the order id on success or the result code's
        /// text on failure. A sound is played for each response.
        /// </summary>
        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                OrderResponse or = e.Data[i];
                s.Append(i + 1);
                s.Append(". ");
                if (or.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    s.Append("挂牌成功.[" + or.OrderId + "]");
                    SoundData.Get(Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    s.Append("挂牌失败：" + Resources.GetResultCode(or.ResultCode));
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
                s.AppendLine();
            }
            // The text is built on the calling thread and passed as an argument. Only the
            // assignment to mark runs on the UI thread.
            mark.BeginInvoke(new Action<string>(s1 => { mark.Text = s1; }), s.ToString());
        }

        /// <summary>
        /// Same numbered listing as OnOrderResponsed, for cancel responses, and without sounds.
        /// </summary>
        private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                CancelOrderResponse or = e.Data[i];
                s.Append(i + 1);
                s.Append(". ");
                if (or.ResultCode == (int)ResultCode.NO_ERROR) s.Append("撤销指令发送成功.[" + or.OrderId + "]");
                else s.Append("挂牌失败：" + Resources.GetResultCode(or.ResultCode));
                s.AppendLine();
            }
            mark.BeginInvoke(new Action<string>(s1 => { mark.Text = s1; }), s.ToString());
        }

        /// <summary>
        /// Any earlier timer is released first. Its Elapsed events run on pool threads every 200
        /// ms, so the handler marshals its button updates.
        /// </summary>
        private void InitQuotationTimer()
        {
            DisposeQuotationTimer();
            refleshQuotationTimer = new System.Timers.Timer();
            refleshQuotationTimer.Interval = 200;
            refleshQuotationTimer.Elapsed += refleshQuotationTimer_Elapsed;
            refleshQuotationTimer.Start();
            IsQuotationTimerInited = true;
        }

        /// <summary>
        /// The handler is unhooked before Stop and Dispose, so a late tick cannot act on a released
        /// timer. The flag is cleared so the next quote starts a new one.
        /// </summary>
        private void DisposeQuotationTimer()
        {
            if (refleshQuotationTimer != null)
            {
                refleshQuotationTimer.Elapsed -= refleshQuotationTimer_Elapsed;
                refleshQuotationTimer.Stop();
                refleshQuotationTimer.Dispose();
                IsQuotationTimerInited = false;
            }
        }

        /// <summary>
        /// Runs on a pool thread. It pushes the newest stored quote to the buttons only when the
        /// quote differs from the last one pushed.
        /// </summary>
        private void refleshQuotationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // BeginInvoke needs a window handle, so ticks before the handle exists are skipped.
            if (refleshQuotationInfo != null && IsHandleCreated)
            {
                // The private Equals overload compares prices and volumes. Identical repeats are
                // ignored, so the buttons are not repainted for nothing.
                if (!Equals(refleshQuotationInfo, nowRefleshQuotation))
                {
                    nowRefleshQuotation = refleshQuotationInfo;
                    if (nowRefleshQuotation != null)
                    {
                        // The quote is passed as an argument, so the UI thread works on the
                        // instance chosen here even if the field is replaced meanwhile.
                        BeginInvoke(new Action<QuotationInfo>(q =>
                        {
                            if (price != null)
                            {
                                switch (price.Value)
                                {
                                    // For OppPrice, buy shows the first sell level and sell shows
                                    // the first buy level. A zero becomes null, meaning no price.
                                    case PriceType.OppPrice:
                                        buyButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null;
                                        sellButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null;
                                        break;
                                    // For ThisPrice, each button shows its own side's first level,
                                    // again with zero becoming null.
                                    case PriceType.ThisPrice:
                                        buyButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null;
                                        sellButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null;
                                        break;
                                    // For HighPrice and LowPrice, both buttons get the same limit
                                    // value. Zero is not turned into null for these two modes.
                                    case PriceType.HighPrice:
                                        buyButton.Value = sellButton.Value = q.FuseUpLimit;
                                        break;
                                    case PriceType.LowPrice:
                                        buyButton.Value = sellButton.Value = q.FuseDownLimit;
                                        break;
                                    // NowPrice and any other value show the latest trade price, or
                                    // null when it is zero.
                                    default:
                                        buyButton.Value = sellButton.Value = q.New != 0 ? q.New : (long?)null;
                                        break;
                                }
                            }
                        }), nowRefleshQuotation);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same mode mapping at once, on the calling thread.
        /// orderPrice_SelectedIndexChanged uses it so a new mode shows without waiting for a timer
        /// tick. It does nothing until the timer has pushed a first quote.
        /// </summary>
        private void RefleshOrderButtonPrice()
        {
            if (price != null && nowRefleshQuotation != null)
            {
                var q = refleshQuotationInfo;
                switch (price.Value)
                {
                    case PriceType.OppPrice:
                        buyButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null;
                        sellButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null;
                        break;
                    case PriceType.ThisPrice:
                        buyButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null;
                        sellButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null;
                        break;
                    case PriceType.HighPrice:
                        buyButton.Value = sellButton.Value = q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice:
                        buyButton.Value = sellButton.Value = q.FuseDownLimit;
                        break;
                    default:
                        buyButton.Value = sellButton.Value = q.New != 0 ? q.New : (long?)null;
                        break;
                }
            }
        }

        /// <summary>
        /// Follows quote-row clicks unless the contract is locked. Null selects the placeholder at
        /// index 0, and setting the selection runs AutoMark.
        /// </summary>
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            if (!contractLock.Checked)
            {
                if (e.Data == null) contractId.SelectedIndex = 0;
                else contractId.SelectedItem = e.Data;
            }
        }

        /// <summary>
        /// Only quantity clicks act (PriceOrQtt false), and only when the available quantity is
        /// above zero. The clicked position's contract, available quantity and guarantee type are
        /// copied into the inputs.
        /// </summary>
        private void OnPositionRowClicked(object sender, PositionClickEventArgs e)
        {
            if (e.IsBuyDirection) //买方
            {
                if (!e.PriceOrQtt) //数量
                {
                    var p = e.Position;
                    long qtt = p.BuyAvlbQtt;
                    if (qtt > 0)
                    {
                        // While locked, only a click on the locked contract's own position is
                        // taken.
                        if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[p.ExchangeId, p.ContractId])
                        {
                            contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                            orderQtt.Text = qtt.ToString();
                            depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                            // The close radio is set only in manual mode. In auto mode
                            // DoOrderClicked works out open or close itself.
                            if (!auto.Checked) close.Checked = true;
                        }
                    }
                }
            }
            else
            {
                // A sell-side click on the deposit column fills the deposit quantity and selects
                // DEPOSIT.
                if (e.IsDepositWay) //定单
                {
                    if (!e.PriceOrQtt) //数量
                    {
                        var p = e.Position;
                        long qtt = p.SellAvlbQttDpst;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[p.ExchangeId, p.ContractId])
                            {
                                contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                                orderQtt.Text = qtt.ToString();
                                depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                                if (!auto.Checked) close.Checked = true;
                            }
                        }
                    }
                }
                else
                {
                    // Any other sell-side click fills the receipt quantity and selects RECEIPT.
                    if (!e.PriceOrQtt) //数量
                    {
                        var p = e.Position;
                        long qtt = p.SellAvlbQttRcpt;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[p.ExchangeId, p.ContractId])
                            {
                                contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                                orderQtt.Text = qtt.ToString();
                                if (!auto.Checked) close.Checked = true;
                                depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the client box and the contract box for the new local settings. Both updates
        /// are queued onto their boxes' UI threads.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            clientId.BeginInvoke(new Action<string>(id =>
            {
                clientId.Items.Clear();
                if (id != null)
                {
                    clientId.Items.Add(id);
                    clientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // The saved contract filter is read here on the calling thread. An empty list means
            // every contract is shown.
            var contractIds = new List<string>(UserContractData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            // The array is wrapped in an object[] so BeginInvoke passes it as one argument instead
            // of spreading its elements as separate arguments.
            contractId.BeginInvoke(new Action<ContractInfo[]>(o =>
            {
                contractId.Items.Clear();
                // Index 0 is always the placeholder. Every other index holds a ContractInfo.
                contractId.Items.Add("请选择合同");
                var dict = new Dictionary<string, ContractInfo>();
                if (o != null)
                {
                    foreach (var p in o)
                    {
                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(p.ContractId)) contractId.Items.Add(p);
                        }
                        else contractId.Items.Add(p);
                        // dict gets every contract, listed or not. The NUL separator keeps keys
                        // such as "A"+"BC" and "AB"+"C" apart.
                        dict[p.ExchangeId + "\0" + p.ContractId] = p;
                    }
                }
                // After the rebuild, the previous contract is selected again if it still exists.
                // If it has gone while locked, the lock is released, the box enabled again and the
                // placeholder at index 0 is selected.
                if (contract == null) contractId.SelectedIndex = 0;
                else
                {
                    ContractInfo c;
                    if (dict.TryGetValue(contract.ExchangeId + "\0" + contract.ContractId, out c)) contractId.SelectedItem = c;
                    else
                    {
                        if (contractLock.Checked)
                        {
                            contractLock.Checked = false;
                            contractId.Enabled = true;
                            contractId.SelectedIndex = 0;
                        }
                    }
                }

            }), new object[] { e.Data.Contracts });
        }

        /// <summary>
        /// Rebuilds the contract list from the new filter ids, using the local exchange's
        /// contracts, and keeps the current selection when it is still listed.
        /// </summary>
        private void OnUserContractChanged(object sender, DataEventArgs<string[]> e)
        {
            var contractIds = new List<string>(e.Data);
            contractId.BeginInvoke(new Action<ContractInfo[]>(o =>
            {
                // The selection is read before Clear, because clearing the items drops it.
                var c = contractId.SelectedItem as ContractInfo;
                contractId.Items.Clear();
                contractId.Items.Add("请选择合同");
                if (o != null)
                {
                    foreach (var p in o)
                    {
                        if (contractIds.Count > 0)
                        {
                            // A contract filtered out while it was selected sends the selection
                            // back to the placeholder, and releases the lock; one still listed
                            // stays selected.
                            if (contractIds.Contains(p.ContractId)) contractId.Items.Add(p);
                            else if (c == p)
                            {
                                contractLock.Checked = false;
                                contractId.Enabled = true;
                                contractId.SelectedIndex = 0;
                            }
                        }
                        else contractId.Items.Add(p);
                    }
                }
                // Reselecting fires SelectedIndexChanged and so runs AutoMark again for the same
                // contract.
                if (c != null && contractId.Items.Contains(c)) contractId.SelectedItem = c;
            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }

        /// <summary>
        /// Keeps only quotes for the selected exchange and contract, and only while a price mode is
        /// picked. The first match starts the timer.
        /// </summary>
        private void QuotaionItems_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            if (e.Data == null) return;
            if (exchange != null && contract != null && exchange.ExchangeId.Equals(e.Data.ExchangeId)
                && contract.ContractId.Equals(e.Data.ContractId) && price != null)
            {
                // This field is written on the quote event's thread and read by the timer thread.
                // The timer compares it with nowRefleshQuotation to decide whether to push.
                refleshQuotationInfo = e.Data;
                if (!IsQuotationTimerInited) InitQuotationTimer();
            }
        }

        /// <summary>
        /// orderPrice_SelectedIndexChanged calls this as well, so a new price mode also refreshes
        /// the contract state.
        /// </summary>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            AutoMark();
        }

        /// <summary>
        /// Compares elements 0 and 1 of each level, going by l1's length. The caller checks first
        /// that both arrays have the same length.
        /// </summary>
        private static bool Equals(long[][] l1, long[][] l2)
        {
            for (int i = 0; i < l1.Length; i++)
            {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1]) return false;
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise identifiers, level counts, New, Qtt,
        /// Volume, Position and the levels are compared. Quotes that differ only in other fields,
        /// such as the limits, count as equal.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            bool eq = false;
            if (q1 == null && q2 != null) eq = false;
            else if (q1 != null && q2 == null) eq = false;
            else if (q1 == null && q2 == null) eq = true;
            else
            {
                eq = q1.ExchangeId.Equals(q2.ExchangeId) && q1.ContractId.Equals(q2.ContractId)
                    && q1.Buy.Length == q2.Buy.Length && q1.Sell.Length == q2.Sell.Length
                    && q1.New == q2.New && q1.Qtt == q2.Qtt && q1.Volume == q2.Volume && q1.Position == q2.Position;
                if (eq) eq = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            }
            return eq;
        }

        /// <summary>
        /// Runs on every contract selection. It refreshes the shared contract state, feeds the
        /// current quote, announces the selection and reruns the focus hint.
        /// </summary>
        private void AutoMark()
        {
            ContractInfo contract = this.contractId.SelectedItem as ContractInfo;
            if (Datas != null)
            {
                if (contract != null)
                {
                    // The lock can only be checked while a real contract is selected. The
                    // placeholder disables it.
                    contractLock.Enabled = true;
                    exchange = Datas.ExchangeItems[contract.ExchangeId];
                    this.contract = contract;
                    buyButton.ContractPriceDecimalPlaces = sellButton.ContractPriceDecimalPlaces = contract.PriceDecimalPlaces;
                    // The current stored quote goes through the quote handler at once. The next
                    // timer tick can show it without waiting for a new quote event.
                    QuotaionItems_QuotationChanged(this, new DataEventArgs<QuotationInfo>(
                                    Datas.QuotaionItems[contract.ExchangeId, contract.ContractId]));
                }
                else contractLock.Enabled = false;
                // Fired even for the placeholder, with null data, so listeners also see a
                // deselection.
                ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(contract));
            }
            // Queued rather than called, so the hint is built after the selection change finishes.
            if (contractChangeEvent != null) BeginInvoke(contractChangeEvent, contract);
        }

        /// <summary>
        /// Any text that is not a picked item counts as a typed price. The mode is cleared so the
        /// timer stops overwriting the buttons, and a parsable value is converted to storage units
        /// for both buttons.
        /// </summary>
        private void OrderPrice_TextChanged(object sender, EventArgs e)
        {
            if (orderPrice.SelectedItem as ComboBoxValue<PriceType> == null)
            {
                price = null;
                orderPrice.DroppedDown = false;
                double d;
                if (double.TryParse(orderPrice.Text, out d)) sellButton.Value = buyButton.Value = StringUtils.DisplayToStorage(d);
            }
        }

        /// <summary>
        /// Stores the picked mode, reruns the contract refresh and fills the buttons from the
        /// current quote. When the selection is cleared, price becomes null.
        /// </summary>
        private void orderPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            price = orderPrice.SelectedItem as ComboBoxValue<PriceType>;
            contractId_SelectedIndexChanged(sender, e);
            RefleshOrderButtonPrice();
        }

        /// <summary>
        /// Clicking the price box opens its list, so a mode can be picked with one click.
        /// </summary>
        private void OrderPrice_MouseClick(object sender, EventArgs e)
        {
            orderPrice.DroppedDown = true;
        }

        /// <summary>
        /// Makes the price hint follow the contract. With no contract, the box goes back to 3
        /// decimals and the long range; with one, the mark box shows the limit range and the
        /// minimum price step.
        /// </summary>
        private void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = (info =>
            {
                if (info == null)
                {
                    orderPrice.Decimals = 3;
                    orderPrice.MinValue = long.MinValue;
                    orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    double d = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    var q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    var str = new StringBuilder("价格范围：");
                    str.Append(StringUtils.StorageToDisplay(q.FuseDownLimit));
                    str.Append(" - ");
                    str.Append(StringUtils.StorageToDisplay(q.FuseUpLimit));
                    str.Append("\r\n最小变动价格：");
                    str.Append(d);
                    mark.Text = str.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Makes the quantity hint follow the contract, showing its largest and smallest order
        /// quantity. With no contract, nothing is shown.
        /// </summary>
        private void orderQtt_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = (info =>
            {
                if (info != null)
                {
                    var s = new StringBuilder();
                    s.Append("最大挂牌数量：");
                    s.Append(info.MaxQtt);
                    s.Append("\r\n最小挂牌数量：");
                    s.Append(info.MinQtt);
                    mark.Text = s.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Text that does not parse, including mode captions, counts as valid. A parsed price must
        /// lie within the quote's UpLimit and DownLimit.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            var q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            double d;
            if (double.TryParse(orderPrice.Text, out d))
            {
                long l = StringUtils.DisplayToStorage(d);
                if (l > q.UpLimit || l < q.DownLimit) return false;
            }
            return true;
        }

        /// <summary>
        /// When a contract is selected and the price is out of range, focus goes back to the box,
        /// the text is cleared and a warning is added to the hint.
        /// </summary>
        private void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            var info = contractId.SelectedItem as ContractInfo;
            if (info != null)
            {
                if (!CheckPriceValid(info))
                {
                    orderPrice.Focus();
                    orderPrice.Text = string.Empty;
                    mark.AppendText("\r\n价格超出范围");
                }
            }
        }

        /// <summary>
        /// This only acts when quote linkage is on in the user settings. The first group of type
        /// codes sets a typed price, the second sets the quantity, and any other code only changes
        /// the contract. While locked, only the locked contract's values are taken. Exceptions are
        /// swallowed here.
        /// </summary>
        private void OnContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            var us = UserSetData.GetUserSet(Datas.UserId);
            if (!us.IsQotationLinkage) return;
            try
            {
                // The contract is looked up in the local exchange by the clicked id. Control
                // changes are queued onto the UI thread.
                ContractInfo c = Datas.ContractItems[Datas.LocalExchange.ExchangeId, e.ContractId];
                if (c != null)
                {
                    BeginInvoke(new Action<ContractInfo>(info =>
                    {
                        try
                        {
                            // When unlocked, the clicked contract is selected and AutoMark runs.
                            // When locked, a click on a different contract is ignored.
                            if (!contractLock.Checked) contractId.SelectedItem = info;
                            else if (contractId.SelectedItem != info) return;
                            int typeCode = e.TypeCode;
                            long value = e.Value;
                            switch (typeCode)
                            {
                                case 0x100001:
                                case 0x100004:
                                case 0x100008:
                                case 0x100010:
                                case 0x100020:
                                case 0x100040:
                                case 0x100080:
                                case 0x100100:
                                    // Clearing the mode and the selected item first makes
                                    // OrderPrice_TextChanged treat the new text as a typed price
                                    // and copy it to both buttons.
                                    price = null;
                                    orderPrice.SelectedItem = null;
                                    orderPrice.Text = StringUtils.AsPrice(value, info.PriceDecimalPlaces);
                                    break;
                                case 0x200001:
                                case 0x200004:
                                case 0x200008:
                                    // The value is written as a plain integer quantity.
                                    orderQtt.Text = value.ToString();
                                    break;
                            }
                        }
                        catch (Exception) { }
                    }), c);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Quantity up arrow; pictureBox4 is the down arrow.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            OnQttUpDown(true);
        }

        /// <summary>
        /// Steps the quantity by the contract's MinQtt, or by 1 without a contract, then clamps it.
        /// With MinQtt 5 and MaxQtt 100: "12" up gives 17, and "5" down gives 0, which is raised
        /// back to 5.
        /// </summary>
        private void OnQttUpDown(bool up)
        {
            var info = contractId.SelectedItem as ContractInfo;
            long l = info == null ? 1 : info.MinQtt;
            // When the text does not parse, TryParse sets l to 0, so the step starts from zero. An
            // empty box with MinQtt 5 becomes 5 after a step up.
            long.TryParse(orderQtt.Text, out l);
            if (up) l += (info == null ? 1 : info.MinQtt);
            else l -= (info == null ? 1 : info.MinQtt);
            if (l < 0) l = 0;
            if (info != null)
            {
                if (l > info.MaxQtt) l = info.MaxQtt;
                if (l < info.MinQtt) l = info.MinQtt;
            }
            // Zero is shown as an empty box. This happens only without a contract, since MinQtt
            // otherwise sets the floor.
            orderQtt.Text = l == 0 ? String.Empty : l.ToString();
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            OnQttUpDown(false);
        }

        /// <summary>
        /// Up and Down step the quantity like the arrow pictures.
        /// </summary>
        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    pictureBox3_Click(sender, e);
                    break;
                case Keys.Down:
                    pictureBox4_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Price up arrow; pictureBox2 is the down arrow.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(true);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(false);
        }

        /// <summary>
        /// Steps the price by one MinDiffPrice, or by one storage unit without a contract. The
        /// start value depends on the current mode, and the result is always left as a typed price.
        /// </summary>
        private void OnPriceUpDown(bool up)
        {
            var info = contractId.SelectedItem as ContractInfo;
            long l = info == null ? 1 : info.MinDiffPrice;
            var q = info == null ? null : Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            long p;
            double m;
            // In typed mode the box text is the start. If it does not parse, the latest price is
            // used, or BasePrice when that is zero.
            if (price == null)
            {
                if (double.TryParse(orderPrice.Text, out m)) p = StringUtils.DisplayToStorage(m);
                else
                {
                    if (info == null) return;
                    p = q.New;
                    if (p == 0) p = q.BasePrice;
                }
            }
            else
            {
                // A picked mode needs a contract's quote. Without a contract the step does
                // nothing.
                if (info == null) return;
                switch (price.Value)
                {
                    case PriceType.HighPrice:
                        p = q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice:
                        p = q.FuseDownLimit;
                        break;
                    case PriceType.NowPrice:
                        p = q.New;
                        if (p == 0) p = q.BasePrice;
                        break;
                    case PriceType.OppPrice:
                    case PriceType.ThisPrice:
                        p = q.New;
                        if (p == 0) p = q.BasePrice;
                        break;
                    default:
                        p = q.New;
                        if (p == 0) p = q.BasePrice;
                        break;
                }
            }
            // With a contract, the start is passed through RoundBy with the contract's InitPrice
            // and MinDiffPrice before the step is added.
            if(info != null)
                p = TradingUtils.RoundBy(p, info.InitPrice, info.MinDiffPrice);
            if (up) p += l;
            else p -= l;
            // The result becomes a typed price, so later quote ticks leave the buttons alone.
            price = null;
            orderPrice.SelectedItem = null;
            if (info == null) orderPrice.Text = StringUtils.AsMoney(p);
            else
            {
                // With a contract, the price is kept between the two limits and formatted with its
                // decimal places. Without one, AsMoney formats it.
                if (p > q.FuseUpLimit) p = q.FuseUpLimit;
                if (p < q.FuseDownLimit) p = q.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(p, info.PriceDecimalPlaces);
            }
            // Setting the text has already updated the buttons through OrderPrice_TextChanged.
            // Here they are set straight from p, so they match even if the text does not parse
            // back.
            sellButton.Value = buyButton.Value = p;
        }

        /// <summary>
        /// Up and Down step the price. The nested ComboBox's OnKeyDown already stopped its default
        /// item stepping.
        /// </summary>
        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    OnPriceUpDown(true);
                    break;
                case Keys.Down:
                    OnPriceUpDown(false);
                    break;
            }
        }

        /// <summary>
        /// Pressing the mouse also opens the list, together with the MouseClick handler.
        /// </summary>
        private void orderPrice_MouseDown(object sender, MouseEventArgs e)
        {
            orderPrice.DroppedDown = true;
        }

        /// <summary>
        /// Text that does not parse counts as valid, so DoOrderClicked checks parsing first. A
        /// parsed quantity must be within MinQtt and MaxQtt and a whole multiple of MinQtt.
        /// </summary>
        private bool CheckQttValid(ContractInfo info)
        {
            long q;
            if (long.TryParse(orderQtt.Text, out q))
            {
                if (q > info.MaxQtt || q < info.MinQtt || (q % info.MinQtt) != 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Shared Click handler for both buttons, with sender telling buy from sell. It throttles,
        /// validates, builds the orders, optionally asks for confirmation, then sends them and
        /// lists each result.
        /// </summary>
        private void DoOrderClicked(object sender, EventArgs e)
        {
            long t = DateTime.Now.Ticks;
            // Clicks sooner than MinOrderDelim ticks after the last accepted one are dropped
            // without a message.
            if (t - lastOrderTime < MinOrderDelim) return;
            // In manual mode a buy-open or a sell-close is refused when RECEIPT is picked. The
            // guarantee list is opened so the user can change it.
            if (!auto.Checked)
            {
                if (sender == buyButton && this.open.Checked && (depositReceipt.SelectedItem == DepositReceiptType.RECEIPT))
                {
                    mark.Text = "不能买开仓单";
                    depositReceipt.DroppedDown = true;
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                    return;
                }
                if (sender == sellButton && (this.close.Checked || this.closeToday.Checked) && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT)
                {
                    mark.Text = "不能卖平仓单";
                    depositReceipt.DroppedDown = true;
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                    return;
                }
            }
            // The throttle time is stamped only after the manual checks pass. A refused
            // combination does not start the waiting period.
            lastOrderTime = t;
            var info = contractId.SelectedItem as ContractInfo;
            if (info == null)
            {
                // With no contract selected, the contract list is opened for a choice.
                contractId.Focus();
                contractId.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
            }
            else if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(info))
            {
                // Reached for an empty quantity, one that is not a whole number, or one that
                // CheckQttValid refuses.
                orderQtt.Focus();
                mark.Text = "\r\n挂牌数量超出范围";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
            }
            else if (!(sender as Button).Value.HasValue)
            {
                // The clicked button shows no price, for example when the quote level is zero.
                mark.Text = "无价格";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
            }
            else
            {
                // Inside this block the local price hides the price-mode field, and holds the
                // clicked button's storage-unit price.
                long price = (sender as Button).Value.Value;
                long qtt = long.Parse(orderQtt.Text);
                string memberId = Datas.MemberInfo[info.ExchangeId];
                var orders = new List<OrderInfo>();
                // In auto mode, the opposite position is closed first: today's quantity, then the
                // older quantity. Whatever is left opens a new position. Buying 10 on deposit with
                // 3 today and 5 in total on the sell side gives close-today 3, close-old 2 and
                // open 5.
                if (auto.Checked)
                {
                    // With no position record, no closing orders are made, and the whole quantity
                    // goes to the opening step below.
                    Position p = Datas.PositionItems[memberId, info.ExchangeId, info.ContractId];
                    if (p != null)
                    {
                        if (sender == buyButton)
                        {
                            if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                            {
                                if (p.SellAvlbQttDpstToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.SellAvlbQttDpstToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, true, OffsetFlag.CLOSE, OrderType.TODAY, true, price, q1, String.Empty));
                                }
                                if (p.SellAvlbQttDpst - p.SellAvlbQttDpstToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.SellAvlbQttDpst - p.SellAvlbQttDpstToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, true, OffsetFlag.CLOSE, OrderType.YD, true, price, q1, String.Empty));
                                }
                            }
                            else
                            {
                                if (p.SellAvlbQttRcptToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.SellAvlbQttRcptToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, true, OffsetFlag.CLOSE, OrderType.TODAY, false, price, q1, String.Empty));
                                }
                                if (p.SellAvlbQttRcpt - p.SellAvlbQttRcptToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.SellAvlbQttRcpt - p.SellAvlbQttRcptToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, true, OffsetFlag.CLOSE, OrderType.YD, false, price, q1, String.Empty));
                                }
                            }
                        }
                        else
                        {
                            // A sell closes buy-side quantity only on deposit. A sell on receipt
                            // has no closing step, so its whole quantity opens.
                            if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                            {
                                if (p.BuyAvlbQttToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.BuyAvlbQttToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, false, OffsetFlag.CLOSE, OrderType.TODAY, true, price, q1, String.Empty));
                                }
                                if (p.BuyAvlbQtt - p.BuyAvlbQttToday > 0 && qtt > 0)
                                {
                                    var q1 = Math.Min(p.BuyAvlbQtt - p.BuyAvlbQttToday, qtt);
                                    qtt -= q1;
                                    orders.Add(Sender.CreateOrderRequest(info, memberId, false, OffsetFlag.CLOSE, OrderType.YD, true, price, q1, String.Empty));
                                }
                            }
                        }
                    }
                    // A buy on receipt adds no opening order, so any quantity left after closing
                    // is not ordered.
                    if (qtt > 0)
                    {
                        if (sender == buyButton)
                        {
                            if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                            {
                                orders.Add(Sender.CreateOrderRequest(info, memberId, true, OffsetFlag.OPEN, OrderType.YD, true, price, qtt, String.Empty));
                            }
                        }
                        else
                        {
                            if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                            {
                                orders.Add(Sender.CreateOrderRequest(info, memberId, false, OffsetFlag.OPEN, OrderType.YD, true, price, qtt, String.Empty));
                            }
                            else
                            {
                                orders.Add(Sender.CreateOrderRequest(info, memberId, false, OffsetFlag.OPEN, OrderType.YD, false, price, qtt, ""));
                            }
                        }
                    }
                }
                else
                {
                    // In manual mode, the radio buttons map to one order: open, close, or close
                    // today.
                    OffsetFlag of;
                    OrderType ot;
                    if (open.Checked)
                    {
                        of = OffsetFlag.OPEN;
                        ot = OrderType.YD;
                    }
                    else if (close.Checked)
                    {
                        of = OffsetFlag.CLOSE;
                        ot = OrderType.YD;
                    }
                    else if (closeToday.Checked)
                    {
                        of = OffsetFlag.CLOSE;
                        ot = OrderType.TODAY;
                    }
                    else return;

                    // A single order for the whole quantity, using the picked guarantee type's
                    // IsDeposit.
                    orders.Add(Sender.CreateOrderRequest(info, memberId, sender == buyButton, of, ot,
                        (depositReceipt.SelectedItem as DepositReceiptType).IsDeposit, price, qtt, ""));
                }
                // Auto mode can produce no orders, for example a buy on receipt with nothing to
                // close.
                if (orders.Count == 0) return;
                bool b = true;
                var us = UserSetData.GetUserSet(Datas.UserId);
                // When confirmation is on, a one-line summary of the contract, price and each
                // order's side, type and quantity is shown first.
                if (us.IsCheckOnOrder)
                {
                    var s = new StringBuilder(String.Format("合同{0}: 以价格{1}{2}", orders[0].ContractId, StringUtils.AsPrice(orders[0].OrderPrice, info.PriceDecimalPlaces), info.PriceUnitName));
                    string s1 = " {0}{1} {2}手"; bool b1 = true;
                    foreach (var o in orders)
                    {
                        if (b1) b1 = false; else s.Append("、");
                        s.Append(String.Format(s1, o.BuyDirection ? "买入" : "卖出", new OrderTypes(o.OffsetFlag, o.OrderType).Text, o.OrderQtt));
                    }
                    // A result of 1, the second caption, cancels the send.
                    if (JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), s.ToString(),
                        "询问", System.Windows.Forms.MessageBoxIcon.Question,
                        new[] { "确认", "取消" }, 1) == 1) b = false;
                }
                if (b)
                {
                    mark.Text = "挂牌发送中...";
                    var l = new List<int>();
                    foreach (var o in orders)
                    {
                        // Orders are sent one after another. Each returns 0 for success or a
                        // result code, listed afterwards in the same order.
                        l.Add(Sender.Order(o, null, null));
                    }
                    // The quantity is cleared after sending unless the user settings keep it.
                    if (!us.IsKeepOrderQtt) orderQtt.Text = String.Empty;
                    // The sending notice is replaced by one numbered line per order. A failure
                    // sound plays for each failed send.
                    mark.Text = string.Empty;
                    int mi = 0;
                    foreach (int i in l)
                    {
                        if (i != 0)
                        {
                            mark.AppendText(++mi + ". " + Resources.GetResultCode(i) + "\r\n");
                            SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        }
                        else
                        {
                            mark.AppendText(++mi + ". 挂牌发送成功\r\n");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The contract box is disabled while the lock is checked, but only when a real contract is
        /// selected.
        /// </summary>
        private void contractLock_CheckedChanged(object sender, EventArgs e)
        {
            if (contractId.SelectedItem is ContractInfo) contractId.Enabled = !(sender as CheckBox).Checked;
        }

        /// <summary>
        /// Auto mode disables the three offset radios, because DoOrderClicked then chooses open or
        /// close itself.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            close.Enabled = closeToday.Enabled= open.Enabled = !(sender as CheckBox).Checked;
        }

        /// <summary>
        /// Releases the components container and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, places them at fixed pixel positions in a 192 by 300 panel
        /// and wires their events. pictureBox1 and pictureBox2 step the price, pictureBox3 and
        /// pictureBox4 step the quantity, and both order buttons go to DoOrderClicked. The open
        /// radio starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.PictureBox pictureBox1;
            System.Windows.Forms.PictureBox pictureBox2;
            System.Windows.Forms.PictureBox pictureBox3;
            System.Windows.Forms.PictureBox pictureBox4;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FastOrderControl));
            this.auto = new System.Windows.Forms.CheckBox();
            this.closeToday = new System.Windows.Forms.RadioButton();
            this.close = new System.Windows.Forms.RadioButton();
            this.open = new System.Windows.Forms.RadioButton();
            this.clientId = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.depositReceipt = new System.Windows.Forms.ComboBox();
            this.buyButton = new Button();
            this.sellButton = new Button();
            this.mark = new JALRITIA.DORVITEC.Controls.FlashTextBox();
            this.orderPrice = new ComboBox();
            this.orderQtt = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contractLock = new System.Windows.Forms.CheckBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(this.auto);
            groupBox2.Controls.Add(this.closeToday);
            groupBox2.Controls.Add(this.close);
            groupBox2.Controls.Add(this.open);
            groupBox2.Location = new System.Drawing.Point(0, 50);
            groupBox2.Margin = new System.Windows.Forms.Padding(0);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(0);
            groupBox2.Size = new System.Drawing.Size(192, 42);
            groupBox2.TabIndex = 5;
            groupBox2.TabStop = false;
            // 
            // auto
            // 
            this.auto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.auto.AutoSize = true;
            this.auto.Location = new System.Drawing.Point(144, 16);
            this.auto.Margin = new System.Windows.Forms.Padding(0);
            this.auto.Name = "auto";
            this.auto.Size = new System.Drawing.Size(51, 21);
            this.auto.TabIndex = 16;
            this.auto.Text = "自动";
            this.auto.UseVisualStyleBackColor = true;
            this.auto.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // closeToday
            // 
            this.closeToday.AutoSize = true;
            this.closeToday.Location = new System.Drawing.Point(92, 16);
            this.closeToday.Margin = new System.Windows.Forms.Padding(0);
            this.closeToday.Name = "closeToday";
            this.closeToday.Size = new System.Drawing.Size(50, 21);
            this.closeToday.TabIndex = 0;
            this.closeToday.Text = "平今";
            this.closeToday.UseVisualStyleBackColor = true;
            // 
            // close
            // 
            this.close.AutoSize = true;
            this.close.Location = new System.Drawing.Point(46, 16);
            this.close.Margin = new System.Windows.Forms.Padding(0);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(50, 21);
            this.close.TabIndex = 0;
            this.close.Text = "平仓";
            this.close.UseVisualStyleBackColor = true;
            // 
            // open
            // 
            this.open.AutoSize = true;
            this.open.Checked = true;
            this.open.Location = new System.Drawing.Point(0, 16);
            this.open.Margin = new System.Windows.Forms.Padding(0);
            this.open.Name = "open";
            this.open.Size = new System.Drawing.Size(50, 21);
            this.open.TabIndex = 0;
            this.open.TabStop = true;
            this.open.Text = "开仓";
            this.open.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 25);
            label1.TabIndex = 0;
            label1.Text = "客户编码";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(0, 25);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(56, 25);
            label2.TabIndex = 2;
            label2.Text = "合同编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(0, 94);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 25);
            label3.TabIndex = 0;
            label3.Text = "挂牌价格";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 122);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(56, 23);
            label4.TabIndex = 7;
            label4.Text = "数量(手)";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(0, 148);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(56, 25);
            label5.TabIndex = 9;
            label5.Text = "担保方式";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox1.ErrorImage = null;
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new System.Drawing.Point(180, 96);
            pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(10, 10);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox2.ErrorImage = null;
            pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            pictureBox2.InitialImage = null;
            pictureBox2.Location = new System.Drawing.Point(180, 106);
            pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(10, 10);
            pictureBox2.TabIndex = 15;
            pictureBox2.TabStop = false;
            pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox3.ErrorImage = null;
            pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            pictureBox3.InitialImage = null;
            pictureBox3.Location = new System.Drawing.Point(180, 123);
            pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(10, 10);
            pictureBox3.TabIndex = 14;
            pictureBox3.TabStop = false;
            pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox4.ErrorImage = null;
            pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            pictureBox4.InitialImage = null;
            pictureBox4.Location = new System.Drawing.Point(180, 133);
            pictureBox4.Margin = new System.Windows.Forms.Padding(0);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(10, 10);
            pictureBox4.TabIndex = 15;
            pictureBox4.TabStop = false;
            pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            // 
            // clientId
            // 
            this.clientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(56, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(136, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            // 
            // contractId
            // 
            this.contractId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(56, 25);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(86, 25);
            this.contractId.TabIndex = 3;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // depositReceipt
            // 
            this.depositReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.depositReceipt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.depositReceipt.FormattingEnabled = true;
            this.depositReceipt.Location = new System.Drawing.Point(56, 148);
            this.depositReceipt.Margin = new System.Windows.Forms.Padding(0);
            this.depositReceipt.Name = "depositReceipt";
            this.depositReceipt.Size = new System.Drawing.Size(136, 25);
            this.depositReceipt.TabIndex = 10;
            this.depositReceipt.TabStop = false;
            // 
            // buyButton
            // 
            this.buyButton.BottomFont = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buyButton.BottomText = "买入";
            this.buyButton.ContractPriceDecimalPlaces = 0;
            this.buyButton.ForeColor = System.Drawing.Color.Red;
            this.buyButton.Location = new System.Drawing.Point(8, 176);
            this.buyButton.Margin = new System.Windows.Forms.Padding(0);
            this.buyButton.Name = "buyButton";
            this.buyButton.Size = new System.Drawing.Size(80, 56);
            this.buyButton.TabIndex = 2;
            this.buyButton.TopFont = new System.Drawing.Font("Microsoft YaHei", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buyButton.UseVisualStyleBackColor = true;
            this.buyButton.Click += new System.EventHandler(this.DoOrderClicked);
            // 
            // sellButton
            // 
            this.sellButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sellButton.BottomFont = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sellButton.BottomText = "卖出";
            this.sellButton.ContractPriceDecimalPlaces = 0;
            this.sellButton.ForeColor = System.Drawing.Color.Green;
            this.sellButton.Location = new System.Drawing.Point(102, 176);
            this.sellButton.Margin = new System.Windows.Forms.Padding(0);
            this.sellButton.Name = "sellButton";
            this.sellButton.Size = new System.Drawing.Size(80, 56);
            this.sellButton.TabIndex = 12;
            this.sellButton.TabStop = false;
            this.sellButton.TopFont = new System.Drawing.Font("Microsoft YaHei", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sellButton.UseVisualStyleBackColor = true;
            this.sellButton.Click += new System.EventHandler(this.DoOrderClicked);
            // 
            // mark
            // 
            this.mark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mark.Location = new System.Drawing.Point(0, 234);
            this.mark.Margin = new System.Windows.Forms.Padding(0);
            this.mark.Multiline = true;
            this.mark.Name = "mark";
            this.mark.ReadOnly = true;
            this.mark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.mark.ShortcutsEnabled = false;
            this.mark.Size = new System.Drawing.Size(192, 66);
            this.mark.TabIndex = 13;
            this.mark.TabStop = false;
            // 
            // orderPrice
            // 
            this.orderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderPrice.Location = new System.Drawing.Point(56, 94);
            this.orderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.orderPrice.MaxLength = 15;
            this.orderPrice.Name = "orderPrice";
            this.orderPrice.Size = new System.Drawing.Size(136, 25);
            this.orderPrice.TabIndex = 0;
            this.orderPrice.SelectedIndexChanged += new System.EventHandler(this.orderPrice_SelectedIndexChanged);
            this.orderPrice.TextChanged += new System.EventHandler(this.OrderPrice_TextChanged);
            this.orderPrice.GotFocus += new System.EventHandler(this.OrderPrice_GotFocus);
            this.orderPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderPrice_KeyDown);
            this.orderPrice.LostFocus += new System.EventHandler(this.OrderPrice_LostFocus);
            this.orderPrice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OrderPrice_MouseClick);
            this.orderPrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.orderPrice_MouseDown);
            // 
            // orderQtt
            // 
            this.orderQtt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderQtt.DecimalEnabled = false;
            this.orderQtt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderQtt.Location = new System.Drawing.Point(56, 122);
            this.orderQtt.Margin = new System.Windows.Forms.Padding(0);
            this.orderQtt.MaxLength = 15;
            this.orderQtt.Name = "orderQtt";
            this.orderQtt.NegativeEnabled = false;
            this.orderQtt.Size = new System.Drawing.Size(136, 23);
            this.orderQtt.TabIndex = 1;
            this.orderQtt.GotFocus += new System.EventHandler(this.orderQtt_GotFocus);
            this.orderQtt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderQtt_KeyDown);
            // 
            // contractLock
            // 
            this.contractLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.contractLock.Location = new System.Drawing.Point(144, 25);
            this.contractLock.Margin = new System.Windows.Forms.Padding(0);
            this.contractLock.Name = "contractLock";
            this.contractLock.Size = new System.Drawing.Size(52, 25);
            this.contractLock.TabIndex = 16;
            this.contractLock.Text = "锁定";
            this.contractLock.UseVisualStyleBackColor = true;
            this.contractLock.CheckedChanged += new System.EventHandler(this.contractLock_CheckedChanged);
            // 
            // FastOrderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contractLock);
            this.Controls.Add(pictureBox4);
            this.Controls.Add(pictureBox3);
            this.Controls.Add(pictureBox2);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.orderQtt);
            this.Controls.Add(this.orderPrice);
            this.Controls.Add(this.mark);
            this.Controls.Add(this.sellButton);
            this.Controls.Add(this.buyButton);
            this.Controls.Add(this.depositReceipt);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(groupBox2);
            this.Controls.Add(this.contractId);
            this.Controls.Add(label2);
            this.Controls.Add(this.clientId);
            this.Controls.Add(label3);
            this.Controls.Add(label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FastOrderControl";
            this.Size = new System.Drawing.Size(192, 300);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
