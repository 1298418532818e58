// Stand-in for the arbitrage plug-in (套利), outside code that the trade client calls through ExtendsCall with the
// "dll,class,method" entries of DORVITEC.ArbitrageConfig.properties. It has only the two members the main window calls:
// Check asks the server at IpPort whether the member may use arbitrage (HTTP GET /arbitrage/check?member=..&operator=..,
// answered "1" or "0" by the stand-in servers), and Show opens a plain window that names what it was asked. It trades nothing.
using System;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;

namespace Arbitrage
{
    public static class ArbitragePlugin
    {
        /// <summary>Answers through the callback, on another thread; a server that can't be reached refuses.</summary>
        public static void Check(string ipPort, string memberId, string operatorId, Action<bool> callback)
        {
            new Thread(() =>
            {
                bool allowed = false;
                try
                {
                    using (WebClient client = new WebClient())
                        allowed = client.DownloadString("http://" + ipPort + "/arbitrage/check?member=" + Uri.EscapeDataString(memberId)
                            + "&operator=" + Uri.EscapeDataString(operatorId)).Trim() == "1";
                }
                catch (WebException)
                {
                }
                callback(allowed);
            }) { IsBackground = true }.Start();
        }

        /// <summary>kind: 1 差值, 2 比值.</summary>
        public static void Show(string ipPort, IWin32Window owner, IUserData data, object sender, object events, int kind)
        {
            Form form = new Form { Text = "套利", Size = new Size(460, 160), StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(8),
                Text = "套利插件的替身 (stand-in for the arbitrage plug-in): it trades nothing.\r\n\r\n"
                    + "kind: " + kind + (kind == 1 ? " 差值" : kind == 2 ? " 比值" : "") + "\r\nmember: " + data.MemberInfo.MemberId
                    + "\r\noperator: " + data.OperatorId + "\r\nserver: " + ipPort
            });
            form.Show(owner);
        }
    }
}
