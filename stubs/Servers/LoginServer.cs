// Stand-in for the login server that Login (002) and the trade client's re-login and password change talk to
// (JALRITIA.Net on 127.0.0.1:17002, the address in Login's <locale>/Login files). Messages (header 35):
//   3  captcha: draws a random code into a PNG (row 1 = Base64) and keeps the code for the connection
//   2  login: row 1 user, 2 password, 3 captcha ("#1#" = the trade client's re-login); checks them against
//      the users file (lines "user password operatorId memberId [lastOpenDay]"), answers a ticket and the gateway address
//      (749 = 10001 wrong captcha, 10002 wrong user or password; row 1 the text); pushes 12 first, but not
//      to a re-login, whose connection ends with the first message it receives
//   12 quotation address: row 1 ip, 2 port
//   10 change password: row 1 ticket, 2 operatorId, 3 old, 4 new (749 = 10260 old password wrong, 10261 bad ticket,
//      10265 new password empty or with a space)
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using JALRITIA.Net;

namespace Stubs
{
    internal static class LoginServer
    {
        private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        private static readonly Random random = new Random();

        /// <summary>Issued tickets: ticket → user id.</summary>
        internal static readonly ConcurrentDictionary<string, string> Tickets = new ConcurrentDictionary<string, string>();

        public static void Start(int port, string usersFile, string gateway, string quotation)
        {
            string[] gw = gateway.Split(':'), qt = quotation.Split(':');
            Listener server = new Listener(IPAddress.Loopback, port);
            server.DataReceived += (s, e) =>
            {
                SocketStandard conn = e.Data1;
                Message request = e.Data2;
                DataRow row = request.IsEmpty ? new DataRow() : request[0];
                switch (request.Header.GetString("35"))
                {
                    case "3":
                        string code;
                        lock (random)
                            code = new string(Enumerable.Range(0, 4).Select(i => Chars[random.Next(Chars.Length)]).ToArray());
                        conn.ActionAttr = code;
                        Message captcha = Packet.CreateResponseMessage(request, 0);
                        captcha.NewRow().SetString("1", Convert.ToBase64String(Captcha(code)));
                        conn.Send(captcha);
                        break;
                    case "2":
                        string expected = conn.ActionAttr as string, verCode = row.GetString("3");
                        conn.ActionAttr = null;
                        string[] user = FindUser(usersFile, row.GetString("1"));
                        int result = verCode != "#1#" && (expected == null || !expected.Equals(verCode, StringComparison.OrdinalIgnoreCase)) ? 10001
                            : user == null || user[1] != row.GetString("2") ? 10002 : 0;
                        if (result != 0)
                        {
                            Message error = Packet.CreateResponseMessage(request, result);
                            error.NewRow().SetString("1", result == 10001 ? "请重新输入验证码" : "请检查用户名和密码");
                            conn.Send(error);
                            break;
                        }
                        if (verCode != "#1#")
                        {
                            Message address = Packet.CreateRequestMessage("12");
                            address.Header.SetInt("749", 0);
                            address.NewRow().SetString("1", qt[0]).SetString("2", qt[1]);
                            conn.Send(address);
                        }
                        string ticket = Guid.NewGuid().ToString("N");
                        Tickets[ticket] = user[0];
                        Message reply = Packet.CreateResponseMessage(request, 0);
                        reply.Header.SetString("49", user[3]);
                        reply.NewRow().SetString("1", ticket).SetString("2", user[2]).SetString("3", gw[0]).SetString("4", gw[1])
                            .SetString("5", DateTime.Today.ToString("yyyyMMdd")).SetString("6", user.Length > 4 ? user[4] : "");
                        conn.Send(reply);
                        Console.WriteLine("Login server: " + user[0] + " logged in");
                        break;
                    case "12":
                        Message quote = Packet.CreateResponseMessage(request, 0);
                        quote.NewRow().SetString("1", qt[0]).SetString("2", qt[1]);
                        conn.Send(quote);
                        break;
                    case "10":
                        conn.Send(Packet.CreateResponseMessage(request, ChangePassword(usersFile, row)));
                        break;
                }
            };
            server.Start();
            Console.WriteLine("Login server: 127.0.0.1:" + port + ", users in " + usersFile);
        }

        private static string[] FindUser(string usersFile, string userId)
        {
            lock (Tickets)
                return File.ReadAllLines(usersFile).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .FirstOrDefault(u => u.Length >= 4 && u[0] == userId);
        }

        private static int ChangePassword(string usersFile, DataRow row)
        {
            string userId;
            string[] user = Tickets.TryGetValue(row.GetString("1") ?? "", out userId) ? FindUser(usersFile, userId) : null;
            if (user == null || user[2] != row.GetString("2"))
                return 10261;
            if (user[1] != row.GetString("3"))
                return 10260;
            if (string.IsNullOrEmpty(row.GetString("4")) || row.GetString("4").Contains(" "))
                return 10265;
            lock (Tickets)
                File.WriteAllLines(usersFile, File.ReadAllLines(usersFile).Select(l =>
                    l.Split(' ')[0] == userId ? string.Join(" ", new[] { userId, row.GetString("4") }.Concat(user.Skip(2))) : l));
            return 0;
        }

        /// <summary>The code drawn on a 90×30 PNG with some noise lines.</summary>
        private static byte[] Captcha(string code)
        {
            using (Bitmap bitmap = new Bitmap(90, 30))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericMonospace, 16, FontStyle.Bold))
            using (MemoryStream stream = new MemoryStream())
            {
                g.Clear(Color.WhiteSmoke);
                lock (random)
                {
                    for (int i = 0; i < 6; i++)
                        g.DrawLine(Pens.Silver, random.Next(90), random.Next(30), random.Next(90), random.Next(30));
                    for (int i = 0; i < code.Length; i++)
                        g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 6 + i * 20, random.Next(2, 6));
                }
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
