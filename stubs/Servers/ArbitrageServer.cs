// Stand-in for the arbitrage server that the arbitrage plug-in asks (IpPort of 005's DORVITEC.ArbitrageConfig.properties,
// 127.0.0.1:17006), for its stand-in stubs/Arbitrage:
//   GET /arbitrage/check?member=..&operator=..   "1" when files/arbitrage allows the member, else "0"
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Stubs
{
    internal static class ArbitrageServer
    {
        public static void Start(int port, string membersFile)
        {
            HttpStandIn.Listen(port, "/arbitrage/", context => Serve(context, membersFile));
            Console.WriteLine("Arbitrage server: http://127.0.0.1:" + port + "/arbitrage/check");
        }

        private static void Serve(HttpListenerContext context, string membersFile)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string member = context.Request.QueryString["member"];
                if (context.Request.Url.AbsolutePath != "/arbitrage/check" || member == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                bool allowed = File.ReadAllLines(membersFile, Encoding.UTF8).Where(l => !l.StartsWith("#"))
                    .Select(l => l.Split('|')).Any(f => f.Length >= 2 && f[0].Trim() == member && f[1].Trim() == "1");
                Console.WriteLine("arbitrage: member " + member + " operator " + context.Request.QueryString["operator"] + " -> " + (allowed ? "allowed" : "refused"));
                byte[] data = Encoding.UTF8.GetBytes(allowed ? "1" : "0");
                response.ContentType = "text/plain; charset=utf-8";
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
            }
            finally
            {
                response.Close();
            }
        }
    }
}
