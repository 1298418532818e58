// Stand-in for the quotation host (port 17004) that the trade client's QuotationClient (004) connects
// to. It answers the 1001 login and then, every second, pushes one 1006 message with a quote for
// every valid, trading contract in files/contracts (the stand-in gateway lists the same contracts).
// Prices take a random walk in minDiffPrice steps and stay within each contract's limits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using JALRITIA.Net;

namespace Stubs
{
    internal static class QuotationServer
    {
        private class Quote
        {
            public string ExchangeId, ContractId, Name;
            public long Step, LastClose, Down, Up, New, Open, High, Low, Volume, Amount, Position, LastPosition, Qtt;
        }

        private static readonly List<Quote> quotes = new List<Quote>();
        private static readonly Dictionary<SocketStandard, int> logins = new Dictionary<SocketStandard, int>();
        private static readonly Random random = new Random();
        private static long sequence;

        public static void Start(int port, string contractsFile)
        {
            foreach (string line in File.ReadAllLines(contractsFile, Encoding.UTF8))
            {
                string[] f = line.Split('|');
                if (line.StartsWith("#") || f.Length < 11 || f[5].Trim() != "1" || f[6].Trim() != "0")
                    continue;
                long lastClose = L(f[8]);
                quotes.Add(new Quote
                {
                    ExchangeId = f[0].Trim(), ContractId = f[1].Trim(), Name = f[2].Trim(), Step = Math.Max(1, L(f[7])),
                    LastClose = lastClose, Down = L(f[9]), Up = L(f[10]), New = lastClose, Open = lastClose,
                    High = lastClose, Low = lastClose, Position = 1000 + random.Next(5000), LastPosition = 3000
                });
            }
            Listener listener = new Listener(IPAddress.Loopback, port);
            listener.DataReceived += (s, e) =>
            {
                if (e.Data2.Header.GetString("35") != "1001")
                    return;
                // Level (tag 1) is the number of depth levels the client reads.
                int level = e.Data2.Count > 0 ? Math.Max(1, Math.Min(10, e.Data2[0].GetInt("1"))) : 5;
                e.Data1.Send(Packet.CreateResponseMessage(e.Data2, 0));
                lock (quotes)
                {
                    e.Data1.Send(Create(level));
                    logins[e.Data1] = level;
                }
            };
            listener.Closed += (s, e) => { lock (quotes) logins.Remove(e.Data); };
            listener.Start();
            new Thread(Run) { IsBackground = true, Name = "QuotationServer" }.Start();
            Console.WriteLine("Quotation server on 127.0.0.1:{0}, {1} contracts quoted", port, quotes.Count);
        }

        private static long L(string s)
        {
            return long.Parse(s.Trim(), CultureInfo.InvariantCulture);
        }

        private static void Run()
        {
            while (true)
            {
                Thread.Sleep(1000);
                lock (quotes)
                {
                    foreach (Quote q in quotes)
                        Move(q);
                    foreach (KeyValuePair<SocketStandard, int> login in new List<KeyValuePair<SocketStandard, int>>(logins))
                        login.Key.Send(Create(login.Value));
                }
            }
        }

        /// <summary>One trade: the price moves up to three steps, clamped to the limits.</summary>
        private static void Move(Quote q)
        {
            q.New = Math.Max(q.Down, Math.Min(q.Up, q.New + q.Step * random.Next(-3, 4)));
            q.High = Math.Max(q.High, q.New);
            q.Low = Math.Min(q.Low, q.New);
            q.Qtt = 1 + random.Next(20);
            q.Volume += q.Qtt;
            q.Amount += q.Qtt * q.New;
            q.Position = Math.Max(0, q.Position + random.Next(-(int)q.Qtt, (int)q.Qtt + 1));
        }

        private static Message Create(int level)
        {
            Message message = Packet.CreateRequestMessage("1006");
            DateTime now = DateTime.Now;
            foreach (Quote q in quotes)
            {
                DataRow row = message.NewRow()
                    .SetString("1", q.ExchangeId).SetString("2", q.ContractId).SetString("3", q.Name)
                    .SetLong("4", ++sequence).SetInt("5", now.Hour * 10000 + now.Minute * 100 + now.Second)
                    .SetDate("6", now).SetLong("7", q.Open).SetLong("8", q.High).SetLong("9", q.Low)
                    .SetLong("10", q.New).SetLong("11", q.LastClose).SetLong("12", q.Volume == 0 ? 0 : q.Amount / q.Volume)
                    .SetLong("13", q.Volume).SetLong("14", q.Amount).SetLong("15", q.Position).SetLong("16", q.Qtt)
                    .SetLong("17", q.Down).SetLong("18", q.Up).SetLong("19", q.LastClose).SetLong("20", q.LastClose)
                    .SetLong("21", q.LastPosition);
                // Depth level i: buy price/qtt in tags 100+i/110+i, sell in 120+i/130+i; none beyond a limit.
                for (int i = 1; i <= level; i++)
                {
                    long buy = q.New - q.Step * i, sell = q.New + q.Step * i;
                    if (buy >= q.Down)
                        row.SetLong((100 + i).ToString(), buy).SetLong((110 + i).ToString(), 1 + random.Next(50));
                    if (sell <= q.Up)
                        row.SetLong((120 + i).ToString(), sell).SetLong((130 + i).ToString(), 1 + random.Next(50));
                }
            }
            return message;
        }
    }
}
