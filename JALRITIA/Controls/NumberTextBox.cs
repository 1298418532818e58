using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Text box that takes only a number as typed: digits, a leading '-' when NegativeEnabled, a '.'
    /// and at most Decimals digits after it when DecimalEnabled, never above MaxValue nor below
    /// MinValue. Text set by code is not checked.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        public NumberTextBox()
        {
            DecimalEnabled = true;
            NegativeEnabled = true;
            Decimals = 2;
            MaxValue = long.MaxValue;
            MinValue = long.MinValue;
        }

        [DefaultValue(true)]
        public bool DecimalEnabled { get; set; }

        [DefaultValue(true)]
        public bool NegativeEnabled { get; set; }

        [DefaultValue(2)]
        public int Decimals { get; set; }

        [DefaultValue(long.MaxValue)]
        public long MaxValue { get; set; }

        [DefaultValue(long.MinValue)]
        public long MinValue { get; set; }

        /// <summary>
        /// Whether text may stand while typing. A part of a number ("-", "1.") may; a value past a
        /// limit may not, unless more typing could still bring it back (a positive value under MinValue).
        /// </summary>
        private bool Accepts(string text)
        {
            if (text.Length == 0) return true;
            int i = 0;
            if (text[0] == '-')
            {
                if (!NegativeEnabled) return false;
                i = 1;
            }
            int dot = text.IndexOf('.');
            if (dot >= 0 && (!DecimalEnabled || Decimals <= 0 || text.Length - dot - 1 > Decimals)) return false;
            for (; i < text.Length; i++)
                if (!char.IsDigit(text[i]) && i != dot) return false;
            decimal value;
            if (!decimal.TryParse(text == "-" || text == "." || text == "-." ? "0" : text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                return false;
            return !(value > MaxValue && value > 0) && !(value < MinValue && value < 0);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar)) return;
            string text = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
            if (!Accepts(text)) e.Handled = true;
        }
    }
}
