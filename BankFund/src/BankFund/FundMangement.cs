/*
 * Hosts a bank fund-management control inside a form and relays messages between it and a Client
 * connection. The constructor reads a month limit from a BankPage file beside the executable and
 * stores the market, operator and clearing flag in static properties. When the form is shown it
 * subscribes to Client.DataReceived, then sends a currency query and a fund-out time query, and
 * replies are dispatched on header field "35". The currency reply fills the static curremcy list,
 * and only after that is the control added to the form and enabled. Closing the form unsubscribes
 * and drops the Client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using JALRITIA.Net;
using static BankData.Data;
using BankData;
using static BankFund.UtilClass;
using Client = BankData.Client;
using JALRITIA.Logs;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    partial class FundMangement : BaseForm
    {
        private static Logger logger = LoggerManager.GetLogger(typeof(FundMangement));
        /// <summary>
        /// Shared by all instances. QueryCurrency clears it before each request and
        /// GetCurrencyResponsed appends one entry per reply row, so it stays empty until a currency
        /// reply is handled.
        /// </summary>
        public static List<ComboxData> curremcy = new List<ComboxData>();

        /// <summary>
        /// Raised for each reply whose header field "35" matches neither handled case, and it
        /// receives the original event arguments unchanged.
        /// </summary>
        public event EventHandler<JALRITIA.DataEventArgs<string, Message>> MessageReceived;

        /// <summary>
        /// This, MarketId and OperatorId are static and are set by every constructor, so the most
        /// recently built form decides the values that every query uses.
        /// </summary>
        public static bool IsClearingMember
        {
            get;
            set;
        }
        public static string MarketId
        {
            get;
            set;
        }
        public static string OperatorId
        {
            get;
            set;
        }
        public Client Client
        {
            get;
            set;
        }
        public BaseControl control
        {
            get;
            set;
        }
        /// <summary>
        /// Set by the constructor. It is 3 whenever the BankPage file is absent, its first line is
        /// empty, or the text after '=' is not an integer.
        /// </summary>
        public static int MonthLimit
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the value from the last row of the most recent fund-out time reply, and is null
        /// until such a reply arrives.
        /// </summary>
        public string FundoutTime
        {
            get;
            private set;
        }
        public FundMangement(Client client, string marketId, bool isClearing, BaseControl con, string operatorId)
        {
            this.InitializeComponent();
            string path = new FileInfo(System.Windows.Forms.Application.ExecutablePath).Directory.FullName;
            // Only a file named BankPage in the executable's directory is read, and only its first
            // line.
            path = path + "\\BankPage";
            if (File.Exists(path))
            {
                JALRITIA.Utils.ConfigLineReader CLReader = new JALRITIA.Utils.ConfigLineReader(path);
                try
                {
                    string line = CLReader.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        if (line.Contains("="))
                        {
                            // Everything after the first '=' is parsed, so a first line "limit=6"
                            // gives 6 and "limit=six" falls back to 3.
                            string curLine = line.Remove(0, line.IndexOf("=") + 1);
                            int index = 3;
                            if (int.TryParse(curLine, out index))
                            {
                                MonthLimit = index;
                            }
                            else
                            {
                                MonthLimit = 3;
                            }
                        }
                    }
                    else
                        MonthLimit = 3;
                }
                finally
                {
                    // Disposed in finally so that a failing read does not leave the reader open.
                    CLReader.Dispose();
                }
            }
            else
                MonthLimit = 3;
            this.Client = client;
            MarketId = marketId;
            OperatorId = operatorId;
            IsClearingMember = isClearing;
            this.control = con;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);


            if (this.Client != null)
            {
                // The handler is attached before either query is sent, so their replies reach
                // ClientDataReceived.
                this.Client.DataReceived += new EventHandler<JALRITIA.DataEventArgs<string, Message>>(ClientDataReceived);
            }
            this.QueryCurrency();
            this.QueryFundoutTime();
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.Client != null)
            {
                // Removing a fresh delegate for the same method and target detaches the one added
                // in OnShown, because delegate removal matches by target and method.
                this.Client.DataReceived -= new EventHandler<JALRITIA.DataEventArgs<string, Message>>(ClientDataReceived);
                this.Client = null;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);   
        }

        /// <summary>
        /// Disables the hosted control until a reply re-enables it. Returns the result of
        /// Client.Send, which QueryCurrency registers as a sequence, or 0 when there is no Client.
        /// </summary>
        public long Send(Message message)
        {
            if (this.Client != null)
            {
                if (this.control != null)
                {
                    this.control.Enabled = false;
                }
                logger.Debug(message.ToString());
                return this.Client.Send(message);
            }
            return 0L;
        }

        /// <summary>
        /// Behaves like Send(Message), except that the control is disabled only when setEnable is
        /// true.
        /// </summary>
        public long Send(Message message, bool setEnable)
        {
            if (this.Client != null)
            {
                if (setEnable && this.control != null)
                {
                    this.control.Enabled = false;
                }
                logger.Debug(message.ToString());
                return this.Client.Send(message);
            }
            return 0L;
        }

        public void FundInOut(string curId, bool isIn, long amt)
        {
            if (this.Client != null)
            {
                this.Client.OnFundInOut(curId, isIn, amt);
            }
        }

        private void QueryFundoutTime()
        {
            Message message = PublicData.FundoutTimeQuery(FundMangement.MarketId, FundMangement.OperatorId);
            this.Send(message);
        }

        private void QueryCurrency()
        {
            curremcy.Clear();
            Message message = PublicData.GetCurrencyInfo(FundMangement.MarketId, FundMangement.OperatorId);
            // The value returned by Send is registered with AddSequence. The currency reply is
            // processed only if RemoveSequence accepts the sequence read from its header field
            // "34".
            base.AddSequence(this.Send(message));
        }

        private void ClientDataReceived(object sender, JALRITIA.DataEventArgs<string, Message> e)
        {
            Message message = e.Data2;
            logger.Debug("应答包:" + message.ToString());
            // The currency and default branches post their UI work with BeginInvoke so that it
            // runs on the form's thread.
            switch (((FieldMap)message.Header).GetString("35"))
            {
                case "190":
                    this.FundoutTimeQueryResponse(message);
                    this.control.OnFundoutTimeChanged(this.FundoutTime);
                    break;
                case "51":
                    logger.Debug("获取币种应答包:" + message.ToString());
                    if (RemoveSequence(((FieldMap)message.Header).GetLong("34")))
                    {
                        this.GetCurrencyResponsed(message);
                        this.BeginInvoke(new EventHandler(delegate(object s, EventArgs t)
                        {
                            // An empty list means the reply carried no rows. In that case the
                            // control is never added and stays disabled.
                            if (FundMangement.curremcy.Count > 0)
                            {
                                LoadUserControl(control);
                                if (this.control != null)
                                {
                                    this.control.Enabled = true;
                                }
                            }
                            else
                            {
                                MessageBox.Show("币种加载失败,请重新打开!");
                            }
                        }));
                    }
                    break;
                default:
                    // Any other reply re-enables the control that Send disabled, and then passes
                    // the message on to MessageReceived subscribers.
                    this.BeginInvoke(new EventHandler(delegate(object a, EventArgs t) {
                        if (this.control != null && !this.control.Enabled)
                        {
                            this.control.Enabled = true;
                        }
                    }));
                    if (this.MessageReceived != null)
                    {
                        this.MessageReceived(this, e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Docks the control to fill the form. For ABC or CITIC controls it also forwards their
        /// InvokeClient event to FundMangement_InvokeClient, while any other control type is added
        /// without that hookup.
        /// </summary>
        public void LoadUserControl(BaseControl control)
        {
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                this.Controls.Add(control);
                if (control is ABC)
                {
                    ((ABC)control).InvokeClient += new EventHandler<JALRITIA.DataEventArgs<string>>(FundMangement_InvokeClient);
                    return;
                }
                if (control is CITIC)
                {
                    ((CITIC)control).InvokeClient += new EventHandler<JALRITIA.DataEventArgs<string>>(FundMangement_InvokeClient);
                    return;
                }
            }
        }

        /// <summary>
        /// Passes the string carried by InvokeClient to Client.OnClientIdChanged, and does nothing
        /// once closing has set Client to null.
        /// </summary>
        void FundMangement_InvokeClient(object sender, JALRITIA.DataEventArgs<string> e)
        {
            if (this.Client != null)
            {
                this.Client.OnClientIdChanged(e.Data);
            }
        }

        private void GetCurrencyResponsed(Message e)
        {
            // Each row supplies field "2" as the display name and field "1" as the value.
            foreach (DataRow curRow in (DataGroup)e)
            {
                ComboxData data = new ComboxData()
                {
                    DataName = curRow.GetString("2"),
                    DataValue = curRow.GetString("1")
                };
                FundMangement.curremcy.Add(data);
            }
        }
        private void FundoutTimeQueryResponse(Message e)
        {
            // Each row overwrites FundoutTime, so a reply with several rows keeps only the last
            // row's value.
            foreach (DataRow curRow in (DataGroup)e)
            {
                this.FundoutTime = curRow.GetString("1");
            }
        }

    }
}
