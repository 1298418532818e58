/*
 * Connects a Client to a Listener on a loopback port chosen by the system. The listener echoes
 * each request back as a reply. xUnit builds a new instance for each test, so every test gets its
 * own connection, set up in the constructor and closed in Dispose. Messages arrive on network
 * threads into two BlockingCollections, and Take waits up to five seconds for each one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using JALRITIA.Net;
using Xunit;

namespace Net.Tests
{
    public class LoopbackTests : IDisposable
    {
        /// <summary>
        /// Gives 1, 2, 3… from Next; Interlocked keeps the count correct if Send is called from
        /// several threads.
        /// </summary>
        private class Counter : ISequence
        {
            private long n;
            public long Next { get { return Interlocked.Increment(ref n); } }
        }

        /// <summary>
        /// Port 0 lets the system pick; the client reads it back from server.Port.
        /// </summary>
        private readonly Listener server = new Listener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<Message> serverGot = new BlockingCollection<Message>();
        private readonly BlockingCollection<Message> clientGot = new BlockingCollection<Message>();
        /// <summary>
        /// Records the order of the client's connection events and the connect callback, for the
        /// first assert of the message test.
        /// </summary>
        private readonly List<string> events = new List<string>();
        private readonly Client client = new Client();
        private SocketStandard session;

        public LoopbackTests()
        {
            // The stand-in echoes every request back as a reply with the same rows.
            server.DataReceived += (s, e) =>
            {
                serverGot.Add(e.Data2);
                Message reply = Packet.CreateResponseMessage(e.Data2, 0);
                foreach (DataRow row in e.Data2)
                    reply.NewRow().SetString("1", row.GetString("1"));
                e.Data1.Send(reply);
            };
            server.Start();
            var inited = new ManualResetEventSlim();
            client.Connecting += (s, e) => events.Add("Connecting");
            client.Connected += (s, e) => events.Add("Connected");
            client.ConnectIniting += (s, e) => events.Add("ConnectIniting");
            client.ConnectInited += (s, e) => { events.Add("ConnectInited:" + e.Data2.Length); inited.Set(); };
            client.DataReceived += (s, e) => clientGot.Add(e.Data2);
            // The callback keeps the connection in session and checks that the client's indexer
            // returns the same object for e.Data1.
            client.Connect(IPAddress.Loopback, server.Port, null, "1", "", (s, e) =>
            {
                events.Add("callback");
                session = s as SocketStandard;
                Assert.Same(session, client[e.Data1]);
            }, null);
            // ConnectInited is the last event, so once it fires the callback has already set
            // session for the tests.
            Assert.True(inited.Wait(5000));
        }

        public void Dispose()
        {
            client.Close();
            server.Stop();
        }

        private static Message Take(BlockingCollection<Message> queue)
        {
            Message m;
            Assert.True(queue.TryTake(out m, 5000), "no message arrived");
            return m;
        }

        [Fact]
        public void MessageWithHeaderRowsAndGroupCrossesTheSocketFieldByField()
        {
            // The callback comes before Connecting; ConnectInited reports the length of its Data2,
            // which must be 16.
            Assert.Equal(new[] { "callback", "Connecting", "Connected", "ConnectIniting", "ConnectInited:16" }, events);
            DateTime when = new DateTime(2024, 5, 6, 7, 8, 9, 123);
            // The type, exchange and operatorId given here are read back from header fields 35,
            // 207 and 50. Field 49 is never set and reads null.
            Message msg = Packet.CreateRequestMessage("53", "EX1", operatorId: "42");
            DataGroup clients = new DataGroup();
            clients.NewRow().SetString("1", "C01");
            clients.NewRow().SetString("1", "客户02");
            // Covers a value containing '|', a long beyond the int range, a date with milliseconds
            // and a nested group with Chinese text. Each must come back unchanged.
            msg.NewRow().SetString("1", "a|b").SetLong("2", 1234567890123L).SetBool("3", true).SetDate("4", when).SetGroup("38", clients);
            msg.NewRow().SetInt("1", -5);
            Assert.True(session.Send(msg));

            Message got = Take(serverGot);
            Assert.Equal("53", got.Header.GetString("35"));
            Assert.Equal("EX1", got.Header.GetString("207"));
            Assert.Equal("42", got.Header.GetString("50"));
            Assert.Null(got.Header.GetString("49"));
            Assert.True(Packet.IsRequest(got));
            Assert.Equal(2, got.Count);
            Assert.Equal("a|b", got[0].GetString("1"));
            Assert.Equal(1234567890123L, got[0].GetLong("2"));
            Assert.True(got[0].GetBool("3"));
            Assert.Equal(when, got[0].GetDate("4"));
            // A field that was never set reads as null through the indexer.
            Assert.Null(got[0]["5"]);
            DataGroup group = got[0].GetGroup("38");
            Assert.Equal(new[] { "C01", "客户02" }, new[] { group[0].GetString("1"), group[1].GetString("1") });
            Assert.Equal(-5, got[1].GetInt("1"));

            // The reply read lazily on the client: header at once, rows after ParseBody.
            Message reply = Take(clientGot);
            Assert.False(Packet.IsRequest(reply));
            // The code 0 given to CreateResponseMessage comes back in header field 749.
            Assert.Equal(0, reply.Header.GetInt("749"));
            reply.ParseBody();
            Assert.Equal("a|b", reply[0].GetString("1"));
            Assert.Equal("-5", reply[1]["1"]);
        }

        [Fact]
        public void BeforePackVetoesTheSendOrTrimsRows()
        {
            Message vetoed = Packet.CreateRequestMessage("80");
            vetoed.NewRow().SetString("1", "dropped");
            // A BeforePack callback that returns false makes Send return false, and nothing is
            // sent; the final TryTake shows no second message arrived.
            Assert.False(session.Send(vetoed, (seq, m) => false));

            Message trimmed = Packet.CreateRequestMessage("80");
            trimmed.NewRow().SetString("1", "rejected locally");
            trimmed.NewRow().SetString("1", "kept");
            // The callback can change the message before packing, so only the row that is left is
            // sent.
            Assert.True(session.Send(trimmed, (seq, m) => { m.RemoveAt(0); return true; }));

            Message got = Take(serverGot);
            Assert.Equal(1, got.Count);
            Assert.Equal("kept", got[0].GetString("1"));
            Assert.False(serverGot.TryTake(out got, 300));
        }

        [Fact]
        public void SequenceGoesIntoHeader34AndPacketParsingReportsProgress()
        {
            // With a Sequence set, each Send takes the next value. It passes that value to
            // BeforePack as seq and writes it into header field 34.
            session.Sequence = new Counter();
            var parsing = new BlockingCollection<int[]>();
            client.PacketParsing += (s, e) => parsing.Add(new[] { e.Data2, e.Data3 });
            var packed = new List<long>();
            var sent = new BlockingCollection<SocketStandard.AsyncResult>();
            for (int i = 0; i < 2; i++)
            {
                Message msg = Packet.CreateRequestMessage("91");
                // A 100000-character row makes each frame large enough for PacketParsing to report
                // partial progress.
                msg.NewRow().SetString("1", new string('x', 100000));
                Assert.True(session.Send(msg, (seq, m) => { packed.Add(seq); return true; },
                    ia => sent.Add(ia as SocketStandard.AsyncResult), "state" + i));
            }
            // Checked right after the loop, so BeforePack has run inside each Send call.
            Assert.Equal(new long[] { 1, 2 }, packed);
            Assert.Equal(1, Take(serverGot).Header.GetLong("34"));
            Assert.Equal(2, Take(serverGot).Header.GetLong("34"));

            SocketStandard.AsyncResult first;
            Assert.True(sent.TryTake(out first, 5000));
            Assert.Equal("state0", first.AsyncState);
            Assert.Equal(1, first.Message.Header.GetLong("34"));

            // Replies echo the sequence; each frame's progress ends at its full length.
            Assert.Equal(1, Take(clientGot).Header.GetLong("34"));
            int[] p;
            // Data2 is the frame's total and Data3 the amount parsed so far. Events are taken
            // until one reports progress at or beyond the total.
            do Assert.True(parsing.TryTake(out p, 5000)); while (p[1] < p[0]);
            Assert.True(p[0] > 100000);
        }
    }
}
