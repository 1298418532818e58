/*
 * Keeps a trading client's session with the trade gateway open and keeps the inherited user data
 * in step with what the server sends. The constructor builds a table that maps each message type
 * to a parser and the handler its Dealer receives. Connect creates a socket client whose
 * connection events drive the session: once the connection is initialised, BeginInit clears the
 * data and sends a ticket check. After that, every received message is looked up in the table,
 * parsed and dealt to a handler that updates accounts, positions, receipts, orders or quotations,
 * or raises an event. Outgoing requests go through one private Send that records each request's
 * send time by sequence, so the matching response can be turned into gateway delay figures.
 * Disconnects, failed connects and network exceptions start a one-second countdown that
 * reconnects, unless Close or a forced logout has set IsDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

using JALRITIA.Net;
using JALRITIA.Utils;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Protocol;



namespace JALRITIA.DORVITEC.Trade
{
    public class Datas : UserData, IDatas, IUserData, BankData.Client, ISender
    {
        public static string MD5(String src)
        {
            return JALRITIA.Utils.MD5.Code32(src);
        }

        /// <summary>
        /// The current socket client. Each Connect replaces it, and Dispose detaches it and sets it
        /// to null, so anything that sends must cope with null, as the private Send does by
        /// returning false.
        /// </summary>
        private Client client;

        /// <summary>
        /// Lookup table used by OnDataReceived. It is filled once in the constructor and only read
        /// afterwards.
        /// </summary>
        private Dictionary<MessageType, IPacketParser> parsers;

        /// <summary>
        /// Byte array that arrives with the connection-initialised event of the current session. It
        /// is overwritten on every successful initialisation and kept across reconnect countdowns.
        /// </summary>
        private byte[] CommKeys;

        /// <summary>
        /// Static, so it is shared by every instance. OnPositionDetail and both deal bulletin
        /// handlers read TradeConfig.TradeMode, so it must be set before those messages arrive or
        /// they throw NullReferenceException.
        /// </summary>
        public static ITradeConfig TradeConfig { get; set; }

        /// <summary>
        /// Only stores connection and login settings; nothing connects until Connect is called.
        /// CheckKeyConfig.Load runs first on every construction. ServerTime starts as local time
        /// until OnServerTime replaces it. TimerWaiting of 5 makes the reconnect countdown report 5
        /// down to 0 before reconnecting.
        /// </summary>
        public Datas(string ticket, string userId, string password, long operatorId, IPAddress ip, int port, Language language, string version, IPAddress authIP, int authPort)
        {
            JALRITIA.DORVITEC.Trade.Protocol.TicketChecking_4.CheckKeyConfig.Load();
            ServerTime = DateTime.Now;
            TimerWaiting = 5;
            Ticket = ticket;
            UserId = userId;
            Password = password;
            OperatorId = operatorId;
            IP = ip;
            Port = port;
            this.Language = language;
            ClientVersion = "JALRITIA.Client.v" + version;
            AuthIP = authIP;
            AuthPort = authPort;
            // Each entry pairs a message type with a parser and its handler. Because this is a
            // collection initializer, a repeated key would throw ArgumentException during
            // construction. Several types share a parser or a handler: the T5 position types reuse
            // the plain position handlers, MarketStateChanged feeds OnMarketState, and
            // DeliveryCancel, DeliveryStateChanged, DeliveryOver and DeliveryIllegal all use the
            // 874 parser with different handlers. Both position style exchange types go to
            // OnPositionStyleExchange. Types missing from the table are only logged by
            // OnDataReceived.
            parsers = new Dictionary<MessageType, IPacketParser>()
            {
                { MessageType.ForceOut, new ForceOut_8.Request(OnForceOut) },
                { MessageType.CurrentTradeDay, new CurrentTradeDay_69.Request(OnCurrentTradeDay) },
                { MessageType.GoodsInfo, new GoodsInfo_70.Request(OnGoodsInfo) },
                { MessageType.AccountInfo, new AccountInfo_55.Response(OnAccountInfo) },
                { MessageType.ContractInfo, new ContractInfo_54.Response(OnConntractInfo) },
                { MessageType.CurrencyInfo, new CurrencyInfo_51.Response(OnCurrencyInfo) },
                { MessageType.DealList, new DealList_60.Response(OnDealList) },
                { MessageType.DepositChangeSeq, new DepositChangeSeq_68.Response(OnDepositChangeSeq) },
                { MessageType.DepositRate, new DepositRate_63.Response(OnDepositRate) },
                { MessageType.ExchangeInfo, new ExchangeInfo_52.Response(OnExchangeInfo) },
                { MessageType.FeeRate, new FeeRate_64.Response(OnFeeRate) },
                { MessageType.GroupTactics, new GroupTactics_61.Response(OnGroupTactics) },
                { MessageType.MarketState, new MarketState_66.Response(OnMarketState) },
                { MessageType.MarketStateChanged, new MarketStateChanged_861.Request(OnMarketState) },
                { MessageType.MemberInfo, new MemberInfo_53.Response(OnMemberInfo) },
                { MessageType.OrderList, new OrderList_59.Response(OnOrderList) },
                { MessageType.PositionSum, new PositionSum_57.Response(OnPositionSum) },
                { MessageType.PositionDetail,new PositionDetail_58.Response(OnPositionDetail) },
                { MessageType.PrivilegePolicy, new PrivilegePolicy_62.Response(OnPrivilegePolicies) },
                { MessageType.ReceiptInfo, new ReceiptInfo_56.Response(OnReceiptInfo) },
                { MessageType.ServerTime, new ServerTime_91.Response(OnServerTime) },
                { MessageType.SysConfig, new SysConfig_67.Response(OnSysConfig) },
                { MessageType.TicketChecking, new TicketChecking_4.Response(OnTicketChecking) },
                { MessageType.PositionSumT5, new PositionSum_57.Response(OnPositionSum) },
                { MessageType.PositionDetailT5,new PositionDetail_58.Response(OnPositionDetail) },

                { MessageType.OperatorInfo, new OperatorInfo_134.Response(OnOperatorInfo) },
                { MessageType.Order, new Order_80.Response(OnOrderResponse) },
                { MessageType.DealBulletin, new DealBulliten_953.Response(OnDealBulletin) },
                { MessageType.OtherDealBulletin, new DealBulliten_953.Response(OnOtherDealBulletin) },
                { MessageType.CancelOrder, new CancelOrder_81.Response(OnCancelOrderResponse) },

                { MessageType.CancelBulletin, new CancelBulletin_894.Response(OnCancelBulletin) },
                { MessageType.RiskCancelBulletin, new CancelBulletin_894.Response(OnForceCancelBulletin) },

                { MessageType.OtherOrder, new OrderList_59.Response(OnOtherOrder) },

                { MessageType.ExchangeBulletin, new ExchangeBulletin_910.Request(OnExchangeBulletin) },
                { MessageType.ReceiptRegist, new ReceiptRegist_858.Request(OnReceiptRegist) },
                { MessageType.ReceiptCancel, new ReceiptCancel_860.Request(OnReceiptCancel) },


                { MessageType.AccountAdjust, new AccountAdjust_532.Response(OnAccountAdjust) },
                { MessageType.ClearingMemberInReview, new ClearingMemberInReview_540.Request(OnClearingMemberInReview) },
                { MessageType.ClearingMemberOutsApply, new ClearingMemberOutsApply_541.Request(OnClearingMemberOutsApply) },
                { MessageType.ClearingMemberOutsReview, new ClearingMemberOutsReview_542.Request(OnClearingMemberOutsReview) },
                { MessageType.MemberInsReview, new MemberInsReview_544.Request(OnMemberInsReview) },
                { MessageType.MemberOutsReview, new MemberOutsReview_546.Request(OnMemberOutsReview) },
                { MessageType.FundTransfer, new FundTransfer_548.Request(OnFundTransfer) },
                { MessageType.FinancingAdd, new FinancingAdd_640.Request(OnFinancingAdd) },
                { MessageType.FinancingBack, new FinancingBack_642.Request(OnFinancingBack) },

                { MessageType.FundFrzOrUn, new FundFrzOrUn_880.Request(OnFundFrzOrUn) },
                { MessageType.PositionFrzOrUn, new PositionFrzOrUn_881.Request(OnPositionFrzOrUn) },
                { MessageType.ReceiptFrzOrUn, new ReceiptFrzOrUn_882.Request(OnReceiptFrzOrUn) },
                { MessageType.DeliveryCancel, new DeliveryStateChanged_874.Request(OnDeliveryCancel) },

                { MessageType.DeliveryStateChanged, new DeliveryStateChanged_874.Request(OnDeliveryStateChanged) },
                { MessageType.DeliveryOver, new DeliveryStateChanged_874.Request(OnDeliveryOver) },
                { MessageType.DeliveryIllegal, new DeliveryStateChanged_874.Request(OnDeliveryIllegal) },
                { MessageType.DeliveryAhead, new DeliveryAhead_888.Request(OnDeliveryAhead) },

                { MessageType.PositionStyleExchange, new PositionStyleExchange_862.Request(OnPositionStyleExchange) },
                { MessageType.PositionStyleExchangeBack, new PositionStyleExchangeBack_864.Request(OnPositionStyleExchange) },

                { MessageType.AdjustAllotQuery, new AdjustAllotQuery_126.Response(OnAdjustAllotQueryResponse) },
                { MessageType.AdjustAllot, new AdjustAllot_127.Response(OnAdjustAllotResponse) },
                { MessageType.AllotPlanSave, new AllotPlanSave_128.Response(OnAllotPlanSaveResponse) },
                { MessageType.AllotPlanDelete, new AllotPlanDelete_129.Response(OnAllotPlanDeleteResponse) },

                { MessageType.FinancingAdd_1265, new FinancingAdd_1265.Request(OnFinancingAdd_1265) },
                { MessageType.FinancingBack_1266, new FinancingBack_1266.Request(OnFinancingBack_1266) },

                { MessageType.FinancingAllotQuery, new FinancingAllotQuery_161.Response(OnFinancingAllotQueryResponse) },
                { MessageType.FinancingAllot, new FinancingAllot_162.Response(OnFinancingAllotResponse) },

                { MessageType.LockPositionDelivery_88, new LockPositionDelivery_88.Response(OnLockPositionDeliveryResponse) },
                { MessageType.LockPositionDeliveryQuery_89, new LockPositionDeliveryQuery_89.Response(OnLockPositionDeliveryQueryResponse) },
                { MessageType.LockPositionDeliverySetting_90, new LockPositionDeliverySetting_90.Response(OnLockPositionDeliverySettingResponse) },

                { MessageType.StorageCharge, new StorageCharge_1694.Response(OnStorageCharge) },

                { MessageType.QuotationOrder_137, new QuotationOrder_137.Response(OnQuotationOrderQueryResponse) },
                { MessageType.SpotInQuery_135, new SpotInQuery_135.Response(OnSpotInQueryResponse) },
                { MessageType.SpotIn_138, new SpotIn_138.Response(OnSpotInResponse) },
                { MessageType.SpotOut_139, new SpotOut_139.Response(OnSpotOutResponse) },
                { MessageType.SpotAutoSet_150, new SpotAutoSet_150.Response(OnSpotAutoSetResponse)},
                { MessageType.SpotPositionPush_151, new SpotPositionPush_151.Response(OnSpotPositionPush)},
                { MessageType.SpotAutoSetCount_149, new SpotAutoSetCount_149.Response(OnSpotAutoSetCountResponse)},
            };
        }

        /// <summary>
        /// Client-to-server share of the last measured gateway delay, in ticks. DelayCount sets it
        /// as a side effect for every response, and OnDisConnected resets it to -1 when the current
        /// session drops. GatewayDowndelay and GatewayDelay follow the same rule.
        /// </summary>
        public long GatewayUpdelay { get; private set; }

        public long GatewayDowndelay { get; private set; }

        /// <summary>
        /// Round trip minus the time the server itself spent, in ticks, as computed by DelayCount.
        /// </summary>
        public long GatewayDelay { get; private set; }

        /// <summary>
        /// Splits one request/response round trip into up and down legs. It needs the client tick
        /// count when the request was sent, the two server timestamps in the response header, and
        /// the local arrival time. The server's processing time is subtracted first, and the
        /// remainder is divided using the offset between the server clock and the client clock.
        /// </summary>
        private NetDelay DelayCount(long requestTime, Message message)
        {
            DateTime now = DateTime.Now;
            long resCSharpTime = requestTime;
            // Header fields "122" and "52" are read as Java millisecond timestamps and converted
            // to ticks, so they can be compared with DateTime ticks. The code treats svrCSharpTime
            // minus resJavaTime as time spent on the server.
            long resJavaTime = ToolUtils.JavaMillisecondToCShapTicks(((FieldMap)message.Header).GetLong("122"));
            long svrCSharpTime = ToolUtils.JavaMillisecondToCShapTicks(((FieldMap)message.Header).GetLong("52"));
            long nowCSharpTime = now.Ticks;

            // Worked example in ticks: request sent at R=1000, resJavaTime 1130, svrCSharpTime
            // 1150, arrival 1200. totalDelay = (1200-1000) - (1150-1130) = 180. offset =
            // (1130-1000) - (1200-1150) = 80. If no send time was recorded, requestTime is 0 and
            // every figure is measured from tick zero.
            long totalDelay = (nowCSharpTime - resCSharpTime) - (svrCSharpTime - resJavaTime);
            long offset = resJavaTime - resCSharpTime - (nowCSharpTime - svrCSharpTime);

            // Continuing the example: sendDelay = 130 - 80/2 = 90 and receiveDelay = 50 + 80/2 =
            // 90. Algebraically both legs come out as half of totalDelay, apart from the rounding
            // done by Convert.ToInt64.
            long sendDelay = Convert.ToInt64(resJavaTime - resCSharpTime - offset / 2d);
            long receiveDelay = Convert.ToInt64(nowCSharpTime - svrCSharpTime + offset / 2d);
            // A negative down leg makes both legs rescaled by their share of their sum, multiplied
            // by totalDelay.
            if (receiveDelay < 0)
            {
                long sum = sendDelay + receiveDelay;
                sendDelay = Convert.ToInt64((1.0 * sendDelay / sum) * totalDelay);
                receiveDelay = Convert.ToInt64((1.0 * receiveDelay / sum) * totalDelay);
            }
            if (sendDelay == -1)
                sendDelay = 0;
            if (receiveDelay == -1)
                receiveDelay = 0;

            // Moves any remainder into sendDelay so that sendDelay + receiveDelay equals
            // totalDelay exactly afterwards. This matters because rounding an odd offset's half
            // can leave the two legs one tick off the total.
            sendDelay += totalDelay - sendDelay - receiveDelay;

            // NetDelay receives the arrival time, the server-side span, the up, down and total
            // delays, and the raw round trip. The three Gateway properties are assigned inside
            // this argument list.
            return new NetDelay(now, svrCSharpTime - resJavaTime, GatewayUpdelay = sendDelay, GatewayDowndelay = receiveDelay, GatewayDelay = totalDelay, nowCSharpTime - resCSharpTime);
        }

        /// <summary>
        /// Handler for exceptions raised by the socket client. It logs, closes the client, detaches
        /// everything through Dispose, and then starts the reconnect countdown. Unlike
        /// OnExceptioned it does not check the session id and does not raise the public Exception
        /// event.
        /// </summary>
        private void NetExceptioned(object sender, DataEventArgs<string, Exception> e)
        {
            logger.Error("EXCEPTION{0}, {1}", e.Data2.Message, e.Data2.StackTrace);
            client.Close();
            Dispose();
            InitConnectTimer();
        }

        public event EventHandler<DataEventArgs<System.Exception>> Exception;

        /// <summary>
        /// Drops the client before logging. The public Exception event is raised only when the
        /// failing session is the current one. It does not start the reconnect countdown. The
        /// connection handlers below also call it, with an empty Exception, when an event carries a
        /// different session id, so a stray session's event tears down the current client.
        /// </summary>
        private void OnExceptioned(object sender, DataEventArgs<string, Exception> e)
        {
            Dispose();
            logger.Error("-EXCEPTION{0}, {1}", e.Data2.Message, e.Data2.StackTrace);
            if (e.Data1.Equals(SessionId))
            {
                if (Exception != null)
                    Exception(this, new DataEventArgs<System.Exception>(e.Data2));
            }
            else
                logger.Warn("-ERROR session message in...");
        }

        /// <summary>
        /// The countdown starts before the session check, so any disconnect triggers a reconnect,
        /// provided IsDispose is false and TimeToReConnect has subscribers. Only the current
        /// session's disconnect resets the delay figures to -1 and shows DisConnected.
        /// </summary>
        private void OnDisConnected(object sender, JALRITIA.DataEventArgs<string> e)
        {
            InitConnectTimer();
            if (e.Data.Equals(SessionId))
            {
                GatewayUpdelay = -1;
                GatewayDowndelay = -1;
                GatewayDelay = -1;
                BoxMessaged(BoxMessage.DisConnected);
            }
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data, new Exception()));
        }

        /// <summary>
        /// Always restarts the reconnect countdown. The ConnectFailed box message is shown only for
        /// the current session; any other session id disposes the client through OnExceptioned.
        /// </summary>
        private void OnConnectFailed(object sender, JALRITIA.DataEventArgs<string> e)
        {
            InitConnectTimer();
            if (e.Data.Equals(SessionId))
                BoxMessaged(BoxMessage.ConnectFailed);
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data, new Exception()));
        }

        /// <summary>
        /// Stops any running countdown first, so it cannot call Connect while the new session
        /// initialises. For the current session it keeps the event's byte array in CommKeys and
        /// starts BeginInit, which sends the ticket check.
        /// </summary>
        private void OnConnectInited(object sender, DataEventArgs<string, byte[]> e)
        {
            DisposeTimer();
            if (e.Data1.Equals(SessionId))
            {
                CommKeys = e.Data2;
                BoxMessaged(BoxMessage.ConnectInited);
                BeginInit();
            }
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data1, new Exception()));
        }

        /// <summary>
        /// Connecting, Connected and ConnectIniting only forward a box message for the current
        /// session. They leave the timer alone, so a countdown already running keeps going until
        /// OnConnectInited stops it.
        /// </summary>
        private void OnConnectIniting(object sender, JALRITIA.DataEventArgs<string> e)
        {
            if (e.Data.Equals(SessionId))

                BoxMessaged(BoxMessage.ConnectIniting);
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data, new Exception()));
        }

        private void OnConnected(object sender, JALRITIA.DataEventArgs<string> e)
        {
            if (e.Data.Equals(SessionId))
                BoxMessaged(BoxMessage.Connected);
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data, new Exception()));
        }

        private void OnConnecting(object sender, JALRITIA.DataEventArgs<string> e)
        {
            if (e.Data.Equals(SessionId))
                BoxMessaged(BoxMessage.Connecting);
            else
                OnExceptioned(this, new DataEventArgs<string, Exception>(e.Data, new Exception()));
        }

        /// <summary>
        /// Assigned in the Connect callback. Every connection event handler compares against it,
        /// and the public Send uses it to choose the socket. It stays at the previous session's
        /// value until the new callback runs.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Number of seconds counted down before a reconnect. It is copied into timerWaiting each
        /// time the countdown starts, so changing it affects only the next countdown.
        /// </summary>
        public int TimerWaiting { get; private set; }

        /// <summary>
        /// 询问用户是否接受合约的风险揭示（ContractInfo.RiskStatement 每个合约只问一次）。
        /// </summary>
        public RiskStatemenetAction RiskStatemenetChecker
        {
            get
            {
                // The getter builds a fresh stateless delegate on every call. Each invocation
                // shows a modal Yes/No box naming the contract and returns true only when Yes is
                // chosen; the box blocks the calling thread until it is answered.
                return info => System.Windows.Forms.MessageBox.Show(
                    string.Format("合约 {0} {1} 的交易存在风险，是否已阅读并接受风险揭示书？", info.ContractId, info.ContractName),
                    "风险揭示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning)
                    == System.Windows.Forms.DialogResult.Yes;
            }
        }

        /// <summary>
        /// Raised once per second during the reconnect countdown with the seconds left. The
        /// subscribers are captured when the countdown starts, so with no subscriber at that moment
        /// the countdown never calls Connect.
        /// </summary>
        public event EventHandler<DataEventArgs<int>> TimeToReConnect;

        public event System.Action<BoxMessage> BoxMessaged;

        private System.Timers.Timer connectTimer;

        private int timerWaiting;

        /// <summary>
        /// Snapshot of TimeToReConnect taken by InitConnectTimer. DisposeTimer clears it, so an
        /// Elapsed callback that runs after Stop finds null and neither reports nor reconnects.
        /// </summary>
        private EventHandler<DataEventArgs<int>> connectTimeHandler;

        /// <summary>
        /// Stops and releases the countdown timer and drops the handler snapshot. It does nothing
        /// when no timer exists, so callers can use it unconditionally before starting or
        /// connecting.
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
        /// Starts a one-second auto-reset countdown unless IsDispose is set. Any existing timer is
        /// released first, so at most one countdown runs. The Elapsed callback runs on a
        /// System.Timers thread pool thread, so Connect is also called from there.
        /// </summary>
        private void InitConnectTimer()
        {
            if (!IsDispose)
            {
                DisposeTimer();

                connectTimer = new System.Timers.Timer(1000) { AutoReset = true };
                connectTimeHandler = TimeToReConnect;
                timerWaiting = TimerWaiting;

                connectTimer.Elapsed += new System.Timers.ElapsedEventHandler(
                    (object s, System.Timers.ElapsedEventArgs e) =>
                    {

                        if (connectTimeHandler != null)
                        {
                            // The value reported is the one before the decrement. With
                            // TimerWaiting 5 the handler sees 5, 4, 3, 2, 1, 0; after that sixth
                            // tick timerWaiting is -1 and Connect runs, and Connect's Dispose then
                            // stops this timer.
                            connectTimeHandler(this, new DataEventArgs<int>(timerWaiting--));
                            if (timerWaiting <= -1)
                                Connect();
                        }
                    }
                );
                connectTimer.Start();
            }
        }

        /// <summary>
        /// Set to true by Close and by ticket response code 11001, and never set back to false in
        /// this class. Once it is true, Connect and InitConnectTimer do nothing, so the session is
        /// never reopened.
        /// </summary>
        public bool IsDispose { get; private set; }

        /// <summary>
        /// Final shutdown: IsDispose is set before Dispose, so no event raised during teardown can
        /// restart the countdown or reconnect.
        /// </summary>
        public void Close()
        {
            IsDispose = true;
            Dispose();
        }

        /// <summary>
        /// Stops the countdown, then, under a lock on this instance, detaches every handler that
        /// InitClient attached, closes the client and drops it. Handlers are detached before Close,
        /// so events raised while closing no longer reach them. A repeated call finds client null
        /// and only runs DisposeTimer again.
        /// </summary>
        private void Dispose()
        {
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
                    client.Exceptioned -= NetExceptioned;
                    client.DataReceived -= OnDataReceived;
                    client.PacketParsing -= OnPacketParsing;
                    client.Close();
                    client = null;
                }
            }
        }

        /// <summary>
        /// Counterpart of Dispose: each handler attached here is detached there, so the two lists
        /// must stay in step. AutoConnect is turned off; reconnects in this class come from the
        /// countdown timer calling Connect.
        /// </summary>
        private void InitClient()
        {
            client = new Client() { AutoConnect = false };
            client.SetKeeyAlive(true, 120000, 120000);
            client.Connecting += OnConnecting;
            client.Connected += OnConnected;
            client.ConnectFailed += OnConnectFailed;
            client.ConnectIniting += OnConnectIniting;
            client.ConnectInited += OnConnectInited;
            client.DisConnected += OnDisConnected;
            client.Exceptioned += NetExceptioned;
            client.DataReceived += OnDataReceived;
            client.PacketParsing += OnPacketParsing;
        }

        /// <summary>
        /// Always discards the previous client and builds a new one before connecting, so each
        /// attempt starts from fresh handlers and state. It returns before the connection
        /// completes; progress arrives through the connection events.
        /// </summary>
        public void Connect()
        {
            if (!IsDispose)
            {
                Dispose();
                InitClient();
                client.Connect(IP, Port, null, "1", string.Empty,
                    (s, e) =>
                    {
                        // SessionId is set here in the callback, not when Connect returns, and
                        // each new socket gets a fresh Sequene. Replies from an older session will
                        // therefore fail the session checks.
                        SessionId = e.Data1;
                        (s as SocketStandard).Sequence = new Sequene();
                    },
                    null
                );
            }
        }

        /// <summary>
        /// Entry point for every message from the gateway. It measures delay for responses,
        /// dispatches to the registered parser and handler, then passes the message on to
        /// DataReceived subscribers.
        /// </summary>
        private void OnDataReceived(object sender, DataEventArgs<string, Message> e)
        {
            try
            {
                var mt = PacketUtils.MessageType(e.Data2);
                NetDelay delay = null;
                // Only responses carry timing. Requests and pushes from the server give the
                // handler a null delay, so a handler that reads delay must rule those out first,
                // as OnServerTime does with IsRequest.
                if (!Packet.IsRequest(e.Data2))
                {
                    long sequence = ((FieldMap)e.Data2.Header).GetLong("34");
                    // The response's header field "34" is the same key Send stored the send time
                    // under. A response with no recorded time gets 0 back.
                    long reqT = RemoveRequestTime(sequence);
                    delay = DelayCount(reqT, e.Data2);
                }
                IPacketParser parser;
                if (parsers.TryGetValue(mt, out parser))
                {
                    var res = parser.Parse(e.Data2);

                    logger.Debug("Data Received: {0}", e.Data2.ToString());

                    // The handler receives the session id of the message, the parsed result and
                    // the delay. Handlers in this class ignore the session id.
                    parser.Dealer(e.Data1, res,delay);
                }
                else
                    logger.Warn("NO Parser******************{0}", e.Data2.ToString());
                // This block, including the password flag check below, runs only while
                // DataReceived has subscribers. ParseBody is called before subscribers see the
                // message.
                if (DataReceived != null)
                {
                    e.Data2.ParseBody();
                    // When header field "35" equals "109" and field "749" is 0, the member is
                    // marked as having no password. If MemberInfo has not been loaded yet, the
                    // flag is not recorded.
                    if (((FieldMap)e.Data2.Header).GetString("35").Equals(109.ToString())
                        && ((FieldMap)e.Data2.Header).GetLong("749") == 0)
                    {
                        if (MemberInfo != null)
                            MemberInfo.UpdateHasPassword(false);
                    }
                    // Subscribers run through delegate BeginInvoke on a thread pool thread, so
                    // receiving does not wait for them. Because EndInvoke is never called, their
                    // exceptions do not reach the catch below.
                    new Action<DataEventArgs<string, Message>>(
                        (DataEventArgs<string, Message> m) =>
                        {
                            DataReceived(this, m);
                        }
                    ).BeginInvoke(e, null, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while parsing or dealing, such as iterating a null result
                // array, tears down the client through OnExceptioned. No reconnect countdown is
                // started from this path.
                OnExceptioned(sender, new DataEventArgs<string, Exception>(e.Data1, ex));
            }
        }

        public event EventHandler<DataEventArgs<DataParsingParams>> DataParsing;

        /// <summary>
        /// Reports packet progress: the client's second value becomes DataLength and the third
        /// LengthReceived. Nothing is raised when there are no subscribers.
        /// </summary>
        private void OnPacketParsing(object sender, DataEventArgs<string, int, int> e)
        {
            if (DataParsing != null)
                DataParsing(this, new DataEventArgs<DataParsingParams>(new DataParsingParams
                {
                    DataLength = e.Data2,
                    LengthReceived = e.Data3
                }));
        }

        /// <summary>
        /// Maps a request's sequence number to the DateTime ticks at which its send completed.
        /// Entries are added only for requests and removed when the matching response arrives.
        /// Every access locks the dictionary itself, because both the send completion callback and
        /// the receive path touch it.
        /// </summary>
        private Dictionary<long, long> seqDic = new Dictionary<long, long>();

        /// <summary>
        /// Returns the recorded ticks and deletes the entry, so a second response with the same
        /// sequence, or a response to an unrecorded one, gets 0.
        /// </summary>
        private long RemoveRequestTime(long sequence)
        {
            lock (seqDic)
            {
                long res;
                if (seqDic.TryGetValue(sequence, out res))
                    seqDic.Remove(sequence);
                return res;
            }
        }

        /// <summary>
        /// Returns false without sending when there is no client or the client has no socket for
        /// the session id; in that case beforePack and callback never run. Otherwise it returns the
        /// socket's own Send result.
        /// </summary>
        private bool Send(string sessionId, Message message, BeforePack beforePack, AsyncCallback callback, Object state)
        {
            if (client == null)
                return false;
            var sender = client[sessionId];
            if (sender == null)
                return false;

            logger.Debug("Data Send: {0}", message.ToString());

            return sender.Send(message, beforePack,
                ia =>
                {
                    var result = ia as SocketStandard.AsyncResult;
                    if (result != null)
                    {
                        // The state array built below holds, in order, whether the message is a
                        // request, the caller's callback and the caller's state.
                        var aState = ia.AsyncState as object[];
                        if ((bool)aState[0])
                        {
                            lock (seqDic)
                            {
                                // The stored time is when the send completed, keyed by header
                                // field "34" of the message that was actually sent, which is the
                                // key OnDataReceived looks up.
                                seqDic[((FieldMap)result.Message.Header).GetLong("34")] = DateTime.Now.Ticks;
                            }
                        }
                        // The caller's callback receives a new AsyncResult that carries the
                        // caller's own state from the array instead of the internal array.
                        if (aState[1] != null)
                            callback(new SocketStandard.AsyncResult(ia, aState[2], result.Message));
                    }
                },
                new Object[] { Packet.IsRequest(message), callback, state }
            );
        }

        /// <summary>
        /// Sends on the current session. If called before Connect's callback has set SessionId, the
        /// lookup uses whatever SessionId holds.
        /// </summary>
        public bool Send(Message message, BeforePack beforePack, AsyncCallback callback, Object state)
        {
            return Send(SessionId, message, beforePack, callback, state);
        }

        /// <summary>
        /// Called only from OnConnectInited. Clear runs before the ticket check is sent, so it
        /// precedes every message of the new session, and the ticket check is the first request
        /// after each reconnect.
        /// </summary>
        private void BeginInit()
        {
            Clear();
            Send(TicketChecking_4.Request.Create(OperatorId, Ticket), null, null, null);
        }

        public static int BANK_PF = 8;

        /// <summary>
        /// A successful ticket check needs no action here. Code 11001 ends the session permanently.
        /// Any other failure closes the client and logs in again through the authentication server
        /// to get a fresh Ticket for the next attempt.
        /// </summary>
        private void OnTicketChecking(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (result.IsSuccess)
            {
                TicketCheckingResponse response = (TicketCheckingResponse)result.Result;
            }
            else
            {
                if (result.ResponseCode == 11001)
                {
                    // IsDispose is set before closing, so neither the countdown nor Connect will
                    // run again after this response.
                    IsDispose = true;
                    client.Close();
                    BoxMessaged(BoxMessage.IllegalForceOut);
                }
                else
                {
                    client.Close();
                    BoxMessaged(BoxMessage.CheckTicketFail);
                    // Logs in with the stored user id and password, which ChangePassword keeps
                    // current. On success only Ticket is replaced and the next BeginInit sends it;
                    // the login's box messages are ignored here.
                    ClientForAuthenticate.Login(AuthIP, AuthPort, UserId, Password, Language.Locale, ClientVersion,
                        (BoxMessage o) =>
                        {

                        }, (JALRITIA.IPacketResult<LoginResponse> res) =>
                        {
                            if (res.IsSuccess)
                            {
                                Ticket = res.Result.Ticket;
                            }
                        });
                }
            }
        }

        /// <summary>
        /// The loader handlers that follow cast the parsed result with as and pass it to the
        /// matching base class method. A result of another type arrives there as null.
        /// </summary>
        private void OnCurrentTradeDay(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitCurrentTradeDay(result.Result as Dictionary<string, string>);
        }

        private void OnGoodsInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitGoodsInfo(result.Result as GoodsInfo[]);
        }

        private void OnMemberInfo(string sessionid, IPacketResult result, NetDelay delay)
        {
            InitMemberInfo(result.Result as MemberInfo);
        }

        private void OnCurrencyInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitCurrencyInfo(result.Result as CurrencyInfo[]);
        }

        private void OnExchangeInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitExchangeInfo(result.Result as ExchangeInfo[]);
        }

        private void OnConntractInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitContractInfo(result.Result as ContractInfo[]);
        }

        private void OnAccountInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitAccountInfo(result.Result as AccountInfo[]);
        }

        private void OnGroupTactics(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddGroupTactics(result.Result as GroupTactics[]);
        }

        private void OnPrivilegePolicies(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddPrivilegePolicy(result.Result as PrivilegePolicy[]);
        }

        private void OnDepositRate(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddDepositRate(result.Result as Dictionary<long, Dictionary<int, DepositRate>>);
        }

        private void OnFeeRate(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddFeeRates(result.Result as Dictionary<long, Dictionary<ItemId, FeeRate>>);
        }

        private void OnMarketState(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddMarketState(result.Result as MarketState[]);
        }

        private void OnSysConfig(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddSysConfig(result.Result as Dictionary<string, string>);
        }

        private void OnDepositChangeSeq(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddDepositChangeSeq(result.Result as DepositChangeSeq[]);
        }

        private void OnReceiptInfo(string sessionId, IPacketResult result, NetDelay delay)
        {
            AddReceiptInfo(result.Result as ReceiptInfo[]);
        }

        /// <summary>
        /// Also receives PositionSumT5 messages through the shared handler.
        /// </summary>
        private void OnPositionSum(string sessionId, IPacketResult result, NetDelay delay)
        {
            var positionSums = result.Result as PositionSum[];
            InitPosition(positionSums);
        }

        /// <summary>
        /// Also receives PositionDetailT5 messages. It reads TradeConfig.TradeMode at the time the
        /// message is handled.
        /// </summary>
        private void OnPositionDetail(string sessionId, IPacketResult result, NetDelay delay)
        {
            InitPositionDetail(result.Result as PositionDetail[], TradeConfig.TradeMode);
        }

        private void OnOrderList(string sessionid, IPacketResult result, NetDelay delay)
        {
            InitOrderInfo(result.Result as OrderInfo[]);
        }

        private void OnDealList(string sessionid, IPacketResult result, NetDelay delay)
        {
            InitDealInfo(result.Result as DealInfo[]);
        }

        private void OnOperatorInfo(string sessionid, IPacketResult result, NetDelay delay)
        {
            InitOperatorInfo(result.Result as List<OperatorInfo>);
        }

        public event EventHandler<DataEventArgs<DateTime>> ServerTimeSync;

        /// <summary>
        /// Applies only successful responses, never server-pushed requests, because only responses
        /// have a delay. The server timestamp plus delay.Down becomes ServerTime and is also raised
        /// through ServerTimeSync. A null value leaves both unchanged.
        /// </summary>
        private void OnServerTime(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (!result.IsRequest && result.IsSuccess)
            {
                var res = result.Result as long?;
                if (res.HasValue)
                {
                    ServerTime = new DateTime(res.Value + delay.Down);
                    if (ServerTimeSync != null)
                        ServerTimeSync(this, new DataEventArgs<DateTime>(new DateTime(res.Value + delay.Down)));
                }
            }
        }

        /// <summary>
        /// Fire and forget: ServerTime changes only when OnServerTime handles the answer, and not
        /// at all if the send fails.
        /// </summary>
        public void SyncServerTime()
        {
            Send(ServerTime_91.Request.Create(OperatorId), null, null, null);
        }

        /// <summary>
        /// Close runs before the box message, so IsDispose is already set and no reconnect starts.
        /// ForceOutType values other than the two below are ignored and leave the session open.
        /// </summary>
        private void OnForceOut(string sessionId, IPacketResult result, NetDelay delay)
        {
            switch ((ForceOutType)result.Result)
            {
                case ForceOutType.ForceOut:
                    Close();
                    BoxMessaged(BoxMessage.ForceOut);
                    break;
                case ForceOutType.LoginOther:
                    Close();
                    BoxMessaged(BoxMessage.OtherLoginToOut);
                    break;
            }
        }

        public void ChangePassword(string oldPassword, string newPassword, System.Action<BoxMessage> callback)
        {
            // A later re-login (after a failed ticket check on reconnect) logs in with the new password.
            ClientForAuthenticate.ChangePassword(AuthIP, AuthPort, Ticket, OperatorId, oldPassword, newPassword, m =>
            {
                if (m == BoxMessage.ChangePasswordSuccess) Password = newPassword;
                if (callback != null) callback(m);
            });
        }

        /// <summary>
        /// Builds an order with the contract's current deposit and fee parameters. The fee item
        /// comes from the offset flag and order type: Open uses OpenPoundage, Close together with
        /// CloseToday uses CloseTodayPoundage, and every other combination uses ClosePoundage. The
        /// side then picks the Buy or Sell value and ratio, so a sell close order takes
        /// feeRate.Sell and depositRate.Sell.
        /// </summary>
        public OrderInfo CreateOrderRequest(ContractInfo contract,
            string clientId, bool buyDirection,
            OffsetFlag offsetFlag, OrderType orderType, bool depositWay,
            long orderPrice, long orderQtt, string deliveryPlace)
        {
            var depositRate = contract.DepositRate;
            FeeRate feeRate;
            if (offsetFlag == OffsetFlag.Open)
                feeRate = contract[ItemId.OpenPoundage];
            else if (offsetFlag == OffsetFlag.Close && orderType == OrderType.CloseToday)
                feeRate = contract[ItemId.CloseTodayPoundage];
            else
                feeRate = contract[ItemId.ClosePoundage];

            return new OrderInfo(contract.ExchangeId, contract.ContractId, clientId,
                buyDirection, offsetFlag, orderType, depositWay,
                orderPrice, orderQtt, contract.TaxRate, OperatorId,
                buyDirection ? depositRate.Buy : depositRate.Sell,
                buyDirection ? depositRate.BuyRatio : depositRate.SellRatio,
                depositRate.Type,
                buyDirection ? feeRate.Buy : feeRate.Sell,
                buyDirection ? feeRate.BuyRatio : feeRate.SellRatio,
                deliveryPlace);
        }

        /// <summary>
        /// Returns the code that AddOrdering gave this order inside the pack callback. It stays 0
        /// if that callback has not run when Send returns, for example when there is no client.
        /// </summary>
        public int Order(OrderInfo info, AsyncCallback callback, Object state)
        {
            return Order(callback, state, new OrderInfo[] { info })[0];
        }

        /// <summary>
        /// Sends all orders in one message. Each order is registered with AddOrdering only inside
        /// the pack callback, once the message sequence is known. Codes are written into rt in
        /// input order.
        /// </summary>
        private int[] Order(AsyncCallback callback, Object state, params OrderInfo[] infos)
        {
            int[] rt = new int[infos.Length];
            Send(Order_80.Request.Create(infos),
                (long seq, Message message) =>
                {
                    int len = 0;
                    for (int i = 0; i < infos.Length; ++i)
                    {
                        // The order's sequence is the message sequence followed by its index, so
                        // message 57 gives "570", "571" and so on.
                        infos[i].Seqeunce = seq.ToString() + i.ToString();
                        // A nonzero code from AddOrdering removes that order's entry from the
                        // outgoing message and counts it. The callback returns false only when
                        // every order was rejected this way.
                        if ((rt[i] = AddOrdering(false, infos[i])) != 0)
                        {
                            message.RemoveAt(i);
                            len++;
                        }
                    }
                    return len != infos.Length;
                },
                callback, state);
            return rt;
        }

        private void OnOrderResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            OrderResponse[] responses = result.Result as OrderResponse[];
            AddOrderResponse(responses);
        }

        /// <summary>
        /// Deal bulletins for this client pass true and OtherDealBulletin passes false; both use
        /// the current TradeConfig.TradeMode.
        /// </summary>
        private void OnDealBulletin(string sessionId, IPacketResult result, NetDelay delay)
        {
            OnDealBulletin(true, TradeConfig.TradeMode, result.Result as DealInfoBulletin[]);
        }

        private void OnOtherDealBulletin(string sessionId, IPacketResult result, NetDelay delay)
        {
            OnDealBulletin(false, TradeConfig.TradeMode, result.Result as DealInfoBulletin[]);
        }

        /// <summary>
        /// The first three characters of clientId are split off from the rest when building the
        /// request, so clientId must be at least three characters long or Substring throws.
        /// OrderCanceling runs in the pack callback, only when the message is actually packed. The
        /// return value is simply whether Send accepted the message.
        /// </summary>
        public bool CancelOrder(string clientId, AsyncCallback callback, Object state, params string[] cancelOrderIds)
        {
            CancelOrderRequest request = new CancelOrderRequest(clientId.Substring(0, 3), clientId.Substring(3), clientId, OperatorId);
            request.AddAll(cancelOrderIds);
            if (Send(CancelOrder_81.Request.Create(request), (long seq, Message msg) =>
            {
                OrderCanceling(request);
                return true;
            }, callback, state))
                return true;
            else
                return false;
        }

        private void OnCancelOrderResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            CancelOrderResponse[] responses = result.Result as CancelOrderResponse[];
            OrderItems.OnCancelResponse(responses);
        }

        /// <summary>
        /// Ordinary cancel bulletins pass false; RiskCancelBulletin messages reach
        /// OnForceCancelBulletin, which passes true.
        /// </summary>
        private void OnCancelBulletin(string sessionId, IPacketResult result, NetDelay delay)
        {
            OnCancelBulletin(false, result.Result as CancelBulletin[]);
        }

        private void OnForceCancelBulletin(string sessionId, IPacketResult result, NetDelay delay)
        {
            OnCancelBulletin(true, result.Result as CancelBulletin[]);
        }

        public event EventHandler<DataEventArgs<ExchangeBulletin>> ExchangeBulletined;

        /// <summary>
        /// Raises one event per bulletin and checks for subscribers before each one. A null array
        /// throws.
        /// </summary>
        private void OnExchangeBulletin(string sessionId, IPacketResult result, NetDelay delay)
        {
            ExchangeBulletin[] quotations = result.Result as ExchangeBulletin[];
            foreach (var quotation in quotations)
            {
                if (ExchangeBulletined != null)
                    ExchangeBulletined(this, new DataEventArgs<ExchangeBulletin>(quotation));
            }
        }

        private void OnAccountAdjust(string sessionId, IPacketResult result, NetDelay delay)
        {
            AccountItems.OnAdjust(result.Result as AccountAdjust[]);
        }

        private void OnReceiptRegist(string sessionId, IPacketResult result, NetDelay delay)
        {
            ReceiptItems.OnRegist(result.Result as ReceiptRegist[]);
        }

        private void OnReceiptCancel(string sessionId, IPacketResult result, NetDelay delay)
        {
            ReceiptItems.OnCancel(result.Result as ReceiptCancel[]);
        }

        /// <summary>
        /// A successful review credits the fund through OnInsReview. A bank entry then raises
        /// FundInOutChecked only if its amount is still in FundInLog, which OnFundInOut fills.
        /// </summary>
        private void OnClearingMemberInReview(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as ClearingMemberInReview[];
            foreach (var info in infos)
            {
                if (info.IsSuccess)
                {
                    AccountItems.OnInsReview(info.MemberId, info.CurId, info.Fund);
                }
                // Matching is by amount: LinkedList.Remove drops the first equal value, so two
                // pending deposits of 500 are answered by two reviews of 500. With no subscriber
                // the entry stays in the log. The event's first argument 1 marks a fund-in.
                if (FundInOutChecked != null && info.BankId > 0 && FundInLog.Contains(info.Fund))
                {
                    FundInLog.Remove(info.Fund);
                    FundInOutChecked(this, new DataEventArgs<int, long, bool>(1, info.Fund, info.IsSuccess));
                }
            }
        }

        private void OnClearingMemberOutsApply(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as ClearingMemberOutsApply[];
            foreach (var info in infos)
            {
                AccountItems.OnOutsApply(info.CurId, info.Fund);
            }
        }

        /// <summary>
        /// Only the five listed final states release the applied amount through OnOutsChecked;
        /// other statuses leave the account untouched. The event's first argument 2 marks a
        /// fund-out, and unlike fund-in no log entry is needed.
        /// </summary>
        private void OnClearingMemberOutsReview(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as ClearingMemberOutsReview[];
            foreach (var info in infos)
            {
                switch (info.Status)
                {
                    case MemberOutsStates.BrokerBack:
                    case MemberOutsStates.CenterBack:
                    case MemberOutsStates.Success:
                    case MemberOutsStates.ClientCancel:
                    case MemberOutsStates.Failed:
                        AccountItems.OnOutsChecked(info.CurId, info.Fund);
                        break;
                }
                // The fund-out event reports success only when the review status is Success.
                if (FundInOutChecked != null && info.BankId > 0)
                    FundInOutChecked(this, new DataEventArgs<int, long, bool>(2, info.Fund, info.Status == MemberOutsStates.Success));
            }
        }

        /// <summary>
        /// Unlike the clearing-member review, it credits every entry without checking a success
        /// flag and raises no FundInOutChecked.
        /// </summary>
        private void OnMemberInsReview(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as MemberInsReview[];
            foreach (var info in infos)
            {
                AccountItems.OnInsReview(info.MemberId, info.CurId, info.Fund);
            }
        }

        /// <summary>
        /// Same final-state rule as the clearing-member review, but without FundInOutChecked.
        /// </summary>
        private void OnMemberOutsReview(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as MemberOutsReview[];
            foreach (var info in infos)
            {
                switch (info.Status)
                {
                    case MemberOutsStates.BrokerBack:
                    case MemberOutsStates.CenterBack:
                    case MemberOutsStates.Success:
                    case MemberOutsStates.ClientCancel:
                    case MemberOutsStates.Failed:
                        AccountItems.OnOutsChecked(info.CurId, info.Fund);
                        break;
                }
            }
        }

        private void OnFundTransfer(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FundTransfer[];
            foreach (var info in infos)
            {
                AccountItems.OnFundTransfer(info.CurId, info.TransferIn, info.TransferOut, info.ItemId, info.Amount);
            }
        }

        /// <summary>
        /// Adds the financed amount and its fee. The 1265 variant passes no fee currency and a zero
        /// fee, and the back handlers pass the negated Amount, so a repayment of 200 arrives as
        /// -200.
        /// </summary>
        private void OnFinancingAdd(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingAdd[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, info.Amount, info.FeeCurId, info.FeeMoney);
            }
        }

        private void OnFinancingAdd_1218(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingInfo[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, info.Amount, null, 0);
            }
        }


        private void OnFinancingAdd_1265(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingInfo[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, info.Amount, null, 0);
            }
        }

        private void OnFinancingBack(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingBack[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, -info.Amount, null, 0);
            }
        }

        private void OnFinancingBack_1219(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingInfo[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, -info.Amount, null, 0);
            }
        }

        private void OnFinancingBack_1266(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FinancingInfo[];
            foreach (var info in infos)
            {
                AccountItems.OnFinancing(info.CurId, -info.Amount, null, 0);
            }
        }

        /// <summary>
        /// Sums FundSum per currency and makes one account call per currency. Records "A" 100 and
        /// "A" -30 produce a single call with 70. FundSum is used as sent; there is no freeze sign
        /// flip here.
        /// </summary>
        private void OnFundFrzOrUn(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as FundFrzOrUn[];
            Dictionary<string, long> moneyCurId = new Dictionary<string, long>();
            foreach (var info in infos)
            {
                long money = 0;
                moneyCurId.TryGetValue(info.CurId, out money);
                money += info.FundSum;
                moneyCurId[info.CurId] = money;
            }
            foreach (var curMoney in moneyCurId)
            {
                AccountItems.OnFundFrzOrUn(curMoney.Key, curMoney.Value);
            }
        }

        /// <summary>
        /// A freeze passes the change negated and an unfreeze passes it as is. The position key is
        /// ExchangeId followed directly by MemberId. The detail is updated only when DetailSeq is
        /// present.
        /// </summary>
        private void OnPositionFrzOrUn(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as PositionFrzOrUn[];
            foreach (var info in infos)
            {
                PositionItems.OnFrzOrUn(info.ExchangeId + info.MemberId, info.ExchangeId, info.ContractId, info.BuyDirection, info.DepositWay, info.IsTodayPosition, info.IsFreeze ? -info.ChangeSum : info.ChangeSum);
                if (info.DetailSeq != null)
                    PositionDetailItems.OnFrzOrUn(info.DetailSeq, info.BuyDirection, info.DepositWay, info.IsFreeze ? -info.ChangeSum : info.ChangeSum);
            }
        }

        /// <summary>
        /// Sums per goods id with freezes negated and makes one call per goods. A freeze of 5 and
        /// an unfreeze of 2 on the same goods give one call with -3.
        /// </summary>
        private void OnReceiptFrzOrUn(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as ReceiptFrzOrUn[];
            Dictionary<string, long> goodsChanged = new Dictionary<string, long>();
            foreach (var info in infos)
            {
                long sum = 0;
                goodsChanged.TryGetValue(info.GoodsId, out sum);
                sum += info.IsFreeze ? -info.ChangeSum : info.ChangeSum;
                goodsChanged[info.GoodsId] = sum;
            }
            foreach (var gc in goodsChanged)
            {
                ReceiptItems.OnFrzOrUn(gc.Key, gc.Value);
            }
        }

        /// <summary>
        /// Flips IsRollBack on every parsed entry, then runs the normal state-change path, so a
        /// cancel applies the reverse of the original change. The parsed objects are changed in
        /// place.
        /// </summary>
        private void OnDeliveryCancel(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as DeliveryStateChanged[];
            foreach (var info in infos)
            {
                info.IsRollBack = !info.IsRollBack;
            }
            OnDeliveryStateChagned(infos);
        }

        /// <summary>
        /// Position quantities follow the same rule as OnDeliveryOver: a normal notice subtracts
        /// MatchQtt and a rollback adds it back, with today's details also summed separately.
        /// Account figures are passed straight from the notice.
        /// </summary>
        private void OnDeliveryIllegal(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as DeliveryStateChanged[];
            foreach (var info in infos)
            {
                long matchQttSum = 0;
                long todayMatchQttSum = 0;

                foreach (var posInfo in info.PositionLists)
                {
                    var matchQtt = info.IsRollBack ? posInfo.MatchQtt : -posInfo.MatchQtt;
                    bool isTodayDeal;
                    PositionDetailItems.OnDeliveryOver(posInfo.DetailSeq, info.IsBuyDirection, info.IsBuyDirection, matchQtt, out isTodayDeal);
                    matchQttSum += matchQtt;
                    if (isTodayDeal)
                        todayMatchQttSum += matchQtt;
                }
                PositionItems.OnDeliveryOver(info.ClientId, info.ExchangeId, info.ContractId, info.IsBuyDirection, matchQttSum, todayMatchQttSum);

                long receiptQttSum = 0;
                foreach (var rctInfo in info.CargoLists)
                {
                    receiptQttSum += rctInfo.MatchQtt;
                }
                // The receipt sign is the reverse of OnDeliveryOver: a normal notice adds and a
                // rollback subtracts. Cargo quantities 3 and 2 are passed as +5, or -5 on
                // rollback; a total of 0 skips the receipt update.
                if (info.IsRollBack)
                    receiptQttSum = -receiptQttSum;
                if (receiptQttSum != 0)
                    ReceiptItems.OnDeliveryIllegal(ContractItems[info.ExchangeId, info.ContractId].GoodsId, receiptQttSum);

                AccountItems.OnDelivery(ExchangeItems[info.ExchangeId].CurId, info.IsBuyDirection, info.DeliveryMoney, info.AvlibMoney, info.Poundage,
                    info.DoMoney, info.RealDoMoney, info.BackAndReUse, info.IllegalMoney, info.DeliveryBalance, info.Deposit, info.DepositReal, info.NotCloseFund);
            }
        }

        /// <summary>
        /// Each detail's MatchQtt is negated unless rolled back, applied to the detail, then summed
        /// into the position totals. Today details are also summed separately, so details of 3
        /// (today) and 2 give -5 and -3.
        /// </summary>
        private void OnDeliveryOver(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as DeliveryStateChanged[];
            foreach (var info in infos)
            {
                long matchQttSum = 0;
                long todayMatchQttSum = 0;

                foreach (var posInfo in info.PositionLists)
                {
                    var matchQtt = info.IsRollBack ? posInfo.MatchQtt : -posInfo.MatchQtt;
                    bool isTodayDeal;
                    PositionDetailItems.OnDeliveryOver(posInfo.DetailSeq, info.IsBuyDirection, info.IsBuyDirection, matchQtt, out isTodayDeal);
                    matchQttSum += matchQtt;
                    if (isTodayDeal)
                        todayMatchQttSum += matchQtt;
                }
                PositionItems.OnDeliveryOver(info.ClientId, info.ExchangeId, info.ContractId, info.IsBuyDirection, matchQttSum, todayMatchQttSum);

                long receiptQttSum = 0;
                foreach (var rctInfo in info.CargoLists)
                {
                    receiptQttSum += rctInfo.MatchQtt;
                }
                // A normal notice removes receipts and a rollback restores them; cargo totalling 4
                // is passed as -4 or +4.
                if (!info.IsRollBack)
                    receiptQttSum = -receiptQttSum;
                if (receiptQttSum != 0)
                    ReceiptItems.OnDeliveryOver(ContractItems[info.ExchangeId, info.ContractId].GoodsId, receiptQttSum);

                AccountItems.OnDelivery(ExchangeItems[info.ExchangeId].CurId, info.IsBuyDirection, info.DeliveryMoney, info.AvlibMoney, info.Poundage,
                    info.DoMoney, info.RealDoMoney, info.BackAndReUse, info.IllegalMoney, info.DeliveryBalance, info.Deposit, info.DepositReal, info.NotCloseFund);
            }
        }

        private void OnDeliveryStateChanged(string sessionId, IPacketResult result, NetDelay delay)
        {
            OnDeliveryStateChagned(result.Result as DeliveryStateChanged[]);
        }

        /// <summary>
        /// For each entry, every position detail is moved by its signed quantity, and the frozen
        /// money, floating profit change and open-price value are gathered. The totals are then
        /// applied to positions, receipts and the account. Worked example, not a rollback: details
        /// of 3 (today) and 2 at OpenPrice 100 in deposit way give matchQttSum -5, today -3, and
        /// balanceMoneysSum 500 flipped to -500, today -300.
        /// </summary>
        private void OnDeliveryStateChagned(DeliveryStateChanged[] infos)
        {
            foreach (var info in infos)
            {
                //手数
                long matchQttSum = 0;
                long matchQttTodaySum = 0;

                //冻结
                long frzSum = 0;
                long frzTodaySum = 0;

                long frzRealSum = 0;
                long frzRealTodaySum = 0;

                //浮动盈亏
                long balanceTodaySum = 0;
                long balancePointSum = 0;

                //浮动盈亏
                long balanceMoneysSum = 0;
                long balanceMoneysTodaySum = 0;

                foreach (var posInfo in info.PositionLists)
                {
                    var matchQtt = info.IsRollBack ? posInfo.MatchQtt : -posInfo.MatchQtt;
                    bool isTodayPosition; long newFrzMoney = 0; long newFrzRealMoney = 0;

                    // Returns the detail as it was before the change. Through out parameters it
                    // also gives whether the detail is from today and the frozen and real frozen
                    // money moved.
                    PositionDetail preInfo = PositionDetailItems.OnDeliveryStateChanged(info.IsRollBack, info.IsAhead, posInfo.DetailSeq, info.IsBuyDirection, info.IsBuyDirection, matchQtt, out isTodayPosition, out newFrzMoney, out newFrzRealMoney);
                    
                    //浮动盈亏计算
                    long balanceMoneys = 0;
                    long balanceChanged = 0;
                    QuotationInfo quoInfo = QuotaionItems[preInfo.ExchangeId, preInfo.ContractId];
                    // Floating profit is recalculated only when a quotation exists. Only the
                    // change from LastBalance to Balance is summed, so without a quotation
                    // balanceChanged stays 0.
                    if (quoInfo != null) 
                    { 
                        CountBalanceOnDeal(quoInfo.BalancePrice, preInfo);
                        balanceChanged = preInfo.Balance - preInfo.LastBalance;
                        balancePointSum += balanceChanged;
                    }

                    balanceMoneys = Math.Abs(matchQtt) * preInfo.OpenPrice;
                    // Details not in deposit way contribute no frozen money and no open-price
                    // value, but their quantity and balance change still count.
                    if (!preInfo.DepositWay)
                    {
                        newFrzMoney = 0;
                        newFrzRealMoney = 0;
                        balanceMoneys = 0;
                    }

                    if (isTodayPosition)
                    {
                        matchQttTodaySum += matchQtt;
                        frzTodaySum += newFrzMoney;
                        frzRealTodaySum += newFrzRealMoney;
                        balanceTodaySum += balanceChanged;
                        balanceMoneysTodaySum += balanceMoneys;
                    }
                    matchQttSum += matchQtt;
                    frzSum += newFrzMoney;
                    frzRealSum += newFrzRealMoney;
                    balanceMoneysSum += balanceMoneys;
                }

                // Money sums are flipped for a normal notice because matchQtt is already negative
                // then while the money values are positive. The balance change sums are not
                // flipped.
                if (!info.IsRollBack)
                {
                    frzSum = -frzSum;
                    frzRealSum = -frzRealSum;
                    frzTodaySum = -frzTodaySum;
                    frzRealTodaySum = -frzRealTodaySum;
                    balanceMoneysSum = -balanceMoneysSum;
                    balanceMoneysTodaySum = -balanceMoneysTodaySum;
                }

                //持仓统计与交割统计改变
                PositionItems.OnDeliveryStateChanged(info.IsRollBack, info.IsAhead, info.ClientId, info.ExchangeId, info.ContractId,
                    info.IsBuyDirection, matchQttSum, matchQttTodaySum, frzSum, frzTodaySum, frzRealSum, frzRealTodaySum, balancePointSum, balanceTodaySum, balanceMoneysSum, balanceMoneysTodaySum);

                long receiptQttSum = 0;
                foreach (var rctInfo in info.CargoLists)
                {
                    receiptQttSum += rctInfo.MatchQtt;
                }
                if (!info.IsRollBack)
                    receiptQttSum = -receiptQttSum;
                if (receiptQttSum != 0)
                    ReceiptItems.OnDeliveryStateChanged(info.IsRollBack, info.IsAhead, ContractItems[info.ExchangeId, info.ContractId].GoodsId, receiptQttSum);

                // Passes the computed frzSum where the delivery over and illegal handlers pass
                // info.Deposit.
                AccountItems.OnDelivery(ExchangeItems[info.ExchangeId].CurId, info.IsBuyDirection, info.DeliveryMoney, info.AvlibMoney, info.Poundage,
                    info.DoMoney, info.RealDoMoney, info.BackAndReUse, info.IllegalMoney, info.DeliveryBalance, frzSum, info.DepositReal, info.NotCloseFund);
            }
            // Raised once after all entries, using the quotation of the first entry's contract
            // only. An empty array raises nothing.
            if (infos.Length > 0)
            {
                QuotaionItems_BalancePriceChanged(this, new DataEventArgs<QuotationInfo>(QuotaionItems[infos[0].ExchangeId, infos[0].ContractId]));
            }
        }

        /// <summary>
        /// Uses the opposite sign convention from the other delivery handlers: matchQtt is positive
        /// for a normal notice and the negation is applied at each call. Details of 3 (today) and 2
        /// pass -3 and -2, and the position gets -5 and -3. A rollback passes the same figures
        /// positive. Receipts totalling 4 are frozen as -4, or +4 on rollback.
        /// </summary>
        private void OnDeliveryAhead(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as DeliveryAhead[];
            foreach (var info in infos)
            {
                long sumMatchQtt = 0;
                long sumTodayQtt = 0;
                foreach (var detail in info.PositionLists)
                {
                    var matchQtt = info.IsRollBack ? -detail.MatchQtt : detail.MatchQtt;
                    bool isTodayPosition;
                    var preDetail = PositionDetailItems.OnDeliveryApply(detail.DetailSeq, info.IsBuyDirection, info.IsBuyDirection, -matchQtt, out isTodayPosition);
                    if (isTodayPosition)
                    {
                        sumTodayQtt += matchQtt;
                    }
                    sumMatchQtt += matchQtt;
                }
                PositionItems.OnDeliveryApply(info.ClientId, info.ExchangeId, info.ContractId, info.IsBuyDirection, -sumMatchQtt, -sumTodayQtt);

                long receiptQttSum = 0;
                foreach (var rctInfo in info.CargoLists)
                {
                    receiptQttSum += rctInfo.MatchQtt;
                }

                if (receiptQttSum != 0)
                    ReceiptItems.OnFrzDelivery(ContractItems[info.ExchangeId, info.ContractId].GoodsId, info.IsRollBack ? receiptQttSum : -receiptQttSum);
            }
        }

        /// <summary>
        /// Moves quantity between deposit-way and non-deposit-way positions. Each listed detail is
        /// reduced in its current form, and a matching detail with the opposite DepositWay and
        /// ReceiptQtt is created. Both get their floating profit recalculated when a quotation
        /// exists. The summed money and quantities then update positions, receipts and the account.
        /// </summary>
        private void OnPositionStyleExchange(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as PositionStyleExchange[];
            foreach (var info in infos)
            {
                long matchQttTodaySum = 0;

                long frzSum = 0;
                long frzTodaySum = 0;

                long frzRealSum = 0;
                long frzRealTodaySum = 0;

                long balanceSum = 0;
                long balanceTodaySum = 0;

                foreach (var detail in info.PositionDetailLists)
                {
                    bool isTodayPosition; long newFrzMoney; long newFrzRea;

                    var detailInfo = PositionDetailItems.OnDepositReceiptExchange(detail.DetailSeq, !info.IsToDepositPosition, detail.ReceiptQtt, out isTodayPosition, out newFrzMoney, out newFrzRea);

                    frzSum += newFrzMoney;
                    frzRealSum += newFrzRea;

                    // Value moved at the original open price: ReceiptQtt 4 at OpenPrice 250 adds
                    // 1000 to balanceSum.
                    long balanceMoneys = detailInfo.OpenPrice * detail.ReceiptQtt;

                    balanceSum += balanceMoneys;
                    if (isTodayPosition)
                    {
                        matchQttTodaySum += detail.ReceiptQtt;
                        frzTodaySum += newFrzMoney;
                        frzRealTodaySum += newFrzRea;

                        balanceTodaySum += balanceMoneys;
                    }
                    // Copies the existing detail with DepositWay flipped, quantity set to
                    // ReceiptQtt and three zero values. The stored instance returned by
                    // OnDepositReceiptExchange replaces it before its balance is counted.
                    PositionDetail newDetail = new PositionDetail(detailInfo.DetailSeq, detailInfo.ClientId, detailInfo.ClearingClientId, detailInfo.ExchangeId, detailInfo.ContractId,
                        detailInfo.BuyDirection, !detailInfo.DepositWay, detailInfo.OpenPrice, detailInfo.PositionPrice, detailInfo.DealQtt, detail.ReceiptQtt,
                        detailInfo.DepositRate, detailInfo.DepositRatio, detailInfo.Type, detailInfo.TodayPosition, detailInfo.DealTime, 0, 0, 0, detailInfo.ExchangeRate, detailInfo.LockQtt, detailInfo.OppMemberId, detailInfo.DeliveryPlace, detailInfo.PositionDays);
                    newDetail = PositionDetailItems.OnDepositReceiptExchange(newDetail);

                    //浮动盈亏
                    QuotationInfo quoInfo = QuotaionItems[detailInfo.ExchangeId, detailInfo.ContractId];
                    if (quoInfo != null)
                    {
                        CountBalanceOnDeal(quoInfo.BalancePrice, detailInfo);
                        CountBalanceOnDeal(quoInfo.BalancePrice, newDetail);
                    }
                }

                PositionItems.OnDepositReceiptExchange(info.ClientId, info.ExchangeId, info.ContractId,
                    !info.IsToDepositPosition, info.Qtt, matchQttTodaySum, frzSum, frzTodaySum, frzRealSum, frzRealTodaySum, balanceSum, balanceTodaySum);

                // Converting into deposit positions takes receipts away and releases frozen money
                // in the account: Qtt 10 becomes -10 receipts and -frzSum. The reverse direction
                // passes +10 and +frzSum.
                ReceiptItems.OnDepositReceiptExchange(ContractItems[info.ExchangeId, info.ContractId].GoodsId, info.IsToDepositPosition ? -info.Qtt : info.Qtt);

                AccountItems.OnDepositReceiptExchange(ExchangeItems[info.ExchangeId].CurId, info.IsToDepositPosition ? -frzSum : frzSum, info.DepositReal);
            }
        }

        /// <summary>
        /// Orders placed elsewhere for this account. Entries carrying a CancelOrderId become a
        /// cancel response with code 0, and CancelTime must then have a value or .Value throws.
        /// Other entries are added with AddOrdering(true, ...), whereas orders sent through Order
        /// use false.
        /// </summary>
        private void OnOtherOrder(string sessionId, IPacketResult result, NetDelay delay)
        {
            OrderInfo[] orders = result.Result as OrderInfo[];
            foreach (OrderInfo order in orders)
            {
                if (order.CancelOrderId != null)
                {
                    OrderItems.OnCancelResponse(new CancelOrderResponse[]{
                        new CancelOrderResponse(order.OrderId, order.CancelOrderId, 0, 
                            order.Remark, order.DepositRate, order.DepositRatio, order.DepositType,
                            order.PoundageRate, order.PoundageRatio, 
                            order.OrderIp, order.CancelTime.Value, order.CancelIp)});
                }
                else
                    AddOrdering(true, order);
            }
        }

        public event EventHandler<DataEventArgs<int, AdjustAllotInfo[]>> EventAdjustAllotQueryResponse;

        /// <summary>
        /// The query and setting methods below send through Send(Message) and ignore its sequence.
        /// Their answers arrive only through the matching Event…Response, carrying the server
        /// response code and any result array.
        /// </summary>
        public void AdjustAllotQuery(string exchangeId, string memerId, string curId, string @operator)
        {
            Send(AdjustAllotQuery_126.Request.Create(exchangeId, memerId, curId, @operator));
        }

        private void OnAdjustAllotQueryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventAdjustAllotQueryResponse != null)
                EventAdjustAllotQueryResponse(this, new DataEventArgs<int, AdjustAllotInfo[]>(result.ResponseCode, result.Result as AdjustAllotInfo[]));
        }

        public event EventHandler<DataEventArgs<int>> EventAdjustAllotResponse;

        public void AdjustAllot(AdjustAllotPlanInfo planInfo, bool isSave, string exchangeId, string @operator)
        {
            Send(AdjustAllot_127.Request.Create(planInfo, isSave, exchangeId, @operator));
        }

        private void OnAdjustAllotResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventAdjustAllotResponse != null)
                EventAdjustAllotResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }

        public event EventHandler<DataEventArgs<int>> EventAllotPlanSaveResponse;

        public void AllotPlanSave(AdjustAllotPlanInfo planInfo, string exchangeId, string @operator)
        {
            Send(AllotPlanSave_128.Request.Create(planInfo, exchangeId, @operator));
        }

        private void OnAllotPlanSaveResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventAllotPlanSaveResponse != null)
                EventAllotPlanSaveResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }

        public event EventHandler<DataEventArgs<int>> EventAllotPlanDeleteResponse;

        public void AllotPlanDelete(string memerId, string curId, string exchangeId, string @operator)
        {
            Send(AllotPlanDelete_129.Request.Create(memerId, curId, exchangeId, @operator));
        }

        private void OnAllotPlanDeleteResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventAllotPlanDeleteResponse != null)
                EventAllotPlanDeleteResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }

        public event EventHandler<DataEventArgs<int, FinancingAllotInfo[]>> EventFinancingAllotQueryResponse;

        public void FinancingAllotQuery(string exchangeId, string memerId, string @operator)
        {
            Send(FinancingAllotQuery_161.Request.Create(memerId, exchangeId, @operator));
        }

        /// <summary>
        /// A null result raises no event at all, even when the response code reports an error.
        /// </summary>
        private void OnFinancingAllotQueryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (result.Result != null && EventFinancingAllotQueryResponse != null)
                EventFinancingAllotQueryResponse(this, new DataEventArgs<int, FinancingAllotInfo[]>(result.ResponseCode, result.Result as FinancingAllotInfo[]));
        }

        public event EventHandler<DataEventArgs<int>> EventFinancingAllotResponse;

        public void FinancingAllot(string memberId, long rate, string financingType, string exchangeId, string @operator)
        {
            Send(FinancingAllot_162.Request.Create(memberId, rate, financingType, exchangeId, @operator));
        }

        private void OnFinancingAllotResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventFinancingAllotResponse != null)
                EventFinancingAllotResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }


        public event EventHandler<DataEventArgs<int>> EventLockPositionDeliveryResponse;

        public void LockPositionDelivery(string contractId, long qtt, string exchangeId, string @operator)
        {
            Send(LockPositionDelivery_88.Request.Create(contractId, qtt, exchangeId, @operator));
        }

        private void OnLockPositionDeliveryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventLockPositionDeliveryResponse != null)
                EventLockPositionDeliveryResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }

        public event EventHandler<DataEventArgs<int, LockPositionDeliveryInfo[]>> EventLockPositionDeliveryQueryResponse;

        public void LockPositionDeliveryQuery(string exchangeId, string @operator)
        {
            Send(LockPositionDeliveryQuery_89.Request.Create(exchangeId, @operator));
        }

        private void OnLockPositionDeliveryQueryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventLockPositionDeliveryQueryResponse != null)
                EventLockPositionDeliveryQueryResponse(this, new DataEventArgs<int, LockPositionDeliveryInfo[]>(result.ResponseCode, result.Result as LockPositionDeliveryInfo[]));
        }

        public event EventHandler<DataEventArgs<int, bool?>> EventLockPositionDeliverySettingResponse;

        public void LockPositionDeliverySetting(bool isAutoClose, string exchangeId, string @operator)
        {
            Send(LockPositionDeliverySetting_90.Request.Create(isAutoClose, exchangeId, @operator));
        }

        private void OnLockPositionDeliverySettingResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventLockPositionDeliverySettingResponse != null)
                EventLockPositionDeliverySettingResponse(this, new DataEventArgs<int, bool?>(result.ResponseCode, result.Result as bool?));
        }


        private void OnStorageCharge(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as StorageChargeInfo[];
            foreach (var info in infos)
            {
                if (null != info)
                {
                    AccountItems.OnStorageCharge(info.CurId, info.Amount);
                }
            }
        }

        public event EventHandler<DataEventArgs<QuotationOrderInfo[]>> EventQuotationOrderQueryResponse;

        /// <summary>
        /// Returns the sequence assigned to the request, or 0 when nothing was sent. The answer
        /// arrives through EventQuotationOrderQueryResponse.
        /// </summary>
        public long QuotationOrderQuery(string goodsId, string contractId, long? price, bool? buyDirection, int start, int limit, string exchangeId, string @operator)
        {
            return Send(QuotationOrder_137.Request.Create(goodsId, contractId, price, buyDirection, start, limit, exchangeId, @operator));
        }

        private void OnQuotationOrderQueryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventQuotationOrderQueryResponse != null)
                EventQuotationOrderQueryResponse(this, new DataEventArgs<QuotationOrderInfo[]>(result.Result as QuotationOrderInfo[]));
        }


        public event EventHandler<DataEventArgs<SpotInInfo[]>> EventSpotInQueryResponse;

        public long SpotInQuery(string memberId, string contractId, bool? buyDirection, bool? depositWay, int start, int limit, string exchangeId, string @operator)
        {
            return Send(SpotInQuery_135.Request.Create(memberId, contractId, buyDirection, depositWay, start, limit, exchangeId, @operator));
        }

        private void OnSpotInQueryResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventSpotInQueryResponse != null)
                EventSpotInQueryResponse(this, new DataEventArgs<SpotInInfo[]>(result.Result as SpotInInfo[]));
        }

        public event EventHandler<DataEventArgs<int>> EventSpotInResponse;

        public void SpotInRequest(string memberId, string contractId, bool? buyDirection, bool? depositWay, long qtt, string exchangeId, string @operator)
        {
            Send(SpotIn_138.Request.Create(memberId, contractId, buyDirection, depositWay, qtt, exchangeId, @operator));
        }

        private void OnSpotInResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventSpotInResponse != null)
                EventSpotInResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }


        public event EventHandler<DataEventArgs<int, long>> EventSpotOutResponse;

        /// <summary>
        /// Records the request under its sequence so the response can find it. buyDirection and
        /// depositWay must both have values, since .Value is read after sending. A request that was
        /// not sent has sequence 0 and is stored under 0.
        /// </summary>
        public void SpotOutRequest(string memberId, string contractId, string exchangeId, bool? buyDirection, bool? depositWay, long qtt, string @operator)
        {
            long seq = Send(SpotOut_139.Request.Create(memberId, contractId, exchangeId, buyDirection, depositWay, qtt, @operator));
            lock(dicSpotOut)
            {
                dicSpotOut[seq] = new SpotOutInfo(){ MemberId = memberId, ContractId = contractId, ExchangeId = exchangeId,
                    BuyDirection = buyDirection.Value, DepositWay = depositWay.Value, Qtt = qtt};
            }
        }

        /// <summary>
        /// The parsed result is a pair: Data2 is the request sequence, used to remove the pending
        /// entry, and both values are passed unchanged to EventSpotOutResponse.
        /// </summary>
        private void OnSpotOutResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            var userData = result.Result as DataEventArgs<int, long>;
            SpotOutInfo info = null;
            lock (dicSpotOut)
            {
                if (dicSpotOut.ContainsKey(userData.Data2))
                {
                    info = dicSpotOut[userData.Data2];
                    dicSpotOut.Remove(userData.Data2);
                }
            }
            if (EventSpotOutResponse != null)
                EventSpotOutResponse(this, new DataEventArgs<int, long>(userData.Data1, userData.Data2));
        }

        /// <summary>
        /// Applies each pushed spot position figure to the position totals. A null or empty push is
        /// ignored.
        /// </summary>
        private void OnSpotPositionPush(string sessionId, IPacketResult result, NetDelay delay)
        {
            var infos = result.Result as SpotPositionInfo[];
            if (infos != null && infos.Length > 0)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    var info = infos[i];
                    PositionItems.OnSpotPositionPush(info.ClientId, info.MarketId, info.ContractId, info.BuyDirection, info.DepositWay,
                        info.SpotDeliveryQtt, info.SpotMatchQtt, info.SpotTotalQtt, info.SpotAvlbQtt, info.SpotFrzQtt, info.AvlbQtt);
                }
            }
        }


        public event EventHandler<DataEventArgs<int>> EventSpotAutoSetResponse;

        public void SpotAutoSetRequest(string memberId, bool spotOutAuto, bool spotMatchAuto, bool spotInAuto, string exchangeId, string @operator)
        {
            Send(SpotAutoSet_150.Request.Create(memberId, spotOutAuto, spotMatchAuto, spotInAuto, exchangeId, @operator));

        }

        private void OnSpotAutoSetResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            if (EventSpotAutoSetResponse != null)
                EventSpotAutoSetResponse(this, new DataEventArgs<int>(result.ResponseCode));
        }

        public event EventHandler<DataEventArgs<SpotAutoSetCount>> EventSpotAutoSetCountResponse;

        public void SpotAutoSetCountRequest(string exchangeId, string @operator)
        {
            Send(SpotAutoSetCount_149.Request.Create(exchangeId, @operator));
        }

        private void OnSpotAutoSetCountResponse(string sessionId, IPacketResult result, NetDelay delay)
        {
            var autoSet = result.Result as SpotAutoSetCount;
            if (EventSpotAutoSetCountResponse != null)
                EventSpotAutoSetCountResponse(this, new DataEventArgs<SpotAutoSetCount>(autoSet));
        }
        
        /// <summary>
        /// Raised asynchronously by OnDataReceived for every message, whether or not it had a
        /// parser.
        /// </summary>
        public event EventHandler<DataEventArgs<string, Message>> DataReceived;

        /// <summary>
        /// Returns the sequence captured in the pack callback, which also logs the message. It
        /// returns 0 if the message was not packed before Send returned, including when there is no
        /// client or socket.
        /// </summary>
        public long Send(Message message)
        {
            long sequence = 0;
            Send(message,
                (long seq, Message m) =>
                {
                    sequence = seq;
                    logger.Debug("Bank Data Send: {0}", m.ToString());
                    return true;
                }, null, null);
            return sequence;
        }

        /// <summary>
        /// Requires MemberInfo to be loaded already; before OnMemberInfo has run, a null MemberInfo
        /// throws.
        /// </summary>
        public void OnClientIdChanged(string clientId)
        {
            this.MemberInfo.ToClientId = clientId;
        }

        /// <summary>
        /// Arguments: 1 for a fund-in or 2 for a fund-out review, then the amount, then whether it
        /// succeeded.
        /// </summary>
        public event EventHandler<DataEventArgs<int, long, bool>> FundInOutChecked;

        /// <summary>
        /// Pending spot-out requests keyed by sequence. Every access locks the dictionary itself.
        /// </summary>
        Dictionary<long, SpotOutInfo> dicSpotOut = new Dictionary<long, SpotOutInfo>();
        /// <summary>
        /// Amounts of fund-in requests awaiting review, in request order. They are matched by value
        /// in OnClearingMemberInReview and accessed without a lock.
        /// </summary>
        LinkedList<long> FundInLog = new LinkedList<long>();

        /// <summary>
        /// A fund-in only records its amount for later matching. A fund-out with a positive amount
        /// is applied to the account at once, using currency "086" when curId is null. Zero or
        /// negative fund-out amounts are ignored.
        /// </summary>
        public void OnFundInOut(string curId, bool isIn, long amt)
        {
            if (isIn)
            {
                FundInLog.AddLast(amt);
            }
            else
            {
                if (amt > 0)
                {
                    if (curId == null)
                        curId = "086";
                    AccountItems.OnOutsApply(curId, amt);
                }
            }
        }
    }
}
