/*
 * Runs the settings pages against a real Datas connected to two loopback Listeners. Answer replies
 * to the gateway's requests and records each one by type, and Sent waits for a request and takes
 * it. The constructor waits until the login pushes have filled MemberInfo and exchange 001 before
 * any page opens. A WinForms timer closes each message box a page shows and keeps its text in
 * shown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.Net;
using Xunit;
using Message = JALRITIA.Net.Message;

// The pages share the process's open windows and message boxes, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pages.Tests
{
    /// <summary>
    /// The settings tabs and the funds allocation window against a logged-in Datas: a loopback
    /// gateway that answers the pages' requests, and a loopback authentication server for the
    /// password change (old password "old"). Message boxes the pages show are closed and kept.
    /// </summary>
    public class SettingsPagesTests : IDisposable
    {
        /// <summary>
        /// Both listeners bind port 0; Datas is given the ports the system picked.
        /// </summary>
        private readonly Listener gateway = new Listener(IPAddress.Loopback, 0), auth = new Listener(IPAddress.Loopback, 0);
        /// <summary>
        /// Keyed by message type, so a second request of the same type replaces the first until
        /// Sent removes it.
        /// </summary>
        private readonly ConcurrentDictionary<string, Message> requests = new ConcurrentDictionary<string, Message>();
        private readonly string user = "s" + Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly Datas datas;
        private readonly Form host = new Form();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so it only closes boxes while messages are
        /// being pumped, for example inside a modal box's own loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 20 };
        private string shown;

        /// <summary>
        /// Builds a one-row request message for the gateway to push, as opposed to a reply.
        /// </summary>
        private static Message Push(string type, Action<DataRow> row)
        {
            Message m = Packet.CreateRequestMessage(type);
            row(m.NewRow());
            return m;
        }

        public SettingsPagesTests()
        {
            gateway.DataReceived += (s, e) => Answer(e.Data1, e.Data2);
            // The reply code is 0 only when field "3" of the first row is "old"; any other value
            // gets 10260.
            auth.DataReceived += (s, e) => e.Data1.Send(Packet.CreateResponseMessage(e.Data2, e.Data2[0].GetString("3") == "old" ? 0 : 10260));
            gateway.Start();
            auth.Start();
            datas = new Datas("ticket", user, "pw", 7, IPAddress.Loopback, gateway.Port, Language.zh_CN, "1", IPAddress.Loopback, auth.Port);
            datas.BoxMessaged += m => { };
            datas.DataIniting += (s, e) => { };
            datas.Connect();
            // SpinUntil waits up to 10 seconds for the pushes sent in answer to type "4".
            Assert.True(SpinWait.SpinUntil(() => datas.MemberInfo != null && datas.ExchangeItems["001"] != null, 10000));
            datas.LocalExchange = datas.ExchangeItems["001"];
            closer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Name == "MessageBox"); // the innermost of nested boxes first
                if (box == null) return;
                // The texts of all controls in the box are joined with '|', so the asserts can
                // search the whole box.
                shown = string.Join("|", Descendants(box).Select(c => c.Text));
                box.Close();
            };
            closer.Start();
            host.Show();
        }

        private void Answer(SocketStandard conn, Message request)
        {
            string type = request.Header.GetString("35");
            // Stored before the reply goes out, so a test that waits in Sent sees the request no
            // later than its answer.
            requests[type] = request;
            Message reply = Packet.CreateResponseMessage(request, 0);
            switch (type)
            {
                case "4":
                    // The reply goes first, then the member (53) and exchange (52) pushes. The
                    // early return keeps the reply from being sent twice.
                    reply.NewRow().SetString("1", "7").SetString("2", "M1");
                    conn.Send(reply);
                    var clients = new DataGroup();
                    clients.NewRow().SetString("1", "001M1");
                    conn.Send(Push("53", r => r.SetString("1", "M1").SetString("3", "测试会员").SetGroup("38", clients).SetBool("102", true).SetBool("103", false).SetBool("104", false)));
                    conn.Send(Push("52", r => r.SetString("1", "001").SetString("2", "E").SetString("3", "086")));
                    return;
                case "149":
                    // The page shows these as "3 / 上限 10".
                    reply.NewRow().SetInt("1", 3).SetInt("2", 10);
                    break;
                case "126":
                    var detail = new DataGroup();
                    detail.NewRow().SetInt("1", 0).SetLong("2", 5000).SetLong("3", 2000).SetLong("4", 2500);
                    reply.NewRow().SetString("1", "M1").SetString("3", "086").SetBool("4", false).SetLong("5", 9000).SetLong("6", 4000).SetGroup("8", detail).SetBool("9", true);
                    break;
                case "161":
                    reply.NewRow().SetString("1", "M1").SetLong("2", 1000).SetLong("3", 7000).SetLong("4", 1000).SetString("5", "F1");
                    break;
            }
            // Types with no case get an empty reply with code 0.
            conn.Send(reply);
        }

        public void Dispose()
        {
            // The closer outlives the host: a reply still queued may show its box while the host goes.
            datas.Close();
            host.Dispose();
            closer.Dispose();
            gateway.Stop();
            auth.Stop();
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            // Lists each control before its own children, recursively, through every level.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        private T Open<T>(T page) where T : Control
        {
            host.Controls.Add(page);
            // The page is added to the host first so it has a parent when FireActive runs.
            TradeControl.FireActive(page, host, datas, datas, new ControlEvents());
            return page;
        }

        private static T Find<T>(Control page, string name) where T : Control
        {
            // Searches all levels and takes the first match; if no control has that name, the
            // indexing throws.
            return (T)page.Controls.Find(name, true)[0];
        }

        private Message Sent(string type)
        {
            Message m = null;
            // Pumps messages until a request of this type arrives, and removes it so a later call
            // waits for a new one.
            Assert.True(TradeGateway.Pump(() => requests.TryRemove(type, out m)));
            return m;
        }

        [Fact]
        public void MemberInfoPageShowsTheMember()
        {
            var page = Open(new MemberInfoPage());
            Assert.Contains(Descendants(page), c => c.Text == "测试会员");
        }

        [Fact]
        public void PasswordPageRaisesSuccessOnlyWhenTheServerAcceptsTheChange()
        {
            var page = Open(new PasswordPage());
            int changed = 0;
            page.PasswordChangedSuccess += (s, e) => changed++;
            Button ok = Find<Button>(page, "okButton");
            Find<TextBox>(page, "newPassword").Text = "n1";
            Find<TextBox>(page, "confirmPassword").Text = "n2";
            Find<TextBox>(page, "oldPassword").Text = "bad";
            ok.PerformClick();
            // The box is modal, and the closer fires inside its loop, so shown is already set when
            // PerformClick returns. The mismatch is caught before any request is sent.
            Assert.Contains("不一致", shown);

            Find<TextBox>(page, "confirmPassword").Text = "n1";
            ok.PerformClick();
            // Waits until the server's refusal has been shown and the button is enabled again.
            Assert.True(TradeGateway.Pump(() => ok.Enabled && shown.Contains("原密码错误")));
            Assert.Equal(0, changed);

            Find<TextBox>(page, "oldPassword").Text = "old";
            ok.PerformClick();
            Assert.True(TradeGateway.Pump(() => changed == 1));
            // After a successful change the new password box is cleared.
            Assert.Equal("", Find<TextBox>(page, "newPassword").Text);
        }

        [Fact]
        public void PasswordPageKeepsTheReminderPeriod()
        {
            Find<ComboBox>(Open(new PasswordPage()), "remind").SelectedIndex = (int)PasswordRemind.PerDay;
            // A second new page shows the period chosen on the first, so the choice is stored at
            // once.
            Assert.Equal((int)PasswordRemind.PerDay, Find<ComboBox>(Open(new PasswordPage()), "remind").SelectedIndex);
        }

        [Fact]
        public void UserSetPageSavesOptionsAndRaisesThePositionTabSwitches()
        {
            var page = Open(new UserSetPage());
            bool? position = null, net = null;
            page.IsShowPositionChanged += (s, e) => position = e.Data;
            page.IsShowPositionNetChanged += (s, e) => net = e.Data;
            Find<CheckBox>(page, "IsCheckOnOrder").Checked = false;
            Find<CheckBox>(page, "IsShowPosition").Checked = false;
            Find<CheckBox>(page, "IsShowPositionNet").Checked = true;
            // The option is saved as soon as the check box changes, with no save button.
            Assert.False(UserSetData.GetUserSet(user).IsCheckOnOrder);
            Assert.False(position);
            Assert.True(net);
        }

        [Fact]
        public void SpotAutoPageSendsTheThreeSwitchesAndShowsTheCount()
        {
            var page = Open(new SpotAutoPage());
            // Opening the page sends a type 149 request.
            Sent("149");
            Assert.True(TradeGateway.Pump(() => Find<Label>(page, "count").Text.Contains("3 / 上限 10")));
            Assert.True(Find<CheckBox>(page, "spotOut").Checked);
            Find<CheckBox>(page, "spotIn").Checked = true;
            Find<Button>(page, "saveButton").PerformClick();
            DataRow row = Sent("150")[0];
            Assert.Equal("M1", row.GetString("1"));
            // Fields 2 to 4 of the 150 request are true, false, true; spotIn was just checked.
            Assert.True(row.GetBool("2") && !row.GetBool("3") && row.GetBool("4"));
            Assert.True(TradeGateway.Pump(() => shown != null && shown.Contains("成功")));
        }

        [Fact]
        public void AdjustAllotPageAppliesThePlanAndSetsTheFinancingRate()
        {
            var page = Open(new AdjustAllotPage());
            ListView details = Find<ListView>(page, "details"), financings = Find<ListView>(page, "financings");
            Assert.True(TradeGateway.Pump(() => details.Items.Count == 1 && financings.Items.Count == 1));
            Assert.Equal("25.00", details.Items[0].SubItems[3].Text);
            Assert.True(Find<CheckBox>(page, "isRemember").Checked);

            details.Items[0].Selected = true;
            Find<NumericUpDown>(page, "rate").Value = 30;
            Find<Button>(page, "adjustButton").PerformClick();
            DataRow row = Sent("127")[0];
            Assert.False(row.GetBool("3"));
            // The rate of 30 on the page is sent as 3000.
            Assert.Equal(3000, row.GetGroup("5")[0].GetLong("2"));
            Assert.True(row.GetBool("6"));
            // After the adjust, the page asks for the 126 data again.
            Sent("126");

            financings.Items[0].Selected = true;
            Find<NumericUpDown>(page, "financingRate").Value = 15;
            Find<Button>(page, "financingButton").PerformClick();
            row = Sent("162")[0];
            // The financing rate of 15 is sent as 1500, together with the id F1 from the 161
            // reply.
            Assert.Equal(1500, row.GetLong("2"));
            Assert.Equal("F1", row.GetString("3"));
        }
    }
}
