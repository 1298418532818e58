/*
 * Drives the bank fund screens through a fake session that records each sent message and builds a
 * reply for it, but delivers the replies only when the test pumps the message loop. Gateway gives
 * every screen fixed answers for requests 51 and 190 and passes every other request to the test's
 * own function. Each test opens a screen with ClientShow.Show and finds its controls by name on
 * the visible forms. It then clicks, pumps until the expected state appears, and checks the sent
 * messages and what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BankFund;
using JALRITIA;
using JALRITIA.Net;
using Xunit;
using Message = JALRITIA.Net.Message;

namespace Bank.Tests
{
    public class BankTests
    {
        /// <summary>The trade session as the bank screens see it: answers come later, as they do from the gateway.</summary>
        private class Session : BankData.Client
        {
            /// <summary>
            /// Starts at zero, so the first message sent gets 1, and Send returns the same number
            /// it wrote into the header.
            /// </summary>
            private long sequence;
            /// <summary>
            /// Replies wait here until Pump raises them, so no answer reaches a screen while it is
            /// still inside its own Send call.
            /// </summary>
            private readonly Queue<Message> replies = new Queue<Message>();
            public readonly List<Message> Sent = new List<Message>();
            public readonly List<string> FundInOuts = new List<string>();
            /// <summary>
            /// Must be set before the first Send, because every outgoing message is passed to it.
            /// </summary>
            public Func<Message, Message> Answer;

            public event EventHandler<DataEventArgs<string, Message>> DataReceived;

            public long Send(Message message)
            {
                // Header 34 is stamped before the message is recorded and answered, so Sent and
                // Answer both see the numbered message.
                message.Header.SetLong("34", ++sequence);
                Sent.Add(message);
                replies.Enqueue(Answer(message));
                return sequence;
            }

            public void OnFundInOut(string curId, bool isIn, long amt)
            {
                // For example, curId "086", isIn true and amt 10050 are recorded as "086 in
                // 10050", the form the deposit test compares against.
                FundInOuts.Add(curId + (isIn ? " in " : " out ") + amt);
            }

            public void OnClientIdChanged(string clientId)
            {
            }

            /// <summary>Delivers the answers and runs the message loop until the condition holds.</summary>
            public void Pump(Func<bool> until)
            {
                // Ten-second limit: on timeout the loop ends and the assertion below fails the
                // test instead of letting it hang.
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!until() && DateTime.Now < end)
                {
                    // Queued replies are raised on this thread in the order they were sent, each
                    // as if from connection "1".
                    while (replies.Count > 0)
                        DataReceived(this, new DataEventArgs<string, Message>("1", replies.Dequeue()));
                    // Lets the forms handle the clicks, timers and repaints caused by the replies,
                    // so the condition can change between checks.
                    Application.DoEvents();
                }
                Assert.True(until());
            }
        }

        private static Message Reply(Message request, int code = 0)
        {
            return Packet.CreateResponseMessage(request, code);
        }

        /// <summary>Answers 51 with one currency and 190 with a time; the rest by the test.</summary>
        private static Func<Message, Message> Gateway(Func<Message, Message> other)
        {
            return m =>
            {
                Message r = Reply(m);
                switch (m.Header.GetString("35"))
                {
                    // The single currency row, code 086 with its name. The query display and the
                    // deposit check both rely on this code.
                    case "51": r.NewRow().SetString("1", "086").SetString("2", "人民币"); return r;
                    case "190": r.NewRow().SetString("1", "09:00-16:00"); return r;
                    // All other requests go to the test's function, which sees the message after
                    // its header has been stamped.
                    default: return other(m);
                }
            };
        }

        private static Form Open(string type)
        {
            // Only visible forms count, so a hidden form of the same type is ignored. Returns null
            // while the form is not open yet.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants by name and returns null when the control is absent, which
            // the pump conditions rely on while a form is loading.
            return parent.Controls.Find(name, true).OfType<T>().FirstOrDefault();
        }

        [Fact]
        public void AbcTransferQueryShowsTheGatewaysTransfers()
        {
            Session session = new Session();
            session.Answer = Gateway(m =>
            {
                Message r = Reply(m);
                // Every request that is not fixed gets one transfer row: id 7, today, currency
                // 086, amount 12345, codes "1" and "0", and a remark.
                r.NewRow().SetLong("1", 7).SetDate("2", DateTime.Today).SetString("3", "086").SetLong("4", 12345).SetString("5", "1").SetString("6", "0").SetString("7", "网银入金");
                return r;
            });
            ClientShow.OperateParam param = new ClientShow.OperateParam
            {
                BankType = ClientShow.BankClassEnum.ABC, MarketId = "JYS", OperatorId = "1", IsClearing = true,
                ClientId = "C1", ClientName = "张三", MerchantId = "M1", MerchantName = "本地交易所资金专户"
            };
            Assert.True(ClientShow.Show(session, param));
            Form form = Open("FundMangement");
            DataGridView grid = null;
            // The log grid is enabled only after the startup answers have been handled. The grid
            // is captured here for the later checks.
            session.Pump(() => (grid = Find<DataGridView>(form, "dgvLog")) != null && grid.Enabled);

            Find<TabControl>(form, "tabControl1").SelectedIndex = 2;
            Find<Button>(form, "btnQuery").PerformClick();
            session.Pump(() => grid.Rows.Count == 1);

            // The last message sent is the query, because pumping stopped as soon as its answer
            // filled the grid.
            Message query = session.Sent.Last();
            Assert.Equal("110", query.Header.GetString("35"));
            Assert.Equal("JYS", query.Header.GetString("207"));
            // Reads columns 2 to 6 of the row. The amount 12345 is shown as 123.45, and codes "1"
            // and "0" appear as the two texts asserted.
            Assert.Equal(new[] { "人民币", "123.45", "入金", "成功", "网银入金" }, Enumerable.Range(2, 5).Select(i => grid.Rows[0].Cells[i].Value.ToString()));
            form.Close();
        }

        [Fact]
        public void NewIcbcOpensAfterTheFundPasswordAndDeposits()
        {
            Session session = new Session();
            session.Answer = Gateway(m =>
            {
                // Request 107 is refused with code 1 unless field 1 of its first row is 123456;
                // every other request succeeds.
                Message r = Reply(m, m.Header.GetString("35") == "107" && m[0].GetString("1") != "123456" ? 1 : 0);
                // On a refusal, header 750 carries the error text that the verify form is expected
                // to show in lblResult.
                if (r.Header.GetLong("749") != 0)
                    r.Header.SetString("750", "资金密码错误");
                return r;
            });
            ClientShow.OperateParam param = new ClientShow.OperateParam
            {
                BankType = ClientShow.BankClassEnum.NEWICBC, MarketId = "JYS", OperatorId = "1", IsClearing = true, PassWord = "editPassword"
            };
            Assert.True(ClientShow.Show(session, param));
            Form verify = Open("VerifyPassWord");
            Find<TextBox>(verify, "txtPassword").Text = "111111";
            Find<Button>(verify, "btnOk").PerformClick();
            Label result = Find<Label>(verify, "lblResult");
            session.Pump(() => result.Text == "资金密码错误");
            // After a wrong password the fund form stays closed; only the error label changes.
            Assert.Null(Open("FundMangement"));

            Find<TextBox>(verify, "txtPassword").Text = "123456";
            Find<Button>(verify, "btnOk").PerformClick();
            Form form = null;
            Button fundIn = null;
            session.Pump(() => (form = Open("FundMangement")) != null && (fundIn = Find<Button>(form, "btnFundIn")) != null && fundIn.Enabled);

            // The 100.5 entered here is sent as 10050, which the deposit assertions below check.
            Find<TextBox>(form, "txtAmount").Text = "100.5";
            Find<Button>(form, "btnFundIn").PerformClick();
            // Waits for the success text and also for a 110 request sent after the deposit.
            session.Pump(() => Find<Label>(form, "lblResult").Text == "入金成功" && session.Sent.Last().Header.GetString("35") == "110");

            // Single also proves that exactly one 105 request went out.
            Message deposit = session.Sent.Single(m => m.Header.GetString("35") == "105");
            Assert.Equal(10050, deposit[0].GetLong("1"));
            Assert.Equal("086", deposit[0].GetString("2"));
            Assert.Equal(new[] { "086 in 10050" }, session.FundInOuts);
            Assert.Equal("1", session.Sent.Last()[0].GetString("1"));
            form.Close();
        }
    }
}
