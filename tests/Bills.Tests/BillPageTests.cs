/*
 * Runs the bill page against two loopback servers. One is a Listener that answers login request 4
 * and then pushes member M1. The other is an HttpListener on a free port that records the path and
 * posted body of each request. The constructor waits until Datas has the member info before it
 * starts the bill server. Search shows the page in a host form, activates it and pumps messages
 * until the three listed reports appear. The tests then pick reports and check the recorded
 * requests and the files saved under the user's reports folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.Net;
using Message = JALRITIA.Net.Message;
using Xunit;

namespace Bills.Tests
{
    /// <summary>
    /// The bill page (账单查询) of member M1, operator 1, against a loopback gateway (login data) and a loopback bill
    /// server that lists three reports of 2024-06-13 and serves only KX.html.
    /// </summary>
    public class BillPageTests : IDisposable
    {
        private class Config : ITradeConfig
        {
            /// <summary>
            /// Fixed trade settings: normal mode, no exchange URL and empty goods lists.
            /// </summary>
            public TradeMode TradeMode { get { return TradeMode.Normal; } }
            public string ExchangeMultiUrl { get { return null; } }
            public List<string> GoodsHide { get { return new List<string>(); } }
            public List<string> QuoGoodsOrder { get { return new List<string>(); } }
        }

        private class Bill : IBillConfig
        {
            public string Url { get; set; }
            public string UrlParams { get { return "operator={0}&password={1}&path={2}&member={3}"; } }
            public string DownloadUrl { get; set; }
            /// <summary>
            /// Maps KX.html to its display name and returns every other key unchanged, which is
            /// what the first combo item is checked against.
            /// </summary>
            public string this[string key] { get { return key == "KX.html" ? "款项日报" : key; } }
        }

        private const string Report = "<html>KX</html>";
        /// <summary>
        /// Port 0 lets the system choose a free port, which is read back through gateway.Port.
        /// </summary>
        private readonly Listener gateway = new Listener(IPAddress.Loopback, 0);
        private readonly HttpListener bills = new HttpListener();
        private readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();
        private readonly Datas datas;
        private Form host;
        private BillPage page;
        /// <summary>
        /// A new user name per run gives a new reports folder, so files from earlier runs cannot
        /// satisfy File.Exists.
        /// </summary>
        private readonly string user = "b" + Guid.NewGuid().ToString("N").Substring(0, 10);

        public BillPageTests()
        {
            gateway.DataReceived += (s, e) =>
            {
                // Only request 4 is answered. The reply is a success row of "1" and "M1", followed
                // by an unrequested 53 message with member M1 and an empty group 38.
                if (e.Data2.Header.GetString("35") != "4") return;
                Message reply = Packet.CreateResponseMessage(e.Data2, 0);
                reply.NewRow().SetString("1", "1").SetString("2", "M1");
                e.Data1.Send(reply);
                Message member = Packet.CreateRequestMessage("53");
                member.NewRow().SetString("1", "M1").SetGroup("38", new DataGroup());
                e.Data1.Send(member);
            };
            gateway.Start();
            Datas.TradeConfig = new Config();
            datas = new Datas("ticket", user, "pw", 1, IPAddress.Loopback, gateway.Port, Language.zh_CN, "1", IPAddress.Loopback, 1);
            datas.BoxMessaged += m => { };
            datas.DataIniting += (s, e) => { };
            datas.Connect();
            // Waits up to ten seconds for the pushed member message to be processed.
            Assert.True(SpinWait.SpinUntil(() => datas.MemberInfo != null, 10000));

            // Binds port 0 to learn a free port number, then frees it so that HttpListener can use
            // the same number.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            bills.Prefixes.Add(url);
            bills.Start();
            // A background thread, so a blocked GetContext does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
            BillPage.BillConfig = new Bill { Url = url + "list", DownloadUrl = url + "download" };
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives. Closing the listener in Dispose makes this
                    // call throw HttpListenerException, which ends the loop.
                    HttpListenerContext c = bills.GetContext();
                    string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    // Recorded as path, "?" and body, so the posted form can be matched like a
                    // query string.
                    requests.Enqueue(c.Request.Url.AbsolutePath + "?" + body);
                    // Lists three names: one served, one missing and one containing "../". The
                    // "\\n" separators are a backslash and n, not newlines.
                    byte[] data = c.Request.Url.AbsolutePath == "/list" ? Encoding.UTF8.GetBytes("0|M1_20240613_KX.html\\n0|M1_20240613_GONE.html\\n0|M1_20240613_../x.html")
                        : body.EndsWith("M1_20240613_KX.html") ? Encoding.UTF8.GetBytes(Report) : null;
                    if (data == null) c.Response.StatusCode = 404;
                    else c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                }
            }
            catch (HttpListenerException) { }
        }

        /// <summary>
        /// Runs the message loop before each check and sleeps 10 ms between rounds. Returns false
        /// after ten seconds instead of asserting.
        /// </summary>
        private static bool Pump(Func<bool> cond)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (cond()) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        private T Find<T>(string name) where T : Control
        {
            // Index [0] throws when no control has this name.
            return (T)page.Controls.Find(name, true)[0];
        }

        /// <summary>Shows the page and activates it as MainForm does (on the test's own thread, which runs the messages).</summary>
        private ComboBox Search()
        {
            host = new Form();
            host.Controls.Add(page = new BillPage());
            host.Show();
            // Activates the page with datas as both the message sender and the data source.
            TradeControl.FireActive(page, host, datas, datas, new ControlEvents());
            // The chosen day sets both the path in the list request and the folder that Saved
            // checks.
            Find<DateTimePicker>("date").Value = new DateTime(2024, 6, 13);
            Find<Button>("searchButton").PerformClick();
            ComboBox reports = Find<ComboBox>("reports");
            // All three listed names must appear, including the missing one and the "../" one.
            Assert.True(Pump(() => reports.Items.Count == 3));
            return reports;
        }

        private string Saved(string name)
        {
            // Month folder, then day folder: for example 202406/13/KX.html under the user's
            // reports folder.
            return BillData.GetReportsHome(user) + "202406/13/" + name;
        }

        [Fact]
        public void SearchListsTheDayAndOpeningAReportDownloadsIt()
        {
            ComboBox reports = Search();
            Assert.Equal("款项日报", reports.Items[0].ToString());
            // Exactly one request so far. Its path is member, year, month and day joined by
            // encoded slashes, and time has 14 digits.
            Assert.Matches(@"^/list\?time=\d{14}&operator=1&member=M1&path=M1%2F2024%2F06%2F13$", requests.Single());

            reports.SelectedIndex = 0;
            // Selecting the report starts the download; pumping until the file exists waits for it
            // to be saved.
            Assert.True(Pump(() => File.Exists(Saved("KX.html"))));
            // The download path adds the full listed file name to the day's path.
            Assert.Matches(@"^/download\?time=\d{14}&operator=1&member=M1&path=M1%2F2024%2F06%2F13%2FM1_20240613_KX\.html$", requests.Last());
            Assert.Equal(Report, File.ReadAllText(Saved("KX.html")));
        }

        [Fact]
        public void AMissingOrOutsideReportIsNotSaved()
        {
            ComboBox reports = Search();
            Control mark = Find<Control>("mark");

            reports.SelectedIndex = 1;
            // The server's 404 shows up in the mark control's text, and no file is written.
            Assert.True(Pump(() => mark.Text.Contains("404")));
            Assert.False(File.Exists(Saved("GONE.html")));

            reports.SelectedIndex = 2;
            // The "../" name is rejected at once, without pumping, and no request is made. The
            // count stays at the list request plus the 404 download.
            Assert.Equal("报表名称无效.", mark.Text);
            Assert.Equal(2, requests.Count);
            // Checks the place where the "../" name would have landed.
            Assert.False(File.Exists(BillData.GetReportsHome(user) + "202406/x.html"));
        }

        public void Dispose()
        {
            // Closing the bill listener last also ends the Serve thread.
            if (host != null) host.Dispose();
            datas.Close();
            gateway.Stop();
            bills.Close();
        }
    }
}
