/*
 * Checks how Datas handles the gateway's replies and pushes, against a listener on the loopback
 * address. The constructor connects and waits until the contract's deposit and fee rates and
 * account 086 have loaded. Answer replies to each request type the tests use and records the
 * connection that asked last; the tests push further messages through that connection. PlaceOrder
 * is the shared first step of the order tests: it places one order and waits for the reply to key
 * it as O1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.Net;
using Xunit;

namespace Trade.Tests
{
    /// <summary>
    /// Datas against a loopback gateway: the gateway answers the ticket check with the login data
    /// (member, exchange, contract with its deposit and fee rates, account), and answers orders
    /// and cancels.
    /// </summary>
    public class DatasTests : IDisposable
    {
        /// <summary>
        /// Normal mode, no exchange list URL, and a new empty list on each read.
        /// </summary>
        private class Config : ITradeConfig
        {
            public TradeMode TradeMode { get { return TradeMode.Normal; } }
            public string ExchangeMultiUrl { get { return null; } }
            public List<string> GoodsHide { get { return new List<string>(); } }
            public List<string> QuoGoodsOrder { get { return new List<string>(); } }
        }

        private const string Client = "001M1";
        private readonly Listener gateway = new Listener(IPAddress.Loopback, 0);
        private readonly Datas datas;
        /// <summary>
        /// Overwritten by every request, so it holds the connection that asked last; the pushes in
        /// the tests go through it.
        /// </summary>
        private SocketStandard connection;

        private static Message Push(string type, params Action<DataRow>[] rows)
        {
            Message m = Packet.CreateRequestMessage(type);
            foreach (var row in rows)
                row(m.NewRow());
            return m;
        }

        public DatasTests()
        {
            gateway.DataReceived += (s, e) => Answer(e.Data1, e.Data2);
            gateway.Start();
            Datas.TradeConfig = new Config();
            datas = new Datas("ticket", "user", "pw", 1, IPAddress.Loopback, gateway.Port, Language.en_US, "1", IPAddress.Loopback, 1);
            datas.BoxMessaged += m => { };
            datas.DataIniting += (s, e) => { };
            datas.Connect();
            // Waits up to 10 seconds for the login data and fails the constructor otherwise, so no
            // test starts on partial data.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                var c = datas.ContractItems["001", "CT1"];
                return c != null && c.DepositRate != null && c.FeeRate != null && datas.AccountItems["086"] != null;
            }, 10000));
        }

        private void Answer(SocketStandard conn, Message request)
        {
            connection = conn;
            Message reply = Packet.CreateResponseMessage(request, 0);
            switch (request.Header.GetString("35"))
            {
                case "4":
                    reply.NewRow().SetString("1", "1").SetString("2", "M1");
                    conn.Send(reply);
                    var clients = new DataGroup();
                    clients.NewRow().SetString("1", Client);
                    conn.Send(Push("53", r => r.SetString("1", "M1").SetGroup("38", clients)));
                    conn.Send(Push("52", r => r.SetString("1", "001").SetString("2", "E").SetString("3", "086")));
                    conn.Send(Push("54", r => r.SetString("1", "001").SetString("2", "CT1").SetInt("10", 7).SetBool("39", true)));
                    // Account 086 starts with 1000000 available, the base that the fund assertions
                    // subtract from.
                    conn.Send(Push("55", r => r.SetString("1", "M1").SetString("2", "086").SetLong("3", 1000000)));
                    conn.Send(Push("62", r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Deposit).SetLong("4", 20),
                        r => r.SetLong("1", 7).SetInt("3", (int)PrivilegeType.Fee).SetLong("4", 30)));
                    conn.Send(Push("63", r => r.SetLong("1", 20).SetInt("3", 1).SetLong("4", 10000).SetLong("6", 10000).SetBool("5", false).SetBool("7", false)));
                    conn.Send(Push("64", r => r.SetLong("1", 30).SetInt("3", (int)ItemId.OpenPoundage).SetLong("4", 500).SetLong("6", 500)));
                    conn.Send(Push("68", r => r.SetString("1", "001").SetString("2", "CT1").SetInt("3", 1)));
                    break;
                case "80":
                    // Every order is answered with the same id, O1.
                    reply.NewRow().SetString("11", "O1").SetInt("93", 0).SetLong("15", 10000).SetLong("18", 500);
                    conn.Send(reply);
                    break;
                case "81":
                    // The cancel reply echoes field 44 of the request's first row as its field 12,
                    // so it names whatever order the request named.
                    reply.NewRow().SetString("11", "K1").SetString("12", request[0].GetString("44")).SetInt("93", 0);
                    conn.Send(reply);
                    break;
                case "91":
                    reply.NewRow().SetDate("3", DateTime.Now);
                    // Answered as soon as the request is read, using Write rather than Send.
                    conn.Write(reply);
                    break;
            }
        }

        public void Dispose()
        {
            // Close also runs after the test that has already disposed the data.
            datas.Close();
            gateway.Stop();
        }

        /// <summary>
        /// Opens 2 at 1000 paid by deposit; the fixed deposit of 10000 a unit freezes 200.
        /// </summary>
        private OrderInfo PlaceOrder()
        {
            // Buy, open, limited, at 1000 for 2 units; the order counts as accepted only when
            // Order returns 0.
            OrderInfo order = datas.CreateOrderRequest(datas.ContractItems["001", "CT1"], Client, true,
                OffsetFlag.Open, OrderType.Limited, true, 1000, 2, "");
            Assert.Equal(0, datas.Order(order, null, null));
            Assert.True(SpinWait.SpinUntil(() => datas.OrderItems["O1"] != null, 5000));
            return order;
        }

        [Fact]
        public void OrderReplyRekeysTheOrderFromItsSequenceToItsOrderId()
        {
            OrderInfo order = PlaceOrder();
            // The same object moves from its sequence key to O1, and nothing is left under the
            // sequence.
            Assert.Same(order, datas.OrderItems["O1"]);
            Assert.Null(datas.OrderItems[order.Seqeunce]);
            Assert.Equal(OrderState.NotDeal, order.State);
            // 200 is frozen for the order, so available funds go from 1000000 to 999800.
            Assert.Equal(1000000 - 200, datas.AccountItems["086"].AvlbFund);
            Assert.Equal(200, datas.AccountItems["086"].FrzOrder);
        }

        /// <summary>
        /// The gateway answers the server time at once, so a reply can be read before the send
        /// callback that records its request's time has run; each synced time must still be
        /// measured from its own request (a missing record puts the clock centuries ahead).
        /// </summary>
        [Fact]
        public void ServerTimeRepliesAreTimedFromTheirRequests()
        {
            var times = new List<DateTime>();
            datas.ServerTimeSync += (s, e) => { lock (times) times.Add(e.Data); };
            // Other work keeps the thread pool busy, as in the running client, so a send's
            // callback waits there while the reply is read.
            int workers, ports, busy = 0;
            // Only the minimum worker count is used, as the scale for how much work to keep
            // queued.
            ThreadPool.GetMinThreads(out workers, out ports);
            bool sending = true;
            new Thread(() =>
            {
                // Keeps at most twice that many 5 ms busy-wait items outstanding. busy counts them
                // and drops as each one finishes, and the loop yields when the limit is reached.
                while (Volatile.Read(ref sending))
                    if (Volatile.Read(ref busy) < 2 * workers)
                    {
                        Interlocked.Increment(ref busy);
                        ThreadPool.QueueUserWorkItem(o =>
                        {
                            for (var t = Stopwatch.StartNew(); t.ElapsedMilliseconds < 5;) { }
                            Interlocked.Decrement(ref busy);
                        });
                    }
                    else
                        Thread.Sleep(0);
            }) { IsBackground = true }.Start();
            // 50 requests 10 ms apart, each answered at once by the gateway.
            for (int i = 0; i < 50; i++)
            {
                datas.SyncServerTime();
                Thread.Sleep(10);
            }
            Volatile.Write(ref sending, false);
            // The handler runs off the test thread, so times is read under the same lock it is
            // written under. Every request must yield one synced time within 30 seconds.
            Assert.True(SpinWait.SpinUntil(() => { lock (times) return times.Count == 50; }, 30000));
            lock (times)
                Assert.DoesNotContain(times, t => t > DateTime.Now.AddMinutes(1));
        }

        /// <summary>
        /// The main window disposes the data when it closes, while the gateway may still push; a
        /// batch of market states is then stored whole.
        /// </summary>
        [Fact]
        public void MarketStatesPushedAfterTheDataIsDisposedAreAllKept()
        {
            // The data is disposed first; the push then goes out on the connection recorded
            // earlier.
            datas.Dispose();
            // Two rows, CT1 then CT2. Waiting for CT2, the second row, shows that the batch was
            // not cut short after its first row.
            connection.Send(Push("861", r => r.SetString("1", "CT1").SetString("2", "001").SetString("3", "1"),
                r => r.SetString("1", "CT2").SetString("2", "001").SetString("3", "1")));
            Assert.True(SpinWait.SpinUntil(() => datas.MarketStateItems["001", "CT2"] != null, 5000));
        }

        [Fact]
        public void CancelReplyFindsTheOrderByItsId()
        {
            OrderInfo order = PlaceOrder();
            // Cancels O1 by its id alone, with both other identifiers null.
            Assert.True(datas.CancelOrder(Client, null, null, "O1"));
            // The reply K1 names O1 through the echoed field, and the order found by that id turns
            // to Canceling.
            Assert.True(SpinWait.SpinUntil(() => order.State == OrderState.Canceling, 5000));
        }

        [Fact]
        public void DealBulletinCreatesAPositionDetailAndUpdatesFunds()
        {
            OrderInfo order = PlaceOrder();
            // Pushed on the recorded connection; it names O1 and D1, which the assertions look
            // for.
            connection.Send(Push("953", r => r.SetString("1", "DL1").SetString("2", "001").SetString("3", "CT1")
                .SetString("4", Client).SetBool("6", true).SetInt("7", (int)OffsetFlag.Open).SetLong("10", 1000)
                .SetLong("11", 2).SetLong("14", 5).SetString("18", "D1").SetString("20", "O1").SetLong("22", 10000)
                .SetBool("25", true).SetLong("37", 200)));
            Assert.True(SpinWait.SpinUntil(() => order.State == OrderState.Dealed, 5000));
            PositionDetail detail = null;
            // Keeps the last detail the callback is given; if there is none, detail stays null and
            // the next line throws.
            datas.PositionDetailItems.Look(Client, ds => { foreach (var d in ds) detail = d; });
            Assert.Equal("D1", detail.DetailSeq);
            Assert.Equal(2, detail.PositionQtt);
            AccountInfo account = datas.AccountItems["086"];
            // The 200 frozen for the order moves into the position's occupation, and available
            // funds drop by a further 5, to 999795.
            Assert.Equal(0, account.FrzOrder);
            Assert.Equal(200, account.PositionOccpReal);
            Assert.Equal(1000000 - 200 - 5, account.AvlbFund);
        }
    }
}
