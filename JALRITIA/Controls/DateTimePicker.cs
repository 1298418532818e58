/*
 * Extends the WinForms DateTimePicker with a nullable Value. The chosen display format is kept in
 * private fields, and an empty value is shown by switching the base control to a custom format
 * equal to NullText. Setting Value to null, or pressing Backspace or Delete, clears the value.
 * Picking a date goes through OnValueChanged, which restores the saved format and copies
 * base.Value into the nullable field.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace JALRITIA.DORVITEC.Controls
{
    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {
        private DateTimePickerFormat format;
        private string formatString;
        private bool valueChanged = false;
        /// <summary>
        /// Null while NullText is shown. base.Value still holds a date during that time, because
        /// the base control cannot be empty.
        /// </summary>
        private DateTime? value;
        private string nullText;

        public DateTimePicker()
            : base()
        {
            this.nullText = " ";
            this.format = base.Format;
            this.formatString = base.CustomFormat;
            this.SetNullText();
        }

        [Browsable(true)]
        [Category("扩展属性")]
        [DefaultValue(" ")]
        [Description("空日期显示")]
        public string NullText
        {
            get { return this.nullText; }
            set
            {
                // Null or empty text is stored as a single space.
                if (string.IsNullOrEmpty(value))
                {
                    value = " ";
                }
                this.nullText = value;
                if (!this.value.HasValue)
                {
                    this.SetNullText();
                }
            }
        }
        public new DateTimePickerFormat Format
        {
            get
            {
                return this.format;
            }
            set
            {
                base.Format = this.format = value;
            }
        }
        public new string CustomFormat
        {
            get
            {
                return this.formatString;
            }
            set
            {
                base.CustomFormat = this.formatString = value;
            }
        }
        public new DateTime? Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // Clearing leaves base.Value untouched, and only the display and the nullable
                // field change.
                if (!value.HasValue)
                {
                    this.SetNullText();
                }
                else
                {
                    this.value = value;
                    base.Format = this.format;
                    base.CustomFormat = this.formatString;
                    base.Value = value.Value;
                }
            }

        }
        private void SetNullText()
        {
            // Makes NullText the custom format of the base control, so that it is the only text
            // shown.
            base.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            base.CustomFormat = this.NullText;
            if (this.value.HasValue)
            {
                this.value = null;
                // Calls the base handler directly because this class's override would copy
                // base.Value back into Value and undo the clearing. ValueChanged is raised only
                // when a value was actually removed.
                base.OnValueChanged(new EventArgs());
            }
        }
        protected override void OnValueChanged(EventArgs eventargs)
        {
            this.Format = this.format;
            this.CustomFormat = this.formatString;
            // Copies the date the base control now holds, which turns a null Value back into a
            // date.
            this.Value = base.Value;
            base.OnValueChanged(eventargs);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                this.Value = null;
                SetNullText();
            }
            base.OnKeyDown(e);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            if (!this.value.HasValue)
            {
                // With no value held, closing the dropdown forces OnValueChanged, so the date
                // shown becomes Value even if base.Value did not change.
                OnValueChanged(eventargs);
            }
            else
            {
                base.OnCloseUp(eventargs);
            }
        }

    }
}
