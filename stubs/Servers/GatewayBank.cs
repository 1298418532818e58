// Stand-in for the bank side of the trade gateway (006 BankFund's messages over the gateway session; the banks
// themselves are not rebuilt). Each member has one bank account (files/bank), a fund password, its signings and
// bound cards, and the transfers made in this run. A deposit moves money from the bank balance to the member's
// available funds (pushed as 540 so the funds page shows it), a withdrawal back (542); both show in the query (110).
//   51 currencies, 190 fund-out time, 107/108/109 fund password verify/change/set,
//   100 request id, 101/102 sign on/off, 103/104 deposit/withdrawal (ABC), 105/106 deposit/withdrawal (new ICBC,
//   JSBANK; 106 also PingAn), 112 (old ICBC) and 119 (PF) withdrawal, 72 deposit or withdrawal (member account),
//   110 transfer query, 111 cancel (only a pending transfer; these settle at once), 92 PingAn signing,
//   121-125 CITIC sign on/off, balance, deposit, withdrawal, 140-148 翼支付 cards, balance, SMS code, transfers,
//   183/184/188 JSBANK sign on/off/change, 185-187 its regions, banks and branches.
// The gateway calls GatewayBank.Handle for every request it doesn't answer itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JALRITIA.Net;

namespace Stubs
{
    internal static class GatewayBank
    {
        /// <summary>Answers a bank message of a signed-in session; false when the message is not a bank one.</summary>
        public static bool Handle(SocketStandard conn, Message request)
        {
            return GatewayServer.OnBank(conn, request);
        }
    }

    internal static partial class GatewayServer
    {
        private class BankAccount
        {
            public long Balance;
            public string Password, AbcClientId, CheckCode, JsAccount;
            public bool CiticSigned;
            public List<string[]> Cards = new List<string[]>();
        }

        private class Transfer
        {
            public long Id, Fund;
            public string MemberId, CurId, Type, State, Remark;
            public DateTime Time;
        }

        private static Dictionary<string, BankAccount> bankAccounts;
        private static readonly List<Transfer> transfers = new List<Transfer>();
        private static List<string[]> bankData;

        private static BankAccount Bank(string memberId)
        {
            if (bankAccounts == null)
            {
                string file = AppDomain.CurrentDomain.BaseDirectory + "bank";
                bankData = File.ReadAllLines(file, Encoding.UTF8).Where(l => !l.StartsWith("#") && l.Contains("|")).Select(l => l.Split('|')).ToList();
                bankAccounts = bankData.Where(f => f[0] == "account").ToDictionary(f => f[1], f => new BankAccount { Balance = L(f[2]), Password = f.Length > 3 ? f[3] : null });
            }
            BankAccount a;
            if (!bankAccounts.TryGetValue(memberId, out a))
                bankAccounts[memberId] = a = new BankAccount();
            return a;
        }

        private static IEnumerable<string[]> BankData(string kind)
        {
            return bankData.Where(f => f[0] == kind);
        }

        internal static bool OnBank(SocketStandard conn, Message request)
        {
            Session s;
            if (!sessions.TryGetValue(conn, out s))
                return false;
            BankAccount bank = Bank(s.MemberId);
            DataRow row = request.IsEmpty ? new DataRow() : request[0];
            Message reply = Packet.CreateResponseMessage(request, 0);
            Message push = null;
            string error = null;
            switch (request.Header.GetString("35"))
            {
                case "51":
                    foreach (string[] c in currencies)
                        reply.NewRow(c.Skip(1).ToArray());
                    break;
                case "190":
                    reply.NewRow().SetString("1", BankData("fundouttime").Select(f => f[1]).FirstOrDefault());
                    break;
                case "107":
                    if (bank.Password == null || bank.Password != row.GetString("1"))
                        error = "资金密码错误";
                    break;
                case "108":
                    if (bank.Password != row.GetString("2"))
                        error = "原密码错误";
                    else
                        bank.Password = row.GetString("1");
                    break;
                case "109":
                    bank.Password = row.GetString("1");
                    break;
                case "100":
                    reply.NewRow().SetString("1", "A" + NextId());
                    break;
                case "101":
                    bank.AbcClientId = "C" + s.MemberId + NextId();
                    reply.NewRow().SetString("1", "0000").SetString("2", "签约成功").SetString("3", bank.AbcClientId);
                    break;
                case "102":
                    if (bank.AbcClientId == null || bank.AbcClientId != row.GetString("5"))
                        error = "该用户未签约";
                    else
                        bank.AbcClientId = null;
                    reply.NewRow().SetString("1", error == null ? "0000" : "9999").SetString("2", error ?? "解约成功");
                    break;
                case "103":
                case "104":
                    if (bank.AbcClientId == null || bank.AbcClientId != row.GetString("5"))
                        error = "该用户未签约";
                    else
                        push = Move(s, bank, null, row.GetLong("3"), request.Header.GetString("35") == "103", row.GetString("6"), out error);
                    if (error != null)
                        reply.NewRow().SetString("9", error);
                    break;
                case "105":
                case "106":
                case "112":
                case "119":
                    push = Move(s, bank, row.GetString("2"), row.GetLong("1"), request.Header.GetString("35") == "105", row.GetString("3"), out error);
                    break;
                case "72":
                    push = Move(s, bank, row.GetString("6"), row.GetLong("5"), row.GetString("16") == "1", row.GetString("7"), out error);
                    break;
                case "124":
                case "125":
                    if (!bank.CiticSigned)
                        error = "该用户未签约";
                    else if (request.Header.GetString("35") == "125" && row.GetString("5") != bank.Password)
                        error = "密码错误";
                    else
                        push = Move(s, bank, null, row.GetLong("4"), request.Header.GetString("35") == "124", row.GetString("7") ?? row.GetString("8"), out error);
                    reply.NewRow().SetString("2", NextId()).SetString("3", error == null ? "0000" : "9999").SetString("4", error);
                    break;
                case "121":
                case "122":
                    if ((request.Header.GetString("35") == "121" ? row.GetString("6") : row.GetString("4")) != bank.Password)
                        error = "密码错误";
                    else
                        bank.CiticSigned = request.Header.GetString("35") == "121";
                    reply.NewRow().SetString("2", NextId()).SetString("3", error == null ? "0000" : "9999").SetString("4", error);
                    break;
                case "123":
                    if (row.GetString("4") != bank.Password)
                        error = "密码错误";
                    else
                        reply.NewRow().SetLong("6", bank.Balance).SetLong("7", bank.Balance).SetLong("8", 0);
                    break;
                case "92":
                    reply.NewRow().SetString("1", s.MemberId).SetString("2", Member(s.MemberId, "3")).SetString("7", Member(s.MemberId, "23"))
                        .SetString("9", Member(s.MemberId, "9"));
                    break;
                case "183":
                case "188":
                    if (request.Header.GetString("35") == "188" && bank.JsAccount == null)
                        error = "该用户未签约";
                    else
                        bank.JsAccount = row.GetString("4");
                    break;
                case "184":
                    if (bank.JsAccount == null)
                        error = "该用户未签约";
                    bank.JsAccount = null;
                    break;
                case "185":
                case "186":
                    foreach (string[] f in BankData(request.Header.GetString("35") == "185" ? "jsregion" : "jsbank"))
                        reply.NewRow(f.Skip(1).ToArray());
                    break;
                case "187":
                    foreach (string[] f in BankData("jsbranch").Where(f => f[3] == row.GetString("1") && f[4] == row.GetString("2")))
                        reply.NewRow(f.Skip(1).ToArray());
                    break;
                case "140":
                    if (bank.Cards.Any(c => c[0] == row.GetString("1")))
                        error = "该卡已绑定";
                    else
                        bank.Cards.Add(new[] { row.GetString("1"), row.GetString("2"), row.GetString("3"), row.GetString("4"), row.GetString("5"), "1", "1" });
                    break;
                case "148":
                    if (bank.Cards.RemoveAll(c => c[0] == row.GetString("1")) == 0)
                        error = "该卡未绑定";
                    break;
                case "145":
                    foreach (string[] c in bank.Cards)
                        reply.NewRow(c);
                    break;
                case "143":
                    foreach (string[] c in bank.Cards)
                        reply.NewRow().SetString("1", c[0]).SetLong("2", bank.Balance);
                    break;
                case "144":
                    if (!bank.Cards.Any(c => c[0] == row.GetString("1")))
                        error = "该卡未绑定";
                    else
                        bank.CheckCode = new Random().Next(100000, 1000000).ToString();
                    // No SMS is sent from here: the six-digit code is only kept on the account and
                    // returned in this reply's text.
                    reply.NewRow().SetString("1", error == null ? "0000" : "9999").SetString("2", error ?? "验证码已发送至绑定手机:" + bank.CheckCode);
                    break;
                case "141":
                case "142":
                    bool isIn = request.Header.GetString("35") == "142";
                    if (!bank.Cards.Any(c => c[0] == row.GetString("1")))
                        error = "该卡未绑定";
                    else if (isIn && (bank.CheckCode == null || bank.CheckCode != row.GetString("3")))
                        error = "验证码错误";
                    else
                        push = Move(s, bank, null, row.GetLong("2"), isIn, row.GetString("4"), out error);
                    bank.CheckCode = isIn ? null : bank.CheckCode;
                    reply.NewRow().SetString("1", error == null ? "0000" : "9999").SetString("2", error);
                    break;
                case "146":
                    foreach (string[] f in BankData("yzfbank").Where(f => f[2].Contains(row.GetString("1") ?? "")))
                        reply.NewRow().SetString("1", f[1]).SetString("2", f[2]).SetString("3", f[3]).SetString("4", f[4]).SetLong("5", L(f[5])).SetLong("6", L(f[6]));
                    break;
                case "147":
                    foreach (string[] f in BankData("yzfregion").Where(f => f[2].Contains(row.GetString("1") ?? "")))
                        reply.NewRow(f.Skip(1).ToArray());
                    break;
                case "110":
                    DateTime start = row["3"] == null ? DateTime.MinValue : row.GetDate("3"), end = row["4"] == null ? DateTime.MaxValue : row.GetDate("4");
                    foreach (Transfer t in transfers.Where(t => t.MemberId == s.MemberId && t.Time >= start && t.Time <= end
                        && (row["1"] == null || t.Type == row.GetString("1")) && (row["2"] == null || t.State == row.GetString("2"))))
                        reply.NewRow().SetLong("1", t.Id).SetDate("2", t.Time).SetString("3", t.CurId).SetLong("4", t.Fund).SetString("5", t.Type)
                            .SetString("6", t.State).SetString("7", t.Remark);
                    break;
                case "111":
                    foreach (DataRow r in request)
                    {
                        Transfer t = transfers.FirstOrDefault(x => x.Id == r.GetLong("1") && x.MemberId == s.MemberId);
                        bool ok = t != null && t.State == "5";
                        if (ok)
                            t.State = "3";
                        else
                            error = "该记录已处理,不能撤销";
                        reply.NewRow().SetLong("1", r.GetLong("1")).SetString("2", ok ? "0" : "1");
                    }
                    break;
                default:
                    return false;
            }
            if (error != null)
                reply.Header.SetInt("749", 1).SetString("750", error);
            s.Conn.Send(reply);
            if (push != null)
                s.Conn.Send(push);
            return true;
        }

        /// <summary>
        /// Moves an amount between the member's bank account and funds, records the transfer and returns the push that
        /// tells the client (540 deposit reviewed, 542 withdrawal reviewed); null with the error when refused.
        /// </summary>
        private static Message Move(Session s, BankAccount bank, string curId, long amount, bool isIn, string remark, out string error)
        {
            Account account = accounts.FirstOrDefault(a => a.MemberId == s.MemberId && (curId == null || a.CurId == curId));
            error = amount <= 0 ? "金额错误" : account == null ? "无此币种资金账户" : isIn && bank.Balance < amount ? "银行余额不足"
                : !isIn && account.Avlb < amount ? "可用资金不足" : null;
            if (error != null)
                return null;
            bank.Balance += isIn ? -amount : amount;
            account.Avlb += isIn ? amount : -amount;
            if (isIn)
                account.Ins += amount;
            else
                account.Outs += amount;
            Transfer t = new Transfer { Id = long.Parse(NextId()), MemberId = s.MemberId, CurId = account.CurId, Fund = amount, Type = isIn ? "1" : "2", State = "0", Remark = remark, Time = DateTime.Now };
            transfers.Add(t);
            Message push = Push(isIn ? "540" : "542");
            DataRow row = push.NewRow().SetLong("1", t.Id).SetString("2", s.MemberId).SetString("3", Member(s.MemberId, "7")).SetString("4", t.Type)
                .SetLong("5", amount).SetString("6", t.CurId).SetString("7", remark);
            if (!isIn)
                row.SetInt("8", 0);
            return push;
        }
    }
}
