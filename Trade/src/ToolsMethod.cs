/*
 * Network helpers. Telnet reports whether a Client connection to an endpoint completes within a
 * timeout. GetAddressFromUrl extracts an IP endpoint from an http URL, returning null when it
 * cannot.
 */
using System;
using System.Net;
using System.Threading;
using JALRITIA.Net;
using JALRITIA;
namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 工具方法
    /// </summary>
    public static class ToolsMethod
    {
        /// <summary>
        /// 测试指定的ip和端口是否可以连接
        /// </summary>
        /// <param name="ip">ip</param>
        /// <param name="port">端口</param>
        /// <param name="timeout">超时时间</param>
        /// <returns></returns>
        public static bool Telnet(IPAddress ip, int port, int timeout)
        {
            bool isConnected = false;
            ManualResetEvent wait = new ManualResetEvent(false);
            Client client;
            try
            {
                client = new Client() { AutoConnect = true };
                client.Connected += (ss, ee) =>
                {
                    (ss as Client).Close();
                    isConnected = true;
                    wait.Set();
                };
                client.Connect(ip, port);

                // A timeout of zero or less is replaced by 5000 ms; WaitOne returns early once the
                // Connected handler signals.
                if (!(timeout > 0))
                    timeout = 5 * 1000;

                wait.WaitOne(timeout);

                if (!client.Closed)
                    client.Close();
            }
            catch (Exception)
            {
            }

            // Only the Connected handler sets isConnected, so a timeout or a caught exception
            // leaves it false.
            return isConnected;
        }

        /// <summary>
        /// 根据url获得ip地址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns> 
        public static IPEndPoint GetAddressFromUrl(string url)
        {
            IPEndPoint endPoint = null;
            try
            {
                string urls = url.Replace("http://", "").Split('/')[0];
                string ip = urls.Split(':')[0];
                string port = urls.Split(':')[1];
                endPoint = new IPEndPoint(IPAddress.Parse(ip), int.Parse(port));
            }
            catch
            { }
            return endPoint;
        }
    }
}
