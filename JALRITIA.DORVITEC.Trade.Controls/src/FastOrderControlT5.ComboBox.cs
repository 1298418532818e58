/*
 * Provides a private combo box that acts as the numeric price box while NumberOnly is on.
 * OnKeyPress first asks AllowedChar whether a character fits the sign, dot and decimal-place
 * rules. It then rejects the keystroke if the text that would result falls outside MinValue and
 * MaxValue. OnTextChanged rounds the resulting text to Decimals places and writes it back, and the
 * nodochange flag swallows the TextChanged event that this write raises. Text equal to the
 * selected item's caption is left alone, so named list entries can be shown. PriceType lists the
 * price modes the parent control uses to fill its order buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class FastOrderControlT5New
    {
        /// <summary>
        /// 自定义组合框
        /// </summary>
        private class ComboBox : System.Windows.Forms.ComboBox
        {
            /// <summary>
            /// 構造函數
            /// </summary>
            public ComboBox()
            {
                DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.DoubleBuffer
                    | ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();

                // Defaults allow up to 15 characters, 2 decimal places and negative numbers, with
                // no practical range limit until the owner narrows MinValue and MaxValue.
                this.NumberOnly = true;
                this.MaxLength = 15;
                this.DecimalEnabled = true;

                this.Decimals = 2;
                this.NegativeEnabled = true;

                this.MinValue = double.MinValue;
                this.MaxValue = double.MaxValue;

                // IME input is disabled here, and the ImeModeBase override turns any later IME
                // mode assignment into Disable, so composed non-digit text cannot bypass the key
                // filter.
                ImeMode = ImeMode.Disable;
            }

            protected override ImeMode ImeModeBase
            {
                get { return base.ImeModeBase; }
                set { base.ImeModeBase = ImeMode.Disable; }
            }

            /// <summary>
            /// 獲取或設置允許小數，默認爲true
            /// </summary>
            /// <remarks>獲取或設置允許小數，默認爲true</remarks>
            [DefaultValue(true)]
            [Description("获取或设置是否允许小数")]
            public bool DecimalEnabled
            {
                get;
                set;
            }

            /// <summary>
            /// 獲取或設置小數位，默認爲2
            /// </summary>
            /// <remarks>獲取或設置小數位，默認爲2</remarks>
            [DefaultValue(2)]
            [Description("获取或设置小数位数")]
            public int Decimals
            {
                get;
                set;
            }

            /// <summary>
            /// 獲取或設置允許負數，默認爲true
            /// </summary>
            /// <remarks>獲取或設置允許負數，默認爲true</remarks>
            [DefaultValue(true)]
            [Description("获取或设置是否允许负数")]
            public bool NegativeEnabled
            {
                get;
                set;
            }

            /// <summary>
            /// 最小值
            /// </summary>
            [DefaultValue(double.MinValue)]
            public double MinValue
            {
                get;
                set;
            }

            /// <summary>
            /// 最大值
            /// </summary>
            [DefaultValue(double.MaxValue)]
            public double MaxValue
            {
                get;
                set;
            }

            /// <summary>
            /// 只允許數字
            /// </summary>
            [DefaultValue(true)]
            public bool NumberOnly
            {
                get;
                set;
            }

            private bool AllowedChar(char c)
            {
                switch (c)
                {
                    // A dot is refused when decimals are off, when the text already holds a dot,
                    // when the caret is in front of a leading minus, or when the character just
                    // before the caret is a minus. For example, in "-5" with the caret at 1, a dot
                    // would produce "-.5" and is refused.
                    case '.':
                        if (this.DecimalEnabled)
                        {
                            if (this.Text.Contains("."))
                                return false;
                            if (this.Text.StartsWith("-") && this.SelectionStart == 0)
                                return false;
                            if (this.SelectionStart - 1 >= 0 && this.Text[SelectionStart - 1] == '-')
                                return false;
                            if (this.SelectionStart + 1 < this.Text.Length && this.Text[SelectionStart + 1] == '-')
                                return false;

                        }
                        else
                            return false;
                        break;
                    // A minus is accepted only as the first character and only once: the caret
                    // must be at 0 and the text must not already start with '-'.
                    case '-':
                        if (this.NegativeEnabled)
                        {
                            if (this.Text.StartsWith("-"))
                                return false;
                            if (this.SelectionStart != 0)
                                return false;
                        }
                        else
                            return false;
                        break;
                    default:
                        // No digit may be typed in front of a leading minus. Any other character
                        // that is not a control key, such as a letter, is refused, while control
                        // keys like Backspace pass through.
                        if (char.IsDigit(c))
                        {
                            if (this.Text.StartsWith("-") && this.SelectionStart == 0)
                                return false;
                            // Fractional digits are capped at Decimals, and the tail taken
                            // includes the dot. With Decimals 2, "1.2" gives ".2" and allows one
                            // more digit, while "1.23" gives ".23" and blocks. Only a caret after
                            // the dot is blocked, and selected text is left out first, since
                            // typing replaces it.
                            string t = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                            int n = t.IndexOf('.');
                            if (n != -1 && this.DecimalEnabled && this.Decimals >= 0 && this.SelectionStart > n)
                            {
                                //获取小数点后部分
                                t = t.Substring(n);
                                if (t.Length > this.Decimals)
                                    return false;
                            }
                        }
                        else if (!char.IsControl(c))
                            return false;
                        break;
                }
                return true;
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                // Up and Down are marked handled so the combo box does not step through its list
                // items. base.OnKeyDown still raises KeyDown, which the parent uses to step the
                // price.
                e.Handled = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down;
                base.OnKeyDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (!this.NumberOnly)
                    return;
                // The candidate text puts the character at the caret in place of any selected
                // text, then must stay within MinValue and MaxValue. A lone "-" or empty
                // text is not range-checked.
                e.Handled = !AllowedChar(e.KeyChar);

                // Control keys such as Backspace skip the range check. Text that fails to parse,
                // like "-.", is not rejected here and is left to AllowedChar's decision.
                if (!char.IsControl(e.KeyChar))
                {
                    var t = this.Text;
                    t = t.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.KeyChar.ToString());
                    if (!string.IsNullOrEmpty(t) && t != "-")
                    {
                        double p;
                        if (double.TryParse(t, out p))
                        {
                            if (p > this.MaxValue || p < this.MinValue)
                                e.Handled = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Set just before OnTextChanged writes its own reformatted text, and cleared by the
            /// re-entrant call that this write triggers, so the reformat neither loops nor raises
            /// TextChanged to subscribers a second time.
            /// </summary>
            private bool nodochange = false;

            protected override void OnTextChanged(EventArgs e)
            {
                // A picked item's caption is shown as it is.
                if (!this.NumberOnly || (this.SelectedIndex != -1 && this.Text == this.GetItemText(this.SelectedItem)))
                {
                    base.OnTextChanged(e);
                    return;
                }
                // The re-entrant call made by this control's own write ends here without calling
                // base.OnTextChanged, so handlers see one TextChanged for each user edit.
                if (nodochange)
                {
                    nodochange = false;
                    return;
                }
                base.OnTextChanged(e);

                string t = this.Text;
                int pos = this.SelectionStart;
                // A leading dot gets a "0" in front and the caret moves one place right to stay
                // after the typed character: ".5" becomes "0.5".
                if (this.Text.StartsWith("."))
                {
                    pos = this.SelectionStart + 1;
                    t = "0" + this.Text;
                }
                if (this.DecimalEnabled)
                {
                    if (!string.IsNullOrEmpty(t) && !t.Equals("-"))
                    {
                        string s = t;
                        int n = s.IndexOf('.');

                        double d = 0.0;
                        // Text that still does not parse is wiped. That assignment is not guarded
                        // by nodochange, so OnTextChanged runs again on the empty text, which
                        // passes through unchanged.
                        if (!double.TryParse(t, out d))
                        {
                            this.Text = string.Empty;
                            return;
                        }
                        // Rounding to Decimals and formatting with "G" drops trailing zeros and a
                        // trailing dot, so for text that had a dot, the typed fraction is appended
                        // back below, cut to Decimals characters including the dot. "12." gives
                        // "12" plus "." and stays "12.", so typing can continue. "1.0" gives "1"
                        // plus ".0" and stays "1.0".
                        t = Math.Round(d, this.Decimals).ToString("G");

                        if (this.Decimals > 0 && n != -1)
                        {
                            if (!t.Contains("."))
                            {
                                //获取小数点后部分
                                s = s.Substring(n);
                                if (s.Length > this.Decimals)
                                    s = s.Substring(0, this.Decimals);
                                t += s;

                            }
                        }
                    }
                }
                // The text is written back only when normalising changed it, and the caret is
                // restored to the position the user typed at.
                if (!t.Equals(this.Text))
                {
                    nodochange = true;
                    this.Text = t;
                    this.SelectionStart = pos;
                }
            }
        }



        /// <summary>
        /// Selects which quotation field fills the buy and sell buttons. OppPrice crosses the book,
        /// ThisPrice uses each side's own level, HighPrice and LowPrice use the fuse limits, and
        /// NowPrice uses the latest price. The price box lists only ThisPrice and NowPrice.
        /// </summary>
        private enum PriceType
        {
            OppPrice,
            ThisPrice,
            HighPrice,
            LowPrice,
            NowPrice,
        }
    }
}
