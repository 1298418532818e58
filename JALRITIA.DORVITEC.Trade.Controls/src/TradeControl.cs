/*
 * Base control that receives activation data and passes it down the control tree. On activation it
 * stores the message sender, the data source and the events as typed properties, runs the
 * three-argument OnActive and then activates its children. The static FireActive picks the right
 * activation path for each control it visits.
 */
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class TradeControl : JALRITIA.DORVITEC.Controls.DORVITECControl
    {
        protected ISender Sender { get; private set; }
        protected IDatas Datas { get; private set; }
        protected ControlEvents ControlEvents { get; private set; }

        /// <summary>
        /// Walks the control tree. TradeControl and DORVITECControl instances handle their own
        /// children, so recursion here only continues through plain containers.
        /// </summary>
        public static void FireActive(Control control, object sender, object messageSender, object datas, ControlEvents events)
        {
            // TradeControl must be tested before DORVITECControl because it derives from it; in
            // the other order the events argument would never reach a TradeControl.
            if (control is TradeControl)
                (control as TradeControl).OnActive(sender, messageSender, datas, events);
            else if (control is JALRITIA.DORVITEC.Controls.DORVITECControl)
                JALRITIA.DORVITEC.Controls.DORVITECControl.FireActive(control, sender, messageSender, datas);
            else
            {
                foreach (Control c in control.Controls)
                {
                    FireActive(c, sender, messageSender, datas, events);
                }
            }
        }

        protected virtual void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            // The as casts leave Sender or Datas null when the objects passed in are not of those
            // types.
            this.Sender = messageSender as ISender;
            this.Datas = datas as IDatas;
            this.ControlEvents = events;
            // The properties are assigned first, so code reached through the three-argument
            // OnActive already sees them.
            OnActive(sender, messageSender, datas);
            // Children receive the raw arguments and events, not these typed properties.
            foreach (Control c in Controls)
            {
                FireActive(c, sender, messageSender, datas, events);
            }
        }
    }
}
