/*
 * Stands up a loopback gateway, logs a Datas in to it and hosts pages in a shown form for the page
 * tests. The constructor starts the listener, connects, and blocks until the pushes that Answer
 * sends after the type 4 request have loaded the contract, its rates and the client's position.
 * Answer also acknowledges each type 80 request with the next order id. Dispose deactivates the
 * pages before it closes the data and stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.Net;
using Message = JALRITIA.Net.Message;
using Xunit;

namespace Pages.Tests
{
    /// <summary>
    /// A Datas logged in to a loopback gateway that sends the login data (member 001M1, exchange
    /// 001, contract CT1, account, one bought position of 4) and accepts every order as O1..On;
    /// and a host window that activates a page the way MainForm does.
    /// </summary>
    public class TradeGateway : IDisposable
    {
        /// <summary>
        /// A fixed configuration in production mode with no exchange list URL; each list getter
        /// returns a new empty list.
        /// </summary>
        private class Config : ITradeConfig
        {
            public TradeMode TradeMode { get { return TradeMode.Production; } }
            public string ExchangeMultiUrl { get { return null; } }
            public List<string> GoodsHide { get { return new List<string>(); } }
            public List<string> QuoGoodsOrder { get { return new List<string>(); } }
        }

        public const string Client = "001M1";
        private readonly Listener gateway = new Listener(IPAddress.Loopback, 0);
        private readonly Form host = new Form();
        private int orders;
        /// <summary>
        /// The connection that sent the type 4 request; Send pushes through it.
        /// </summary>
        private SocketStandard signedIn;
        public readonly ControlEvents Events = new ControlEvents();
        /// <summary>
        /// A p followed by the first 10 hex digits of a new Guid, so each instance uses its own
        /// user name.
        /// </summary>
        public readonly string User = "p" + Guid.NewGuid().ToString("N").Substring(0, 10);
        public readonly Datas Datas;

        /// <summary>
        /// Each action fills one new row of the message; with no actions the message has no rows.
        /// </summary>
        private static Message Push(string type, params Action<DataRow>[] rows)
        {
            Message m = Packet.CreateRequestMessage(type);
            foreach (var row in rows)
                row(m.NewRow());
            return m;
        }

        public TradeGateway()
        {
            // The handler is attached before Start so that the very first request is answered.
            gateway.DataReceived += (s, e) => Answer(e.Data1, e.Data2);
            gateway.Start();
            Datas.TradeConfig = new Config();
            Datas = new Datas("ticket", User, "pw", 1, IPAddress.Loopback, gateway.Port, Language.zh_CN, "1", IPAddress.Loopback, 1);
            Datas.BoxMessaged += m => { };
            Datas.DataIniting += (s, e) => { };
            Datas.Connect();
            // Waits up to 10 seconds for the last pieces of the login data; the failing assert
            // keeps a test from running on a half-loaded Datas.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                var c = Datas.ContractItems["001", "CT1"];
                return c != null && c.DepositRate != null && c[ItemId.ClosePoundage] != null && Datas.PositionItems[Client, "001", "CT1"] != null;
            }, 10000));
            Datas.LocalExchange = Datas.ExchangeItems["001"];
            host.Show();
        }

        private void Answer(SocketStandard conn, Message request)
        {
            Message reply = Packet.CreateResponseMessage(request, 0);
            // Only types 4 and 80 are answered; any other request gets no reply.
            switch (request.Header.GetString("35"))
            {
                case "4":
                    signedIn = conn;
                    reply.NewRow().SetString("1", "1").SetString("2", "M1");
                    conn.Send(reply);
                    var clients = new DataGroup();
                    clients.NewRow().SetString("1", Client);
                    conn.Send(Push("53", r => r.SetString("1", "M1").SetGroup("38", clients)));
                    conn.Send(Push("52", r => r.SetString("1", "001").SetString("2", "E").SetString("3", "086")));
                    conn.Send(Push("54", r => r.SetString("1", "001").SetString("2", "CT1").SetString("5", "G1").SetInt("10", 7).SetBool("39", true)));
                    conn.Send(Push("70", r => r.SetString("1", "001").SetString("2", "G1").SetString("3", "大豆")));
                    conn.Send(Push("55", r => r.SetString("1", "M1").SetString("2", "086").SetLong("3", 100000000)));
                    // The type 62 rows link key 7, which the contract carries in field 10, to keys
                    // 20 and 30, which the type 63 and 64 rows then carry in field 1.
                    conn.Send(Push("62", r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Deposit).SetLong("4", 20),
                        r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Fee).SetLong("4", 30)));
                    conn.Send(Push("63", r => r.SetLong("1", 20).SetInt("3", 1).SetLong("4", 10000).SetLong("6", 10000).SetBool("5", false).SetBool("7", false)));
                    conn.Send(Push("64", r => r.SetLong("1", 30).SetInt("3", (int)ItemId.OpenPoundage).SetLong("4", 500).SetLong("6", 500),
                        r => r.SetLong("1", 30).SetInt("3", (int)ItemId.ClosePoundage).SetLong("4", 500).SetLong("6", 500)));
                    conn.Send(Push("68", r => r.SetString("1", "001").SetString("2", "CT1").SetInt("3", 1)));
                    conn.Send(Push("57", r => r.SetString("1", Client).SetString("3", "001").SetString("4", "CT1").SetBool("5", true).SetBool("6", true)
                        .SetLong("7", 4).SetLong("9", 4000).SetLong("10", 4).SetLong("23", 4)));
                    break;
                case "80":
                    // Increment returns the new count, so the first order is O1 and the second O2.
                    reply.NewRow().SetString("11", "O" + Interlocked.Increment(ref orders)).SetInt("93", 0);
                    conn.Send(reply);
                    break;
            }
        }

        /// <summary>Pushes a message to the signed-in client, as the gateway does during the session.</summary>
        public void Send(string type, params Action<DataRow>[] rows)
        {
            // signedIn is null until a type 4 request arrives, so this needs the login to have
            // happened.
            signedIn.Send(Push(type, rows));
        }

        /// <summary>Shows the page in the host window and activates it as MainForm does.</summary>
        public T Open<T>(T page) where T : Control
        {
            // Added to the host first, so the page is already in a shown window when it is
            // activated.
            host.Controls.Add(page);
            TradeControl.FireActive(page, host, Datas, Datas, Events);
            return page;
        }

        /// <summary>Runs the window messages (the pages post their updates) until cond holds.</summary>
        public static bool Pump(Func<bool> cond)
        {
            // Wall-clock deadline of 10 seconds; returns false on timeout, which callers assert
            // against. cond is checked after each DoEvents pass, so messages run at least once.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (cond()) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        public static T Find<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true)[0];
        }

        public void Dispose()
        {
            // Pages are deactivated while Datas is still open, and the host is disposed before the
            // data is closed.
            foreach (Control page in host.Controls)
                JALRITIA.DORVITEC.Controls.DORVITECControl.FireInactive(page, host);
            host.Dispose();
            Datas.Close();
            gateway.Stop();
        }
    }
}
