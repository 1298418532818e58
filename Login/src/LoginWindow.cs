/*
 * Runs a login form: it probes a list of server addresses, connects a Client to the chosen one,
 * fetches a verification image, sends a login request, and on success stores the session details
 * in public properties before closing. Showing the form builds the client and fills the language
 * list. Choosing a language loads address translations and that locale's servers, then races one
 * probe client per server to label the quickest. Choosing a server rebuilds the main client and
 * connects. Network callbacks arrive off the UI thread and are marshalled back with Invoke or
 * BeginInvoke, and replies are dispatched on header field 35.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JALRITIA.Net;
using PRINETOR;
using JALRITIA.Utils;
using System.Net;
using System.Drawing;

namespace JALRITIA.DORVITEC.Login
{
    /// <summary>
    /// HFP登录窗口
    /// </summary>
    public partial class LoginWindow : JALRITIA.DORVITEC.Controls.Form
    {
        /// <summary>
        /// The main connection, replaced on every server selection by InitClient, which detaches
        /// and closes the previous one first.
        /// </summary>
        private Client client;
        /// <summary>
        /// Session key of the current connection, set in ClientConnectInited and cleared by
        /// DisposeClient; while it is null, both the login and the verification requests refuse to
        /// run.
        /// </summary>
        private string sessionId;
        /// <summary>
        /// Refreshes the netdelay label every 200 ms; created in OnShown.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Address translations grouped by the server's "ip:port" key; each inner map is keyed by a
        /// gateway "ip:port" the server may return. It is rebuilt on every language change.
        /// </summary>
        private Dictionary<string, Dictionary<string, AddressParse>> dicAddsParse;
        /// <summary>
        /// Translation map of the selected server, or null when it has none; LoginResponse uses it
        /// to replace the returned gateway address.
        /// </summary>
        private Dictionary<string, AddressParse> dicParse;

        /// <summary>
        /// Quotation addresses keyed by server "ip:port"; stays null when nothing loads in the
        /// constructor.
        /// </summary>
        private Dictionary<string, QuotationAddress> dicQuotationAdds;

        /// <summary>
        /// Probe clients still waiting for a verification reply, each mapped to the server it
        /// probes. A replaced map makes replies from older probes unrecognised, so those probes are
        /// only closed.
        /// </summary>
        private Dictionary<Client, ServerAddress> dicClients;
        /// <summary>
        /// The last address acted on by services_SelectedIndexChanged; selecting the same object
        /// again returns early.
        /// </summary>
        private ServerAddress _selectLoginAddress;

        #region 公共属性

        public string LoginUserId { get; set; }
        /// <summary>
        /// 登录Ticket
        /// </summary>
        public string Ticket { get; private set; }
        /// <summary>
        /// 登录成功标志
        /// </summary>
        public bool Success { get; private set; }
        /// <summary>
        /// 登录操作员ID
        /// </summary>
        public long OperatorId { get; private set; }
        /// <summary>
        /// 登录网关IP
        /// </summary>
        public string GatewayIp { get; private set; }
        /// <summary>
        /// 登录网关端口
        /// </summary>
        public int GatewayPort { get; private set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password { get; private set; }
        /// <summary>
        /// 当前连接的服务器IP
        /// </summary>
        public string ConnectIP { get; private set; }
        /// <summary>
        /// 当前连接的服务器端口
        /// </summary>
        public int ConnectPort { get; private set; }
        /// <summary>
        /// 语言区域
        /// </summary>
        public string Locale { get; private set; }
        /// <summary>
        /// 行情IP
        /// </summary>
        public string QuotationIP { get; private set; }
        /// <summary>
        /// 行情端口
        /// </summary>
        public int QuotationPort { get; private set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberId { get; private set; }
        /// <summary>
        /// 开盘日期
        /// </summary>
        public string OpenDay { get; private set; }
        /// <summary>
        /// 上次开盘日
        /// </summary>
        public string LastOpenDay { get; private set; }
        /// <summary>
        /// 服务器时间与本机时间的ticks差值
        /// </summary>
        public long ServerTimeTicketsDif { get; private set; }

        #endregion


        /// <summary>
        /// 构造登录窗口
        /// </summary>
        /// <param name="imgs">登录窗口所需的所有图片</param>
        /// <param name="userIds">登录窗用户名列表</param>
        public LoginWindow(ImagesReader imgs, string[] userIds)
        {
            // Each image is optional: it is applied only when the reader holds it, so a missing
            // entry leaves the designer default.
            InitializeComponent();
            this.MaximizeBox = false;
            PRINETOR.Image img;
            if (imgs.TryGetValue(ImageNames.BackgroundImage, out img))
                this.BackgroundImage = img.GetImage();
            if (imgs.TryGetValue(ImageNames.TableBackgroundImage, out img))
                this.panel1.BackgroundImage = img.GetImage();
            if (imgs.TryGetValue(ImageNames.TopWindowBgBackgroundImage, out img))
                this.TopWindowBackgroundImage = img.GetImage();
            if (imgs.TryGetValue(ImageNames.LoginWindowIcon, out img))
                this.Icon = img.GetIcon();
            if (imgs.TryGetValue(ImageNames.SoftKeyIcon, out img))
                this.pictureBox2.Image = img.GetImage();

            // With no saved user names the box starts empty; otherwise the first name is
            // preselected.
            if (userIds != null && userIds.Length > 0)
            {
                userId.Items.AddRange(userIds);
                userId.SelectedItem = userIds[0];
            }

            // Entries sharing a Key overwrite earlier ones. If nothing loads, dicQuotationAdds
            // stays null and services_SelectedIndexChanged skips the quotation lookup.
            var add_qua = QuotationAddress.Load();
            if (add_qua != null && add_qua.Length > 0)
            {
                dicQuotationAdds = new Dictionary<string, QuotationAddress>();
                for (int i = 0; i < add_qua.Length; ++i)
                    dicQuotationAdds[add_qua[i].Key] = add_qua[i];
            }
        }


        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches the form even while a text box has
        /// focus.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The outer delegate runs on a pool thread and only posts the setup back with
            // BeginInvoke, so the setup runs on the UI thread after OnShown has returned.
            new MethodInvoker(() =>
                {
                    this.BeginInvoke(new MethodInvoker(delegate
                    {
                        InitClient();
                        this.timer = new System.Timers.Timer(200) { AutoReset = true };
                        timer.Elapsed += TimerElapsed;
                        timer.Start();
                        // Setting SelectedItem raises language_SelectedIndexChanged, which loads
                        // and probes the server list; the current UI culture picks the entry,
                        // falling back to en_US.
                        language.Items.AddRange(Language.All);
                        language.SelectedItem = Language.From(System.Threading.Thread.CurrentThread.CurrentUICulture, Language.en_US);
                    }));
                }).BeginInvoke(null, null);
        }

        /// <summary>
        /// True while no client is attached, so the first InitClient skips DisposeClient while
        /// client is still null.
        /// </summary>
        private bool IsClientDispose = true;

        /// <summary>
        /// Replaces the main client: any old one loses its handlers and is closed, then a new one
        /// with AutoConnect is wired to every Client* handler of this form.
        /// </summary>
        private void InitClient()
        {
            if (!IsClientDispose)
            {
                DisposeClient();
            }
            this.client = new Client()
            {
                AutoConnect = true,
                ConnectId = "",
                ConnectKey = ""
            };
            this.client.Connecting += ClientConnecting;
            this.client.Connected += ClientConnected;
            this.client.ConnectFailed += ClientConnectFailed;
            this.client.DisConnected += ClientDisConnected;
            this.client.ConnectIniting += ClientConnectIniting;
            this.client.ConnectInited += ClientConnectInited;
            this.client.DataReceived += ClientDataReceived;
            this.client.SessionTimeout += ClientSessionTimeout;
            this.client.Exceptioned += ClientExceptioned;

            IsClientDispose = false;
        }

        /// <summary>
        /// Handlers are detached before Close so the closing client's events no longer reach this
        /// form; clearing sessionId blocks requests until the next ConnectInited.
        /// </summary>
        private void DisposeClient()
        {
            this.client.Connecting -= ClientConnecting;
            this.client.Connected -= ClientConnected;
            this.client.ConnectFailed -= ClientConnectFailed;
            this.client.DisConnected -= ClientDisConnected;
            this.client.ConnectIniting -= ClientConnectIniting;
            this.client.ConnectInited -= ClientConnectInited;
            this.client.DataReceived -= ClientDataReceived;
            this.client.SessionTimeout -= ClientSessionTimeout;
            this.client.Exceptioned -= ClientExceptioned;
            this.client.AutoConnect = false;
            this.client.Close();
            IsClientDispose = true;
            this.sessionId = null;
        }

        /// <summary>
        /// Runs on a timer thread; it shows the receive speed only while a session exists and the
        /// client still returns a socket for it.
        /// </summary>
        private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (sessionId != null)
            {
                JALRITIA.Net.SocketStandard ss;
                if ((ss = client[sessionId]) != null)
                    this.InvokeControlText(this.netdelay, ss.ReceiveSpeed + "/s");
            }
        }
            
        /// <summary>
        /// Opens the soft keyboard aimed at the password box, reusing the form's background.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            new JALRITIA.DORVITEC.Controls.SoftKeyboard()
            {
                DistControl = password,
                BackgroundImage = this.BackgroundImage,
                WindowAnimateDelay = 100
            }.Show(this);
        }

        /// <summary>
        /// Rebuilds everything tied to the locale: address translations, the server list, and a new
        /// round of speed probes. At the end it broadcasts the new culture.
        /// </summary>
        private void language_SelectedIndexChanged(object sender, EventArgs e)
        {
            var language = this.language.SelectedItem as Language;

            if (dicAddsParse != null)
            {
                dicAddsParse.Clear();
            }
            else
            {
                dicAddsParse = new Dictionary<string, Dictionary<string, AddressParse>>();
            }
            // Each translation is filed under its server Key, then under its KeyIpPort; a repeated
            // pair keeps the last entry.
            var add_pars = AddressParse.LoadParse();
            if (add_pars != null && add_pars.Length > 0)
            {
                for (int i = 0; i < add_pars.Length; ++i)
                {
                    var key = add_pars[i].Key;
                    if (!dicAddsParse.ContainsKey(key))
                    {
                        dicAddsParse[key] = new Dictionary<string, AddressParse>();
                    }
                    dicAddsParse[key][add_pars[i].KeyIpPort] = add_pars[i];
                }
            }

            // Locale is assigned inside the call, so it follows the language even when no server
            // loads; with none loaded, the previous list stays.
            var address = ServerAddress.Load(this.Locale = language.Locale);
            if (address.Length > 0)
            {
                //进行ping，返回最快的ui ip
                services.Items.Clear();
                services.Items.AddRange(address);
                // A null selection tells the first probe reply that it came first;
                // services_SelectedIndexChanged does not connect on null.
                services.SelectedItem = null;
                if (dicClients == null)
                {
                    dicClients = new Dictionary<Client, ServerAddress>();
                }
                else
                {
                    dicClients = new Dictionary<Client, ServerAddress>();
                }
                // probes captures this round's map, so the 5-second timer closes these probes even
                // if a later language change replaces dicClients.
                var probes = dicClients;
                services.Enabled = false;

                //延时关闭连接
                var timer = new System.Timers.Timer(5000) { AutoReset = false };
                timer.Elapsed += (tt, ee) =>
                {
                    this.Invoke(new Action<object>(o =>
                        {
                            if (services.Enabled == false)
                            {
                                services.Enabled = true;
                            }
                            lock (probes)
                            {
                                foreach (var item in probes.Keys)
                                {
                                    item.Close();
                                }
                            }
                        }), new object());
                };
                timer.Start();

                foreach (var item in address)
                {
                    // Addresses on port 443 stay in the list but are never probed, so they never
                    // get a speed label.
                    if (item.Port == 443) continue;
                    // Clears the label from any earlier round before this one starts.
                    item.Describe = "";
                    // A disconnect, timeout or error just closes the probe; it stays in the map
                    // until the 5-second timer.
                    var fastclient = new Client() { AutoConnect = false };
                    fastclient.DisConnected += (ss, ee) =>
                    {
                        (ss as Client).Close();
                    };
                    // The probe asks for a verification code as soon as it is initialised; the
                    // arrival of that reply is the timing signal.
                    fastclient.ConnectInited += (ss, ee) =>
                    {
                        (ss as Client)[ee.Data1].Send(VerCode.CreateRequest());
                    };
                    fastclient.SessionTimeout += (ss, ee) =>
                    {
                        (ss as Client).Close();
                    };
                    fastclient.Exceptioned += (ss, ee) =>
                    {
                        (ss as Client).Close();
                    };
                    // Only replies of type "3" count; they are handled on the UI thread, with the
                    // probe client passed as the argument.
                    fastclient.DataReceived += (ss, ee) =>
                    {
                        JALRITIA.Net.Message msg = ee.Data2;
                        msg.ParseBody();
                        var MsgType = msg.Header.GetString("35");
                        if (MsgType == "3")
                        {
                            this.Invoke(new Action<Client>(o =>
                            {
                                // A probe missing from the current map belongs to an earlier
                                // round, so it is only closed.
                                if (!dicClients.ContainsKey(o))
                                {
                                    o.Close();
                                    return;
                                }
                                // For example, servers A, B and C are probed and B answers first.
                                // The selection is still null, so B gets "[最快]", is selected and
                                // the list is re-enabled. A answers next, gets "[较快]", and B stays
                                // selected. Re-adding the items makes the new labels show.
                                if (this.services.SelectedItem == null)
                                {
                                    dicClients[o].Describe = "[最快]";
                                    this.services.Items.Clear();
                                    this.services.Items.AddRange(address);
                                    this.services.SelectedItem = dicClients[o];
                                    this.services.Enabled = true;
                                }
                                else
                                {
                                    var sel = services.SelectedItem as ServerAddress;
                                    dicClients[o].Describe = "[较快]";
                                    this.services.Items.Clear();
                                    this.services.Items.AddRange(address);
                                    this.services.SelectedItem = sel;
                                }
                                // The answered probe is closed and removed, so a second reply
                                // cannot relabel its server.
                                lock (dicClients)
                                {
                                    o.Close();
                                    if (dicClients != null && dicClients.ContainsKey(o))
                                        dicClients.Remove(o);
                                }
                            }), ss);
                        }
                    };
                    // The probe is registered under the lock before Connect, so the map already
                    // holds it when its reply handler looks it up.
                    lock (dicClients)
                    {
                        dicClients[fastclient] = item;
                        fastclient.Connect(item.IP, item.Port);
                    }
                }
            }
            // Pushes the selected culture to the form's controls so they relabel.
            JALRITIA.DORVITEC.Controls.DORVITECControl.FireCultureInfoChange(this, language.ToCultureInfo(), this);
        }
        /// <summary>
        /// Works from the chosen server's "ip:port" key: it picks the gateway translation map and
        /// quotation address, then rebuilds the main client, draws the loading placeholder and
        /// connects. A null selection only clears state.
        /// </summary>
        private void services_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sel = services.SelectedItem as ServerAddress;
            if (this._selectLoginAddress == sel) return;
            this._selectLoginAddress = sel;
            string kv = sel == null ? null : string.Format("{0}:{1}", sel.IP.ToString(), sel.Port.ToString());

            //清空连接
            GatewayIp = string.Empty;

            //如果存在地址解析则应用该地址解析
            if (sel != null && dicAddsParse.ContainsKey(kv))
            {
                dicParse = dicAddsParse[kv];
            }
            else
            {
                dicParse = null;// 清空地址解析
            }
            // When no quotation entry matches, QuotationIP and QuotationPort keep their earlier
            // values, which may come from a previous server or a "12" reply.
            if (kv != null && dicQuotationAdds != null && dicQuotationAdds.ContainsKey(kv))
            {
                QuotationAddress quotationAddress = dicQuotationAdds[kv];
                this.QuotationIP = quotationAddress.Ip;
                this.QuotationPort = quotationAddress.Port;
            }

            if (sel != null)
            {
                // Exceptions from rebuilding the client or drawing the placeholder are discarded;
                // the connect still runs whenever a client exists.
                try
                {
                    InitClient();
                    InitVcode();
                }
                catch
                {
                }
                if (this.client != null)
                {
                    // The connect raises the events whose ConnectInited handler stores sessionId
                    // and requests the verification code.
                    this.client.Connect(sel.IP, sel.Port, "");
                }
            }
        }

        /// <summary>
        /// 在客户端应答请求的线程中
        /// </summary>
        private void ClientDataReceived(object sender, DataEventArgs<string, JALRITIA.Net.Message> e)
        {
            // The body is parsed before header 35 is read; message types other than "3", "2" and
            // "12" are ignored.
            JALRITIA.Net.Message message = e.Data2;
            message.ParseBody();
            var MsgType = message.Header.GetString("35");
            switch (MsgType)
            {
                case "3": VerCodeResponse(message); break;//验证码应答
                case "2": LoginResponse(message); break;
                case "12": QuotationRequestResponse(message); break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Sets the text on the control's UI thread. When enable is given, it toggles the whole
        /// form (base.Enabled), not only c. Exceptions from Invoke are discarded.
        /// </summary>
        private void InvokeControlText(Control c, string text, bool? enable = null)
        {
            try
            {
                c.Invoke(new EventHandler(delegate
                {
                    c.Text = text;
                    if (enable != null)
                        base.Enabled = enable.Value;
                }));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Initialisation is the point at which sessionId becomes valid and a verification image
        /// can be requested.
        /// </summary>
        private void ClientConnectInited(object sender, DataEventArgs<string, byte[]> e)
        {
            InvokeControlText(this.state1, "连接已初始化.");
            this.sessionId = e.Data1;
            DoRequestVerCode();
        }

        private void ClientExceptioned(object sender, DataEventArgs<string, Exception> e)
        {
            InvokeControlText(this.state2, e.Data2.Message);
        }

        private void ClientSessionTimeout(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "连接超时");
        }

        private void ClientDisConnected(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "连接已断开.");
        }

        private void ClientConnectIniting(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "开始初始化连接...");
        }

        private void ClientConnecting(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "连接中...");
        }

        private void ClientConnectFailed(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "连接失败.");
        }

        private void ClientConnected(object sender, DataEventArgs<string> e)
        {
            InvokeControlText(this.state1, "已连接.");
        }

        /// <summary>
        /// Draws "Loading" centred on a fresh bitmap as a placeholder. For a 100×40 box and 50×12
        /// text, the text starts at (25, 14).
        /// </summary>
        private void InitVcode()
        {
            vCode.BackgroundImage = new Bitmap(vCode.Width, vCode.Height);
            var g = Graphics.FromImage(vCode.BackgroundImage);
            var value = "Loading";
            var size = g.MeasureString(value, this.Font);
            g.FillEllipse(new SolidBrush(vCode.BackColor), vCode.Bounds);
            g.DrawString(value, this.Font, Brushes.Black, new PointF((vCode.ClientSize.Width - size.Width) / 2, (vCode.ClientSize.Height - size.Height) / 2));
        }

        private void DoRequestVerCode()
        {
            if (sessionId == null)
            {
                InvokeControlText(this.state2, "未成功连接服务,无法请求验证码");
                password.Focus();
                return;
            }
            // Disables the form until a reply arrives; VerCodeResponse or LoginResponse enables it
            // again. The BeforePack callback posts InitVcode to the UI thread and returns true.
            InvokeControlText(this.state2, "请求验证码...", false);
            client[sessionId].Send(VerCode.CreateRequest(),
                new BeforePack((seq, m) => { this.BeginInvoke(new MethodInvoker(InitVcode)); return true; }),
                new AsyncCallback(ie => { InvokeControlText(this.state2, "验证码请求发送成功."); }));
        }

        /// <summary>
        /// 在客户端应答请求的线程中
        /// </summary>
        private void VerCodeResponse(JALRITIA.Net.Message message)
        {
            // Enables the form again; the image is decoded on the network thread by
            // VerCode.ParseRequest, then assigned on the UI thread.
            InvokeControlText(this.state2, "收到验证码.", true);
            this.Invoke(new Action<System.Drawing.Image>(img =>
                {
                    this.vCode.BackgroundImage = img;
                }), VerCode.ParseRequest(message));
        }

        /// <summary>
        /// 在客户端应答请求的线程中
        /// </summary>
        private void LoginResponse(JALRITIA.Net.Message message)
        {
            // The form is enabled again whatever the outcome. A header 749 value of zero takes the
            // success branch; any other value is shown through Resources.GetResultCode.
            InvokeControlText(this.state2, "收到登录应答.", true);
            if (message.Header.GetInt("749") == 0)
            {
                var loginResponse = Login.ParseResponse(message);
                // Server date from header 52 minus local time. A server 2 seconds ahead gives
                // +20,000,000 ticks, since one tick is 100 ns.
                this.ServerTimeTicketsDif = message.Header.GetDate("52").Ticks - DateTime.Now.Ticks;
                this.Ticket = loginResponse.Ticket;
                this.Success = true;
                this.OperatorId = loginResponse.OperatorId;
                this.GatewayIp = loginResponse.GatewayIp;
                this.GatewayPort = loginResponse.GatewayPort;
                //如果存在地址解析则应用该地址解析
                if (dicParse != null)
                {
                    // The gateway is replaced only when the selected server's translation map
                    // holds the exact "ip:port" the server returned.
                    var kv = string.Format("{0}:{1}", loginResponse.GatewayIp, loginResponse.GatewayPort.ToString());
                    if (dicParse.ContainsKey(kv))
                    {
                        this.GatewayIp = dicParse[kv].ParseIp;
                        this.GatewayPort = dicParse[kv].ParsePort;
                    }
                }
                this.Password = password.Text;
                this.MemberId = loginResponse.MemberId;
                this.OpenDay = loginResponse.OpenDay;
                this.LastOpenDay = loginResponse.LastOpenDay;
                //尝试转换主机地址为IP
                if (!string.IsNullOrEmpty(this.QuotationIP))
                {
                    try
                    {
                        IPAddress ipa;
                        // An IP literal is kept as it is. A host name becomes its first DNS
                        // address, and if resolution fails or returns nothing the name is left
                        // unchanged.
                        if (!IPAddress.TryParse(this.QuotationIP, out ipa))
                        {
                            var addresses = Dns.GetHostAddresses(this.QuotationIP);
                            if (addresses != null && addresses.Length > 0)
                            {
                                this.QuotationIP = addresses[0].ToString();
                            }
                        }
                    }
                    catch
                    { }
                }
                // ConnectIP and ConnectPort come from the server selected on the UI thread; the
                // form closes with Success already true.
                this.Invoke(new EventHandler(delegate
                {
                    var saddr = services.SelectedItem as ServerAddress;
                    ConnectIP = saddr.IP.ToString();
                    ConnectPort = saddr.Port;
                    InvokeControlText(this.state2, "登录成功.");
                    this.Close();
                }));
            }
            else
            {
                // The failure text joins the result-code description and, when it is not empty,
                // the server's Desc; after the box is dismissed, a fresh verification code is
                // requested.
                InvokeControlText(this.state2, "登录失败:" + Resources.GetResultCode(message.Header.GetInt("749")));
                this.Invoke(new EventHandler(delegate
                {
                    var errmsg = Login.ParseErrorResponse(message);
                    JALRITIA.DORVITEC.Controls.MessageBox.Show(this,
                        "登录失败:" + Resources.GetResultCode(message.Header.GetInt("749")) +
                        (errmsg.Desc == null || errmsg.Desc.Length == 0 ? string.Empty : "\r\n" + errmsg.Desc), "提示",
                        MessageBoxIcon.Error, "确定");
                    DoRequestVerCode();
                }));
            }
        }

        /// <summary>
        /// 在客户端应答请求的线程中
        /// </summary>
        private void QuotationRequestResponse(JALRITIA.Net.Message message)
        {
            // On a zero result, replaces the quotation address taken from configuration; a
            // non-zero result leaves it unchanged.
            if (message.Header.GetInt("749") == 0)
            {
                var quotationResponse = QuotationRequest.ParseResponse(message);
                this.QuotationIP = quotationResponse.QuotationIp;
                this.QuotationPort = quotationResponse.QuotationPort;
            }
        }

        /// <summary>
        /// Clicking the image asks for a new verification code.
        /// </summary>
        private void vCode_Click(object sender, EventArgs e)
        {
            DoRequestVerCode();
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            // Checks run in this order: user name, password, verification code, session. The first
            // one that fails shows its message and moves focus.
            if (string.IsNullOrEmpty(userId.Text))
            {
                InvokeControlText(this.state2, "请输入用户名");
                userId.Focus();
                return;
            }
            if (string.IsNullOrEmpty(password.Text))
            {
                InvokeControlText(this.state2, "请输入密码");
                password.Focus();
                return;
            }
            if (string.IsNullOrEmpty(checkCode.Text))
            {
                InvokeControlText(this.state2, "请输入验证码");
                checkCode.Focus();
                return;
            }
            if (sessionId == null)
            {
                InvokeControlText(this.state2, "未成功连接服务,无法登入");
                password.Focus();
                return;
            }
            InvokeControlText(this.state2, "请求登录...", false);
            this.Enabled = false;
            // LoginUserId is recorded when the request is sent, not when it succeeds. The last
            // argument is "JALRITIA.Client.v1.0.0@" followed by the OS version, "&" and the CLR
            // version.
            client[sessionId].Send(Login.CreateRequest(LoginUserId = userId.Text,
                password.Text,
                checkCode.Text,
                (this.language.SelectedItem as Language).Locale, "JALRITIA.Client.v1.0.0@" + Environment.OSVersion.ToString() + "&" + Environment.Version.ToString()),
                new AsyncCallback(ee => { InvokeControlText(this.state2, "登录请求发送成功.");}));
        }

        private void contextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // A name is recorded once however often it is removed; the dictionary values are
            // unused placeholders.
            deleteUserIds[userId.Text.Trim()] = null;
            userId.Items.Remove(userId.Text.Trim());
            userId.Text = string.Empty;
        }
        private Dictionary<string, object> deleteUserIds = new Dictionary<string, object>();
        /// <summary>
        /// Returns a new array of the names removed while this form was open.
        /// </summary>
        public string[] DeleteUserIds
        {
            get
            {
                var ary = new string[deleteUserIds.Count];
                deleteUserIds.Keys.CopyTo(ary, 0);
                return ary;
            }
        }
        /// <summary>
        /// Selects the first saved name and the system language, and clears password and code. A
        /// language change here reloads the servers through language_SelectedIndexChanged.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            if (userId.Items.Count > 0)
                userId.SelectedIndex = 0;
            language.SelectedItem = Language.From(System.Threading.Thread.CurrentThread.CurrentUICulture, Language.en_US);
            password.Text = string.Empty;
            checkCode.Text = string.Empty;
        }
    }
}
