using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace JALRITIA.Net
{
    /// <summary>
    /// Holds one or more sessions (connections), each keyed by its session id. Connect returns at
    /// once; the session's own thread connects, does the handshake (a frame whose header carries
    /// ConnectId/ConnectKey, answered by one whose header "Keys" holds the Base64 session keys)
    /// and then reads messages. All events are raised on that thread, with the Client as sender,
    /// in the order Connecting, Connected (or ConnectFailed), ConnectIniting, ConnectInited (or
    /// SessionTimeout), DataReceived..., DisConnected. With AutoConnect the session redials
    /// after a failure or a drop, under the same session id, until Close.
    /// </summary>
    public class Client
    {
        private const int HandshakeTimeout = 10000, RetryDelay = 3000;

        private readonly Dictionary<string, SocketStandard> sessions = new Dictionary<string, SocketStandard>();
        private bool keepAlive;
        private int keepAliveTime, keepAliveInterval;

        public bool AutoConnect { get; set; }

        public string ConnectId { get; set; }

        /// <summary>True when no session is open (never connected, or all closed).</summary>
        public bool Closed
        {
            get { lock (sessions) return sessions.Count == 0; }
        }

        public string ConnectKey { get; set; }

        public event EventHandler<DataEventArgs<string>> Connecting;
        public event EventHandler<DataEventArgs<string>> Connected;
        public event EventHandler<DataEventArgs<string>> ConnectFailed;
        public event EventHandler<DataEventArgs<string>> DisConnected;
        public event EventHandler<DataEventArgs<string>> ConnectIniting;
        public event EventHandler<DataEventArgs<string, byte[]>> ConnectInited;
        public event EventHandler<DataEventArgs<string>> SessionTimeout;
        public event EventHandler<DataEventArgs<string, Message>> DataReceived;
        public event EventHandler<DataEventArgs<string, Exception>> Exceptioned;
        /// <summary>Progress of each frame being read: session id, frame length, bytes read so far.</summary>
        public event EventHandler<DataEventArgs<string, int, int>> PacketParsing;

        /// <summary>The session's socket, or null for an unknown (or closed) session.</summary>
        public SocketStandard this[string sessionId]
        {
            get
            {
                SocketStandard ss;
                lock (sessions)
                    return sessionId != null && sessions.TryGetValue(sessionId, out ss) ? ss : null;
            }
        }

        /// <summary>TCP keep-alive for the connections made from now on (times in ms).</summary>
        public void SetKeeyAlive(bool on, int time, int interval)
        {
            keepAlive = on;
            keepAliveTime = time;
            keepAliveInterval = interval;
        }

        public void Connect(IPAddress ip, int port)
        {
            Connect(ip, port, null);
        }

        public void Connect(IPAddress ip, int port, string sessionId)
        {
            Connect(ip, port, sessionId, ConnectId, ConnectKey, null, null);
        }

        public void Connect(IPAddress ip, int port, string sessionId, EventHandler<DataEventArgs<string, object>> callback, object state)
        {
            Connect(ip, port, sessionId, ConnectId, ConnectKey, callback, state);
        }

        /// <summary>
        /// Starts a session; a null or empty sessionId gets a new one. The callback runs here,
        /// before any event of the session, with the new SocketStandard as sender and
        /// (sessionId, state) as data.
        /// </summary>
        public void Connect(IPAddress ip, int port, string sessionId, string connectId, string connectKey,
            EventHandler<DataEventArgs<string, object>> callback, object state)
        {
            if (string.IsNullOrEmpty(sessionId))
                sessionId = Guid.NewGuid().ToString("N");
            string id = sessionId;
            SocketStandard ss = new SocketStandard(id), old;
            ss.Failed = ex => Raise(Exceptioned, id, ex);
            lock (sessions)
            {
                sessions.TryGetValue(id, out old);
                sessions[id] = ss;
            }
            if (old != null)
                old.Close();
            if (callback != null)
                callback(ss, new DataEventArgs<string, object>(id, state));
            new Thread(() => Run(ss, ip, port, connectId, connectKey)) { IsBackground = true, Name = "JALRITIA.Net " + id }.Start();
        }

        /// <summary>Closes every session; they raise DisConnected and do not redial.</summary>
        public void Close()
        {
            List<SocketStandard> all;
            lock (sessions)
            {
                all = new List<SocketStandard>(sessions.Values);
                sessions.Clear();
            }
            foreach (SocketStandard ss in all)
                ss.Close();
        }

        private void Run(SocketStandard ss, IPAddress ip, int port, string connectId, string connectKey)
        {
            string id = ss.SessionId;
            do
            {
                Raise(Connecting, id);
                Socket socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.Connect(ip, port);
                    ApplyKeepAlive(socket);
                }
                catch (Exception)
                {
                    socket.Close();
                    if (!ss.Closed)
                        Raise(ConnectFailed, id);
                    continue;
                }
                if (!ss.Attach(socket))
                    return;
                Raise(Connected, id);
                Session(ss, connectId, connectKey);
                ss.Detach();
                Raise(DisConnected, id);
            }
            while (Retry(ss));
        }

        private void Session(SocketStandard ss, string connectId, string connectKey)
        {
            string id = ss.SessionId;
            try
            {
                Raise(ConnectIniting, id);
                Message hello = new Message();
                hello.Header.SetString("ConnectId", connectId).SetString("ConnectKey", connectKey);
                ss.Write(hello);
                Message reply;
                try
                {
                    ss.SetReceiveTimeout(HandshakeTimeout);
                    reply = ss.Read(null);
                    ss.SetReceiveTimeout(0);
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
                {
                    Raise(SessionTimeout, id);
                    return;
                }
                if (reply == null)
                    return;
                ss.Inited();
                var inited = ConnectInited;
                if (inited != null)
                    inited(this, new DataEventArgs<string, byte[]>(id, Convert.FromBase64String(reply.Header.GetString("Keys") ?? "")));
                Action<int, int> progress = (length, received) =>
                {
                    var h = PacketParsing;
                    if (h != null)
                        h(this, new DataEventArgs<string, int, int>(id, length, received));
                };
                Message message;
                while ((message = ss.Read(progress)) != null)
                {
                    var h = DataReceived;
                    if (h != null)
                        h(this, new DataEventArgs<string, Message>(id, message));
                }
            }
            catch (Exception ex)
            {
                // A dropped or closed link just ends the session; anything else is reported first.
                if (!(ss.Closed || ex is SocketException || ex is IOException || ex is ObjectDisposedException))
                    Raise(Exceptioned, id, ex);
            }
        }

        private bool Retry(SocketStandard ss)
        {
            if (ss.Closed || !AutoConnect)
                return false;
            Thread.Sleep(RetryDelay);
            return !ss.Closed && AutoConnect;
        }

        private void ApplyKeepAlive(Socket socket)
        {
            if (!keepAlive)
                return;
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            byte[] values = new byte[12];
            BitConverter.GetBytes(1).CopyTo(values, 0);
            BitConverter.GetBytes(keepAliveTime).CopyTo(values, 4);
            BitConverter.GetBytes(keepAliveInterval).CopyTo(values, 8);
            try
            {
                socket.IOControl(IOControlCode.KeepAliveValues, values, null);
            }
            catch (Exception)
            {
                // Not every platform takes the timings (Mono on Linux); keep-alive stays on anyway.
            }
        }

        private void Raise(EventHandler<DataEventArgs<string>> handler, string sessionId)
        {
            if (handler != null)
                handler(this, new DataEventArgs<string>(sessionId));
        }

        private void Raise(EventHandler<DataEventArgs<string, Exception>> handler, string sessionId, Exception ex)
        {
            if (handler != null)
                handler(this, new DataEventArgs<string, Exception>(sessionId, ex));
        }
    }
}
