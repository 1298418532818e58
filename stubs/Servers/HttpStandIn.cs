// What the HTTP stand-ins (update, bill, exchange list, arbitrage) share: a listener on 127.0.0.1 that hands each
// request to the thread pool.
using System;
using System.Net;
using System.Threading;

namespace Stubs
{
    internal static class HttpStandIn
    {
        public static void Listen(int port, string prefix, Action<HttpListenerContext> serve)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => serve(context));
                }
            }) { IsBackground = true }.Start();
        }
    }
}
