// Part of the stand-in trade gateway (GatewayServer.cs): the requests of the trade client's pages besides orders and
// cancels, answered from the member's state kept here:
//   91 server time (row 3); 51 currency list (rows 1 curId, 2 name)
//   137 listed offers: the open orders of all members matching goods, contract, price and side (group 104, 99 start, 100 limit)
//   135 spot-in query: the member's positions with their spot quantities (group 104); 139 converts position quantity to
//   spot delivery (matched at once), 138 imports matched quantity as spot bills; both push the changes as 151
//   (749 = 10206 when there is not enough)
//   149 count of members with automatic spot settings (1 count, 2 limit); 150 sets them (read again as 53's 102-104)
//   88 lock position for delivery, 89 its query (1 contract, 2 applied, 3 locked), 90 the auto-close setting (53's 101)
//   126 adjustment reserve query: the fund, per adjustment type the part the saved plan reserves;
//   127 adjust / 128 save / 129 delete the plan
//   161 financing allotment query (1 member, 2 rate, 3 available, 4 amount, 5 type); 162 sets rate and type
// Other types are answered 749 = 10001 with the text in 750.
using System;
using System.Collections.Generic;
using System.Linq;
using JALRITIA.Net;

namespace Stubs
{
    internal static partial class GatewayServer
    {
        private class Spot
        {
            public long Total, Frz, Delivery, Match;
        }

        private static readonly Dictionary<string, Spot> spots = new Dictionary<string, Spot>();
        private static readonly Dictionary<string, long> locks = new Dictionary<string, long>();
        private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private static readonly Dictionary<string, DataRow> plans = new Dictionary<string, DataRow>();

        private static void OnRequest(Session s, Message request)
        {
            string type = request.Header.GetString("35"), exchangeId = request.Header.GetString("207");
            DataRow row = request.IsEmpty ? new DataRow() : request[0];
            Message reply = Packet.CreateResponseMessage(request, 0);
            switch (type)
            {
                case "91":
                    reply.NewRow().SetDate("3", DateTime.Now);
                    break;
                case "51":
                    foreach (string[] c in currencies)
                        reply.NewRow().SetString("1", c[1]).SetString("2", c[2]);
                    break;
                case "137":
                    {
                        DataGroup group = new DataGroup();
                        var offers = orders.Where(o => (o.State == NotDeal || o.State == PartDealed) && o.Offset == Open
                            && (exchangeId == null || o.ExchangeId == exchangeId)
                            && (row.GetString("1") == null || contracts.Any(c => c.ContractId == o.ContractId && c.GoodsId == row.GetString("1")))
                            && (row.GetString("2") == null || o.ContractId == row.GetString("2"))
                            && (row["3"] == null || o.Price == row.GetLong("3"))
                            && (row["4"] == null || o.Buy == row.GetBool("4")));
                        foreach (Order o in Page(offers, row))
                            group.NewRow().SetString("1", o.OrderId).SetString("2", o.ClientId).SetString("3", o.ContractId).SetBool("4", o.Buy)
                                .SetBool("5", o.DepositWay).SetLong("6", o.Price).SetString("7", o.ExchangeId).SetLong("8", o.Left)
                                .SetString("9", o.DeliveryPlace).SetDate("10", o.Time);
                        reply.NewRow().SetGroup("104", group);
                    }
                    break;
                case "135":
                    {
                        DataGroup group = new DataGroup();
                        var positions = details.Where(d => d.MemberId == s.MemberId && (row.GetString("2") == null || d.ContractId == row.GetString("2"))
                                && (row["3"] == null || d.Buy == row.GetBool("3")) && (row["4"] == null || d.DepositWay == row.GetBool("4")))
                            .GroupBy(d => SpotKey(s.MemberId, d.ContractId, d.Buy, d.DepositWay));
                        foreach (var g in Page(positions, row))
                        {
                            Detail d = g.First();
                            Spot spot = SpotOf(g.Key);
                            group.NewRow().SetString("1", s.MemberId).SetString("2", d.ContractId).SetBool("3", d.Buy).SetBool("4", d.DepositWay)
                                .SetLong("5", spot.Match).SetLong("6", spot.Total - spot.Frz).SetLong("7", spot.Total).SetLong("8", spot.Frz);
                        }
                        reply.NewRow().SetGroup("104", group);
                    }
                    break;
                case "138":
                case "139":
                    {
                        bool buy = row.GetBool(type == "138" ? "3" : "4"), way = row.GetBool(type == "138" ? "4" : "5");
                        long qtt = row.GetLong(type == "138" ? "5" : "6");
                        string key = SpotKey(s.MemberId, row.GetString("2"), buy, way);
                        Spot spot = SpotOf(key);
                        long held = details.Where(d => SpotKey(d.MemberId, d.ContractId, d.Buy, d.DepositWay) == key).Sum(d => d.Left - d.Frozen);
                        bool ok = qtt > 0 && (type == "138" ? spot.Match >= qtt : held - spot.Delivery >= qtt);
                        if (!ok)
                        {
                            reply = Failure(request, 10206, "持仓不足");
                            break;
                        }
                        long sign = type == "138" ? 0 : 1, import = type == "138" ? qtt : 0;
                        spot.Delivery += sign * qtt;
                        spot.Match += sign * qtt - import;
                        spot.Total += import;
                        // 151 carries the changes, which the client adds to the position (8 available, 9 delivery,
                        // 10 matched, 11 total, 12 spot available, 13 frozen).
                        Message push = Push("151");
                        push.NewRow().SetString("1", s.MemberId).SetString("2", exchangeId + s.MemberId).SetString("3", s.MemberId)
                            .SetString("4", row.GetString("2")).SetBool("5", buy).SetBool("6", way).SetString("7", exchangeId)
                            .SetLong("8", -sign * qtt).SetLong("9", sign * qtt).SetLong("10", sign * qtt - import).SetLong("11", import)
                            .SetLong("12", import).SetLong("13", 0);
                        s.Conn.Send(reply);
                        s.Conn.Send(push);
                        return;
                    }
                    break;
                case "149":
                    reply.NewRow().SetInt("1", settings.Where(p => p.Value == "1" && new[] { "|102", "|103", "|104" }.Any(p.Key.EndsWith))
                        .Select(p => p.Key.Split('|')[0]).Distinct().Count()).SetInt("2", 100);
                    break;
                case "150":
                    settings[s.MemberId + "|102"] = row.GetBool("2") ? "1" : "0";
                    settings[s.MemberId + "|103"] = row.GetBool("3") ? "1" : "0";
                    settings[s.MemberId + "|104"] = row.GetBool("4") ? "1" : "0";
                    break;
                case "88":
                    {
                        string key = s.MemberId + "|" + row.GetString("1");
                        long qtt = row.GetLong("2"), held = details.Where(d => d.MemberId == s.MemberId && d.ContractId == row.GetString("1")).Sum(d => d.Left);
                        long applied;
                        locks.TryGetValue(key, out applied);
                        if (qtt <= 0 || applied + qtt > held)
                            reply = Failure(request, 10206, "持仓不足");
                        else
                            locks[key] = applied + qtt;
                    }
                    break;
                case "89":
                    foreach (var l in locks.Where(l => l.Key.StartsWith(s.MemberId + "|")))
                        reply.NewRow().SetString("1", l.Key.Substring(s.MemberId.Length + 1)).SetLong("2", l.Value).SetLong("3", 0);
                    break;
                case "90":
                    settings[s.MemberId + "|101"] = row.GetBool("1") ? "1" : "0";
                    reply.NewRow().SetBool("1", row.GetBool("1"));
                    break;
                case "126":
                    foreach (Account a in accounts.Where(a => a.MemberId == (row.GetString("1") ?? s.MemberId) && (row.GetString("2") == null || a.CurId == row.GetString("2"))))
                    {
                        DataRow plan;
                        plans.TryGetValue(a.MemberId + "|" + a.CurId, out plan);
                        bool total = plan != null && plan.GetBool("3");
                        // One detail row per adjustment type of the 126 layout (0 Asia1St .. 8 SpotFrz): the part of
                        // the fund the plan's rate (ten-thousandths) reserves for it, and what is left of the fund.
                        DataGroup detail = new DataGroup();
                        long used = total ? a.Avlb * plan.GetLong("4") / 10000 : 0;
                        for (int t = 0; t <= 8; t++)
                        {
                            DataGroup rates = plan == null || total ? null : plan.GetGroup("5");
                            DataRow p = rates == null ? null : rates.Cast<DataRow>().FirstOrDefault(x => x.GetInt("1") == t);
                            long rate = p == null ? 0 : p.GetLong("2"), amount = a.Avlb * rate / 10000;
                            used += amount;
                            detail.NewRow().SetInt("1", t).SetLong("2", amount).SetLong("3", a.Avlb - amount).SetLong("4", rate);
                        }
                        DataRow r = reply.NewRow().SetString("1", a.MemberId).SetString("2", Member(a.MemberId, "3")).SetString("3", a.CurId)
                            .SetLong("5", a.Avlb).SetLong("6", a.Avlb - used).SetGroup("8", detail);
                        if (plan != null)
                            r.SetString("4", plan.GetString("3")).SetString("7", plan.GetString("4")).SetString("9", plan.GetString("6"));
                    }
                    break;
                case "127":
                case "128":
                    if (type == "128")
                        row.SetBool("6", true);
                    plans[(row.GetString("1") ?? s.MemberId) + "|" + row.GetString("2")] = row;
                    break;
                case "129":
                    plans.Remove((row.GetString("1") ?? s.MemberId) + "|" + row.GetString("2"));
                    break;
                case "161":
                    {
                        string memberId = row.GetString("1") ?? s.MemberId;
                        Account a = accounts.FirstOrDefault(x => x.MemberId == memberId);
                        string rate, kind;
                        settings.TryGetValue(memberId + "|rate", out rate);
                        settings.TryGetValue(memberId + "|financing", out kind);
                        reply.NewRow().SetString("1", memberId).SetString("2", rate ?? "0").SetLong("3", a == null ? 0 : a.Avlb)
                            .SetLong("4", a == null ? 0 : a.Avlb).SetString("5", kind ?? "0");
                    }
                    break;
                case "162":
                    settings[(row.GetString("1") ?? s.MemberId) + "|rate"] = row.GetLong("2").ToString();
                    settings[(row.GetString("1") ?? s.MemberId) + "|financing"] = row.GetString("3");
                    break;
                default:
                    reply = Failure(request, 10001, "网关不支持该请求");
                    break;
            }
            s.Conn.Send(reply);
        }

        private static Message Failure(Message request, int code, string text)
        {
            Message reply = Packet.CreateResponseMessage(request, code);
            reply.Header.SetString("750", text);
            return reply;
        }

        private static IEnumerable<T> Page<T>(IEnumerable<T> items, DataRow row)
        {
            int limit = row.GetInt("100");
            return items.Skip(Math.Max(0, row.GetInt("99"))).Take(limit > 0 ? limit : int.MaxValue);
        }

        private static string SpotKey(string memberId, string contractId, bool buy, bool depositWay)
        {
            return memberId + "|" + contractId + "|" + buy + "|" + depositWay;
        }

        private static Spot SpotOf(string key)
        {
            Spot spot;
            if (!spots.TryGetValue(key, out spot))
                spots[key] = spot = new Spot();
            return spot;
        }

        /// <summary>A member's setting changed through 90 or 150, else the member file's value.</summary>
        private static string Setting(string memberId, string tag)
        {
            string value;
            return settings.TryGetValue(memberId + "|" + tag, out value) ? value : null;
        }
    }
}
