/*
 * Shows login progress for two connections, the gateway and the quotation link, and closes itself
 * once neither is waiting. Callers on any thread use the report methods, which update shared
 * fields under the locker. Changed then posts Apply to the UI thread, and Apply copies those
 * fields into the controls. A static flag shared by all instances decides whether a new dialog
 * starts by waiting on both sides or on neither.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// The loading dialog: the state of the gateway (with the load progress) and of the quotation link.
    /// It closes itself once neither side is waiting. The first dialog waits for both sides; a later
    /// one (a reconnect) waits for each side that reports to it. Abort ends the client, with or
    /// without going back to the login. The methods may be called from any thread.
    /// </summary>
    class InitForm : JALRITIA.DORVITEC.Controls.Form
    {
        /// <summary>
        /// Only Waiting keeps the dialog open. Idle means the side has not reported to this dialog
        /// yet, so an Idle side does not block closing.
        /// </summary>
        enum Side { Idle, Waiting, Over }

        /// <summary>
        /// Only the first dialog built starts with both sides Waiting.
        /// </summary>
        static bool first = true;

        /// <summary>
        /// Guards every state field below. Caller threads write them, and Apply reads them on the
        /// UI thread.
        /// </summary>
        readonly object locker = new object();
        Side gateway, quotation;
        string gatewayText = string.Empty, quotationText = string.Empty;
        /// <summary>
        /// These stay null until a call gives both values. Until then, or while progressMax is 0 or
        /// less, Apply leaves gatewayBar unchanged.
        /// </summary>
        int? progressValue, progressMax;
        /// <summary>
        /// A parsingLength of 0 hides the parsing bar. GatewayText resets it, so each new gateway
        /// message hides the bar.
        /// </summary>
        int parsingLength, parsingReceived;

        readonly Label gatewayLabel = new Label() { Location = new Point(12, 40), Size = new Size(336, 20), AutoEllipsis = true, BackColor = Color.Transparent };
        readonly ProgressBar gatewayBar = new ProgressBar() { Location = new Point(12, 62), Size = new Size(336, 14) };
        readonly ProgressBar parsingBar = new ProgressBar() { Location = new Point(12, 78), Size = new Size(336, 4) };
        readonly Label quotationLabel = new Label() { Location = new Point(12, 90), Size = new Size(336, 20), AutoEllipsis = true, BackColor = Color.Transparent };
        readonly Button relogin = new Button() { Text = "重新登录(&R)", Location = new Point(150, 122), Size = new Size(96, 26) };
        readonly Button exit = new Button() { Text = "退出(&X)", Location = new Point(252, 122), Size = new Size(96, 26) };

        public event EventHandler<DataEventArgs<bool>> Abort;
        public event EventHandler Loading;

        public bool IsAbort { get; private set; }

        public InitForm()
        {
            // Locks on the type because first is static and shared by dialogs built on different
            // threads.
            lock (typeof(InitForm))
            {
                // A later dialog starts Idle on both sides. If nothing reports before it is shown,
                // Apply in OnShown closes it at once.
                gateway = quotation = first ? Side.Waiting : Side.Idle;
                first = false;
            }
            Text = "正在登录";
            Resizeable = false;
            ClientSize = new Size(360, 160);
            parsingBar.Visible = false;
            Controls.AddRange(new Control[] { gatewayLabel, gatewayBar, parsingBar, quotationLabel, relogin, exit });
            relogin.Click += (s, e) => OnAbort(true);
            exit.Click += (s, e) => OnAbort(false);
        }

        void OnAbort(bool relogin)
        {
            // Set before Abort is raised, so any Apply still queued returns without updating or
            // closing the dialog.
            IsAbort = true;
            if (Abort != null) Abort(this, new DataEventArgs<bool>(relogin));
        }

        /// <summary>Gateway state; pv of pmax is the load progress when both are given.</summary>
        public void GatewayText(int? pv, int? pmax, string text)
        {
            lock (locker)
            {
                // Only Idle moves to Waiting. A side already Over stays Over if a late message
                // arrives.
                if (gateway == Side.Idle) gateway = Side.Waiting;
                gatewayText = text;
                if (pv.HasValue && pmax.HasValue)
                {
                    progressValue = pv;
                    progressMax = pmax;
                }
                parsingLength = 0;
            }
            Changed();
        }

        /// <summary>Receiving a large message: received bytes of dataLength.</summary>
        public void GatewayDataParsing(int dataLength, int received)
        {
            lock (locker)
            {
                parsingLength = dataLength;
                parsingReceived = received;
            }
            Changed();
        }

        public void GatewayOver()
        {
            lock (locker)
            {
                gateway = Side.Over;
                // Fills the bar, e.g. progress 7 of 10 is shown as 10 of 10.
                if (progressMax.HasValue) progressValue = progressMax;
            }
            Changed();
        }

        public void QuotationText(string text)
        {
            lock (locker)
            {
                if (quotation == Side.Idle) quotation = Side.Waiting;
                quotationText = text;
            }
            Changed();
        }

        public void QuotationOver()
        {
            lock (locker) quotation = Side.Over;
            Changed();
        }

        void Changed()
        {
            // Before the handle exists, updates are only stored, and OnShown's Apply shows them.
            // If the handle is destroyed between this check and the call, BeginInvoke throws
            // InvalidOperationException, which is ignored.
            if (IsHandleCreated && !IsDisposed)
            {
                try { BeginInvoke(new MethodInvoker(Apply)); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>Shows the state and closes the dialog when no side is waiting any more.</summary>
        void Apply()
        {
            if (IsDisposed || IsAbort) return;
            bool done;
            lock (locker)
            {
                gatewayLabel.Text = gatewayText;
                quotationLabel.Text = quotationText;
                if (progressMax.HasValue && progressMax.Value > 0)
                {
                    gatewayBar.Maximum = progressMax.Value;
                    // Clamps the value into range: 12 of 10 shows 10, and a null value shows 0.
                    gatewayBar.Value = Math.Max(0, Math.Min(progressMax.Value, progressValue ?? 0));
                }
                // Shown only while a message is partly received: 300 of 1000 bytes shows the bar
                // at 300, and 1000 of 1000 hides it.
                parsingBar.Visible = parsingLength > 0 && parsingReceived < parsingLength;
                if (parsingBar.Visible)
                {
                    parsingBar.Maximum = parsingLength;
                    parsingBar.Value = Math.Max(0, parsingReceived);
                }
                done = gateway != Side.Waiting && quotation != Side.Waiting;
            }
            // Close runs outside the lock. A call made before the dialog is visible does not close
            // it.
            if (done && Visible) Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (Loading != null) Loading(this, EventArgs.Empty);
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Apply();
        }
    }
}
