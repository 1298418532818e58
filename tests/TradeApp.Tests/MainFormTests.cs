using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.Net;
using Message = JALRITIA.Net.Message;
using Xunit;

namespace TradeApp.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The client reads its files at the base directory plus the file name (UserConfig.HOME), which ends with
        /// the separator when Trade.exe runs but not in the test runner's domain: the window runs in a domain
        /// based on the output folder as Trade.exe's is. A failed step comes back as the exception's message.
        /// </summary>
        private static void InDomain(CrossAppDomainDelegate job)
        {
            AppDomain domain = AppDomain.CreateDomain("Trade", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/" });
            domain.DoCallBack(job);
        }

        [Fact]
        public void AnOrderIsListedAndItsFillShowsInDealsAndPositions()
        {
            InDomain(TradeSession.Run);
        }

        /// <summary>The main window's check through the arbitrage plug-in (ExtendsCall) shows 套利 only when the check allows.</summary>
        [Fact]
        public void ArbitrageShowsOnlyForAMemberTheCheckAllows()
        {
            InDomain(TradeSession.ArbitrageAllowed);
            InDomain(TradeSession.ArbitrageRefused);
        }

        /// <summary>The exchanges combo refilled at the first init and again after a reconnect.</summary>
        [Fact]
        public void AReconnectKeepsTheLocalExchangeChosenAndAsksNothing()
        {
            InDomain(TradeSession.Reconnect);
        }

        /// <summary>A left page with no shortcut (订货查询-简), detached by a double-click on its tab, comes back when its window closes.</summary>
        [Fact]
        public void ADetachedPageWithNoShortcutComesBackWhenItsWindowCloses()
        {
            InDomain(TradeSession.DetachNetPage);
        }

        /// <summary>挂牌: a contract that has no quote yet (CT2) can be chosen after one that has.</summary>
        [Fact]
        public void AContractWithNoQuoteCanBeChosen()
        {
            InDomain(TradeSession.ChooseUnquotedContract);
        }

        /// <summary>Trade.exe starts only when its settings load, also with a delivery URL that names a host and no port.</summary>
        [Fact]
        public void TradeSettingsLoadWhenTheDeliveryUrlNamesAHost()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/TradeConfig";
            byte[] shipped = File.ReadAllBytes(file);
            try
            {
                File.WriteAllText(file, Encoding.UTF8.GetString(shipped).Replace("http://127.0.0.1:17005/delivery", "http://localhost/delivery"));
                InDomain(TradeSession.LoadSettings);
            }
            finally
            {
                File.WriteAllBytes(file, shipped);
            }
        }
    }

    /// <summary>
    /// The main window as Program builds it, against an in-test gateway (the ticket check answered with the
    /// start-up pushes of one member, exchange 001 and contract CT1; orders acknowledged as O1) and an
    /// in-test quotation host (one quote of CT1 after the login), and an in-test web host: the exchange list
    /// (one other exchange, 异地交易所) and the arbitrage check (allowed or refused as the session is made).
    /// </summary>
    internal class TradeSession
    {
        /// <summary>TradeConfig.Load as Program calls it, on the settings file of the output folder.</summary>
        private static ITradeConfig LoadTradeConfig(IPEndPoint auth)
        {
            return (ITradeConfig)typeof(MainForm).Assembly.GetType("JALRITIA.DORVITEC.Trade.TradeConfig")
                .GetMethod("Load").Invoke(null, new object[] { auth });
        }

        public static void LoadSettings()
        {
            Assert.NotNull(LoadTradeConfig(new IPEndPoint(IPAddress.Loopback, 1)));
        }

        private const string Client = "001M1";
        private readonly Listener gateway = new Listener(IPAddress.Loopback, 0), quotations = new Listener(IPAddress.Loopback, 0);
        private readonly HttpListener web = new HttpListener();
        private MainForm form;
        private SocketStandard trader, signedIn;
        private System.Threading.Timer watchdog;
        private bool arbitrageAllowed, arbitrageAsked;
        private int asked;

        public static void Run()
        {
            new TradeSession().Trade(s => s.OrderAndFill());
        }

        public static void ArbitrageAllowed()
        {
            new TradeSession { arbitrageAllowed = true }.Trade(s => s.Pump("套利 shown", () => s.Field<Button>("btnArbitrage").Visible && s.Field<ComboBox>("cmbArbitrage").Visible));
        }

        public static void ArbitrageRefused()
        {
            new TradeSession().Trade(s =>
            {
                s.Pump("arbitrage check", () => s.arbitrageAsked);
                DateTime settled = DateTime.Now.AddMilliseconds(500);
                s.Pump("answer handled", () => DateTime.Now > settled);
                if (s.Field<Button>("btnArbitrage").Visible || s.Field<ComboBox>("cmbArbitrage").Visible)
                    throw new Exception("套利 shown for a refused member");
            });
        }

        public static void Reconnect()
        {
            new TradeSession().Trade(s => s.ReconnectKeepsTheLocalExchange());
        }

        public static void ChooseUnquotedContract()
        {
            new TradeSession().Trade(s => s.ChooseContracts());
        }

        public static void DetachNetPage()
        {
            new TradeSession().Trade(s => s.DetachedPageComesBack());
        }

        /// <summary>TradeConfig's settings with the in-test exchange list.</summary>
        private class ListedExchanges : ITradeConfig
        {
            public ITradeConfig Config;
            public string Url;
            public TradeMode TradeMode { get { return Config.TradeMode; } }
            public string ExchangeMultiUrl { get { return Url; } }
            public List<string> GoodsHide { get { return Config.GoodsHide; } }
            public List<string> QuoGoodsOrder { get { return Config.QuoGoodsOrder; } }
        }

        private int StartWeb()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            web.Prefixes.Add("http://127.0.0.1:" + port + "/");
            web.Start();
            new Thread(() =>
            {
                while (web.IsListening)
                {
                    HttpListenerContext c;
                    try { c = web.GetContext(); }
                    catch (HttpListenerException) { return; }
                    string path = c.Request.Url.AbsolutePath, text = "";
                    if (path == "/exchanges/list")
                        text = "QTJ|异地交易所|http://127.0.0.1:" + port + "/exchanges/contracts|127.0.0.1:" + quotations.Port + "|Trade.exe";
                    else if (path == "/exchanges/contracts")
                        text = "[]";
                    else if (path == "/arbitrage/check")
                    {
                        text = arbitrageAllowed && c.Request.QueryString["member"] == "M1" ? "1" : "0";
                        arbitrageAsked = true;
                    }
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return port;
        }

        private static Message Push(string type, params Action<DataRow>[] rows)
        {
            Message m = Packet.CreateRequestMessage(type);
            foreach (var row in rows)
                row(m.NewRow());
            return m;
        }

        private void Answer(SocketStandard conn, Message request)
        {
            Message reply = Packet.CreateResponseMessage(request, 0);
            switch (request.Header.GetString("35"))
            {
                case "4":
                    signedIn = conn;
                    reply.NewRow().SetString("1", "1").SetString("2", "M1");
                    conn.Send(reply);
                    var clients = new DataGroup();
                    clients.NewRow().SetString("1", Client);
                    foreach (Message m in new[] {
                        Push("69", r => r.SetString("1", "001").SetString("2", DateTime.Today.ToString("yyyyMMdd"))),
                        Push("70", r => r.SetString("1", "001").SetString("2", "G1").SetString("3", "大豆")),
                        Push("53", r => r.SetString("1", "M1").SetGroup("38", clients)),
                        Push("51", r => r.SetString("1", "086").SetString("2", "人民币")),
                        Push("52", r => r.SetString("1", "001").SetString("2", "E").SetString("3", "086")),
                        Push("54", r => r.SetString("1", "001").SetString("2", "CT1").SetString("5", "G1").SetInt("10", 7).SetBool("39", true),
                            r => r.SetString("1", "001").SetString("2", "CT2").SetString("5", "G1").SetInt("10", 7)),
                        Push("55", r => r.SetString("1", "M1").SetString("2", "086").SetLong("3", 100000000)),
                        Push("61"),
                        Push("62", r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Deposit).SetLong("4", 20),
                            r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Fee).SetLong("4", 30)),
                        Push("63", r => r.SetLong("1", 20).SetInt("3", 1).SetLong("4", 10000).SetLong("6", 10000).SetBool("5", false).SetBool("7", false)),
                        Push("64", r => r.SetLong("1", 30).SetInt("3", (int)ItemId.OpenPoundage).SetLong("4", 500).SetLong("6", 500)),
                        Push("66"),
                        Push("67", r => r.SetString("1", "S.000.000000000.BALANCE").SetString("2", "0"),
                            r => r.SetString("1", "S.000.000000000.BALANCE_SUM").SetString("2", "0"),
                            r => r.SetString("1", "S.000.000000000.BALANCE_WRECEIPT").SetString("2", "0")),
                        Push("68", r => r.SetString("1", "001").SetString("2", "CT1").SetInt("3", 1)),
                        Push("56"), Push("57"), Push("58"), Push("59"), Push("60"),
                        Push("134", r => r.SetString("1", "M1").SetGroup("2", new DataGroup())) })
                        conn.Send(m);
                    break;
                case "80":
                    trader = conn;
                    reply.NewRow().SetString("11", "O1").SetInt("93", 0).SetLong("15", 10000).SetLong("18", 500);
                    conn.Send(reply);
                    break;
            }
        }

        private T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the window messages until cond holds (the init dialog runs its own loop meanwhile).</summary>
        private void Pump(string step, Func<bool> cond)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!cond())
            {
                if (DateTime.Now > end) throw new Exception("not seen: " + step);
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (asked > 0) throw new Exception("asked to open another exchange's client, by: " + step);
        }

        /// <summary>Selects the left tab page as the user does and waits for its list to show a row with the sub-item.</summary>
        private void Lists(string tabPage, string subItem, string text)
        {
            Field<TabControl>("leftTools").SelectedTab = Field<TabPage>(tabPage);
            Pump(tabPage + " " + subItem + " " + text, () => Descendants(Field<TabPage>(tabPage)).OfType<ListView>()
                .SelectMany(l => l.Items.Cast<ListViewItem>()).Any(i => i.SubItems[subItem] != null && i.SubItems[subItem].Text == text));
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in Descendants(child)) yield return d;
            }
        }

        private void Trade(Action<TradeSession> job)
        {
            gateway.DataReceived += (s, e) => Answer(e.Data1, e.Data2);
            gateway.Start();
            quotations.DataReceived += (s, e) =>
            {
                e.Data1.Send(Packet.CreateResponseMessage(e.Data2, 0));
                e.Data1.Send(Push("1006", r => r.SetString("1", "001").SetString("2", "CT1").SetLong("10", 10000).SetLong("16", 1)));
            };
            quotations.Start();
            try
            {
                // Program: the trade settings shipped with 005 (TradeMode=1, the T5 pages), then the main window.
                IPEndPoint auth = new IPEndPoint(IPAddress.Loopback, 1);
                int webPort = StartWeb();
                Datas.TradeConfig = new ListedExchanges
                {
                    Config = LoadTradeConfig(auth),
                    Url = "http://127.0.0.1:" + webPort + "/exchanges/list"
                };
                // The shipped plug-in settings, asking the in-test check.
                ArbitrageConfig.Load();
                ArbitrageConfig.ConfigData.IpPort = "127.0.0.1:" + webPort;
                form = new MainForm("ticket", "t" + Guid.NewGuid().ToString("N").Substring(0, 10), "pw", 1, "127.0.0.1", gateway.Port,
                    Language.zh_CN, "127.0.0.1", auth.Port, new IPEndPoint(IPAddress.Loopback, quotations.Port), 5, "1.0");
                form.Show();
                // A dialog the client raises on a fault (or the init dialog, never done) runs its own loop: such
                // dialogs are closed after the waits' time, so the waits below fail instead of hanging. The question
                // whether to open another exchange's client is counted and closed (its default: cancel) at once.
                DateTime giveUp = DateTime.Now.AddSeconds(30);
                watchdog = new System.Threading.Timer(_ =>
                {
                    try
                    {
                        form.BeginInvoke(new MethodInvoker(() =>
                        {
                            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && (f.Text == "询问" || DateTime.Now > giveUp)).ToList())
                            {
                                if (f.Text == "询问") asked++;
                                f.Close();
                            }
                        }));
                    }
                    catch (InvalidOperationException) { }
                }, null, 100, 100);
                // The init dialog closes once the gateway and the quotations are loaded, and enables the window.
                Pump("session loaded", () => form.Enabled && Field<bool>("gatewayInited"));
                job(this);
            }
            finally
            {
                if (watchdog != null) watchdog.Dispose();
                if (form != null)
                {
                    typeof(MainForm).GetField("hideClose", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                    form.Close();
                    form.Dispose();
                }
                gateway.Stop();
                quotations.Stop();
                web.Close();
            }
        }

        private void OrderAndFill()
        {
            Datas datas = Field<Datas>("datas");
            if (datas.Order(datas.CreateOrderRequest(datas.ContractItems["001", "CT1"], Client, true,
                OffsetFlag.Open, OrderType.Limited, true, 10000, 2, ""), null, null) != 0)
                throw new Exception("order refused");
            Lists("ordersTabPageT5", "OrderId", "O1");

            trader.Send(Push("953", r => r.SetString("1", "DL1").SetString("2", "001").SetString("3", "CT1")
                .SetString("4", Client).SetBool("6", true).SetInt("7", (int)OffsetFlag.Open).SetLong("10", 10000)
                .SetLong("11", 2).SetLong("14", 5).SetString("18", "D1").SetString("20", "O1").SetLong("22", 10000)
                .SetBool("25", true).SetLong("37", 2000)));
            Lists("dealsTabPageT5", "DealId", "DL1");
            Lists("positionTabPageT5", "TotalQtt", "2");
        }

        /// <summary>The 挂牌 panel: goods 大豆, then CT1 (quoted), then CT2 (no quote).</summary>
        private void ChooseContracts()
        {
            Control panel = Descendants(form).OfType<JALRITIA.DORVITEC.Trade.Controls.FastOrderControlT5New>().First();
            ComboBox goods = (ComboBox)panel.Controls.Find("cmbGoodsId", true)[0], contracts = (ComboBox)panel.Controls.Find("cmbContractId", true)[0];
            Pump("goods listed", () => goods.Items.Count == 2);
            goods.SelectedIndex = 1;
            Pump("contracts listed", () => contracts.Items.Count == 3);
            contracts.SelectedIndex = 1;
            contracts.SelectedIndex = 2;
            if (contracts.SelectedIndex != 2) throw new Exception("CT2 not chosen");
        }

        /// <summary>设置: 显示订货查询-简 ticked, the page detached as a double-click on its tab does, and its window closed.</summary>
        private void DetachedPageComesBack()
        {
            TabControl left = Field<TabControl>("leftTools");
            TabPage page = Field<TabPage>("positionNetTabPageT5");
            Descendants(form).OfType<CheckBox>().First(c => c.Name == "IsShowPositionNet").Checked = true;
            Pump("net pages shown", () => left.TabPages.Contains(page));
            System.Drawing.Rectangle tab = left.GetTabRect(left.TabPages.IndexOf(page));
            typeof(MainForm).GetMethod("leftTools_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { left, new MouseEventArgs(MouseButtons.Left, 2, tab.X + 2, tab.Y + 2, 0) });
            Application.OpenForms.Cast<Form>().First(f => f.Tag == page).Close();
            Pump("page docked again", () => left.TabPages.Contains(page));
        }

        /// <summary>
        /// After the exchange list the combo holds this session's exchange (E, chosen) and 异地交易所; the gateway
        /// then drops the link, the client signs in again after its countdown and refills the combo.
        /// </summary>
        private void ReconnectKeepsTheLocalExchange()
        {
            ToolStripComboBox exchanges = Field<ToolStripComboBox>("exchanges");
            Func<bool> listed = () => exchanges.Items.Count == 2 && exchanges.SelectedItem != null && exchanges.SelectedItem.ToString() == "E";
            Pump("exchanges listed", listed);
            object[] before = exchanges.Items.Cast<object>().ToArray();
            signedIn.Close();
            Pump("exchanges listed again", () => listed() && !exchanges.Items.Cast<object>().Intersect(before).Any());
        }
    }
}
