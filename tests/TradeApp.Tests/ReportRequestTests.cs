/*
 * Serves /bill/ on a free loopback port from a background thread and answers each request with a
 * fixed HTML page whose status depends on the request body. It then calls Program's private static
 * RequestReport through reflection twice: once with a body the server answers with 200, and once
 * with a body it answers with 404.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using JALRITIA.DORVITEC.Trade;
using Xunit;

namespace TradeApp.Tests
{
    public class ReportRequestTests
    {
        /// <summary>
        /// Program's start-up report request: a served report is saved and shown; a missing one (404) fails the
        /// download but still lets the main window open.
        /// </summary>
        [Fact]
        public void AMissingReportStillOpensTheMainWindowAndAServedOneIsSaved()
        {
            // Binding a TcpListener to port 0 and then stopping it yields a port that was free a
            // moment earlier, which the HttpListener prefix then uses.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/bill/download", body = null;
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/bill/");
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        // The body is kept so the test can check what the request carried.
                        body = new StreamReader(c.Request.InputStream).ReadToEnd();
                        // The status is 200 only when the body holds the digits found in the first
                        // request's path. The second request's path lacks them, so it gets 404
                        // along with the same page.
                        c.Response.StatusCode = body.Contains("20240614") ? 200 : 404;
                        byte[] page = Encoding.UTF8.GetBytes("<html>KX</html>");
                        c.Response.OutputStream.Write(page, 0, page.Length);
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
            }) { IsBackground = true }.Start();
            try
            {
                MethodInfo request = typeof(MainForm).Assembly.GetType("JALRITIA.DORVITEC.Trade.Program")
                    .GetMethod("RequestReport", BindingFlags.Static | BindingFlags.NonPublic);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");

                // The fourth slot is written back by the call and is read after it returns.
                object[] args = { url, Encoding.UTF8.GetBytes("path=M1%2F2024%2F06%2F14%2FM1_20240614_KX.html"), file, null };
                Assert.True((bool)request.Invoke(null, args));
                Assert.True((bool)args[3]);
                Assert.Equal("<html>KX</html>", File.ReadAllText(file));
                Assert.Contains("M1_20240614_KX.html", body);
                File.Delete(file);

                args = new object[] { url, Encoding.UTF8.GetBytes("path=M1%2F2024%2F06%2F12%2FM1_20240612_KX.html"), file, null };
                Assert.False((bool)request.Invoke(null, args));
                // The fourth argument comes back true even when the download fails.
                Assert.True((bool)args[3]);
            }
            finally
            {
                // Stopping the listener makes the pending GetContext throw, and the thread catches
                // that and ends.
                server.Stop();
            }
        }
    }
}
