/*
 * Hosts a three-tab panel: a local sign page for signing a customer on or off, a local transfer
 * page for deposit and withdrawal requests, and a grid for querying and cancelling past transfers.
 * Every page button first calls QueryRequestId, which asks the parent FundMangement for a request
 * ID and remembers the pending operation in type. When reply "100" arrives, MessageReceived writes
 * the ID into the page and then runs SignOn, SignOff, FundIn or FundOut. Each of those reads its
 * inputs back from the page, sends through the parent, registers the returned sequence and
 * disables its button until the matching reply re-enables it. State shared across these steps is
 * type, RequestId, ClientID and the dicOut map of pending withdrawal amounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JALRITIA;
using JALRITIA.Utils;
using JALRITIA.Net;
using JALRITIA.Logs;
using static BankData.Data;
using Message = JALRITIA.Net.Message;
using DateTimePicker = JALRITIA.DORVITEC.Controls.DateTimePicker;

namespace BankFund
{
    /// <summary>
    /// The panel must sit inside a FundMangement. OnLoad casts Parent to it directly and throws
    /// otherwise, while every send path uses an as-cast and skips sending when the parent is of
    /// another type.
    /// </summary>
    internal class ABC : BaseControl
    {
        /// <summary>
        /// One logger is shared by all instances; it is used only to record each reply that reaches
        /// MessageReceived.
        /// </summary>
        static Logger logger = LoggerManager.GetLogger(typeof(ABC));
        /// <summary>
        /// QueryRequestId empties this before each lookup. It is set on the receiving thread when
        /// reply "100" arrives and is read later in the marshalled block. Every failed path in that
        /// block sets it to null.
        /// </summary>
        private string RequestId { get; set; }
        /// <summary>
        /// MerchantID, MerchantName and ClientName are set once in the constructor and only copied
        /// into the pages.
        /// </summary>
        private string MerchantID { get; set; }
        private string MerchantName { get; set; }
        /// <summary>
        /// The only identity value that changes after construction: reply "101" sets it from the
        /// body, and reply "102" empties it. Whether it is empty decides which sign button the sign
        /// page enables.
        /// </summary>
        private string ClientID { get; set; }
        private string ClientName { get; set; }
        /// <summary>
        /// Sequence number of each sent withdrawal mapped to its amount in storage units. An entry
        /// stays until a success reply for that sequence arrives. Access it only under a lock on
        /// the dictionary itself.
        /// </summary>
        private Dictionary<long, long> dicOut = new Dictionary<long, long>();

        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        /// <summary>
        /// Shows Sign.html. SignOn and SignOff read their inputs from it, and the "101" and "102"
        /// replies update its buttons.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only. It is emptied when each request starts and shows body field "2" of sign-on
        /// and sign-off replies.
        /// </summary>
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Shows Fund.html. FundIn and FundOut read the amount, remark and customer fields from it.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// The history grid. Package fills it with rows built against its seven columns, and a
        /// double-click on a row cancels that record.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.ComboBox cbbType;
        private System.Windows.Forms.ComboBox cbbState;
        /// <summary>
        /// These are JALRITIA pickers whose Value is a nullable DateTime. The query code relies on
        /// this for its HasValue checks.
        /// </summary>
        private DateTimePicker dtStart;
        private DateTimePicker dtEnd;
        private System.Windows.Forms.Button btnQuery;
        /// <summary>
        /// This column is hidden, but it holds the record ID that dgvLog_MouseDoubleClick parses
        /// and sends for cancellation, and it is the column the grid sorts on.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;

        /// <summary>
        /// Raised with the new customer ID after a successful sign-on, and with an empty string
        /// after a successful sign-off.
        /// </summary>
        public event EventHandler<JALRITIA.DataEventArgs<string>> InvokeClient;

        /// <summary>
        /// The four identity values come from the caller. Empty merchant or customer values are
        /// written to the pages as empty strings.
        /// </summary>
        public ABC(string merchantId, string merchantName, string clientId, string clientName)
        {
            // This must run first. It creates the controls and wires the ValueChanged handlers
            // that the two date assignments below rely on.
            InitializeComponent();
            this.MerchantID = merchantId;
            this.MerchantName = merchantName;
            this.ClientID = clientId;
            this.ClientName = clientName;
            // Null means no operation is waiting for a request ID, so MessageReceived's type-keyed
            // match is skipped.
            this.type = null;

            // Setting the start date fires dtStart_ValueChanged, which fills the empty end date
            // with a MonthLimit-month range. The next line then narrows it to the end of today.
            this.dtStart.Value = DateTime.Now.Date;
            // The end is the last millisecond of the day so records from the whole day fall inside
            // an inclusive range.
            this.dtEnd.Value = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
        }

        /// <summary>
        /// Runs after the control has a parent. The parent cast, the combo setup and the page loads
        /// all happen here rather than in the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding the combo raises cbbType_SelectedIndexChanged. That handler rebuilds the
            // state list, so the state combo starts out matching whatever the binding selects.
            UtilClass.BindDataSource(UtilClass.FundType, cbbType);
            // Inserting the blank item shifts every FundType entry down by one. Combo indices are
            // therefore one higher than list indices, which is why QueryFundInOut selects by item
            // rather than by index.
            this.cbbType.Items.Insert(0, new UtilClass.ComboxData{ DataName = string.Empty, DataValue = string.Empty});
            ((FundMangement)this.Parent).MessageReceived += new EventHandler<DataEventArgs<String, Message>>(MessageReceived);

            // The handler is attached before Url is set, so the first completed load is not
            // missed.
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
            // Both pages are local files under the application folder. Their element IDs
            // (RequestID, CustID, CustSignInfo and the buttons) are what the C# code reads and
            // writes.
            string path = AppDomain.CurrentDomain.BaseDirectory + "ABC\\Sign.html";
            // Loading is asynchronous. The page fields are filled only once DocumentCompleted
            // fires, not on this line.
            webBrowser1.Url = new Uri(path);

            // The handler is attached before Url is set, for the same reason as the sign page.
            this.webBrowser2.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser2_DocumentCompleted);
            string path1 = AppDomain.CurrentDomain.BaseDirectory + "ABC\\Fund.html";
            webBrowser2.Url = new Uri(path1);
        }

        /// <summary>
        /// Runs after each load of the sign page. It copies the known merchant and customer into
        /// the form and enables only the button that fits the current state.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The document is read again on each load, so a reload of Sign.html is refilled from
            // the current property values.
            HtmlDocument doc = webBrowser1.Document;
            HtmlElement ele = doc.GetElementById("MerchantID");
            if (ele != null)
            {
                // A null property is written as an empty string, so an existing field is
                // overwritten rather than left with whatever the page declared.
                ele.SetAttribute("value", string.IsNullOrEmpty(this.MerchantID) ? string.Empty : this.MerchantID);
            }
            ele = doc.GetElementById("MerchantName");
            if (ele != null)
            {
                ele.SetAttribute("value", string.IsNullOrEmpty(this.MerchantName) ? string.Empty : this.MerchantName);
            }
            ele = doc.GetElementById("CustName");
            if (ele != null)
            {
                ele.SetAttribute("value", string.IsNullOrEmpty(this.ClientName) ? string.Empty : this.ClientName);
            }
            ele = doc.GetElementById("CustID");
            if (ele != null)
            {
                ele.SetAttribute("value", string.IsNullOrEmpty(this.ClientID) ? string.Empty : this.ClientID);
            }
            // An empty ClientID means the customer is not signed up, so only sign-on is offered.
            // Otherwise only sign-off is offered.
            if (string.IsNullOrEmpty(this.ClientID))
            {
                // The handler is attached and the button enabled only when the element exists. A
                // page without a SignOn element simply offers no sign-on.
                ele = doc.GetElementById("SignOn");
                if (ele != null)
                {
                    ele.Click += new HtmlElementEventHandler(HtmlBtnSignOn_Click);
                    ele.Enabled = true;
                }
                ele = doc.GetElementById("SignOff");
                if (ele != null)
                {
                    // Detaching and disabling together keep a stale sign-off handler from firing
                    // while the customer is not signed up.
                    ele.Click -= new HtmlElementEventHandler(HtmlBtnSignOff_Click);
                    ele.SetAttribute("disabled", "disabled");
                }
            }
            else
            {
                ele = doc.GetElementById("SignOn");
                if (ele != null)
                {
                    ele.Click -= new HtmlElementEventHandler(HtmlBtnSignOn_Click);
                    ele.SetAttribute("disabled", "disabled");
                }
                // Here the element is looked up through the All collection instead of
                // GetElementById, unlike the other lookups in this file.
                ele = doc.All["SignOff"];
                if (ele != null)
                {

                    ele.Enabled = true;
                    ele.Click += new HtmlElementEventHandler(HtmlBtnSignOff_Click);
                }
            }
        }

        /// <summary>
        /// Runs after each load of the transfer page. It copies the current customer into the form
        /// and hooks up both buttons.
        /// </summary>
        private void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the customer fields are copied here. The amount and remark are left for the
            // user to type.
            HtmlDocument doc = webBrowser2.Document;
            HtmlElement ele = doc.GetElementById("CustID");
            if (ele != null)
            {
                // FundIn and FundOut later read this field back to decide whether the customer is
                // signed up, so its value at load time comes from ClientID.
                ele.SetAttribute("value", string.IsNullOrEmpty(this.ClientID) ? string.Empty : this.ClientID);
            }
            ele = doc.GetElementById("CustName");
            if (ele != null)
            {
                ele.SetAttribute("value", string.IsNullOrEmpty(this.ClientName) ? string.Empty : this.ClientName);
            }

            ele = doc.GetElementById("FundIn");
            if (ele != null)
            {
                // The fund buttons are not disabled here. FundIn and FundOut disable them after
                // sending, and replies "103" and "104" enable them again.
                ele.Click += new HtmlElementEventHandler(HtmlBtnFundIn_Click);
            }
            ele = doc.GetElementById("FundOut");
            if (ele != null)
            {
                ele.Click += new HtmlElementEventHandler(HtmlBtnFundOut_Click);
            }
        }

        private void btnGetRequestId_Click(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// Starts every operation. It records which operation is pending, clears any old request
        /// ID, and asks for a new one. The pending operation runs when reply "100" arrives. type is
        /// "1" sign on, "2" sign off, "3" deposit, "4" withdrawal. Any other value still sends the
        /// request, but no page field is cleared.
        /// </summary>
        private void QueryRequestId(string type)
        {
            // A null or empty type returns before anything changes, so any earlier pending
            // operation stays in place.
            if (string.IsNullOrEmpty(type)) { return; }

            // Overwriting type keeps only the latest requested operation. The type-keyed lookup in
            // MessageReceived then uses this new value.
            this.type = type;
            HtmlDocument doc =  null;
            HtmlElement ele = null;
            // Types "1" and "2" belong to the sign page, and "3" and "4" to the transfer page. Any
            // other value leaves doc null, so no RequestID field is found or cleared.
            if (type.Equals("1") || type.Equals("2"))
            {
                doc = webBrowser1.Document;
            }
            else if (type.Equals("3") || type.Equals("4"))
            {
                doc = webBrowser2.Document;
            }

            if (doc != null)
            {
                ele = doc.GetElementById("RequestID");
            }

            // The old ID is wiped from both the property and the page so a failed lookup cannot
            // leave an earlier ID to be reused.
            this.RequestId = string.Empty;
            if (ele != null)
            {
                ele.SetAttribute("value", this.RequestId);
            }
            // The result box on the sign tab is cleared even for transfer operations.
            txtResult.Text = string.Empty;
            // The request-ID message carries only the market and operator IDs. The operation kind
            // is tracked locally in type, not sent.
            Message message = ABCData.CreateGetRequestID(FundMangement.MarketId, FundMangement.OperatorId);
            // Without a FundMangement parent nothing is sent, yet type stays set until a reply
            // "100" clears it.
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                // Registered under the type key so MessageReceived's second lookup can match the
                // reply.
                AddSequence(type, parent.Send(message));
            }
        }

        #region 签约/解约

        //签约
        private void HtmlBtnSignOn_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // The click only asks for a request ID. SignOn itself runs later, on the UI thread,
            // from the reply handler.
            QueryRequestId("1");
        }

        /// <summary>
        /// Called only from the marshalled block for reply "100", after that block has written the
        /// new ID into the page's RequestID field.
        /// </summary>
        private void SignOn()
        {
            // Clearing the result box again ensures no text from the previous reply is left
            // showing while this request is pending.
            txtResult.Text = string.Empty;
            HtmlDocument doc = webBrowser1.Document;
            // The page script is expected to fill CustSignInfo. When it stays empty the request is
            // dropped without a message.
            doc.InvokeScript("doSign");
            HtmlElement ele = doc.GetElementById("CustSignInfo");
            if (string.IsNullOrEmpty(ele.GetAttribute("value"))) { return; }

            // Each value stays empty when its element is missing or blank, so the single check
            // below covers both cases.
            string RequestID = string.Empty;
            string CustID = string.Empty;
            string MerchantName = string.Empty;
            string CustName = string.Empty;
            string CustSignInfo = string.Empty;

            //获取信息
            ele = doc.GetElementById("RequestID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                RequestID = ele.GetAttribute("value");
            }
             ele = doc.GetElementById("MerchantName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                MerchantName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustSignInfo");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustSignInfo = ele.GetAttribute("value");
            }
            // Checked after the signature step, so a missing field is reported only once the page
            // has produced a signature.
            if (string.IsNullOrEmpty(CustSignInfo) || string.IsNullOrEmpty(CustName) || string.IsNullOrEmpty(MerchantName) || string.IsNullOrEmpty(RequestID))
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }

            // These locals shadow the MerchantName property, so the names sent are the ones
            // currently on the page, including any edits made there.
            Message message = ABCData.SignOn(FundMangement.MarketId, RequestID, CustSignInfo, CustName, MerchantName,FundMangement.OperatorId); ;
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                //禁用按钮至收到应答包
                ele = doc.GetElementById("SignOn");
                if (ele != null)
                {
                    ele.SetAttribute("disabled", "disabled");
                }
                // Registered without a type key, so MessageReceived matches the reply in its first
                // lookup.
                AddSequence(parent.Send(message));
            }
        }

        //解约
        private void HtmlBtnSignOff_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // Type "2" routes the reply to SignOff, and the sign page's RequestID field receives
            // the new ID.
            QueryRequestId("2");
        }

        private void SignOff()
        {
            txtResult.Text = string.Empty;
            HtmlDocument doc = webBrowser1.Document;
            // Sign-off runs a different page script from sign-on but reads the result from the
            // same CustSignInfo field.
            doc.InvokeScript("doSignOff");
            HtmlElement ele = doc.GetElementById("CustSignInfo");
            if (string.IsNullOrEmpty(ele.GetAttribute("value"))) { return; }

            string RequestID = string.Empty;
            string CustID = string.Empty;
            string MerchantName = string.Empty;
            string CustName = string.Empty;
            string CustSignInfo = string.Empty;

            //获取信息
            ele = doc.GetElementById("RequestID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                RequestID = ele.GetAttribute("value");
            }
            // This field is filled from ClientID when the page loads and after a successful
            // sign-on, so it is empty until the customer has signed on.
            ele = doc.GetElementById("CustID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustID = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("MerchantName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                MerchantName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustSignInfo");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustSignInfo = ele.GetAttribute("value");
            }
            // Sign-off additionally needs the customer ID, which only a successful sign-on
            // supplies.
            if (string.IsNullOrEmpty(CustSignInfo) || string.IsNullOrEmpty(CustName) || string.IsNullOrEmpty(MerchantName) || string.IsNullOrEmpty(RequestID) || string.IsNullOrEmpty(CustID))
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }

            // Unlike sign-on, the customer ID is sent, so the request names the existing
            // relationship to end.
            Message message = ABCData.SignOff(FundMangement.MarketId, RequestID, CustSignInfo, CustName, MerchantName, CustID, FundMangement.OperatorId); ;
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                //禁用按钮至收到应答包
                ele = doc.GetElementById("SignOff");
                if (ele != null)
                {
                    ele.SetAttribute("disabled", "disabled");
                }
                // The matching reply, "102", either re-enables SignOff or switches the page to the
                // sign-on state.
                AddSequence(parent.Send(message));
            }
        }
        #endregion

        #region 出金/入金
        private void HtmlBtnFundIn_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // Type "3" sends the new ID to the transfer page, which also receives the derived
            // OrderID.
            QueryRequestId("3");
        }

        private void FundIn()
        {
            HtmlDocument doc = webBrowser2.Document;
            // Deposit and withdrawal run the same page script as sign-on, on the transfer page.
            doc.InvokeScript("doSign");
            HtmlElement ele = doc.GetElementById("CustSignInfo");
            if (string.IsNullOrEmpty(ele.GetAttribute("value"))) { return; }

            string RequestID = string.Empty;
            string PayAmount = string.Empty;
            // This local string named Message hides the Message type alias inside the method. That
            // is why the request below is declared as JALRITIA.Net.Message.
            string Message = string.Empty;
            string CustName = string.Empty;
            string CustSignInfo = string.Empty;
            string CustID = string.Empty;

            ele = doc.GetElementById("RequestID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                RequestID = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("PayAmount");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                PayAmount = ele.GetAttribute("value");
            }
            // The remark is optional. It is not part of the required-field check, so an empty
            // remark is sent as an empty string.
            ele = doc.GetElementById("Message");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                Message = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustID = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustSignInfo");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustSignInfo = ele.GetAttribute("value");
            }
            // An empty customer ID is reported as "not signed up" before the general
            // required-field check, so that message takes priority.
            if (string.IsNullOrEmpty(CustID))
            {
                MessageBox.Show("该用户未签约!");
                return;
            }
            if (string.IsNullOrEmpty(CustSignInfo) || string.IsNullOrEmpty(RequestID) || string.IsNullOrEmpty(PayAmount) || string.IsNullOrEmpty(CustName))
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }
            // The typed amount is display text. AccountDisplayToStorage turns it into the long
            // storage value that the request and the parent both receive.
            long payAmount = 0;
            try
            {
                // Any parse failure, whatever the exception, is shown as an amount format error
                // and nothing is sent.
                payAmount = UtilClass.MoneyTransfer.AccountDisplayToStorage(PayAmount);
            }
            catch
            {
                MessageBox.Show("金额输入格式错误!");
                return;
            }

            // FundIn and FundOut take their arguments in different orders. Here CustSignInfo comes
            // right after RequestID, while in FundOut it comes after CustName, so one call cannot
            // be copied over the other unchanged.
            JALRITIA.Net.Message message = ABCData.FundIn(FundMangement.MarketId, RequestID, CustSignInfo, CustID, payAmount, Message, CustName, FundMangement.OperatorId); ;
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                //禁用按钮至收到应答包
                ele = doc.GetElementById("FundIn");
                if (ele != null)
                {
                    ele.SetAttribute("disabled", "disabled");
                }
                // Sending and registering happen before the amount is reported to the parent. A
                // failure reply "103" does not undo the report.
                AddSequence(parent.Send(message));
                // A deposit amount is passed to the parent as soon as the request is sent, before
                // the reply arrives.
                parent.FundInOut(null, true, payAmount);
            }
        }

        private void HtmlBtnFundOut_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            QueryRequestId("4");
        }

        /// <summary>
        /// Same flow as FundIn, except the amount is kept in dicOut and reported only when reply
        /// "104" succeeds.
        /// </summary>
        private void FundOut()
        {
            HtmlDocument doc = webBrowser2.Document;
            doc.InvokeScript("doSign");
            HtmlElement ele = doc.GetElementById("CustSignInfo");
            if (string.IsNullOrEmpty(ele.GetAttribute("value"))) { return; }

            string RequestID = string.Empty;
            string PayAmount = string.Empty;
            string Message = string.Empty;
            string CustID = string.Empty;
            string CustName = string.Empty;
            string CustSignInfo = string.Empty;

            ele = doc.GetElementById("RequestID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                RequestID = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("PayAmount");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                PayAmount = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("Message");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                Message = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustID");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustID = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustName");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustName = ele.GetAttribute("value");
            }
            ele = doc.GetElementById("CustSignInfo");
            if (ele != null && !string.IsNullOrEmpty(ele.GetAttribute("value")))
            {
                CustSignInfo = ele.GetAttribute("value");
            }
            // The not-signed-up message again comes before the required-field check.
            if (string.IsNullOrEmpty(CustID))
            {
                MessageBox.Show("该用户未签约!");
                return;
            }
            // Same required fields as FundIn, listed in a different order. Only the set of fields
            // matters to the outcome.
            if (string.IsNullOrEmpty(RequestID) || string.IsNullOrEmpty(PayAmount) || string.IsNullOrEmpty(CustName) || string.IsNullOrEmpty(CustSignInfo))
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }
            long payAmount = 0;
            try
            {
                payAmount = UtilClass.MoneyTransfer.AccountDisplayToStorage(PayAmount);
            }
            catch
            {
                MessageBox.Show("金额输入格式错误!");
                return;
            }

            // The remark, customer name and signature follow the amount in this call's argument
            // order.
            JALRITIA.Net.Message message = ABCData.FundOut(FundMangement.MarketId, RequestID, CustID, payAmount, Message, CustName, CustSignInfo, FundMangement.OperatorId); ;
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                //禁用按钮至收到应答包
                ele = doc.GetElementById("FundOut");
                if (ele != null)
                {
                    ele.SetAttribute("disabled", "disabled");
                }
                // The sequence is kept in a local because it is used twice: once to register the
                // reply and once as the dicOut key.
                long sequence = parent.Send(message);
                AddSequence(sequence);
                // Recorded after Send so the key is the real sequence, which reply "104" looks up
                // to report the amount.
                lock (dicOut)
                {
                    // The indexer replaces any earlier amount stored under the same sequence
                    // instead of throwing, as Add would.
                    dicOut[sequence] = payAmount;
                }
            }
        }

        #endregion

        #region 应答包处理
        /// <summary>
        /// Operation waiting for a request ID ("1" to "4"), or null when none is pending. Set by
        /// QueryRequestId and cleared once reply "100" has been handled.
        /// </summary>
        private string type;
        /// <summary>
        /// Receives every message the parent raises. Fields such as RequestId and ClientID are set
        /// on the calling thread, while control and page changes are queued to this control's
        /// thread with BeginInvoke.
        /// </summary>
        private void MessageReceived(object sender, DataEventArgs<String, Message> e)
        {
            // Data2 carries the message; the string in Data1 is not used here.
            Message message = e.Data2;
            // Every reply from the parent is logged here, including replies to other panels'
            // requests, because the sequence filter below runs after this line.
            logger.Debug("农行应答包:" + message.ToString());
            // Header "34" carries the sequence that Send returned. A plain-registered sequence is
            // tried first. Only if that misses, and a request-ID lookup is pending, is the
            // type-keyed registration tried. Replies matching neither are ignored.
            if(!RemoveSequence(message.Header.GetLong("34")))
            {
                // With no pending type the condition is true and the reply is dropped. With type
                // "3" pending, the reply passes only when RemoveSequence("3", seq) succeeds.
                if (string.IsNullOrEmpty(this.type) ? true : !RemoveSequence(this.type, message.Header.GetLong("34")))
                {
                    return;
                }
            }

            // Header "35" selects the reply kind. In every branch below, header "749" equal to 0
            // is the only value treated as success.
            switch (message.Header.GetString("35"))
            {
                // Reply to a QueryRequestId call. It holds the new ID and triggers the pending
                // operation.
                case "100":
                    // The body must be parsed before any row is indexed. The success branches of
                    // the other cases that read rows parse it in the same way.
                    message.ParseBody();
                    // An empty body leaves RequestId null, which the marshalled block below treats
                    // as failure.
                    this.RequestId = message.IsEmpty ? null : message[0].GetString("1");
                    // This block reads this.type when it runs, not when the reply arrived. A click
                    // that calls QueryRequestId in between changes which operation the ID is used
                    // for.
                    this.BeginInvoke(new EventHandler((s, t) =>
                    {
                        // Every early exit clears both type and RequestId so a later reply cannot
                        // act on a stale pairing.
                        if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(RequestId))
                        {
                            this.type = null;
                            this.RequestId = null;
                            return;
                        }

                        HtmlDocument doc = null;
                        HtmlElement ele = null;
                        // Sign operations write the ID into the sign page only. The transfer page
                        // also needs the OrderID field, which the next branch fills.
                        if (type.Equals("1") || type.Equals("2"))
                        {
                            doc = webBrowser1.Document;
                            if (doc != null)
                            {
                                ele = doc.GetElementById("RequestID");
                            }
                            else
                            {
                                this.type = null;
                                this.RequestId = null;
                                return;
                            }
                            if (ele != null)
                            {
                                ele.SetAttribute("value", RequestId);
                            }
                            else
                            {
                                this.type = null;
                                this.RequestId = null;
                                return;
                            }
                        }
                        else if (type.Equals("3") || type.Equals("4"))
                        {
                            doc = webBrowser2.Document;
                            if (doc != null)
                            {
                                ele = doc.GetElementById("RequestID");
                            }
                            else
                            {
                                this.type = null;
                                this.RequestId = null;
                                return;
                            }
                            if (ele != null)
                            {
                                ele.SetAttribute("value", RequestId);
                            }
                            else
                            {
                                this.type = null;
                                this.RequestId = null;
                                return;
                            }
                            // OrderID is required on the transfer page. If it is missing, the
                            // operation is abandoned just as it is when RequestID is missing.
                            ele = doc.GetElementById("OrderID");
                            if (ele != null)
                            {
                                // The order ID is the request ID without its first character; for
                                // example "A1234" becomes "1234". The empty check above keeps
                                // Remove from throwing.
                                ele.SetAttribute("value", RequestId.Remove(0, 1));
                            }
                            else
                            {
                                this.type = null;
                                this.RequestId = null;
                                return;
                            }
                        }
                        // Dispatch happens only after the form holds the new RequestID, because
                        // each operation reads it back from the page.
                        if (type.Equals("1"))
                        {
                            // These are separate ifs rather than else-ifs, but type holds one
                            // value, so at most one operation runs.
                            SignOn();
                        }
                        if (type.Equals("2"))
                        {
                            SignOff();
                        }
                        if (type.Equals("3"))
                        {
                            FundIn();
                        }
                        if (type.Equals("4"))
                        {
                            FundOut();
                        }
                        // Cleared only after dispatch, so the type-keyed sequence match above
                        // stays usable until this point.
                        this.type = null;
                    }));
                    break;
                // Sign-off reply. Header "749" decides success. Body row 0 supplies the result
                // text in either branch.
                case "102":
                    message.ParseBody();
                    //返回成功
                    if (message.Header.GetLong("749") == 0)
                    {
                        // ClientID is cleared before InvokeClient is raised so subscribers receive
                        // the empty value that marks a signed-off customer.
                        this.ClientID = string.Empty;
                        //通知合作方
                        if (InvokeClient != null)
                        {
                            // The event is raised on the receiving thread, not through
                            // BeginInvoke. Subscribers that touch controls must marshal the call
                            // themselves.
                            InvokeClient(this, new DataEventArgs<string>(ClientID));
                        }

                        // The message is also captured by the lambda, which reads it directly and
                        // ignores the o argument.
                        this.BeginInvoke(new System.Action<object>((Object o) =>
                        {
                            // Field "2" of the first body row is the result text shown under the
                            // sign page.
                            txtResult.Text = (message[0]).GetString("2");
                            //界面操作
                            HtmlDocument doc = webBrowser1.Document;
                            HtmlElement ele = doc.GetElementById("CustID");
                            if (ele != null)
                            {
                                ele.SetAttribute("value", ClientID);
                            }
                            ele = doc.GetElementById("SignOn");
                            if (ele != null)
                            {
                                // The page is switched back to the sign-on state. Sign-on gets its
                                // handler and is enabled, and sign-off is disabled and detached.
                                ele.Click += new HtmlElementEventHandler(HtmlBtnSignOn_Click);
                                ele.Enabled = true;
                            }
                            ele = doc.GetElementById("SignOff");
                            if (ele != null)
                            {
                                ele.SetAttribute("disabled", "disabled");
                                ele.Click -= new HtmlElementEventHandler(HtmlBtnSignOff_Click);
                            }
                            // The transfer page's CustID is emptied as well, so FundIn and FundOut
                            // now stop with the not-signed-up message.
                            ele = webBrowser2.Document.GetElementById("CustID");
                            if (ele != null)
                            {
                                ele.SetAttribute("value", ClientID);
                            }
                            MessageBox.Show("解约成功!");
                        }), message);
                    }
                    else
                    {
                        // On failure only SignOff is re-enabled. Its click handler was never
                        // detached, so the user can retry straight away.
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            txtResult.Text = (message[0]).GetString("2");
                            HtmlElement ele = webBrowser1.Document.GetElementById("SignOff");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            MessageBox.Show("解约失败!");
                        }), message);
                    }
                    break;
                // Sign-on reply. On success ClientID is set before the event is raised, so
                // subscribers receive the new ID.
                case "101":
                    message.ParseBody();
                    //返回成功
                    if (message.Header.GetLong("749") == 0)
                    {
                        // Body field "3" of the sign-on reply becomes the customer ID pushed to
                        // both pages and to InvokeClient subscribers.
                        this.ClientID = (message[0]).GetString("3");
                        //通知合作方
                        if (InvokeClient != null)
                        {
                            InvokeClient(this, new DataEventArgs<string>(ClientID));
                        }
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            // The result text comes from field "2" of the first row, the same
                            // field the sign-off reply uses.
                            txtResult.Text = (message[0]).GetString("2");
                            //界面操作
                            HtmlDocument doc = webBrowser1.Document;
                            HtmlElement ele = doc.GetElementById("CustID");
                            if (ele != null)
                            {
                                ele.SetAttribute("value", ClientID);
                            }
                            ele = doc.GetElementById("SignOn");
                            if (ele != null)
                            {
                                // The page switches to the signed-on state. SignOn is detached and
                                // disabled, and SignOff is enabled with its handler attached.
                                ele.Click -= new HtmlElementEventHandler(HtmlBtnSignOn_Click);
                                ele.SetAttribute("disabled", "disabled");
                            }
                            ele = doc.GetElementById("SignOff");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                                ele.Click += new HtmlElementEventHandler(HtmlBtnSignOff_Click);
                            }
                            // The new ID is also written into the transfer page, which lets FundIn
                            // and FundOut pass their signed-up check.
                            ele = webBrowser2.Document.GetElementById("CustID");
                            if (ele != null)
                            {
                                ele.SetAttribute("value", ClientID);
                            }
                            // After the success message, Process.Start hands a fixed web address
                            // to the operating system, which opens it with its default handler.
                            MessageBox.Show("签约成功!请去指定网页进行二次签约");
                            Process.Start("http://www.95599.cn/cn/EBanking/Ebanklogin/ECustomerLogin/default.htm");
                        }), message);
                    }
                    else
                    {
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            // On failure only SignOn is re-enabled and the result text is shown.
                            // ClientID and InvokeClient are left untouched.
                            txtResult.Text = (message[0]).GetString("2");
                            HtmlElement ele = webBrowser1.Document.GetElementById("SignOn");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            MessageBox.Show("签约失败!");
                        }), message);
                    }
                    break;
                // Deposit reply. No body is parsed before the status check. The parent already
                // received the amount when the request was sent.
                case "103":
                    if (message.Header.GetLong("749") == 0)
                    {
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            HtmlElement ele = webBrowser2.Document.GetElementById("FundIn");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            // On success the view jumps to the history tab and queries today's
                            // deposits, so the user sees the new record.
                            QueryFundInOut(true);
                        }), message);
                    }
                    else
                    {
                        // This Action takes a Message, so the body is read through the o argument.
                        // Field "9" of the first row is added to the error text only when the body
                        // has rows.
                        this.BeginInvoke(new System.Action<Message>((Message o) =>
                        {
                            HtmlElement ele = webBrowser2.Document.GetElementById("FundIn");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            string RetMessage = string.Empty;
                            if (o.Count > 0)
                            {
                                RetMessage = o[0].GetString("9");
                            }
                            MessageBox.Show("提交入金申请失败!" + RetMessage);
                        }), message);
                    }
                    break;
                // Withdrawal reply. A success hands the stored amount to the parent and shows
                // today's withdrawals.
                case "104":
                    if (message.Header.GetLong("749") == 0)
                    {
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            FundMangement parent = this.Parent as FundMangement;
                            // Header "34" is the same sequence that FundOut used as its dicOut
                            // key, so the amount found is the one sent with this request.
                            long sequence = message.Header.GetLong("34");
                            // The withdrawal amount is handed to the parent only on a success
                            // reply, and only once, because the entry is removed after use.
                            // Deposits instead report their amount when the request is sent.
                            lock (dicOut)
                            {
                                if (dicOut.ContainsKey(sequence))
                                {
                                    if (parent != null)
                                    {
                                        parent.FundInOut(null, false, dicOut[sequence]);
                                    }
                                    dicOut.Remove(sequence);
                                }
                            }
 
                            // FundOut is enabled again before the message box, so the button is
                            // usable once the dialog is closed.
                            HtmlElement ele = webBrowser2.Document.GetElementById("FundOut");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            MessageBox.Show("出金申请成功,请至出入金查询界面查询状态!");
                            // This runs after the message box closes, because MessageBox.Show
                            // blocks until the user dismisses it.
                            QueryFundInOut(false);
                        }), message);
                    }
                    else
                    {
                        // On failure the button is enabled again and a message is shown. The
                        // parent is not told about any amount.
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            HtmlElement ele = webBrowser2.Document.GetElementById("FundOut");
                            if (ele != null)
                            {
                                ele.Enabled = true;
                            }
                            MessageBox.Show("出金申请失败!");
                        }), message);
                    }
                    break;
                // History query reply. Rows are built right away and passed to the UI thread as
                // one argument.
                case "110":
                    if (message.Header.GetLong("749") == 0)
                    {
                        message.ParseBody();
                        // Rows are built off the UI thread; Package only creates rows against
                        // dgvLog's column layout and does not touch the displayed grid.
                        System.Windows.Forms.DataGridViewRow[] rows = Package(message);
                        this.BeginInvoke(new System.Action<System.Windows.Forms.DataGridViewRow[]>((System.Windows.Forms.DataGridViewRow[] o) =>
                        {
                            dgvLog.Rows.Clear();
                            // An empty reply body arrives as null and leaves the grid cleared.
                            if (o == null) { return; }
                            dgvLog.Rows.AddRange(o);
                            // Sorting is descending on the hidden ID column. Package stores those
                            // values as strings, so the comparison is done on the text.
                            dgvLog.Sort(dgvLog.Columns[0], ListSortDirection.Descending);
                        }), new object[] { rows });
                    }
                    else
                    {
                        // The control itself is passed only to satisfy the Action's parameter; the
                        // lambda does not use it.
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            MessageBox.Show("查询失败!");
                        }), this);
                    }
                    break;
                // Cancellation reply. Only a message is shown; the grid is not queried again, so a
                // cancelled row keeps its old state until the next query.
                case "111":
                    if (message.Header.GetLong("749") == 0)
                    {
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            MessageBox.Show("撤销成功!");
                        }), message);
                    }
                    else
                    {
                        this.BeginInvoke(new System.Action<Object>((Object o) =>
                        {
                            MessageBox.Show("撤销失败!");
                        }), message);
                    }
                    break;
                // Other reply kinds are ignored, even though their sequence has already been
                // removed above.
                default:
                    break;
            }
        }
        #endregion

        #region 出入金查询

        /// <summary>
        /// The state list depends on both the chosen type and whether the market is a clearing
        /// member. A blank first item is added so the state filter can be left off.
        /// </summary>
        private void cbbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops states from an earlier type from lingering when the new type
            // has no list.
            cbbState.Items.Clear();
            if (cbbType.SelectedIndex > -1)
            {
                // The blank type item leaves the state list empty, so btnQuery sends no state
                // filter.
                if (string.IsNullOrEmpty((cbbType.SelectedItem as UtilClass.ComboxData).DataValue))
                {
                    cbbState.Items.Clear();
                }
                else if ((cbbType.SelectedItem as UtilClass.ComboxData).DataValue.Equals("1"))
                {
                    // Clearing members get separate deposit and withdrawal state lists. Other
                    // markets share one list for both.
                    if (FundMangement.IsClearingMember)
                    {
                        UtilClass.BindDataSource(UtilClass.SFundInState, cbbState);
                    }
                    else
                    {
                        UtilClass.BindDataSource(UtilClass.NSFundInOutState, cbbState);
                    }
                    // After this insert nothing is selected, so the state filter stays off until
                    // the user picks one.
                    cbbState.Items.Insert(0, new UtilClass.ComboxData { DataValue = string.Empty, DataName = string.Empty });
                }
                else if ((cbbType.SelectedItem as UtilClass.ComboxData).DataValue.Equals("2"))
                {
                    if (FundMangement.IsClearingMember)
                    {
                        UtilClass.BindDataSource(UtilClass.SFundOutState, cbbState);
                    }
                    else
                    {
                        UtilClass.BindDataSource(UtilClass.NSFundInOutState, cbbState);
                    }
                    cbbState.Items.Insert(0, new UtilClass.ComboxData { DataValue = string.Empty, DataName = string.Empty });
                }
            }
        }

        /// <summary>
        /// Sends a history query built from the combos and pickers. The grid is filled later, when
        /// the reply arrives.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The grid is emptied at once, so it stays empty if the reply fails or never matches.
            this.dgvLog.Rows.Clear();
            if (!this.dtStart.Value.HasValue || !this.dtEnd.Value.HasValue)
            {
                MessageBox.Show("请选择查询时间范围!");
                return;
            }

            string MarketId = FundMangement.MarketId;
            // Index 0 is the blank item inserted on load, so choosing it, or choosing nothing,
            // sends null and leaves that filter off.
            string FundType = cbbType.SelectedIndex > 0 ? (cbbType.SelectedItem as UtilClass.ComboxData).DataValue : null;
            string State = cbbState.SelectedIndex > 0 ? (cbbState.SelectedItem as UtilClass.ComboxData).DataValue : null;
            // The start is moved to midnight, so time parts left by the picker are dropped.
            DateTime? start = this.dtStart.Value == null ? (DateTime?)null : this.dtStart.Value.Value.Date;
            // The end is stretched to the last millisecond of its day so the query covers the
            // whole end date.
            DateTime? end = this.dtEnd.Value == null ? (DateTime?)null : this.dtEnd.Value.Value.Date.AddDays(1).AddMilliseconds(-1);
            // Null type, state or dates are passed through, and each null means no filter on that
            // field.
            Message message = PublicData.QueryFundState(MarketId, FundType, State, start, end,FundMangement.OperatorId);
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                // Registering the sequence is what lets MessageReceived accept this query's reply
                // instead of dropping it.
                AddSequence(parent.Send(message));
            }
        }

        /// <summary>
        /// 对农行返回包分解放入DataGridView中显示
        /// </summary>
        private System.Windows.Forms.DataGridViewRow[] Package(Message message)
        {
            // An empty body returns null, and the marshalled block in MessageReceived treats null
            // as "leave the grid cleared".
            if (message.IsEmpty)
            {
                return null;
            }

            // The array has one slot per body row, and the loop fills the slots in order.
            System.Windows.Forms.DataGridViewRow[] rows = new System.Windows.Forms.DataGridViewRow[message.Count];
            int i = 0;
            foreach (var row in message)
            {
                System.Windows.Forms.DataGridViewRow dataRow = new System.Windows.Forms.DataGridViewRow();
                // CreateCells gives the row one cell per dgvLog column, so indexes 0 to 6 map to
                // Column1 through Column7.
                dataRow.CreateCells(dgvLog);
                // The record ID is stored as text. dgvLog_MouseDoubleClick parses it back with
                // long.Parse.
                dataRow.Cells[0].Value = row.GetLong("1").ToString();
                // A missing date field shows as empty text instead of a formatted date.
                dataRow.Cells[1].Value = row["2"] == null ? string.Empty : row.GetDate("2").ToString();
                // The raw code goes in Tag and the display name in Value. A code not found in the
                // currency list shows as empty text.
                dataRow.Cells[2].Tag = row.GetString("3");
                dataRow.Cells[2].Value = FundMangement.curremcy.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(row.GetString("3")); }) == null ? string.Empty : FundMangement.curremcy.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(row.GetString("3")); }).DataName;
                // The stored amount is converted back to display text, which is the reverse of the
                // conversion FundIn and FundOut apply.
                dataRow.Cells[3].Value = UtilClass.MoneyTransfer.StorageToAccountDisplay(row.GetLong("4"));
                string type = row.GetString("5"); ;
                dataRow.Cells[4].Tag = type;
                // Type codes are mapped through FundType, the same list the type combo uses. An
                // unknown code shows as empty.
                dataRow.Cells[4].Value = UtilClass.FundType.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(type); }) == null ? string.Empty : UtilClass.FundType.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(type); }).DataName;
                string state = row.GetString("6");
                dataRow.Cells[5].Tag = state;
                // Without a type the raw state code is shown. Type "1" uses the deposit state
                // list, and any other type uses the withdrawal state list.
                dataRow.Cells[5].Value = string.IsNullOrEmpty(type)
                    ? state
                    : type.Equals("1")
                    ? UtilClass.SFundInState.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(state); }) == null ? string.Empty : UtilClass.SFundInState.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(state); }).DataName
                    : UtilClass.SFundOutState.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(state); }) == null ? string.Empty : UtilClass.SFundOutState.Find((UtilClass.ComboxData data) => { return data.DataValue.Equals(state); }).DataName
                    ;
                // Field "7" is shown unchanged in the remarks column.
                dataRow.Cells[6].Value = row.GetString("7");
                rows[i++] = dataRow;
            }
            return rows;
        }

        /// <summary>
        /// Cancels the clicked record after the user confirms. The reply arrives as a separate
        /// message later.
        /// </summary>
        private void dgvLog_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The hit test uses the mouse position, so the row acted on is the one under the
            // cursor, not necessarily the selected row.
            DataGridView.HitTestInfo info = dgvLog.HitTest(e.X, e.Y);
            // Only a double-click on a data cell asks to cancel; header and blank-area clicks are
            // ignored.
            if (info.Type != DataGridViewHitTestType.Cell) { return; }
            if (MessageBox.Show("是否撤销该操作?", "提示", MessageBoxButtons.YesNo) == DialogResult.No) { return; }
            // CancleFund takes a list, but this path only ever sends the one clicked ID.
            List<long> list = new List<long>();
            // The ID comes from the hidden first column, filled with the record ID by Package.
            list.Add(long.Parse(dgvLog.Rows[info.RowIndex].Cells[0].Value.ToString()));

            // The request carries the market, the ID list and the operator.
            Message message = PublicData.CancleFund(FundMangement.MarketId, list, FundMangement.OperatorId);
            FundMangement parent = this.Parent as FundMangement;
            if (parent != null)
            {
                // The sequence is registered so the cancellation reply reaches MessageReceived.
                AddSequence(parent.Send(message));
            }
        }

        /// <summary>
        /// Keeps the range between zero and MonthLimit months. When the end is before the start or
        /// too far after it, the end moves to the last millisecond of the day MonthLimit months
        /// after the start. That range is exactly MonthLimit months, so dtEnd_ValueChanged leaves
        /// it alone instead of moving the start back.
        /// </summary>
        private void dtStart_ValueChanged(object sender, EventArgs e)
        {
            // A cleared start changes nothing, and the end keeps its value.
            if (dtStart.Value.HasValue)
            {
                if (dtEnd.Value.HasValue)
                {
                    // Only dates are compared. An end earlier in the time of day but on the same
                    // date is not treated as reversed.
                    if (DateTime.Compare(dtEnd.Value.Value.Date, dtStart.Value.Value.Date) < 0)
                    {
                        // For a start on day D, the end becomes the last millisecond of D plus
                        // MonthLimit months.
                        this.dtEnd.Value = this.dtStart.Value.Value.AddMonths(FundMangement.MonthLimit).Date.AddDays(1).AddMilliseconds(-1);
                    }
                    else if (DateTime.Compare(this.dtEnd.Value.Value.AddMonths(FundMangement.MonthLimit * -1).Date, this.dtStart.Value.Value.Date) > 0)
                    {
                        this.dtEnd.Value = this.dtStart.Value.Value.AddMonths(FundMangement.MonthLimit).Date.AddDays(1).AddMilliseconds(-1);
                    }
                }
                else
                {
                     // An empty end is filled this way. The constructor relies on this when it
                     // first sets the start.
                     this.dtEnd.Value = this.dtStart.Value.Value.AddMonths(FundMangement.MonthLimit).Date.AddDays(1).AddMilliseconds(-1);
                }
            }
        }

        /// <summary>
        /// Mirror of dtStart_ValueChanged. The start moves to midnight MonthLimit months before the
        /// end when the range is reversed or too long.
        /// </summary>
        private void dtEnd_ValueChanged(object sender, EventArgs e)
        {
            // A cleared end changes nothing, and the start keeps its value.
            if (dtEnd.Value.HasValue)
            {
                if (dtStart.Value.HasValue)
                {
                    if (DateTime.Compare(dtEnd.Value.Value.Date, dtStart.Value.Value.Date) < 0)
                    {
                        // Assigning dtStart raises dtStart_ValueChanged. Since the new range is
                        // exactly MonthLimit months, that handler finds nothing to change, and the
                        // two handlers do not keep calling each other.
                        this.dtStart.Value = this.dtEnd.Value.Value.AddMonths(FundMangement.MonthLimit * -1).Date;
                    }
                    else if (DateTime.Compare(this.dtEnd.Value.Value.AddMonths(FundMangement.MonthLimit * -1).Date, this.dtStart.Value.Value.Date) > 0)
                    {
                        this.dtStart.Value = this.dtEnd.Value.Value.AddMonths(FundMangement.MonthLimit * -1).Date;
                    }
                }
                else
                {
                    // An empty start is set to midnight MonthLimit months before the end.
                    this.dtStart.Value = this.dtEnd.Value.Value.AddMonths(FundMangement.MonthLimit * -1).Date;
                }
            }
        }

        /// <summary>
        /// Shows the history tab filtered to deposits or withdrawals from today. It relies on
        /// FundType listing deposit first and withdrawal second.
        /// </summary>
        private void QueryFundInOut(bool IsIn)
        {
            // The tab is shown first because PerformClick only raises Click when the button can be
            // selected, which requires it to be visible.
            tabControl1.SelectedIndex = 2;
            // True selects deposits and false selects withdrawals. Both branches change cbbType
            // and so rebuild the state list.
            if(IsIn)
            {
                // Changing the selection runs cbbType_SelectedIndexChanged, which rebuilds
                // cbbState with nothing selected, so the query sends no state filter.
                cbbType.SelectedItem = UtilClass.FundType[0];
            }
            else
            {
                cbbType.SelectedItem = UtilClass.FundType[1];
            }
            // Only the start moves to today. The end keeps its value unless dtStart_ValueChanged
            // finds the range reversed or too long.
            this.dtStart.Value = this.dtStart.Value = DateTime.Now.Date;
            btnQuery.PerformClick();
        }
        #endregion

        /// <summary>
        /// Standard disposal pattern: on the disposing path the component container is released,
        /// and then the base class runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the disposing path. Child controls are left to
            // base.Dispose.
            if (disposing && (components != null))
            {
                // Only components placed in the container are released here.
                components.Dispose();
            }
            // base.Dispose runs on both paths, disposing and finalizing.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs, the seven grid columns and the four grid labels, which are locals
        /// rather than fields. Both pickers get Value null before their ValueChanged handlers are
        /// attached, so those null assignments run no handler. This method also wires the grid
        /// double-click, the type combo change, both picker changes and the query button.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.cbbType = new System.Windows.Forms.ComboBox();
            this.cbbState = new System.Windows.Forms.ComboBox();
            this.dtStart = new DateTimePicker();
            this.dtEnd = new DateTimePicker();
            this.btnQuery = new System.Windows.Forms.Button();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Location = new System.Drawing.Point(3, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(74, 30);
            label3.TabIndex = 1;
            label3.Text = "类型:";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = System.Windows.Forms.DockStyle.Fill;
            label4.Location = new System.Drawing.Point(3, 30);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(74, 30);
            label4.TabIndex = 2;
            label4.Text = "开始时间:";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = System.Windows.Forms.DockStyle.Fill;
            label5.Location = new System.Drawing.Point(209, 30);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(74, 30);
            label5.TabIndex = 3;
            label5.Text = "结束时间:";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = System.Windows.Forms.DockStyle.Fill;
            label6.Location = new System.Drawing.Point(209, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(74, 30);
            label6.TabIndex = 4;
            label6.Text = "状态:";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(500, 300);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.webBrowser1);
            this.tabPage1.Controls.Add(this.tableLayoutPanel3);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(492, 270);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "签约/解约";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(3, 3);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(486, 235);
            this.webBrowser1.TabIndex = 5;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtResult, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 238);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(486, 29);
            this.tableLayoutPanel3.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "操作结果:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResult.Location = new System.Drawing.Point(103, 3);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(187, 23);
            this.txtResult.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.webBrowser2);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(492, 270);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "出金/入金";
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Location = new System.Drawing.Point(0, 0);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(492, 270);
            this.webBrowser2.TabIndex = 6;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.tableLayoutPanel2);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(492, 270);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "出入金查询";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel2.Controls.Add(this.dgvLog, 0, 2);
            this.tableLayoutPanel2.Controls.Add(label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(label4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(label5, 2, 1);
            this.tableLayoutPanel2.Controls.Add(label6, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbbType, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbbState, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.dtStart, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.dtEnd, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnQuery, 4, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(492, 270);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.tableLayoutPanel2.SetColumnSpan(this.dgvLog, 5);
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.Location = new System.Drawing.Point(0, 60);
            this.dgvLog.Margin = new System.Windows.Forms.Padding(0);
            this.dgvLog.MultiSelect = false;
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.ReadOnly = true;
            this.dgvLog.RowHeadersVisible = false;
            this.dgvLog.RowTemplate.Height = 23;
            this.dgvLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLog.Size = new System.Drawing.Size(492, 210);
            this.dgvLog.TabIndex = 0;
            this.dgvLog.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvLog_MouseDoubleClick);
            // 
            // cbbType
            // 
            this.cbbType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbType.FormattingEnabled = true;
            this.cbbType.Location = new System.Drawing.Point(80, 0);
            this.cbbType.Margin = new System.Windows.Forms.Padding(0);
            this.cbbType.Name = "cbbType";
            this.cbbType.Size = new System.Drawing.Size(126, 25);
            this.cbbType.TabIndex = 5;
            this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
            // 
            // cbbState
            // 
            this.cbbState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbState.FormattingEnabled = true;
            this.cbbState.Location = new System.Drawing.Point(286, 0);
            this.cbbState.Margin = new System.Windows.Forms.Padding(0);
            this.cbbState.Name = "cbbState";
            this.cbbState.Size = new System.Drawing.Size(126, 25);
            this.cbbState.TabIndex = 6;
            // 
            // dtStart
            // 
            this.dtStart.CustomFormat = "yyyy-MM-dd";
            this.dtStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Location = new System.Drawing.Point(80, 30);
            this.dtStart.Margin = new System.Windows.Forms.Padding(0);
            this.dtStart.Name = "dtStart";
            this.dtStart.Size = new System.Drawing.Size(126, 23);
            this.dtStart.TabIndex = 7;
            this.dtStart.Value = null;
            this.dtStart.ValueChanged += new System.EventHandler(this.dtStart_ValueChanged);
            // 
            // dtEnd
            // 
            this.dtEnd.CustomFormat = "yyyy-MM-dd";
            this.dtEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Location = new System.Drawing.Point(286, 30);
            this.dtEnd.Margin = new System.Windows.Forms.Padding(0);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(126, 23);
            this.dtEnd.TabIndex = 8;
            this.dtEnd.Value = null;
            this.dtEnd.ValueChanged += new System.EventHandler(this.dtEnd_ValueChanged);
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.Location = new System.Drawing.Point(415, 32);
            this.btnQuery.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(74, 26);
            this.btnQuery.TabIndex = 9;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "ID";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Visible = false;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 30F;
            this.Column2.HeaderText = "转账时间";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 150;
            // 
            // Column3
            // 
            this.Column3.FillWeight = 10F;
            this.Column3.HeaderText = "币种";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 60;
            // 
            // Column4
            // 
            this.Column4.FillWeight = 10F;
            this.Column4.HeaderText = "金额";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.FillWeight = 20F;
            this.Column5.HeaderText = "出/入金";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 60;
            // 
            // Column6
            // 
            this.Column6.FillWeight = 10F;
            this.Column6.HeaderText = "状态";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 60;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "备注";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // ABC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "ABC";
            this.Size = new System.Drawing.Size(500, 300);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
