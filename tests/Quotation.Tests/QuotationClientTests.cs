/*
 * Runs a Listener on a free loopback port as the quotation host and connects a QuotationClient to
 * it. Each login message the host receives is queued, and each client event is queued as a string.
 * The host's handler keeps the last connection that sent data, so a test takes the login before
 * Push writes to that connection. Push sends quote rows, and Next takes the next recorded event or
 * fails after five seconds. Dispose closes the client before it stops the host.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using JALRITIA.DORVITEC.Trade.Quotation;
using JALRITIA.Net;
using Xunit;

namespace Quotation.Tests
{
    /// <summary>
    /// A QuotationClient against an in-process quotation host (a JALRITIA.Net Listener on a free port).
    /// </summary>
    public class QuotationClientTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back through host.Port.
        /// </summary>
        private readonly Listener host = new Listener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<Message> logins = new BlockingCollection<Message>();
        /// <summary>
        /// Receives "inited" on the ConnectInited state and "contract:new:qtt" on each quote
        /// change.
        /// </summary>
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();
        private SocketStandard connection;
        private QuotationClient client;

        public QuotationClientTests()
        {
            host.DataReceived += (s, e) =>
            {
                connection = e.Data1;
                logins.Add(e.Data2);
            };
            host.Start();
            // The 5 reaches the host as field 1 of the login row, and UserId reaches it as field
            // 2.
            client = new QuotationClient(IPAddress.Loopback, host.Port, 5) { UserId = "u1" };
            client.StateChanged += (s, e) => { if (e.Data == QuotationState.ConnectInited) events.Add("inited"); };
            client.QuotationChanged += (s, e) => events.Add(e.Data.ContractId + ":" + e.Data.New + ":" + e.Data.Qtt);
            client.Connect();
        }

        public void Dispose()
        {
            client.Close();
            host.Stop();
        }

        /// <summary>Pushes one 1006 with a row {contract, new price, qtt} per quote.</summary>
        private void Push(params object[][] rows)
        {
            Message message = Packet.CreateRequestMessage("1006");
            // Each row takes its contract from r[0], its price from r[1] and its quantity from
            // r[2]. Its first bid is one below the price at quantity 3, and its first ask is one
            // above at quantity 4. For 780000 that gives 779999/3 and 780001/4.
            foreach (object[] r in rows)
                message.NewRow().SetString("1", "JYS").SetString("2", (string)r[0]).SetLong("10", (long)r[1]).SetLong("16", (long)r[2])
                    .SetLong("101", (long)r[1] - 1).SetLong("111", 3).SetLong("121", (long)r[1] + 1).SetLong("131", 4);
            Assert.True(connection.Send(message));
        }

        private string Next()
        {
            string e;
            Assert.True(events.TryTake(out e, 5000), "no event");
            return e;
        }

        [Fact]
        public void LogsInAndDeliversPushedQuotesAfterConnectInited()
        {
            Message login;
            Assert.True(logins.TryTake(out login, 5000));
            Assert.Equal("1001", login.Header.GetString("35"));
            Assert.Equal(5, login[0].GetInt("1"));
            Assert.Equal("u1", login[0].GetString("2"));

            Push(new object[] { "AG2506", 780000L, 2L });
            Assert.Equal("inited", Next());
            Assert.Equal("AG2506:780000:2", Next());

            QuotationInfo info = client["JYS", "AG2506"];
            Assert.Equal(new long[] { 779999, 3 }, info.Buy[0]);
            Assert.Equal(new long[] { 780001, 4 }, info.Sell[0]);
            // Buy has five levels, and a level that was never pushed reads {0, 0}.
            Assert.Equal(5, info.Buy.Length);
            Assert.Equal(new long[] { 0, 0 }, info.Sell[4]);

            // ConnectInited comes with the first batch only.
            Push(new object[] { "AG2506", 780100L, 1L });
            Assert.Equal("AG2506:780100:1", Next());
        }

        [Fact]
        public void ZeroQuantityKeepsThePreviousQuantity()
        {
            Assert.True(logins.TryTake(out _, 5000));
            Push(new object[] { "CU2506", 7650000L, 7L });
            Assert.Equal("inited", Next());
            Assert.Equal("CU2506:7650000:7", Next());

            Push(new object[] { "CU2506", 7651000L, 0L });
            Assert.Equal("CU2506:7651000:7", Next());
            Assert.Equal(7, client["JYS", "CU2506"].Qtt);
        }

        [Fact]
        public void QuotesOfOneContractAreCoalescedAndDeliveredInOrder()
        {
            Assert.True(logins.TryTake(out _, 5000));
            // One message: two updates of AG2506 before the receiver drains; only the later one is seen.
            Push(new object[] { "AG2506", 780000L, 1L }, new object[] { "TEA2506", 12350L, 2L }, new object[] { "AG2506", 780200L, 3L });
            Assert.Equal("inited", Next());
            Assert.Equal("AG2506:780200:3", Next());
            Assert.Equal("TEA2506:12350:2", Next());

            Push(new object[] { "AG2506", 780300L, 4L });
            Assert.Equal("AG2506:780300:4", Next());
            // Each push gives exactly one event, so nothing more arrives within 300 ms.
            Assert.False(events.TryTake(out _, 300));
        }

        [Fact]
        public void DialsAgainAfterTheLinkDropsWithNoCountdownSubscriber()
        {
            // The other-exchange window's clients have no TimeToReConnect handler.
            Assert.True(logins.TryTake(out _, 5000));
            // Closing the host side drops the link, and the client must send a new login within 12
            // seconds.
            connection.Close();
            Assert.True(logins.TryTake(out _, 12000), "no second login");
        }
    }
}
