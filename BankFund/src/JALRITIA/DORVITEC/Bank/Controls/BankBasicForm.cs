/*
 * Serves as the base form for bank fund in/out pages. A static constructor reads a key=value file
 * named BankPage from the application directory into one Config shared by every instance,
 * including any fully described clearing banks. Each instance routes messages from the client's
 * DataReceived event to handlers registered per message type. Send remembers a cache object per
 * sequence, and that object comes back to the handler when the matching reply arrives. HTTP
 * lookups for the bank list, branch info and card BIN run through client.HttpGetAsync, with
 * Before, Response and End virtual hooks run on the UI thread for subclasses. Subscription starts
 * in OnShown and ends in OnFormClosing.
 */
using JALRITIA.DORVITEC.Bank.Data;
using JALRITIA.DORVITEC.Bank.Data.General;
using JALRITIA.DORVITEC.Bank.Data.General.Protocol;
using JALRITIA.Net;
using JALRITIA.Utils;
using Message = JALRITIA.Net.Message;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Bank.Controls
{
    /// <summary>
    /// 银行出入金页面基础Form
    /// </summary>
    public class BankBasicForm : Form
    {
        /// <summary>
        /// 客户端
        /// </summary>
        private readonly Data.Client client;

        /// <summary>
        /// 基础参数
        /// </summary>
        protected readonly IBankArguments arguments;

        /// <summary>
        /// 消息处理方法集合
        /// </summary>
        private Dictionary<string, LinkedList<Received>> events;

        /// <summary>
        /// 银行信息配置
        /// </summary>
        protected static readonly Config config;

        /// <summary>
        /// 银行信息查询参数
        /// </summary>
        protected readonly BankInfoRequestArguments bankInfoRequestArguments;

        /// <summary>
        /// 出入金时间限制
        /// 为空时，表示该市场不限制银行出入金时间
        /// </summary>
        protected static FundInoutTimeQuery.FundInoutTime fundInoutTime;

        /// <summary>
        /// 发送序列缓存信息字典
        /// </summary>
        private Dictionary<long, object> sendingSequenceCache = new Dictionary<long, object>();
        /// <summary>
        /// Being private, this constructor cannot be chained to by subclasses, so they must go
        /// through the two-argument constructor, which sets up the handler table.
        /// </summary>
        private BankBasicForm()
        {

        }
        /// <summary>
        /// Handlers are registered here, before OnShown subscribes to DataReceived, so the reply to
        /// the time query sent from OnShown already has a handler. A null client is tolerated only
        /// by OnShown and OnFormClosing, which then skip subscribing.
        /// </summary>
        public BankBasicForm(Data.Client client, IBankArguments arguments)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            this.client = client;
            this.arguments = arguments;
            this.events = new Dictionary<string, LinkedList<Received>>();
            this.bankInfoRequestArguments = new BankInfoRequestArguments();

            // Subclasses can add more handlers for these same types with AddMessageHandler; they
            // run after the base handler, in registration order.
            this.AddMessageHandler("106", this.OnFundOutResponse);
            this.AddMessageHandler("110", this.OnFundInoutQueryResponse);
            this.AddMessageHandler("190", this.OnFundInoutTimeResponse);
        }

        /// <summary>
        /// Runs once per process, before the type is first used, so every form shares one Config
        /// and later edits to the BankPage file are not picked up while the process runs.
        /// </summary>
        static BankBasicForm()
        {
            // These defaults stay in effect when the file or a key is missing: MonthLimit 3, and
            // the URL and reminder strings null.
            int monthLimit = 3;
            string bankInfoUrl = null;
            string reminderTitle = null;
            string reminderText = null;

            // A missing file is not an error; config is still built from the defaults and
            // ClearingBanks stays empty.
            FileInfo fileInfo = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"\BankPage");
            Dictionary<string, string> clearingBanksConfig = new Dictionary<string, string>();
            if (fileInfo.Exists)
            {
                using (ConfigLineReader reader = new ConfigLineReader(Encoding.UTF8, fileInfo.FullName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Only the first '=' splits a line, so values may themselves contain '=',
                        // and lines without '=' are ignored. For example, "ReminderText=a=b" gives
                        // key "ReminderText" and value "a=b".
                        int index = line.IndexOf('=');
                        if (index != -1)
                        {
                            string key = line.Substring(0, index);
                            switch (key)
                            {
                                case "MonthLimit":
                                    // TryParse sets the out value to 0 on failure, so the value is
                                    // put back to 3 explicitly.
                                    if (!int.TryParse(line.Substring(index + 1), out monthLimit))
                                        monthLimit = 3;
                                    break;
                                case "BankInfoUrl":
                                    bankInfoUrl = line.Substring(index + 1);
                                    break;
                                case "ReminderTitle":
                                    reminderTitle = line.Substring(index + 1);
                                    break;
                                case "ReminderText":
                                    reminderText = line.Substring(index + 1);
                                    break;
                                default:
                                    // Every other key is kept for the clearing-bank pass below; if
                                    // a key repeats, the later line wins.
                                    clearingBanksConfig[key] = line.Substring(index + 1);
                                    break;
                            }
                        }
                    }
                }
            }
            // Config is created before the clearing banks are added because ClearingBanks is a
            // dictionary owned by Config and filled in afterwards.
            config = new Config(bankInfoUrl, monthLimit, reminderTitle, reminderText);

            // 读取结算银行信息
            if (clearingBanksConfig.TryGetValue("BankId", out string bankIds))
            {
                // BankId lists ids separated by ';' and empty pieces are dropped, so "1;;2" yields
                // "1" and "2". Each id then needs all four keys BankName_n, BankAccountName_n,
                // BankAccountNo_n and BankCurrencies_n, or that bank is skipped without notice.
                string[] clearingBankIds = bankIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string clearingBankId in clearingBankIds)
                {
                    // The keys are built from the parsed int, not the raw text, so an id written
                    // as "01" is looked up as BankName_1 and so on.
                    if (int.TryParse(clearingBankId, out int clearingBankIdInt)
                        && clearingBanksConfig.TryGetValue($"BankName_{clearingBankIdInt}", out string clearingBankName)
                        && clearingBanksConfig.TryGetValue($"BankAccountName_{clearingBankIdInt}", out string clearingBankAccountName)
                        && clearingBanksConfig.TryGetValue($"BankAccountNo_{clearingBankIdInt}", out string clearingBankAccountNo)
                        && clearingBanksConfig.TryGetValue($"BankCurrencies_{clearingBankIdInt}", out string clearingBankCurrencies)
                    )
                    {
                        // Assignment through the indexer means an id listed twice in BankId
                        // rewrites the same entry instead of throwing. Currencies are split on ';'
                        // in the same way as the id list.
                        config.ClearingBanks[clearingBankIdInt] = new ClearingBankInfo
                        {
                            BankId = clearingBankIdInt,
                            BankName = clearingBankName,
                            BankAccountName = clearingBankAccountName,
                            BankAccountNo = clearingBankAccountNo,
                            BankCurrencies = clearingBankCurrencies.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Handlers run only while the form is shown, because the subscription is made here and not
        /// in the constructor. The time query is sent only after subscribing so its reply can be
        /// dispatched.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (this.client != null)
            {
                this.client.DataReceived += this.OnClientDataReceived;

                //发一个出入金时间范围请求
                this.FundInoutTimeQueryRequest();
            }
        }

        /// <summary>
        /// base.OnFormClosing runs first so FormClosing subscribers can set Cancel; the form
        /// unsubscribes only when the close really goes ahead, and a cancelled close leaves
        /// dispatch running.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (!e.Cancel && this.client != null)
            {
                this.client.DataReceived -= this.OnClientDataReceived;
            }
        }

        #region MessageHandler

        /// <summary>
        /// Each message type keeps a linked list of handlers in registration order, and the list is
        /// created on the first add. Adding the same delegate twice makes it run twice per message.
        /// </summary>
        protected void AddMessageHandler(string messageType, Received received)
        {
            if (!this.events.TryGetValue(messageType, out LinkedList<Received> list))
            {
                this.events.Add(messageType, list = new LinkedList<Received>());
            }
            list.AddLast(received);
        }

        /// <summary>
        /// Null parameters widen what is removed. Both null clears every type; a null received
        /// drops a whole type; a null messageType removes that delegate from every type; with both
        /// given it is removed from one type only. LinkedList.Remove deletes only the first
        /// matching node, so a delegate added twice needs two removals.
        /// </summary>
        protected void RemoveMessageHandler(string messageType = null, Received received = null)
        {
            if (messageType == null)
            {
                if (received == null)
                {
                    this.events.Clear();
                }
                else
                {
                    foreach (var s in this.events)
                    {
                        s.Value.Remove(received);
                    }
                }
            }
            else
            {
                if (received == null)
                {    //将此消息类型的所以回调方法移除
                    this.events.Remove(messageType);
                }
                else
                {
                    if (this.events.TryGetValue(messageType, out LinkedList<Received> list))
                    {
                        list.Remove(received);
                    }
                }
            }
        }

        /// <summary>
        /// A call with a single string argument binds to this overload rather than the one with
        /// optional parameters, and has the same effect as passing received as null.
        /// </summary>
        protected void RemoveMessageHandler(string messageType)
        {
            this.events.Remove(messageType);
        }

        /// <summary>
        /// A call with no arguments binds here and clears all handlers, just as passing both
        /// arguments as null would.
        /// </summary>
        protected void RemoveMessageHandler()
        {
            this.events.Clear();
        }
        /// <summary>
        /// cache is the object given to Send for the request whose sequence matches this reply, or
        /// null for messages without header "749".
        /// </summary>
        protected delegate void Received(Message message, object cache);
        /// <summary>
        /// Messages without header "749" are dispatched with a null cache. A message that carries
        /// it is dispatched only if its header "34" matches a sequence still pending from this
        /// form's Send; that entry is removed, so a second message with the same value is dropped
        /// and each form only handles replies to its own requests. Handlers are chosen by header
        /// "35". They must not add or remove handlers of the same type while they run, because the
        /// list is being enumerated.
        /// </summary>
        private void OnClientDataReceived(object sender, DataEventArgs<string, Message> e)
        {
            if (e != null && e.Data2 != null)
            {
                object cache = null;
                // Short-circuit evaluation matters here: RemoveSequenceCache runs only for
                // messages carrying "749", and cache stays null otherwise.
                if (e.Data2.Header.GetString("749") == null || this.RemoveSequenceCache(e.Data2.Header.GetLong("34"), out cache))
                {
                    if (this.events.TryGetValue(e.Data2.Header.GetString("35"), out LinkedList<Received> list))
                    {
                        foreach (var s in list)
                        {
                            s.Invoke(e.Data2, cache);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A returned sequence of 0 is treated as a failed send: nothing is cached and false is
        /// returned. Otherwise the sequence maps to requestCacheObj, which may be null, until a
        /// reply with header "749" and the same sequence arrives. The lock pairs with the one in
        /// RemoveSequenceCache on the receive path.
        /// </summary>
        protected bool Send(Message message, object requestCacheObj = null)
        {
            long seq = this.client.Send(message);
            if (seq != 0)
            {
                lock (this.sendingSequenceCache)
                {
                    this.sendingSequenceCache[seq] = requestCacheObj;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The lookup and the removal happen under one lock, so only one caller can get true for a
        /// given sequence. A stored null still counts as found.
        /// </summary>
        private bool RemoveSequenceCache(long seq, out object cache)
        {
            lock (this.sendingSequenceCache)
            {
                if (this.sendingSequenceCache.TryGetValue(seq, out cache))
                {
                    return this.sendingSequenceCache.Remove(seq);
                }
            }
            return false;
        }
        #endregion

        #region 弹窗提示方法

        /// <summary>
        /// A concrete delegate type is needed to pass this method to Control.Invoke together with
        /// its five arguments.
        /// </summary>
        private delegate DialogResult ShowMessageBoxDelegate(IWin32Window window, string message, string title, MessageBoxButtons button, MessageBoxIcon icon);
        /// <summary>
        /// When called off the UI thread, the method calls itself again on that thread through
        /// Invoke, so the box is always shown from the UI thread. Invoke blocks until the user
        /// closes the box, and the DialogResult is unboxed from the object it returns.
        /// </summary>
        protected DialogResult AutoInvokeShowMessageBox(IWin32Window window, string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            if (this.InvokeRequired)
            {
                return (DialogResult)this.Invoke(new ShowMessageBoxDelegate(this.AutoInvokeShowMessageBox), new object[] { window, message, title, button, icon });
            }
            else
            {
                return MessageBox.Show(window, message, title, button, icon);
            }
        }
        #endregion

        #region BankNameList
        /// <summary>
        /// 银行列表请求开始时调用的方法
        /// </summary>
        protected virtual void OnBankNameListRequestBefore() { }
        /// <summary>
        /// 银行列表请求结束时调用的方法
        /// </summary>
        protected virtual void OnBankNameListRequestEnd() { }
        /// <summary>
        /// 收到银行列表响应时调用的方法
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnBankNameListResponse(RestResponse<List<BankSingle>> data) { }
        /// <summary>
        /// Runs the Before hook on the UI thread, then starts a GET of {BankInfoUrl}/bank/all and
        /// returns the IAsyncResult at once. The result arrives in the private two-argument
        /// OnBankNameListResponse. If BankInfoUrl was not configured it is null, and the
        /// interpolated URL is just "/bank/all".
        /// </summary>
        protected IAsyncResult RequestBankNameList()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnBankNameListRequestBefore));
            }
            else
            {
                this.OnBankNameListRequestBefore();
            }
            string url = $"{BankBasicForm.config.BankInfoUrl}/bank/all";
            return this.client.HttpGetAsync<RestResponse<List<BankSingle>>>(url, this.OnBankNameListResponse);
        }
        /// <summary>
        /// On success the data goes to the virtual one-argument hook on the UI thread; on a
        /// WebException only its message is shown. The End hook runs in both cases, so anything a
        /// subclass sets up in Before can be undone there.
        /// </summary>
        private void OnBankNameListResponse(RestResponse<List<BankSingle>> data, WebException ex)
        {
            if (ex == null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<RestResponse<List<BankSingle>>>(this.OnBankNameListResponse), new object[] { data });
                }
                else
                {
                    this.OnBankNameListResponse(data);
                }
            }
            else
            {
                // 异常
                this.AutoInvokeShowMessageBox(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnBankNameListRequestEnd));
            }
            else
            {
                this.OnBankNameListRequestEnd();
            }
        }
        #endregion

        #region BankInfo
        /// <summary>
        /// 银行信息请求开始时调用的方法
        /// </summary>
        protected virtual void OnBankInfoRequestBefore() { }
        /// <summary>
        /// 银行信息请求结束时调用的方法
        /// </summary>
        protected virtual void OnBankInfoRequestEnd() { }
        /// <summary>
        /// 收到银行信息时调用的方法
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnBankInfoResponse(RestResponse<List<BankInfo>> data) { }
        /// <summary>
        /// Sends a branch query only when none is in flight (RequestingPoint 0) and the criteria
        /// have changed since the last finished query (ChangeTimes above 0). Otherwise it returns
        /// null without calling any hook. GetUrl records which ChangeTimes value the request
        /// covers.
        /// </summary>
        protected IAsyncResult RequestBankInfo()
        {
            if (this.bankInfoRequestArguments.RequestingPoint == 0 && this.bankInfoRequestArguments.ChangeTimes > 0)
            {
                string url = this.bankInfoRequestArguments.GetUrl();
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(this.OnBankInfoRequestBefore));
                }
                else
                {
                    this.OnBankInfoRequestBefore();
                }
                return this.client.HttpGetAsync<RestResponse<List<BankInfo>>>(url, this.OnBankInfoResponse);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Follows the same success, error and End sequence as the other HTTP callbacks, then
        /// decides whether the criteria moved on while the request was out.
        /// </summary>
        private void OnBankInfoResponse(RestResponse<List<BankInfo>> data, WebException ex)
        {
            if (ex == null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<RestResponse<List<BankInfo>>>(this.OnBankInfoResponse), new object[] { data });
                }
                else
                {
                    this.OnBankInfoResponse(data);
                }
            }
            else
            {
                // 异常
                this.AutoInvokeShowMessageBox(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnBankInfoRequestEnd));
            }
            else
            {
                this.OnBankInfoRequestEnd();
            }
            // Example: a request goes out at ChangeTimes 2 and the user then edits Name, so
            // ChangeTimes becomes 3. On the reply 2 differs from 3, RequestingPoint is reset and a
            // new request is sent for the newer criteria. When the values match, both reset to 0,
            // so a failed request is not retried unless the criteria change, and the next edit
            // (count 1) starts a new one.
            if (this.bankInfoRequestArguments.RequestingPoint != this.bankInfoRequestArguments.ChangeTimes)
            {
                this.bankInfoRequestArguments.RequestingPoint = 0;
                this.RequestBankInfo();
            }
            else
            {
                this.bankInfoRequestArguments.RequestingPoint = 0;
                this.bankInfoRequestArguments.ChangeTimes = 0;
            }
        }
        #endregion

        #region BankCard BIN
        /// <summary>
        /// 银行bin识别请求开始时调用的方法
        /// </summary>
        protected virtual void OnBankCardBinRecogRequestBefore() { }
        /// <summary>
        /// 银行bin识别请求结束时调用的方法
        /// </summary>
        protected virtual void OnBankCardBinRecogRequestEnd() { }
        /// <summary>
        /// 收到银行bin识别响应时调用的方法
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnBankCardBinRecogResponse(JALRITIA.DORVITEC.Bank.Data.RestResponse<BankCard> data) { }

        /// <summary>
        /// Same Before, GET and callback pattern as the bank list, with the account text placed
        /// into the query string as given.
        /// </summary>
        protected IAsyncResult RequestBankCardBinRecog(string account)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnBankCardBinRecogRequestBefore));
            }
            else
            {
                this.OnBankCardBinRecogRequestBefore();
            }
            string url = $"{config.BankInfoUrl}/bin/card/bin-recog?account={account}";
            return this.client.HttpGetAsync<RestResponse<BankCard>>(url, this.OnBankCardBinRecogResponse);
        }

        /// <summary>
        /// Same order as the other callbacks: data to the virtual hook on the UI thread or an error
        /// box, then the End hook either way.
        /// </summary>
        private void OnBankCardBinRecogResponse(JALRITIA.DORVITEC.Bank.Data.RestResponse<BankCard> data, WebException ex)
        {
            if (ex == null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<RestResponse<BankCard>>(this.OnBankCardBinRecogResponse), new object[] { data });
                }
                else
                {
                    this.OnBankCardBinRecogResponse(data);
                }
            }
            else
            {
                // 异常
                this.AutoInvokeShowMessageBox(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnBankCardBinRecogRequestEnd));
            }
            else
            {
                this.OnBankCardBinRecogRequestEnd();
            }
        }
        #endregion

        #region Fund OutIn

        #region Fund Out
        /// <summary>
        /// 出金请求
        /// </summary>
        protected void FundOutRequest(long amount, string currency, string remark)
        {
            // amount is in storage units and is shown through StorageToAccountDisplay, so 12345 is
            // shown as 123.45 with the culture's group separators. Cancel leaves everything
            // unchanged.
            if (this.AutoInvokeShowMessageBox(this, $"是否确认出金: {MoneyTransfer.StorageToAccountDisplay(amount)}", "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // OnFundInOut is applied before sending. The matching OnFundInOutReversal call
                // with the same arguments is wrapped in a MethodInvoker and passed as the send
                // cache, so it comes back with the reply. If the send itself fails, the reversal
                // is called at once instead.
                this.client.OnFundInOut(currency, false, amount);
                if (!this.Send(FundOut.Create(this.arguments.MarketId, this.arguments.OperatorId, amount, currency, remark), (MethodInvoker)delegate { this.client.OnFundInOutReversal(currency, false, amount); }))
                {
                    this.client.OnFundInOutReversal(currency, false, amount);    // 要重算的要在这里重新计算
                }
            }
        }

        /// <summary>
        /// 出金请求回调
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cache"></param>
        private void OnFundOutResponse(Message message, object cache)
        {
            // Header "749" equal to 0 counts as success. Any other value runs the reversal
            // delegate cached by FundOutRequest and shows that code together with the text of
            // header "750". The cache is expected to be that MethodInvoker.
            if (message.Header.GetInt("749") == 0)
            {
                this.AutoInvokeShowMessageBox(this, "出金成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                (cache as MethodInvoker).Invoke();
                AutoInvokeShowMessageBox(this, $"出金失败:[{message.Header.GetInt("749")}] {message.Header.GetString("750")}", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Fund Inout
        /// <summary>
        /// 出入金查询请求
        /// </summary>
        protected bool FundInoutQueryRequest(string inoutType, string state, DateTime? begin, DateTime? end, object cache = null)
        {
            // Returns false when the send fails. cache is passed back unchanged to the virtual
            // OnFundInoutQueryResponse, so a subclass can tell its queries apart.
            return this.Send(FundInoutQuery.Create(this.arguments.MarketId, inoutType, state, begin, end, this.arguments.OperatorId), cache);
        }

        /// <summary>
        /// Override point for parsed query results; the base class does nothing with them.
        /// </summary>
        protected virtual void OnFundInoutQueryResponse(FundInoutQuery.FundInout[] inouts, object cache)
        {

        }

        /// <summary>
        /// Registered for message type "110"; it only parses the message and forwards it with the
        /// cache.
        /// </summary>
        private void OnFundInoutQueryResponse(Message message, object cache)
        {
            OnFundInoutQueryResponse(FundInoutQuery.Parse(message), cache);
        }

        /// <summary>
        /// fundInoutTime is static, so once one form has it, later forms skip the query unless
        /// force is set and are notified at once through OnFundInoutTimeChanged. If Parse yields
        /// null, the value counts as not yet fetched and the query is sent again the next time a
        /// form is shown.
        /// </summary>
        private void FundInoutTimeQueryRequest(bool force = false)
        {
            if (force || BankBasicForm.fundInoutTime == null)
            {
                this.Send(FundInoutTimeQuery.Create(this.arguments.MarketId, this.arguments.OperatorId));
            }
            else
            {
                this.OnFundInoutTimeChanged();
            }
        }
        /// <summary>
        /// Override point for when the in/out time window is known; the base does nothing. It may
        /// run on the thread that delivered the reply.
        /// </summary>
        protected virtual void OnFundInoutTimeChanged()
        {

        }

        /// <summary>
        /// Overwrites the window shared by all forms, then notifies only this instance.
        /// </summary>
        private void OnFundInoutTimeResponse(Message message, object cache)
        {
            BankBasicForm.fundInoutTime = FundInoutTimeQuery.Parse(message);
            this.OnFundInoutTimeChanged();
        }

        #endregion

        #endregion

        #region Nested
        /// <summary>
        /// Built once by the static constructor. The scalar settings have private setters and are
        /// fixed after construction, while ClearingBanks is a mutable dictionary filled in just
        /// afterwards.
        /// </summary>
        protected class Config
        {
            public Dictionary<int, ClearingBankInfo> ClearingBanks { get; } = new Dictionary<int, ClearingBankInfo>();
            /// <summary>
            /// 银行列表URL
            /// </summary>
            public string BankInfoUrl { get; private set; }
            /// <summary>
            /// 出金弹窗提示提示框的月出金次数判定条件
            /// </summary>
            public int MonthLimit { get; private set; }
            /// <summary>
            /// 出金弹窗提示提示框的Title
            /// </summary>
            public string ReminderTitle { get; private set; }
            /// <summary>
            /// 出金弹窗提示提示框的Text
            /// </summary>
            public string ReminderText { get; private set; }
            public Config(string bankInfoUrl, int monthLimit, string reminderTitle, string reminderText)
            {
                this.BankInfoUrl = bankInfoUrl;
                this.MonthLimit = monthLimit;
                this.ReminderTitle = reminderTitle;
                this.ReminderText = reminderText;
            }
        }
        /// <summary>
        /// 银行查询条件相关记录的数据结构
        /// </summary>
        protected class BankInfoRequestArguments
        {
            /// <summary>
            /// 当前数据状态改变的改变次数
            ///     客户端收到服务端回复后消除请求状态，判断当前状态值是否变化，变化则继续请求，
            ///     未变化则证明当前已经是最新状态，设置改变次数值为零
            /// </summary>
            internal int ChangeTimes { get; set; }
            /// <summary>
            /// 银行代码
            /// </summary>
            private string bankCode;
            /// <summary>
            /// Only a real change increases ChangeTimes. Setting the same value, compared ordinally
            /// with null equal to null, leaves it as is, so RequestBankInfo does not send.
            /// </summary>
            public string BankCode
            {
                get
                {
                    return this.bankCode;
                }
                set
                {
                    if (!string.Equals(this.bankCode, value))
                    {
                        this.bankCode = value;
                        this.ChangeTimes++;
                    }
                }
            }

            /// <summary>
            /// 省市代码
            /// </summary>
            private string provinceCode;
            /// <summary>
            /// Same change-counting rule as BankCode.
            /// </summary>
            public string ProvinceCode
            {
                get
                {
                    return this.provinceCode;
                }
                set
                {
                    if (!string.Equals(this.provinceCode, value))
                    {
                        this.provinceCode = value;
                        this.ChangeTimes++;
                    }
                }
            }

            /// <summary>
            /// 银行名称 或 银行分行名称
            /// </summary>
            private string name;
            /// <summary>
            /// Same change-counting rule as BankCode; all three setters share one counter.
            /// </summary>
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    if (!string.Equals(this.name, value))
                    {
                        this.name = value;
                        this.ChangeTimes++;
                    }
                }
            }

            /// <summary>
            /// 请求中的状态改变点
            /// </summary>
            public int RequestingPoint { get; set; }
            /// <summary>
            /// Internal, so the form creates the single instance it uses for its own query state.
            /// </summary>
            internal BankInfoRequestArguments()
            {
            }

            /// <summary>
            /// 生成一份请求url
            /// </summary>
            /// <returns></returns>
            internal string GetUrl()
            {
                // Copying ChangeTimes here is what marks a request as in flight;
                // OnBankInfoResponse later compares this snapshot with the live count.
                this.RequestingPoint = this.ChangeTimes;
                StringBuilder sb = new StringBuilder(BankBasicForm.config.BankInfoUrl);
                sb.Append("/bank/branch");
                // name is always sent, as an empty value when null, while provCode and bankCode
                // are added only when non-empty. For example, Name "abc", ProvinceCode null and
                // BankCode "01" give {BankInfoUrl}/bank/branch?name=abc&bankCode=01.
                sb.Append("?name=").Append(this.Name == null ? string.Empty : this.Name);
                if (!string.IsNullOrEmpty(this.ProvinceCode))
                {
                    sb.Append("&provCode=").Append(this.ProvinceCode);
                }
                if (!string.IsNullOrEmpty(this.BankCode))
                {
                    sb.Append("&bankCode=").Append(this.BankCode);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// 结算银行信息
        /// </summary>
        protected class ClearingBankInfo
        {
            /// <summary>
            /// Setters are internal, so code outside the assembly can only read these entries,
            /// which the static constructor fills from the BankPage file.
            /// </summary>
            public int BankId { get; internal set; }
            public string BankName { get; internal set; }
            /// <summary>
            /// 银行账户
            /// </summary>
            public string BankAccountName { get; internal set; }
            public string BankAccountNo { get; internal set; }
            public string[] BankCurrencies { get; internal set; }
        }
        #endregion
    }
}
