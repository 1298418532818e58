/*
 * Sends a diagnostic record over UDP when a trade message shows a large delay. The record adds
 * CPU, network, disk and memory readings, round trips to two HTTP endpoints, and host details. The
 * static constructor starts background jobs that fill local and the performance counters, and
 * Report uses whatever is ready. Report writes the opening JSON and the performance section. It
 * then hands the StringBuilder down an asynchronous chain, ReportSpeedTest, ReportSpeedTestFix,
 * ReportSystem and Send, and each step appends its part before Send closes the record and
 * transmits it.
 */
using JALRITIA.Utils;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace JALRITIA.DORVITEC.Trade
{
    public class NetDelay
    {
        public DateTime Now { get; private set; }

        public long BusinessDeal { get; private set; }

        public long Up { get; private set; }

        public long Down { get; private set; }

        public long Delay { get; private set; }

        public long RealDelayTicks { get; private set; }

        public NetDelay(DateTime now, long deal, long up, long down, long delay, long realDelayTicks)
        {
            Now = now;
            BusinessDeal = deal;
            Up = up;
            Down = down;
            Delay = delay;
            RealDelayTicks = realDelayTicks;
        }
    }

    class NetworkReport
    {
        #region || local ||
        private static string local;

        /// <summary>
        /// Both jobs run on thread-pool threads through delegate BeginInvoke, so type
        /// initialization returns at once and Report can run before local or the counters exist;
        /// any exception leaves the field null.
        /// </summary>
        static NetworkReport()
        {
            new Action(() => {
                try
                {
                    string content = null;
                    long delayTicks = 0;
                    if (Request(IP138, ref content, ref delayTicks) && null != content)
                        local = IPAddressFixed(content);
                }
                catch
                {
                }
            }).BeginInvoke(null, null);

            new Action(() =>
            {
                try
                {
                    cpu = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                    ioread = new PerformanceCounter("PhysicalDisk", "Disk Reads/sec", "_Total");
                    iowrite = new PerformanceCounter("PhysicalDisk", "Disk Writes/sec", "_Total");
                    var cat = new PerformanceCounterCategory("Network Interface");
                    // Each non-loopback instance overwrites netup and netdown, so with several
                    // interfaces the last one listed by the category is the one sampled.
                    foreach (var name in cat.GetInstanceNames())
                    {
                        if (name == "MS TCP Loopback interface")
                            continue;
                        netup = new PerformanceCounter("Network Interface", "Bytes Received/sec", name);
                        netdown = new PerformanceCounter("Network Interface", "Bytes Sent/sec", name);
                    }
                }
                catch
                {
                }
            }).BeginInvoke(null, null);
        }
        #endregion

        #region || request ||
        private const string BAIDU = "http://www.baidu.com";

        private const string TRADING_LIVEUPDATE = "http://203.0.113.12:8080";

        private const string IP138 = "http://2017.ip138.com/ic.asp";

        /// <summary>
        /// Reports go out only when the delay is at least 1000 ms, that is 10,000,000 ticks.
        /// </summary>
        private const long MAX_ALLOW_DELAY = 1000 * TimeSpan.TicksPerMillisecond;

        /// <summary>
        /// Minimum gap between reports, measured on the time argument: 10 s, or 100,000,000 ticks.
        /// </summary>
        private const long MIN_REPORT_TIME = 10 * 1000 * TimeSpan.TicksPerMillisecond;

        private static readonly UdpClient client = new UdpClient(0);

        private static IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse("203.0.113.18"), 11311);

        /// <summary>
        /// Measures one full GET, from creating the request to reading the whole body. On success
        /// it returns true with content and elapsed ticks; on any exception it returns false and
        /// leaves both ref arguments as they came in.
        /// </summary>
        private static bool Request(string url, ref string content, ref long delayTicks)
        {
            var st = DateTime.Now.Ticks;
            try
            {
                HttpWebRequest request = WebRequest.Create(new Uri(url)) as HttpWebRequest;
                request.Method = "GET";
                request.ContentLength = 0;
                using (WebResponse response = request.GetResponse())
                {
                    using (var reader = new System.IO.StreamReader(response.GetResponseStream(), Encoding.Default))
                    {
                        content = reader.ReadToEnd();
                        delayTicks = DateTime.Now.Ticks - st;
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        private delegate void Callback();

        /// <summary>
        /// delayTicks starts at long.MaxValue, so a failed request reports MaxValue, which
        /// SpeedTestDelay prints as MAX; content stays null on failure.
        /// </summary>
        private static void RequestAsync(string url, Action<string> contentCallback, Action<long> delayCallback)
        {
            new Callback(() => {
                string content = null;
                long delayTicks = long.MaxValue;
                Request(url, ref content, ref delayTicks);
                if (null != contentCallback) contentCallback(content);
                if (null != delayCallback) delayCallback(delayTicks);
                
            }).BeginInvoke(null, null);
        }

        #region || performance ||
        private const string VERSION = "\"version\":\"1.0\", \"type\":\"Trading-Delay-Report\"";

        private static DateTime last = DateTime.Now;

        private static PerformanceCounter cpu;

        private static PerformanceCounter ioread;

        private static PerformanceCounter iowrite;

        private static PerformanceCounter netup;

        private static PerformanceCounter netdown;
        #endregion

        #endregion

        public static void Report(string userId, DateTime time, long packSeq, long delayTicks, MessageType messageType)
        {
            // Example: a 1,500 ms delay (15,000,000 ticks) passes the first test, but a second one
            // 4 s after the last report is dropped. last is set before building, so the gap counts
            // from attempts even if building throws.
            if(delayTicks < MAX_ALLOW_DELAY || (time - last).Ticks < MIN_REPORT_TIME)
                return;
            last = time;

            try
            {

            
            // The outer object is left open here, and Send appends the closing brace after the
            // later steps add their sections. delay is whole milliseconds by integer division,
            // e.g. 15,234,000 ticks gives 1523ms.
            StringBuilder sb = new StringBuilder()
                .Append("{").Append(VERSION)
                .Append(", \"seq\":").Append(packSeq)
                .Append(", \"userId\":\"").Append(userId).Append("\"")
                .Append(", \"time\":\"").Append(time.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append("\"")
                .Append(", \"delay\":\"").Append((delayTicks / TimeSpan.TicksPerMillisecond)).Append("ms\"")
                .Append(", \"messageType\":\"").Append(messageType).Append("\"")
                .Append(", \"local\":\"").Append(local).Append("\"")
                .Append(", \"performance\":{");                  
            // comma records whether a member is already written inside performance, so a separator
            // goes only between members; memory is written last in every case.
            bool comma = false;
            if(null != cpu)
            {
                    if (comma) sb.Append(", "); else comma = true;
                    // Counters are created once and reused, so each NextValue gives the average
                    // since the previous report's sample; the first sample of a new rate counter
                    // reads 0.
                    sb.Append("\"cpu\":{\"core\":").Append(Environment.ProcessorCount).Append(", \"used\":\"").Append(cpu.NextValue().ToString("N")).Append("%\"}");
            }
            if (null != netup && null != netdown)
            {
                    if (comma) sb.Append(", "); else comma = true;
                    sb.Append("\"network\":{\"up\":\"").Append(ToolUtils.FormatByteSize((long)netup.NextValue(), true)).Append("/s\", \"down\":\"").Append(ToolUtils.FormatByteSize((long)netdown.NextValue(), true)).Append("/s\"}");
            }
            if (null != ioread && null != iowrite)
            {
                    if (comma) sb.Append(", "); else comma = true;
                    sb.Append("\"diskio\":{\"read\":\"").Append(ToolUtils.FormatByteSize((long)ioread.NextValue(), true)).Append("/s\", \"write\":\"").Append(ToolUtils.FormatByteSize((long)iowrite.NextValue(), true)).Append("/s\"}");
            }
            if (comma) sb.Append(", ");
            sb.Append("\"memory\":{\"set\":\"").Append(ToolUtils.FormatByteSize(Process.GetCurrentProcess().WorkingSet64, true)).Append("\", \"used\":\"").Append(ToolUtils.FormatByteSize(Environment.WorkingSet, true)).Append("\"}");
            sb.Append("}");
            new Action<StringBuilder>(ReportSpeedTest).BeginInvoke(sb, null, null);
            }
                catch
            {
            }
        }

        /// <summary>
        /// Runs both probes in parallel. Interlocked.Increment lets exactly one callback, the
        /// second to finish, see 2 and complete the report after both delays are stored.
        /// </summary>
        private static void ReportSpeedTest(StringBuilder sb) {

            int callCount = 0;
            long liveupdateDelay = 0;
            long baiduDelayTicks = 0;

            RequestAsync(TRADING_LIVEUPDATE, null, (delay) => { liveupdateDelay = delay; if (System.Threading.Interlocked.Increment(ref callCount) >= 2) ReportSpeedTestFix(sb, liveupdateDelay, baiduDelayTicks); });
            RequestAsync(BAIDU, null, (delay) => { baiduDelayTicks = delay; if (System.Threading.Interlocked.Increment(ref callCount) >= 2) ReportSpeedTestFix(sb, liveupdateDelay, baiduDelayTicks); });
        }

        private static void ReportSpeedTestFix(StringBuilder sb, long liveupdateDelayTicks, long baiduDelayTicks)
        {
            sb.Append(", \"speedTest\":{")
                .Append("\"local_liveupdate\":\"").Append(SpeedTestDelay(liveupdateDelayTicks)).Append("\"")
                .Append(", \"baidu\":\"").Append(SpeedTestDelay(baiduDelayTicks)).Append("\"")
                .Append("}");

            ReportSystem(sb);

        }

        private static void ReportSystem(StringBuilder sb)
        {
            // Uptime in hours comes from Environment.TickCount, e.g. 7,200,000 ms gives 2.00;
            // TickCount wraps to negative after about 24.9 days. Paths get backslashes doubled, so
            // C:\Work is written as C:\\Work inside the JSON string.
            sb.Append(", \"system\":{")
                .Append("\"version\":\"").Append(Environment.OSVersion).Append("\"")
                .Append(", \"running(hours)\":").Append((Environment.TickCount / 1000d / 60d / 60d).ToString("N"))
                .Append(", \"NetFramework\":\"").Append(Environment.Version).Append("\"")
                .Append(", \"LoginName\":\"").Append(Environment.UserName).Append("\"")
                .Append(", \"UserInteractive\":").Append(Environment.UserInteractive)
                .Append(", \"WorkDir\":\"").Append(Environment.CurrentDirectory.Replace("\\", "\\\\")).Append("\"")
                .Append(", \"SystemDir\":\"").Append(Environment.SystemDirectory.Replace("\\", "\\\\")).Append("\"")
                .Append("}");
            Send(sb);
        }

        private static void Send(StringBuilder sb)
        {
            // The closing brace ends the outer object opened in Report, and CRLF ends the record;
            // exceptions here go nowhere, since no caller calls EndInvoke.
            byte[] bytes = Encoding.UTF8.GetBytes(sb.Append("}\r\n").ToString());
            client.Send(bytes, bytes.Length, endpoint);
        }

        private static string SpeedTestDelay(long ticks)
        {
            // e.g. 1,234,567 ticks gives 123.46ms, with the N format's two decimals and culture
            // separators; long.MaxValue marks a failed request and gives MAX.
            return long.MaxValue != ticks ? (ticks * 1.0 / TimeSpan.TicksPerMillisecond).ToString("N") + "ms" : "MAX";
        }

        /// <summary>
        /// Keeps the text between the last &lt;center&gt; and the last &lt;/center&gt;, then
        /// relabels the two Chinese prefixes.
        /// </summary>
        private static string IPAddressFixed(string content)
        {
            if (string.IsNullOrEmpty(content))
                return string.Empty;
            int vF = content.LastIndexOf("<center>") + 8;
            int vT = content.LastIndexOf("</center>");
            int start = vF >= 0 && vF < content.Length ? vF : 0;
            // Length is capped at what follows vF and floored at zero. For example,
            // <center>ABC</center> gives vF 8, vT 11 and length 3, so ABC, while a missing closing
            // tag gives an empty string.
            int len = vT - vF > content.Length - vF ? content.Length - vF : vT - vF;
            len = len < 0 ? 0 : len;
            content = content.Substring(start, len);
            return content.Replace("您的IP是：", "外网IP:").Replace("来自：", "运营商:");
        }
    }
}
