using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Shows a control in highlight colours for a while after its text changed.
    /// </summary>
    internal class Flasher
    {
        private readonly Control control;
        private readonly Timer timer = new Timer();
        private Color back, fore;
        private string last;

        public Flasher(Control control)
        {
            this.control = control;
            timer.Tick += (s, e) => Stop();
            control.Disposed += (s, e) => timer.Dispose();
        }

        public double Time { get; set; }

        public bool Flashing { get { return timer.Enabled; } }

        /// <summary>Called on each text change; the first text shown does not flash.</summary>
        public void Changed()
        {
            string text = control.Text;
            bool flash = last != null && text != last && Time > 0;
            last = text;
            if (!flash) return;
            if (control.InvokeRequired && control.IsHandleCreated) { control.BeginInvoke(new Action(Start)); return; }
            Start();
        }

        private void Start()
        {
            if (!timer.Enabled)
            {
                back = control.BackColor;
                fore = control.ForeColor;
            }
            control.BackColor = SystemColors.Highlight;
            control.ForeColor = SystemColors.HighlightText;
            timer.Stop();
            timer.Interval = Math.Max(1, (int)Time);
            timer.Start();
        }

        private void Stop()
        {
            timer.Stop();
            control.BackColor = back;
            control.ForeColor = fore;
        }
    }

    /// <summary>Text box that flashes for FlashingTime milliseconds when its value changes.</summary>
    public class FlashingTextBox : TextBox
    {
        private readonly Flasher flasher;

        public FlashingTextBox() { flasher = new Flasher(this) { Time = 500 }; }

        [DefaultValue(500D), Description("Unit is Millisecond")]
        public double FlashingTime { get { return flasher.Time; } set { flasher.Time = value; } }

        protected override void OnTextChanged(EventArgs e)
        {
            flasher.Changed();
            base.OnTextChanged(e);
        }
    }

    /// <summary>Label that flashes for FlashingTime milliseconds when its value changes.</summary>
    public class FlashingLabel : Label
    {
        private readonly Flasher flasher;

        public FlashingLabel() { flasher = new Flasher(this) { Time = 500 }; }

        [DefaultValue(500D), Description("Unit is Millisecond")]
        public double FlashingTime { get { return flasher.Time; } set { flasher.Time = value; } }

        protected override void OnTextChanged(EventArgs e)
        {
            flasher.Changed();
            base.OnTextChanged(e);
        }
    }

    /// <summary>Message box (multi-line text box) that flashes when its text changes.</summary>
    public class FlashTextBox : FlashingTextBox
    {
    }

    /// <summary>Label that flashes when its text changes.</summary>
    public class FlashLabel : FlashingLabel
    {
    }

    /// <summary>Text box for amounts: digits and two decimals, no sign.</summary>
    public class MoneyTextBox : NumberTextBox
    {
        public MoneyTextBox()
        {
            NegativeEnabled = false;
            Decimals = 2;
        }
    }

    /// <summary>Combo box searched by typing; the form sets its AutoComplete mode and source.</summary>
    public class FuzzySearchComBox : ComboBox
    {
    }
}
