using System;
using System.Globalization;
using System.Windows.Forms;
using JALRITIA.Logs;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Base of the pages. A page is told when it becomes active (shown with its data) and inactive;
    /// the Fire* methods carry the notice down the control tree to every DORVITECControl.
    /// </summary>
    public class DORVITECControl : UserControl
    {
        public event EventHandler Active;

        /// <summary>
        /// Activates the DORVITECControls in and under c. Hidden children (other tab pages) are
        /// skipped; they are activated when they are shown.
        /// </summary>
        public static void FireActive(Control c, object sender, object messageSender, object datas)
        {
            DORVITECControl d = c as DORVITECControl;
            if (d != null)
                d.OnActive(sender, messageSender, datas);
            foreach (Control child in c.Controls)
                if (child.Visible)
                    FireActive(child, sender, messageSender, datas);
        }

        public static void FireInactive(Control c, object sender)
        {
            DORVITECControl d = c as DORVITECControl;
            if (d != null)
                d.OnInactive(sender);
            foreach (Control child in c.Controls)
                FireInactive(child, sender);
        }

        public static void FireCultureInfoChange(Control c, CultureInfo culture, object sender)
        {
            DORVITECControl d = c as DORVITECControl;
            if (d != null)
                d.OnCultureInfoChange(culture, sender);
            foreach (Control child in c.Controls)
                FireCultureInfoChange(child, culture, sender);
        }

        /// <summary>Raises Active; overrides call it first.</summary>
        protected virtual void OnActive(object sender, object messageSender, object datas)
        {
            if (Active != null) Active(this, EventArgs.Empty);
        }

        protected virtual void OnInactive(object sender)
        {
        }

        protected virtual void OnCultureInfoChange(CultureInfo culture, object sender)
        {
        }

        protected void Info(string msg)
        {
            LoggerManager.GetLogger(GetType()).Info(msg);
        }

        protected void Warn(string msg, Exception ex)
        {
            LoggerManager.GetLogger(GetType()).Warn(msg + Environment.NewLine + ex);
        }
    }
}
