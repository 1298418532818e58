using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Logs;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// An entry of the exchanges combo: an exchange of this session (ExchangeInfo set) or another
    /// exchange's client, listed by TradeConfig's ExchangeMultiUrl. That list is UTF-8 text, one exchange a line:
    /// exchangeId|displayName|contractsUrl|quoteIp:port[,quoteIp:port...]|client (program path or URL); '#' starts a comment.
    /// </summary>
    class ExchangeNetInfo
    {
        static readonly Logger logger = LoggerManager.GetLogger(typeof(ExchangeNetInfo));

        public int Id { get; private set; }
        public string DisplayName { get; private set; }
        /// <summary>The session's exchange of this id, or null for another exchange's client.</summary>
        public ExchangeInfo ExchangeInfo { get; private set; }
        public string ContractsUrl { get; private set; }
        public IPEndPoint[] QuotationAddresses { get; private set; }
        /// <summary>What Open starts: a program (relative to the program folder) or a URL.</summary>
        public string Client { get; private set; }

        /// <summary>Starts the other exchange's client.</summary>
        public void Open()
        {
            string target = Client;
            if (string.IsNullOrEmpty(target)) return;
            if (!target.Contains("://") && !Path.IsPathRooted(target)) target = Path.Combine(UserConfig.HOME, target);
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// An entry also equals its ExchangeInfo, so the combo can be pointed at an exchange
        /// (exchanges.SelectedItem = datas.ExchangeItems[id]).
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || (obj is ExchangeInfo && obj == ExchangeInfo);
        }

        public override int GetHashCode()
        {
            return ExchangeInfo != null ? ExchangeInfo.GetHashCode() : base.GetHashCode();
        }

        /// <summary>
        /// Gives the session's exchanges at once. With a url the list is read on another thread, and when it
        /// names or adds exchanges they are given again, followed by the other exchanges of the list.
        /// </summary>
        public static void Load(Datas datas, string url, Action<ExchangeNetInfo[]> callback)
        {
            List<ExchangeNetInfo> list = new List<ExchangeNetInfo>();
            foreach (ExchangeInfo e in datas.ExchangeItems.Exchanges ?? new ExchangeInfo[0])
                list.Add(new ExchangeNetInfo() { Id = list.Count, DisplayName = e.Name, ExchangeInfo = e, QuotationAddresses = new IPEndPoint[0] });
            callback(list.ToArray());
            if (string.IsNullOrEmpty(url))
                return;
            new Thread(() =>
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Timeout = 5000;
                    string text;
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        text = reader.ReadToEnd();
                    bool changed = false;
                    foreach (string raw in text.Split('\n'))
                    {
                        string line = raw.Trim();
                        if (line.Length == 0 || line.StartsWith("#")) continue;
                        string[] f = line.Split('|');
                        changed = true;
                        ExchangeInfo local = datas.ExchangeItems[f[0]];
                        ExchangeNetInfo known = list.Find(x => x.ExchangeInfo != null && x.ExchangeInfo == local);
                        if (known != null)
                        {
                            known.DisplayName = f[1];
                            continue;
                        }
                        List<IPEndPoint> addrs = new List<IPEndPoint>();
                        foreach (string a in f[3].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] ipp = a.Trim().Split(':');
                            addrs.Add(new IPEndPoint(IPAddress.Parse(ipp[0]), int.Parse(ipp[1])));
                        }
                        list.Add(new ExchangeNetInfo() { Id = list.Count, DisplayName = f[1], ContractsUrl = f[2], QuotationAddresses = addrs.ToArray(), Client = f.Length > 4 ? f[4].Trim() : null });
                    }
                    if (changed) callback(list.ToArray());
                }
                catch (Exception ex)
                {
                    logger.Error("ExchangeMultiUrl " + url + ": " + ex.Message, ex);
                }
            }) { IsBackground = true, Name = "ExchangeNetInfo.Load" }.Start();
        }
    }
}
