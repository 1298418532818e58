// Stand-in for the trade gateway (JALRITIA.Net on 127.0.0.1:17003, connect id "1") that the trade client's Datas
// (003) keeps its session with. Messages (header 35):
//   4  ticket check: the ticket must be one the login stand-in issued (LoginServer.Tickets) for the operator, and
//      row 0 the check code TicketChecking_4 computes with the key in files/gateway (749 = 11002 unknown ticket,
//      11001 wrong check code); then the start-up data is pushed in the order the client counts it: 69, 70, 53,
//      51, 52, 54, 55, 61, 62, 63, 64, 66, 67, 68, 56, 57, 58, 59, 60, 134 (files/gateway and files/contracts)
//   80 orders: each row is checked and freezes deposit, receipts or the positions it closes (row 93 = 10210,
//      10220, 10206 or 10200 when not); an accepted order fills at the quotation stand-in's current price (read
//      from its 1006 pushes) once that price reaches the order's limit, else it stays open and is checked again
//      on every quote. A fill is pushed as deal bulletin 953 to the member's sessions (the others got the order
//      as 959) and opens or closes position details and moves the funds as the client does.
//   81 cancels: answered, then the cancel bulletin 894 with the order.
//   91 server time, and plain answers to the other requests of the client's pages: see GatewayRequests.cs.
// All state is in memory: a reconnect gets the funds, positions, orders and deals of this run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using JALRITIA.Net;
using JALRITIA.Utils;

namespace Stubs
{
    internal static partial class GatewayServer
    {
        private class Session
        {
            public SocketStandard Conn;
            public string MemberId, UserId;
            public long OperatorId;
        }

        private class Account
        {
            public string MemberId, CurId;
            public long Avlb, Occp, FrzOrder, Poundage, CnyBalance, Ins, Outs;
        }

        private class Receipt
        {
            public string MemberId, GoodsId;
            public long Total, Avlb, FrzOrder, Occp;
        }

        private class Contract
        {
            public int Id;
            public string ExchangeId, ContractId, Name, GoodsId, GoodsName;
            public bool Valid;
            public int Status;
            public long Step, LastClose, Down, Up;
        }

        private class Rate
        {
            public long Buy, Sell;
            public bool BuyRatio, SellRatio;
            public int Type;
        }

        private class Detail
        {
            public string Seq, ClientId, ExchangeId, ContractId, MemberId, DeliveryPlace;
            public bool Buy, DepositWay, DepositRatio;
            public long OpenPrice, DealQtt, Left, Frozen, DepositRate;
            public int Type;
            public DateTime DealTime;
        }

        private class Order
        {
            public string OrderId, ExchangeId, ContractId, ClientId, MemberId, DetailSeq, DeliveryPlace, Remark, CancelId;
            public bool Buy, DepositWay, DepositRatio, PoundageRatio;
            public int Offset, Type, DepositType, State;
            public long Price, Qtt, Left, Operator, DepositRate, PoundageRate, CancelOperator;
            public DateTime Time;
            public DateTime? Validity, CancelTime;
            public List<KeyValuePair<Detail, long>> Reserved = new List<KeyValuePair<Detail, long>>();
        }

        private class Deal
        {
            public string DealId, ExchangeId, ContractId, ClientId, DetailSeq, OrderId, DeliveryPlace;
            public bool Buy, DepositWay;
            public int Offset, Type;
            public long Price, Qtt, Deposit, Receipt, Poundage, OpenCost, Balance, DepositReal;
            public DateTime Time;
        }

        // OffsetFlag, OrderType and OrderState numbers of 003/src/Enums/OrderEnums.cs.
        private const int Open = 0, CloseTodayType = 1, NotDeal = 1, PartDealed = 2, Dealed = 3, Canceled = 6;
        private const string Ip = "127.0.0.1";

        private static readonly object locker = new object();
        private static readonly Dictionary<SocketStandard, Session> sessions = new Dictionary<SocketStandard, Session>();
        private static readonly List<Contract> contracts = new List<Contract>();
        private static readonly List<string[]> currencies = new List<string[]>(), exchanges = new List<string[]>(), configs = new List<string[]>(), bulletins = new List<string[]>();
        private static readonly Dictionary<string, string[]> members = new Dictionary<string, string[]>();
        private static readonly List<Account> accounts = new List<Account>();
        private static readonly List<Receipt> receipts = new List<Receipt>();
        private static readonly Dictionary<string, Rate> deposits = new Dictionary<string, Rate>();
        private static readonly Dictionary<string, Rate> fees = new Dictionary<string, Rate>();
        private static readonly List<Detail> details = new List<Detail>();
        private static readonly List<Order> orders = new List<Order>();
        private static readonly List<Deal> deals = new List<Deal>();
        private static readonly Dictionary<string, long> prices = new Dictionary<string, long>();
        private static string checkKey, usersFile;
        private static long lastId = DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 100000000 * 100;
        private static Client quotation;

        public static void Start(int port, string dataFile, string contractsFile, string users, string quotationAddress)
        {
            usersFile = users;
            Load(dataFile, contractsFile);
            Listener server = new Listener(IPAddress.Loopback, port);
            server.DataReceived += (s, e) =>
            {
                lock (locker)
                    Dispatch(e.Data1, e.Data2);
            };
            server.Closed += (s, e) => { lock (locker) sessions.Remove(e.Data); };
            server.Start();
            ConnectQuotation(quotationAddress);
            Console.WriteLine("Gateway server: 127.0.0.1:{0}, {1} contracts, {2} members", port, contracts.Count, members.Count);
        }

        private static void Load(string dataFile, string contractsFile)
        {
            foreach (string line in File.ReadAllLines(contractsFile, Encoding.UTF8))
            {
                string[] f = line.Split('|');
                if (line.StartsWith("#") || f.Length < 11)
                    continue;
                contracts.Add(new Contract
                {
                    Id = contracts.Count + 1, ExchangeId = f[0].Trim(), ContractId = f[1].Trim(), Name = f[2].Trim(), GoodsId = f[3].Trim(),
                    GoodsName = f[4].Trim(), Valid = f[5].Trim() == "1", Status = int.Parse(f[6].Trim()), Step = L(f[7]),
                    LastClose = L(f[8]), Down = L(f[9]), Up = L(f[10])
                });
            }
            foreach (string line in File.ReadAllLines(dataFile, Encoding.UTF8))
            {
                string[] f = line.Split('|');
                if (line.StartsWith("#") || f.Length < 2)
                    continue;
                switch (f[0])
                {
                    case "checkkey": checkKey = f[1]; break;
                    case "currency": currencies.Add(f); break;
                    case "exchange": exchanges.Add(f); break;
                    case "config": configs.Add(f); break;
                    case "bulletin": bulletins.Add(f); break;
                    case "member": members[f[1]] = f; break;
                    case "fund": accounts.Add(new Account { MemberId = f[1], CurId = f[2], Avlb = L(f[3]) }); break;
                    case "receipt": receipts.Add(new Receipt { MemberId = f[1], GoodsId = f[2], Total = L(f[3]), Avlb = L(f[3]) }); break;
                    case "deposit":
                        deposits[f[1]] = new Rate { Buy = L(f[2]), BuyRatio = f[3] == "1", Sell = L(f[4]), SellRatio = f[5] == "1", Type = int.Parse(f[6]) };
                        break;
                    case "fee":
                        fees[f[1] + "|" + f[2]] = new Rate { Buy = L(f[3]), BuyRatio = f[4] == "1", Sell = L(f[5]), SellRatio = f[6] == "1" };
                        break;
                }
            }
        }

        private static long L(string s)
        {
            return long.Parse(s.Trim(), CultureInfo.InvariantCulture);
        }

        private static string NextId()
        {
            return (++lastId).ToString();
        }

        private static void Dispatch(SocketStandard conn, Message request)
        {
            string type = request.Header.GetString("35");
            Session session;
            sessions.TryGetValue(conn, out session);
            if (type == "4")
                CheckTicket(conn, request);
            else if (session == null)
                conn.Send(Packet.CreateResponseMessage(request, 11002));
            else if (type == "80")
                OnOrder(session, request);
            else if (type == "81")
                OnCancel(session, request);
            else if (!GatewayBank.Handle(conn, request))
                OnRequest(session, request);
        }

        // ---- ticket check and start-up data ----

        private static void CheckTicket(SocketStandard conn, Message request)
        {
            DataRow row = request.IsEmpty ? new DataRow() : request[0];
            string ticket = row.GetString("1") ?? "", userId;
            string[] user = LoginServer.Tickets.TryGetValue(ticket, out userId)
                ? File.ReadAllLines(usersFile).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .FirstOrDefault(u => u.Length >= 4 && u[0] == userId)
                : null;
            int code = user == null || user[2] != row.GetString("2") || !members.ContainsKey(user[3]) ? 11002
                : CheckCode(ticket) != row.GetString("0") ? 11001 : 0;
            Message reply = Packet.CreateResponseMessage(request, code);
            if (code != 0)
            {
                conn.Send(reply);
                return;
            }
            Session session = new Session { Conn = conn, UserId = user[0], MemberId = user[3], OperatorId = L(user[2]) };
            sessions[conn] = session;
            reply.NewRow().SetString("1", user[2]).SetString("2", user[3]).SetString("3", Member(user[3], "3"))
                .SetLong("4", DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
            conn.Send(reply);
            foreach (Message push in StartUp(session))
                conn.Send(push);
            Console.WriteLine("Gateway server: operator {0} of member {1} signed in", user[2], user[3]);
        }

        /// <summary>The check code of TicketChecking_4: MD5 of the Base64 of the ticket's UTF-8 bytes coded with the key.</summary>
        private static string CheckCode(string ticket)
        {
            byte[] coded = Coder.Code(Encoding.UTF8.GetBytes(ticket), Encoding.ASCII.GetBytes(checkKey));
            return MD5.Code32(Encoding.UTF8.GetString(Coder64.Encode(coded)));
        }

        private static string Member(string memberId, string tag)
        {
            string pair = members[memberId].Skip(2).FirstOrDefault(p => p.StartsWith(tag + "="));
            return pair == null ? null : pair.Substring(tag.Length + 1);
        }

        private static bool IsT5(string memberId)
        {
            return Member(memberId, "100") == "1";
        }

        private static Message Push(string type)
        {
            return Packet.CreateRequestMessage(type);
        }

        private static IEnumerable<Message> StartUp(Session s)
        {
            string today = DateTime.Today.ToString("yyyyMMdd");
            Message m = Push("69");
            foreach (string[] e in exchanges)
                m.NewRow().SetString("1", e[1]).SetString("2", today);
            yield return m;

            m = Push("70");
            foreach (Contract c in contracts.GroupBy(c => c.ExchangeId + "|" + c.GoodsId).Select(g => g.First()))
                m.NewRow().SetString("1", c.ExchangeId).SetString("2", c.GoodsId).SetString("3", c.GoodsName).SetBool("5", false);
            yield return m;

            m = Push("53");
            DataRow member = m.NewRow().SetString("1", s.MemberId);
            foreach (string pair in members[s.MemberId].Skip(2))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    member.SetString(pair.Substring(0, eq), pair.Substring(eq + 1));
            }
            foreach (string tag in new[] { "101", "102", "103", "104" })
                if (Setting(s.MemberId, tag) != null)
                    member.SetString(tag, Setting(s.MemberId, tag));
            DataGroup clientIds = new DataGroup();
            foreach (string[] e in exchanges)
                clientIds.NewRow().SetString("1", e[1] + s.MemberId);
            member.SetGroup("38", clientIds);
            yield return m;

            m = Push("51");
            foreach (string[] c in currencies)
                m.NewRow(c.Skip(1).ToArray());
            yield return m;

            m = Push("52");
            foreach (string[] e in exchanges)
                m.NewRow().SetString("1", e[1]).SetString("2", e[2]).SetString("3", e[3]).SetString("4", e[4]);
            yield return m;

            m = Push("54");
            foreach (Contract c in contracts)
                ContractRow(m.NewRow(), c);
            yield return m;

            m = Push("55");
            foreach (Account a in accounts.Where(a => a.MemberId == s.MemberId))
                AccountRow(m.NewRow(), a);
            yield return m;

            yield return Push("61");

            m = Push("62");
            foreach (Contract c in contracts)
            {
                m.NewRow().SetInt("1", c.Id).SetString("2", c.Name).SetInt("3", 1).SetInt("4", c.Id);
                m.NewRow().SetInt("1", c.Id).SetString("2", c.Name).SetInt("3", 2).SetInt("4", c.Id);
            }
            yield return m;

            m = Push("63");
            foreach (Contract c in contracts)
            {
                Rate r = DepositOf(c);
                m.NewRow().SetInt("1", c.Id).SetString("2", c.Name).SetInt("3", 1).SetLong("4", r.Buy).SetBool("5", r.BuyRatio)
                    .SetLong("6", r.Sell).SetBool("7", r.SellRatio).SetInt("8", r.Type);
            }
            yield return m;

            m = Push("64");
            foreach (Contract c in contracts)
                for (int item = 1; item <= 3; item++)
                {
                    Rate r = FeeOf(c, item);
                    m.NewRow().SetInt("1", c.Id).SetString("2", c.Name).SetInt("3", item).SetLong("4", r.Buy).SetBool("5", r.BuyRatio)
                        .SetLong("6", r.Sell).SetBool("7", r.SellRatio).SetLong("8", 0);
                }
            yield return m;

            m = Push("66");
            foreach (string[] e in exchanges)
                m.NewRow().SetString("1", e[1]).SetString("2", e[1]).SetString("3", e[5]).SetString("4", e[5]);
            // One row a contract as well, in its exchange's state, so that the client works out its price limits
            // whether this or the contract's first quote arrives first.
            foreach (Contract c in contracts)
            {
                string state = exchanges.First(e => e[1] == c.ExchangeId)[5];
                m.NewRow().SetString("1", c.ContractId).SetString("2", c.ExchangeId).SetString("3", state).SetString("4", state);
            }
            yield return m;

            m = Push("67");
            foreach (string[] c in configs)
                m.NewRow().SetString("1", c[1]).SetString("2", c[2]);
            yield return m;

            m = Push("68");
            foreach (Contract c in contracts)
                m.NewRow().SetString("1", c.ExchangeId).SetString("2", c.ContractId).SetInt("3", 1);
            yield return m;

            m = Push("56");
            foreach (Receipt r in receipts.Where(r => r.MemberId == s.MemberId))
                m.NewRow().SetString("1", r.MemberId).SetString("2", r.GoodsId).SetLong("3", r.Total).SetLong("4", r.Avlb)
                    .SetLong("5", r.FrzOrder).SetLong("6", 0).SetLong("7", r.Occp).SetLong("8", 0).SetLong("9", 0);
            yield return m;

            List<Detail> own = details.Where(d => d.MemberId == s.MemberId).ToList();
            m = Push("57");
            foreach (var g in own.GroupBy(d => d.ClientId + "|" + d.ContractId + "|" + d.Buy + "|" + d.DepositWay))
                SumRow(m.NewRow(), g.ToList(), IsT5(s.MemberId));
            yield return m;

            m = Push("58");
            foreach (Detail d in own)
                DetailRow(m.NewRow(), d);
            yield return m;

            m = Push("59");
            foreach (Order o in orders.Where(o => o.MemberId == s.MemberId))
                OrderRow(m.NewRow(), o);
            yield return m;

            m = Push("60");
            foreach (Deal d in deals.Where(d => d.ClientId.EndsWith(s.MemberId)))
                DealRow(m.NewRow(), d, null);
            yield return m;

            m = Push("134");
            DataGroup operators = new DataGroup();
            foreach (string[] u in File.ReadAllLines(usersFile).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                if (u.Length >= 4 && u[3] == s.MemberId)
                    operators.NewRow().SetString("3", u[2]).SetString("4", u[0]);
            m.NewRow().SetString("1", s.MemberId).SetGroup("2", operators);
            yield return m;

            m = Push("910");
            foreach (string[] b in bulletins)
                m.NewRow().SetLong("1", L(b[1])).SetString("2", s.MemberId).SetString("3", b[2]).SetString("4", b[3])
                    .SetInt("5", int.Parse(b[4])).SetDate("6", DateTime.Today);
            yield return m;
        }

        private static void ContractRow(DataRow row, Contract c)
        {
            string month = c.ContractId.Length >= 4 ? c.ContractId.Substring(c.ContractId.Length - 4) : "0001";
            row.SetString("1", c.ExchangeId).SetString("2", c.ContractId).SetString("3", c.Name).SetString("4", "0")
                .SetString("5", c.GoodsId).SetLong("6", c.LastClose).SetString("7", DateTime.Today.AddYears(-1).ToString("yyyyMMdd") + "0900")
                .SetString("8", "20" + month + "151500").SetString("9", exchanges.First(e => e[1] == c.ExchangeId)[4]).SetInt("10", c.Id)
                .SetLong("14", c.LastClose == 0 ? 0 : (c.Up - c.LastClose) * 100 / c.LastClose)
                .SetLong("15", c.LastClose == 0 ? 0 : (c.LastClose - c.Down) * 100 / c.LastClose).SetBool("16", true)
                .SetString("20", "0").SetInt("22", 0).SetLong("24", 1000).SetInt("25", 1).SetString("26", "1").SetString("27", "手")
                .SetString("28", "0").SetString("29", "元").SetString("30", exchanges.First(e => e[1] == c.ExchangeId)[3])
                .SetLong("31", c.Step).SetInt("32", 1).SetString("33", "0").SetInt("34", 0).SetString("35", "0").SetLong("36", 100000)
                .SetInt("37", 0).SetString("38", "0").SetBool("39", c.Valid).SetInt("40", c.Status).SetString("42", "1");
        }

        private static void AccountRow(DataRow row, Account a)
        {
            row.SetString("1", a.MemberId).SetString("2", a.CurId).SetLong("3", a.Avlb).SetLong("4", a.Occp).SetLong("5", a.FrzOrder)
                .SetLong("9", a.Ins).SetLong("10", a.Outs).SetLong("11", a.Poundage).SetLong("21", a.CnyBalance).SetLong("30", a.Occp);
            foreach (string tag in new[] { "6", "7", "8", "12", "13", "14", "15", "16", "17", "18", "19", "20", "22", "23", "24", "25", "26", "27", "29", "31" })
                row.SetLong(tag, 0);
        }

        /// <summary>One position sum (57) of details of one client, contract, direction and way, as the client sums them.</summary>
        private static void SumRow(DataRow row, List<Detail> ds, bool t5)
        {
            Detail f = ds[0];
            Func<Detail, bool> today = d => d.DealTime.Date == DateTime.Today;
            Spot spot = SpotOf(SpotKey(f.MemberId, f.ContractId, f.Buy, f.DepositWay));
            long avlb = ds.Sum(d => d.Left - d.Frozen) - spot.Delivery;
            row.SetString("1", f.ClientId).SetString("2", f.ClientId).SetString("3", f.ExchangeId).SetString("4", f.ContractId)
                .SetBool("5", f.Buy).SetBool("6", f.DepositWay).SetLong("7", ds.Sum(d => d.Left)).SetLong("8", ds.Where(today).Sum(d => d.Left))
                .SetLong("9", ds.Sum(d => d.Left * d.OpenPrice)).SetLong("10", avlb).SetLong("11", ds.Where(today).Sum(d => d.Left - d.Frozen))
                .SetLong("12", ds.Sum(d => DetailDeposit(d, d.Left))).SetLong("13", ds.Sum(d => d.Frozen)).SetLong("14", 0).SetLong("15", 0)
                .SetLong("16", ds.Where(today).Sum(d => d.Frozen)).SetLong("17", ds.Where(d => !today(d)).Sum(d => d.Frozen)).SetLong("18", 0)
                .SetLong("19", 0).SetLong("21", 0).SetLong("23", t5 ? ds.Where(d => Days(d) >= 5).Sum(d => d.Left - d.Frozen) : avlb)
                .SetLong("24", spot.Delivery).SetLong("27", spot.Total - spot.Frz);
        }

        private static int Days(Detail d)
        {
            return (int)(DateTime.Today - d.DealTime.Date).TotalDays;
        }

        private static void DetailRow(DataRow row, Detail d)
        {
            row.SetString("1", d.Seq).SetString("2", d.ClientId).SetString("3", d.ClientId).SetString("4", d.ExchangeId)
                .SetString("5", d.ContractId).SetBool("6", d.Buy).SetBool("7", d.DepositWay).SetLong("8", d.OpenPrice).SetLong("9", d.OpenPrice)
                .SetLong("10", d.DealQtt).SetLong("11", d.Left).SetLong("12", d.DepositRate).SetBool("13", d.DepositRatio).SetInt("14", d.Type)
                .SetBool("15", d.DealTime.Date == DateTime.Today).SetDate("16", d.DealTime).SetLong("17", 0).SetLong("18", 0).SetLong("19", 0)
                .SetString("20", "1").SetLong("21", 0).SetString("26", d.DeliveryPlace).SetInt("27", Days(d));
        }

        /// <summary>An order in the layout of 59, 959 and 894 (tags 1-30, 35).</summary>
        private static void OrderRow(DataRow row, Order o)
        {
            row.SetString("1", o.OrderId).SetString("2", o.ExchangeId).SetString("3", o.ContractId).SetString("4", o.ClientId)
                .SetString("5", o.ClientId).SetBool("6", o.Buy).SetInt("7", o.Offset).SetInt("8", o.Type).SetString("9", "0")
                .SetString("10", o.DetailSeq).SetBool("11", o.DepositWay).SetLong("12", o.Price).SetLong("13", o.Qtt).SetLong("14", o.Left)
                .SetLong("15", o.DepositRate).SetBool("16", o.DepositRatio).SetInt("17", o.DepositType).SetLong("18", o.PoundageRate)
                .SetBool("19", o.PoundageRatio).SetString("20", "0").SetLong("22", o.Operator).SetDate("23", o.Time).SetString("24", Ip)
                .SetInt("25", o.State).SetString("30", o.Remark).SetString("35", o.DeliveryPlace);
            if (o.Validity != null)
                row.SetDate("21", o.Validity.Value);
            if (o.CancelTime != null)
                row.SetString("26", o.OrderId).SetLong("27", o.CancelOperator).SetDate("28", o.CancelTime.Value).SetString("29", Ip);
        }

        /// <summary>A deal in the layout of 60, and with the order's fields (22-30) of 953.</summary>
        private static void DealRow(DataRow row, Deal d, Order o)
        {
            row.SetString("1", d.DealId).SetString("2", d.ExchangeId).SetString("3", d.ContractId).SetString("4", d.ClientId)
                .SetString("5", d.ClientId).SetBool("6", d.Buy).SetInt("7", d.Offset).SetInt("8", d.Type).SetInt("9", 0)
                .SetLong("10", d.Price).SetLong("11", d.Qtt).SetLong("12", d.Deposit).SetLong("13", d.Receipt).SetLong("14", d.Poundage)
                .SetLong("15", d.OpenCost).SetLong("16", d.Balance).SetLong("17", 0).SetString("18", d.DetailSeq).SetDate("19", d.Time)
                .SetString("20", d.OrderId).SetString("21", "").SetString("36", "1").SetString("53", "").SetString("54", d.DeliveryPlace);
            if (o != null)
                row.SetLong("22", o.DepositRate).SetBool("23", o.DepositRatio).SetInt("24", o.DepositType).SetBool("25", d.DepositWay)
                    .SetInt("26", o.State).SetLong("27", o.Left).SetLong("28", o.Price).SetInt("29", o.Type).SetString("30", o.DetailSeq)
                    .SetLong("37", d.DepositReal);
        }

        // ---- money, as 003's TradingUtils counts it (default digits) ----

        private static long RateValue(long price, long qtt, long rate, bool ratio, long digit)
        {
            double fv = ratio ? 1.0 * price * qtt * rate * 1.0 / digit : 1.0 * rate * qtt * 100 * 1.0 / digit;
            return (long)(Math.Abs(fv) + 0.5000001) * (fv > 0 ? 1 : -1);
        }

        private static long Deposit(long price, long qtt, long rate, bool ratio)
        {
            return RateValue(price, qtt, rate, ratio, ratio ? 1000000 : 10000);
        }

        private static long Poundage(long price, long qtt, long rate, bool ratio)
        {
            return RateValue(price, qtt, rate, ratio, ratio ? 1000000 : 10000);
        }

        private static long DetailDeposit(Detail d, long qtt)
        {
            return d.DepositWay ? Deposit(d.OpenPrice, qtt, d.DepositRate, d.DepositRatio) : 0;
        }

        private static Rate DepositOf(Contract c)
        {
            Rate r;
            return deposits.TryGetValue(c.GoodsId, out r) ? r : deposits["*"];
        }

        private static Rate FeeOf(Contract c, int item)
        {
            Rate r;
            return fees.TryGetValue(c.GoodsId + "|" + item, out r) ? r : fees["*|" + item];
        }

        private static Account AccountOf(string memberId, string exchangeId)
        {
            string curId = exchanges.First(e => e[1] == exchangeId)[3];
            Account a = accounts.FirstOrDefault(x => x.MemberId == memberId && x.CurId == curId);
            if (a == null)
                accounts.Add(a = new Account { MemberId = memberId, CurId = curId });
            return a;
        }

        private static Receipt ReceiptOf(string memberId, string goodsId)
        {
            Receipt r = receipts.FirstOrDefault(x => x.MemberId == memberId && x.GoodsId == goodsId);
            if (r == null)
                receipts.Add(r = new Receipt { MemberId = memberId, GoodsId = goodsId });
            return r;
        }

        // ---- orders, fills and cancels ----

        private static void OnOrder(Session s, Message request)
        {
            Message reply = Packet.CreateResponseMessage(request, 0);
            List<Order> placed = new List<Order>();
            foreach (DataRow r in request)
            {
                Order o = new Order
                {
                    ExchangeId = r.GetString("207"), ContractId = r.GetString("55"), ClientId = r.GetString("50"), MemberId = s.MemberId,
                    Buy = r.GetBool("54"), Offset = r.GetInt("21"), Type = r.GetInt("40"), DepositWay = r.GetBool("71"),
                    Price = r.GetLong("44"), Qtt = r.GetLong("38"), Left = r.GetLong("38"), DetailSeq = r.GetString("91"),
                    Remark = r.GetString("94"), DeliveryPlace = r.GetString("96"), Operator = s.OperatorId, Time = DateTime.Now,
                    Validity = r["92"] != null ? r.GetDate("92") : (DateTime?)null
                };
                string text;
                int code = Place(o, out text);
                DataRow row = reply.NewRow().SetInt("93", code).SetString("94", text);
                if (code == 0)
                {
                    row.SetString("11", o.OrderId).SetDate("23", o.Time).SetLong("15", o.DepositRate).SetBool("16", o.DepositRatio)
                        .SetInt("17", o.DepositType).SetLong("18", o.PoundageRate).SetBool("19", o.PoundageRatio).SetString("24", Ip);
                    placed.Add(o);
                }
            }
            s.Conn.Send(reply);
            if (placed.Count > 0)
            {
                Message other = Push("959");
                foreach (Order o in placed)
                    OrderRow(other.NewRow(), o);
                foreach (Session x in sessions.Values.Where(x => x.MemberId == s.MemberId && x != s).ToList())
                    x.Conn.Send(other);
            }
            foreach (Order o in placed)
                TryFill(o);
        }

        /// <summary>Checks an order and freezes what it needs; 0 when accepted.</summary>
        private static int Place(Order o, out string text)
        {
            text = null;
            Contract c = contracts.FirstOrDefault(x => x.ExchangeId == o.ExchangeId && x.ContractId == o.ContractId);
            if (c == null || !c.Valid || c.Status != 0 || o.ClientId != o.ExchangeId + o.MemberId)
            {
                text = "合约不可交易";
                return 10200;
            }
            if (o.Qtt <= 0 || o.Price < c.Down || o.Price > c.Up || o.Price % Math.Max(1, c.Step) != 0)
            {
                text = "委托价格或数量无效";
                return 10200;
            }
            Rate d = DepositOf(c), f = FeeOf(c, o.Offset == Open ? 1 : o.Type == CloseTodayType ? 3 : 2);
            o.DepositRate = o.Buy ? d.Buy : d.Sell;
            o.DepositRatio = o.Buy ? d.BuyRatio : d.SellRatio;
            o.DepositType = d.Type;
            o.PoundageRate = o.Buy ? f.Buy : f.Sell;
            o.PoundageRatio = o.Buy ? f.BuyRatio : f.SellRatio;
            if (o.Offset == Open)
            {
                if (o.DepositWay)
                {
                    Account a = AccountOf(o.MemberId, o.ExchangeId);
                    long frz = Deposit(o.Price, o.Qtt, o.DepositRate, o.DepositRatio);
                    if (a.Avlb < frz)
                    {
                        text = "资金不足";
                        return 10210;
                    }
                    a.Avlb -= frz;
                    a.FrzOrder += frz;
                }
                else
                {
                    Receipt r = ReceiptOf(o.MemberId, c.GoodsId);
                    if (o.Buy || r.Avlb < o.Qtt)
                    {
                        text = "仓单不足";
                        return 10220;
                    }
                    r.Avlb -= o.Qtt;
                    r.FrzOrder += o.Qtt;
                }
            }
            else
            {
                // A close takes the opposite side's details, the oldest first (or the one named, or today's only).
                List<Detail> ds = details.Where(x => x.ClientId == o.ClientId && x.ContractId == o.ContractId && x.ExchangeId == o.ExchangeId
                    && x.Buy == !o.Buy && x.DepositWay == o.DepositWay && (o.DetailSeq == null || x.Seq == o.DetailSeq)
                    && (o.Type != CloseTodayType || x.DealTime.Date == DateTime.Today)).ToList();
                if (ds.Sum(x => x.Left - x.Frozen) < o.Qtt)
                {
                    text = "持仓不足";
                    return 10206;
                }
                long left = o.Qtt;
                foreach (Detail x in ds)
                {
                    long q = Math.Min(left, x.Left - x.Frozen);
                    if (q <= 0)
                        continue;
                    x.Frozen += q;
                    o.Reserved.Add(new KeyValuePair<Detail, long>(x, q));
                    left -= q;
                    if (left == 0)
                        break;
                }
            }
            o.OrderId = NextId();
            o.State = NotDeal;
            orders.Add(o);
            return 0;
        }

        /// <summary>Fills an open order at the current price when that price has reached its limit.</summary>
        private static void TryFill(Order o)
        {
            long price;
            if (o.State != NotDeal && o.State != PartDealed || !prices.TryGetValue(o.ExchangeId + "\0" + o.ContractId, out price)
                || (o.Buy ? o.Price < price : o.Price > price))
                return;
            Contract c = contracts.First(x => x.ExchangeId == o.ExchangeId && x.ContractId == o.ContractId);
            Account a = AccountOf(o.MemberId, o.ExchangeId);
            List<Deal> made = new List<Deal>();
            DateTime now = DateTime.Now;
            long qtt = o.Left;
            if (o.Offset == Open)
            {
                long dep = 0;
                if (o.DepositWay)
                {
                    long frz = Deposit(o.Price, o.Left, o.DepositRate, o.DepositRatio) - Deposit(o.Price, o.Left - qtt, o.DepositRate, o.DepositRatio);
                    dep = Deposit(price, qtt, o.DepositRate, o.DepositRatio);
                    a.FrzOrder -= frz;
                    a.Avlb += frz - dep;
                    a.Occp += dep;
                }
                else
                {
                    Receipt r = ReceiptOf(o.MemberId, c.GoodsId);
                    r.FrzOrder -= qtt;
                    r.Occp += qtt;
                }
                long fee = Poundage(price, qtt, o.PoundageRate, o.PoundageRatio);
                a.Avlb -= fee;
                a.Poundage += fee;
                Detail d = new Detail
                {
                    Seq = NextId(), ClientId = o.ClientId, ExchangeId = o.ExchangeId, ContractId = o.ContractId, MemberId = o.MemberId,
                    Buy = o.Buy, DepositWay = o.DepositWay, OpenPrice = price, DealQtt = qtt, Left = qtt, DepositRate = o.DepositRate,
                    DepositRatio = o.DepositRatio, Type = o.DepositType, DealTime = now, DeliveryPlace = o.DeliveryPlace
                };
                details.Add(d);
                made.Add(NewDeal(o, d.Seq, price, qtt, dep, o.DepositWay ? 0 : qtt, fee, price * qtt, 0, a.Occp, now));
            }
            else
            {
                foreach (KeyValuePair<Detail, long> p in o.Reserved)
                {
                    Detail d = p.Key;
                    long q = p.Value, dep = DetailDeposit(d, q), fee = Poundage(price, q, o.PoundageRate, o.PoundageRatio);
                    long balance = (d.Buy ? price - d.OpenPrice : d.OpenPrice - price) * q;
                    d.Left -= q;
                    d.Frozen -= q;
                    if (d.Left == 0)
                        details.Remove(d);
                    if (!d.DepositWay)
                    {
                        Receipt r = ReceiptOf(o.MemberId, c.GoodsId);
                        r.Avlb += q;
                        r.Occp -= q;
                    }
                    a.Occp -= dep;
                    a.Avlb += dep + balance - fee;
                    a.CnyBalance += balance;
                    a.Poundage += fee;
                    made.Add(NewDeal(o, d.Seq, price, q, dep, d.DepositWay ? 0 : q, fee, d.OpenPrice * q, balance, a.Occp, now));
                }
                o.Reserved.Clear();
            }
            deals.AddRange(made);
            Message own = Push("953");
            foreach (Deal d in made)
            {
                o.Left -= d.Qtt;
                o.State = o.Left == 0 ? Dealed : PartDealed;
                DealRow(own.NewRow(), d, o);
            }
            foreach (Session x in sessions.Values.Where(x => x.MemberId == o.MemberId).ToList())
                x.Conn.Send(own);
            Console.WriteLine("Gateway server: order {0} {1} {2}×{3} filled at {4}", o.OrderId, o.ContractId, o.Buy ? "buy" : "sell", qtt, price);
        }

        private static Deal NewDeal(Order o, string detailSeq, long price, long qtt, long deposit, long receipt, long fee, long openCost,
            long balance, long depositReal, DateTime time)
        {
            return new Deal
            {
                DealId = NextId(), ExchangeId = o.ExchangeId, ContractId = o.ContractId, ClientId = o.ClientId, DetailSeq = detailSeq,
                OrderId = o.OrderId, DeliveryPlace = o.DeliveryPlace, Buy = o.Buy, DepositWay = o.DepositWay, Offset = o.Offset, Type = o.Type,
                Price = price, Qtt = qtt, Deposit = deposit, Receipt = receipt, Poundage = fee, OpenCost = openCost, Balance = balance,
                DepositReal = depositReal, Time = time
            };
        }

        private static void OnCancel(Session s, Message request)
        {
            Message reply = Packet.CreateResponseMessage(request, 0), bulletin = Push("894");
            foreach (DataRow r in request)
            {
                string orderId = r.GetString("44");
                Order o = orders.FirstOrDefault(x => x.OrderId == orderId && x.MemberId == s.MemberId);
                bool ok = o != null && (o.State == NotDeal || o.State == PartDealed);
                DataRow row = reply.NewRow().SetString("12", orderId).SetInt("93", ok ? 0 : 10230)
                    .SetString("94", ok ? null : "委托不可撤销").SetString("20", Ip).SetString("29", Ip).SetDate("28", DateTime.Now);
                if (!ok)
                    continue;
                Contract c = contracts.First(x => x.ExchangeId == o.ExchangeId && x.ContractId == o.ContractId);
                if (o.Offset != Open)
                    foreach (KeyValuePair<Detail, long> p in o.Reserved)
                        p.Key.Frozen -= p.Value;
                else if (o.DepositWay)
                {
                    Account a = AccountOf(o.MemberId, o.ExchangeId);
                    long frz = Deposit(o.Price, o.Left, o.DepositRate, o.DepositRatio);
                    a.FrzOrder -= frz;
                    a.Avlb += frz;
                }
                else
                {
                    Receipt rc = ReceiptOf(o.MemberId, c.GoodsId);
                    rc.FrzOrder -= o.Left;
                    rc.Avlb += o.Left;
                }
                o.Reserved.Clear();
                o.State = Canceled;
                o.CancelId = NextId();
                o.CancelOperator = s.OperatorId;
                o.CancelTime = DateTime.Now;
                row.SetString("11", o.CancelId).SetLong("15", o.DepositRate).SetBool("16", o.DepositRatio).SetInt("17", o.DepositType)
                    .SetLong("18", o.PoundageRate).SetBool("19", o.PoundageRatio).SetDate("28", o.CancelTime.Value);
                OrderRow(bulletin.NewRow(), o);
            }
            s.Conn.Send(reply);
            if (bulletin.Count > 0)
                foreach (Session x in sessions.Values.Where(x => x.MemberId == s.MemberId).ToList())
                    x.Conn.Send(bulletin);
        }

        // ---- the quotation stand-in's prices ----

        private static void ConnectQuotation(string address)
        {
            string[] a = address.Split(':');
            quotation = new Client { AutoConnect = true };
            quotation.ConnectInited += (s, e) =>
            {
                Message login = Packet.CreateRequestMessage("1001");
                login.NewRow().SetInt("1", 1);
                quotation[e.Data1].Send(login);
            };
            quotation.DataReceived += (s, e) =>
            {
                Message m = e.Data2;
                if (m.Header.GetString("35") != "1006")
                    return;
                m.ParseBody();
                lock (locker)
                {
                    foreach (DataRow row in m)
                        if (row.GetLong("10") > 0)
                            prices[row.GetString("1") + "\0" + row.GetString("2")] = row.GetLong("10");
                    foreach (Order o in orders.Where(o => o.State == NotDeal || o.State == PartDealed).ToList())
                        TryFill(o);
                }
            };
            quotation.Connect(IPAddress.Parse(a[0]), int.Parse(a[1]), null, "1000", null, null, null);
        }
    }
}
