// Stand-in for the server of the exchange list that the trade client's TradeConfig ExchangeMultiUrl names (005
// ExchangeNetInfo.Load: the exchanges combo and the extra markets of the quotation window) and of each listed exchange's
// contracts URL (004 QuotationControls.AddQuotationMulti), on the bill server's port (127.0.0.1:17005):
//   GET /exchanges/list       files/exchanges without its comment lines: exchangeId|name|contractsUrl|quoteIp:port[,...]|client
//   GET /exchanges/contracts  the contracts of files/contracts as the flat records AddQuotationMulti reads, e.g.
//                             [{"valid":"true","exchangeId":"JYS","contractId":"AG2506",...,"minDiffPrice":100}]
// The other exchange of the stand-in has no servers of its own: it is quoted by the stand-in quotation server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Stubs
{
    internal static class ExchangeListServer
    {
        public static void Start(int port, string exchangesFile, string contractsFile)
        {
            HttpStandIn.Listen(port, "/exchanges/", context => Serve(context, exchangesFile, contractsFile));
            Console.WriteLine("Exchange list: http://127.0.0.1:" + port + "/exchanges/list and /exchanges/contracts");
        }

        private static void Serve(HttpListenerContext context, string exchangesFile, string contractsFile)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string text = null, path = context.Request.Url.AbsolutePath;
                if (path == "/exchanges/list")
                    text = string.Join("\n", File.ReadAllLines(exchangesFile, Encoding.UTF8).Where(l => !l.StartsWith("#")));
                else if (path == "/exchanges/contracts")
                    text = "[" + string.Join(",", File.ReadAllLines(contractsFile, Encoding.UTF8)
                        .Where(l => !l.StartsWith("#")).Select(l => l.Split('|')).Where(f => f.Length >= 11)
                        .Select(f => string.Format("{{\"valid\":\"{0}\",\"exchangeId\":\"{1}\",\"contractId\":\"{2}\",\"contractName\":\"{3}\",\"goodsId\":\"{4}\",\"goodsName\":\"{5}\",\"minDiffPrice\":{6}}}",
                            f[5].Trim() == "1" && f[6].Trim() == "0" ? "true" : "false", f[0].Trim(), f[1].Trim(), f[2].Trim(), f[3].Trim(), f[4].Trim(), f[7].Trim()))) + "]";
                else
                    response.StatusCode = 404;
                Console.WriteLine("exchanges: " + path + " -> " + (text == null ? "404" : text.Length + " characters"));
                if (text != null)
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    response.ContentType = "text/plain; charset=utf-8";
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
            finally
            {
                response.Close();
            }
        }
    }
}
