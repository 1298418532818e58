/*
 * Keeps a connection to one quotation host, stores the latest quote for each exchange and contract
 * pair, and republishes changes to subscribers on its own background thread. Connect rebuilds the
 * network client and the read thread. After a failure, a disconnect or an error, a one-second
 * countdown starts that calls Connect again. Each received "1006" message is parsed into quotes,
 * written to the infos table under its lock, then queued in dicQuotations. The read thread drains
 * that queue at least once a second, reports ConnectInited on the first non-empty batch and raises
 * QuotationChanged for each queued quote. Close marks the client as closed, after which Connect
 * and the countdown do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using JALRITIA;
using System.Timers;
using System.Threading;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class QuotationClient
    {       
        #region Fields

        /// <summary>
        /// Replaced by Init on every Connect; Dispose detaches its handlers and sets it to null
        /// under lock(this).
        /// </summary>
        private Net.Client client;
        /// <summary>
        /// 存储所有行情信息，键：exchangeid合约code，
        /// 行情：每次过来行情直接写入此表，如果值丢失以前存储的值
        /// 合约：查询行情，合成5档（合约非合成合约），如果不存在，则直接写入，存在则加入
        /// </summary>
        private Dictionary<string, QuotationInfo> infos;
        /// <summary>
        /// Parser for "1006" messages, created once in the constructor with Level and reused for
        /// every message.
        /// </summary>
        private QuotationInfo_1006.Response quotationInfoResponse;
       
        /// <summary>
        /// 断线后重连等待时间
        /// </summary>
        private int timerWaiting;
        /// <summary>
        /// 断线后重连定时器
        /// </summary>
        private System.Timers.Timer connectTimer;

        /// <summary>
        /// Copy of TimeToReConnect taken when the countdown starts, so handlers added later wait
        /// for the next countdown. Disposing the timer turns a tick that is already running into a no-op.
        /// </summary>
        private EventHandler<DataEventArgs<int>> connectTimeHandler;
        //毫秒
        private long systemTimeTicks;
        #endregion

        #region Constructor

        public QuotationClient(IPAddress ip, int port, int level)
        {
            // Reconnect countdown length in seconds; InitConnectTimer copies it into timerWaiting
            // each time a countdown starts.
            this.TimerWaiting = 5;      //默认5秒
            this.IP = ip;
            this.Port = port;
            this.Level = level;
            this.infos = new Dictionary<string, QuotationInfo>();
            this.Initing = false;
            this.quotationInfoResponse = new QuotationInfo_1006.Response(this.Level);
        }

        #endregion

        #region Property

        
        /// <summary>
        /// 行情级别
        /// </summary>
        public int Level { get; private set; }
        /// <summary>
        /// 行情主机分配的session
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Sent in the login request by OnConnectInited, so it must be set before the connection
        /// finishes initializing.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 行情主机ip
        /// </summary>
        public IPAddress IP { get; private set; }
        /// <summary>
        /// 行情主机端口
        /// </summary>
        public int Port { get; private set; }
        /// <summary>
        /// 断线自动重连时间
        /// </summary>
        public int TimerWaiting { get; private set; }
        /// <summary>
        /// 是否初始化，在数据未收到前，界面未表现出实际内容时为true
        /// </summary>
        public bool Initing { get; private set; }
        /// <summary>
        /// 行情系统时间，毫秒
        /// </summary>
        public long SystemTimeTicks { get { return systemTimeTicks; } set { systemTimeTicks = value; } }

        /// <summary>
        /// Backing delegate for QuotationChanged; it is raised only from the read thread in Run.
        /// </summary>
        private event EventHandler<DataEventArgs<QuotationInfo>> QuotationChanged0;
        
        /// <summary>
        /// 行情发生变化
        /// </summary>
        public event EventHandler<DataEventArgs<QuotationInfo>> QuotationChanged
        {
            add
            {
                // Holding the infos lock during the replay keeps AddQuotationInfos from changing
                // the table mid-enumeration. The new handler receives every stored quote
                // synchronously on the subscribing thread before it is attached. A quote already
                // queued in dicQuotations may then reach it a second time from Run.
                lock (infos)
                {
                    foreach (QuotationInfo i in infos.Values)
                    {
                        value(this, new DataEventArgs<QuotationInfo>(i));
                    }

                    QuotationChanged0 +=value;
                }
            }

            remove
            {
                QuotationChanged0 -= value;
            }
            
        }



        //2011--01--17
        //数据缓存，只缓存5档等价的数据实体，但会在每次收听时全部推送以完成行情初始化
        private Dictionary<string, QuotationInfo> dicQuotations = new Dictionary<string, QuotationInfo>();

        //线程管理2010--11--29
        /// <summary>
        /// 是否未释放资源
        /// </summary>
        private bool isDispose = true;

        /// <summary>
        /// Wakes Run early: AddQuotation sets it when quotes are queued and DisposeReadThread sets
        /// it to end the loop; Run resets it under the dicQuotations lock.
        /// </summary>
        private ManualResetEvent mre = new ManualResetEvent(false);

        /// <summary>
        /// Longest time in milliseconds that Run waits between checks of the queue when nothing
        /// signals mre.
        /// </summary>
        private int intervalTime = 1000;

        #endregion

        #region Public Event

        /// <summary>
        /// 状态发生变化
        /// </summary>
        public event EventHandler<DataEventArgs<QuotationState>> StateChanged;
        /// <summary>
        /// 将要重连行情主机
        /// </summary>
        public event EventHandler<DataEventArgs<int>> TimeToReConnect;
        /// <summary>
        /// 异常处理
        /// </summary>
        public event EventHandler<DataEventArgs<Exception>> Exception;


        #endregion

        #region Private Method
        /// <summary>
        /// 初始化网络对象
        /// </summary>
        private void Init()
        {
            // AutoConnect is off; redialing is driven by InitConnectTimer instead.
            client = new JALRITIA.Net.Client() { AutoConnect = false };
            client.SetKeeyAlive(true, 120000, 120000);
            client.Connecting += OnConnecting;
            client.Connected += OnConnected;
            client.ConnectFailed += OnConnectFailed;
            client.ConnectIniting += new EventHandler<JALRITIA.DataEventArgs<string>>(OnConnectIniting);
            client.ConnectInited += new EventHandler<DataEventArgs<string, byte[]>>(OnConnectInited);
            client.DisConnected += OnDisConnected;
            client.Exceptioned += OnExceptioned;
            client.DataReceived += OnDataReceived;

            // A read thread is started for each new network client, after its handlers are
            // attached.
            InitReadThread();
        }
        //是否已经在客户端关闭（释放）时调用
        public bool IsDispose { get; private set; }

        public void Close()
        {
            // Setting IsDispose first makes later Connect and InitConnectTimer calls do nothing,
            // so a pending countdown cannot reopen the connection.
            this.IsDispose = true;
            this.Dispose();
        }
        /// <summary>
        /// 释放网络对象
        /// </summary>
        private void Dispose()
        {
            // Stops the read thread first, then the timer, then the network client; handlers are
            // detached before Close so events from the closing client no longer reach this object.
            DisposeReadThread();
            DisposeTimer();
            lock (this)
            {
                if (client != null)
                {
                    client.Connecting -= OnConnecting;
                    client.Connected -= OnConnected;
                    client.ConnectFailed -= OnConnectFailed;
                    client.ConnectIniting -= OnConnectIniting;
                    client.ConnectInited -= OnConnectInited;
                    client.DisConnected -= OnDisConnected;
                    client.Exceptioned -= OnExceptioned;
                    client.DataReceived -= OnDataReceived;
                    client.Close();
                    client = null;
                }
            }
        }
        /// <summary>
        /// 连接主机
        /// </summary>
        public void Connect()
        {
            // Every call tears down the previous client, thread and timer before building fresh
            // ones; Initing stays true until Run delivers the first batch.
            if (IsDispose == false)
            {
                Dispose();
                Init();
                this.Initing = true;
                // The callback stores the session id that OnConnectInited later uses to address
                // the login request.
                client.Connect(IP, Port, null, "1000", null, delegate(object s, DataEventArgs<string, object> e)
                {
                    SessionId = e.Data1;
                }, null);
            }
        }
        /// <summary>
        /// 释放定时器
        /// </summary>
        private void DisposeTimer()
        {
            if (connectTimer != null)
            {
                connectTimeHandler = null;
                connectTimer.Stop();
                connectTimer.Dispose();
                connectTimer = null;
            }
        }
        /// <summary>
        /// 初始化重连定时器
        /// </summary>
        private void InitConnectTimer()
        {
            if (IsDispose == false)
            {
                // Any running countdown is discarded, so repeated failures restart it from
                // TimerWaiting instead of stacking timers.
                DisposeTimer();
                connectTimer = new System.Timers.Timer(1000);
                connectTimer.AutoReset = true;
                connectTimeHandler = TimeToReConnect;
                timerWaiting = TimerWaiting;
                // Example with TimerWaiting 5: ticks one second apart report 5, 4, 3, 2, 1, 0. The
                // sixth tick, which reports 0, leaves timerWaiting at -1, so Connect runs, and
                // Connect's Dispose stops this timer.
                connectTimer.Elapsed += delegate(object s, System.Timers.ElapsedEventArgs e)
                {
                    // The countdown advances and redials whether or not a TimeToReConnect handler
                    // was captured.
                    if (connectTimer == s)
                    {
                        var h = connectTimeHandler;
                        int left = timerWaiting--;
                        if (h != null)
                            h(this, new DataEventArgs<int>(left));
                        if (timerWaiting <= -1)
                            Connect();
                    }
                };
                connectTimer.Start();
            }
        }
        /// <summary>
        /// 正在连接主机
        /// </summary>
        private void OnConnecting(object sender, JALRITIA.DataEventArgs<string> e)
        {
            var h = StateChanged;
            if (h != null)
                h(this, new DataEventArgs<QuotationState>(QuotationState.Connecting));
        }
        /// <summary>
        /// 成功连接主机
        /// </summary>
        private void OnConnected(object sender, JALRITIA.DataEventArgs<string> e)
        {
            var h = StateChanged;
            if (h != null)
                h(this, new DataEventArgs<QuotationState>(QuotationState.Connected));
        }
        /// <summary>
        /// 连接主机失败
        /// </summary>
        private void OnConnectFailed(object sender, JALRITIA.DataEventArgs<string> e)
        {
            // Starts the reconnect countdown before listeners hear ConnectFailed; the countdown
            // does nothing once Close has been called.
            InitConnectTimer();
            var h = StateChanged;
            if (h != null)
                h(this, new DataEventArgs<QuotationState>(QuotationState.ConnectFailed));
        }
        /// <summary>
        /// 准备初始化连接
        /// </summary>
        private void OnConnectIniting(object sender, JALRITIA.DataEventArgs<string> e)
        {
            var h = StateChanged;
            if (h != null)
                h(this, new DataEventArgs<QuotationState>(QuotationState.ConnectIniting));
        }
        /// <summary>
        /// 完成初始化连接
        /// </summary>
        private void OnConnectInited(object sender, DataEventArgs<string, byte[]> e)
        {
            // The countdown is stopped once the connection is initialized. Then the login request
            // built from Level and UserId is sent on the session stored by the Connect callback.
            DisposeTimer();
            //发送登录信息
            client[SessionId].Send(QuotationLogin_1001.Request.Create(Level, UserId), null, null);
            
        }
        /// <summary>
        /// 断开与主机的连接
        /// </summary>
        private void OnDisConnected(object sender, JALRITIA.DataEventArgs<string> e)
        {
            // Each disconnect restarts the countdown, so the client keeps redialing until Close.
            InitConnectTimer();
            var h = StateChanged;
            if (h != null)
                h(this, new DataEventArgs<QuotationState>(QuotationState.DisConnected));
        }
        /// <summary>
        /// 网络异常
        /// </summary>
        private void OnExceptioned(object sender, DataEventArgs<string, Exception> e)
        {
            var h = Exception;
            if (h != null)
                h(this, new DataEventArgs<Exception>(e.Data2));
            // After reporting the error, the client is torn down entirely, and a fresh countdown
            // leads back to Connect, which builds a new client and read thread.
            client.Close();
            Dispose();
            InitConnectTimer();
        }
        /// <summary>
        /// 接收到数据
        /// </summary>
        private void OnDataReceived(object sender, DataEventArgs<string, Net.Message> e)
        {
            // The header value under "35" selects the handler; only "1006" messages are parsed,
            // and any other type is ignored.
            string msgType = e.Data2.Header.GetString("35");
            switch (msgType)
            {
                case "1006":
                    QuotationInfo[] quotationInfos = quotationInfoResponse.Parse(e.Data2);
                    AddQuotationInfos(quotationInfos);
                    break;
                default:
                    break;
            }
        }

        private string Key(string exchangeId, string contractId)
        {
            // The NUL separator keeps pairs such as ("AB","C") and ("A","BC") on different keys;
            // the initializer and QuotationControls build keys in the same form.
            return exchangeId + "\0" + contractId;
        }
        /// <summary>
        /// 添加行情信息
        /// </summary>
        private void AddQuotationInfos(QuotationInfo[] infos)
        {
            lock (this.infos)
            {
                foreach (QuotationInfo info in infos)
                {
                    string key = Key(info.ExchangeId, info.ContractId);
                    //2010--12--06服务器端做的数据停盘缓存形式是成交量，感觉行情端服务器端处理/存储数据的方法在性能或是代码简洁性方面存在很大问题
                    if (info.Qtt == 0)
                    {
                        // A zero Qtt is treated as a halted contract, and the previously stored
                        // Qtt is copied into the incoming object. For example, stored 1200 and
                        // incoming 0 gives 1200. With no stored entry, the 0 is kept.
                        QuotationInfo offInfo;
                        //保持停盘数据（由成交量全为0来判断）以前的值不变
                        if (this.infos.TryGetValue(key, out offInfo))
                        {
                            info.Qtt = offInfo.Qtt;
                        }
                    }
                    // The whole quote replaces the stored one, so Qtt is the only field carried
                    // over from earlier data.
                    this.infos[key] = info;
                }
            }
            // Queued after the table update and outside its lock, so the indexer already returns
            // these quotes before QuotationChanged reports them.
            AddQuotation(infos);
        }

        /// <summary>
        /// 初始化读取线程
        /// </summary>
        private void InitReadThread()
        {
            DisposeReadThread();
            // isDispose must be false before Start, otherwise Run would leave its loop at once.
            isDispose = false;
            thReceiveMessage = new Thread(Run);
            thReceiveMessage.IsBackground = true;
            thReceiveMessage.Name = "QuotationReceiver";
            thReceiveMessage.Priority = ThreadPriority.Highest;
            thReceiveMessage.Start();
        }

        /// <summary>
        /// 释放读取线程
        /// </summary>
        private void DisposeReadThread()
        {
            if (thReceiveMessage != null)
            {
                isDispose = true;
                // Setting mre wakes Run immediately instead of after up to intervalTime, so Join
                // does not wait for the timeout.
                mre.Set();
                thReceiveMessage.Join();
                thReceiveMessage.Abort();
                thReceiveMessage = null;
            }
        }

        /// <summary>
        /// 找到后缓存
        /// </summary>
        /// <param name="infos"></param>
        private void AddQuotation(QuotationInfo[] infos)
        {
            // Later quotes for the same key overwrite earlier ones still queued, so a
            // fast-changing contract is reported once per batch with its newest value.
            lock (dicQuotations)
            {
                if (infos != null && infos.Length > 0)
                    foreach (var i in infos)
                        dicQuotations[Key(i.ExchangeId, i.ContractId)] = i;

                // Signalled inside the lock so the signal cannot fall between Run's snapshot and
                // its Reset.
                mre.Set();
            }
        }

        /// <summary>
        /// 线程主调用
        /// </summary>
        private void Run()
        {
            while (!isDispose)
            {
                // Returns when mre is set or after intervalTime ms, whichever comes first;
                // isDispose is checked again after each batch.
                mre.WaitOne(intervalTime, false);

                List<QuotationInfo> quotations = null;
                lock (dicQuotations)
                {
                    // The snapshot, the clear and the Reset happen under the same lock that
                    // AddQuotation uses to add and Set, so every queued quote is either in this
                    // batch or signals the next one.
                    quotations = new List<QuotationInfo>(dicQuotations.Values);
                    dicQuotations.Clear();
                    mre.Reset();
                }
                if (quotations != null && quotations.Count > 0)
                {
                    // Only the first non-empty batch after Connect reports ConnectInited, and
                    // listeners see it before the quotes of that batch.
                    if (Initing)
                    {
                        Initing = false;
                        var h = StateChanged;
                        if (h != null)
                            h(this, new DataEventArgs<QuotationState>(QuotationState.ConnectInited));
                    }
                    foreach (QuotationInfo q in quotations)
                    {
                        // All handlers run on this read thread, so a slow handler delays the next
                        // batch.
                        var h = QuotationChanged0;
                        if (h != null)
                            h(this, new DataEventArgs<QuotationInfo>(q));
                    }
                }
            }
        }
        /// <summary>
        /// 根据交易所id和合约id获取行情，如果无法获取，返回null
        /// </summary>
        /// <param name="exchangeId"></param>
        /// <param name="contractId"></param>
        /// <returns></returns>
        public QuotationInfo this[string exchangeId, string contractId]
        {
            get
            {
                // Returns null when the pair has never been received; the lock guards against
                // concurrent writes from AddQuotationInfos.
                QuotationInfo info = null;
                lock (infos)
                {
                    infos.TryGetValue(Key(exchangeId, contractId), out info);
                }
                return info;
            }
        }
        #endregion

        #region Thread Fields
        /// <summary>
        /// Created by InitReadThread; stopped and cleared by DisposeReadThread.
        /// </summary>
        private Thread thReceiveMessage;
        #endregion
    }
}
