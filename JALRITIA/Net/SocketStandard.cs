using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using JALRITIA.Utils;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Trade.Tests")]

namespace JALRITIA.Net
{
    /// <summary>
    /// Called while a message is packed, with the sequence just put in header 34; false vetoes
    /// the send.
    /// </summary>
    public delegate bool BeforePack(long sequence, Message message);

    /// <summary>Source of the sequence numbers that Send puts in header 34.</summary>
    public interface ISequence
    {
        long Next { get; }
    }

    /// <summary>
    /// One connection (session). Client makes these for outgoing connections and Listener for
    /// accepted ones; both read and write messages through it.
    /// </summary>
    public class SocketStandard
    {
        /// <summary>What a Send's AsyncCallback gets: the caller's state and the packed message.</summary>
        public class AsyncResult : IAsyncResult
        {
            private readonly IAsyncResult inner;

            public AsyncResult(IAsyncResult inner, object asyncState, Message message)
            {
                this.inner = inner;
                AsyncState = asyncState;
                Message = message;
            }

            public Message Message { get; private set; }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return inner.AsyncWaitHandle; }
            }

            public bool CompletedSynchronously
            {
                get { return inner.CompletedSynchronously; }
            }

            public bool IsCompleted
            {
                get { return inner.IsCompleted; }
            }
        }

        private readonly object sendLock = new object(), speedLock = new object(), sentLock = new object();
        private Socket socket;
        /// <summary>Sends whose write has not ended or whose callback has not yet returned.</summary>
        private int unsent;
        private bool inited;
        private long windowStart, windowBytes, lastSecondBytes;

        internal SocketStandard(string sessionId)
        {
            SessionId = sessionId;
        }

        public string SessionId { get; private set; }

        /// <summary>When null, Send leaves header 34 as it is (servers echo the request's).</summary>
        public ISequence Sequence { get; set; }

        /// <summary>Free slot for the owner's data.</summary>
        public object ActionAttr { get; set; }

        /// <summary>Bytes received in the last whole second, e.g. "1.50KB".</summary>
        public string ReceiveSpeed
        {
            get
            {
                lock (speedLock)
                {
                    CountReceived(0);
                    return ToolUtils.FormatByteSize(lastSecondBytes, true);
                }
            }
        }

        /// <summary>Gets the faults of send callbacks (the owner's Exceptioned).</summary>
        internal Action<Exception> Failed;

        internal bool Closed { get; private set; }

        public bool Send(Message message)
        {
            return Send(message, null, null, null);
        }

        public bool Send(Message message, BeforePack beforePack)
        {
            return Send(message, beforePack, null, null);
        }

        public bool Send(Message message, AsyncCallback callback)
        {
            return Send(message, null, callback, null);
        }

        public bool Send(Message message, BeforePack beforePack, AsyncCallback callback)
        {
            return Send(message, beforePack, callback, null);
        }

        /// <summary>
        /// Takes the next sequence into header 34, asks beforePack, packs and starts the write.
        /// False when the session is not ready or beforePack vetoed. The callback runs on an
        /// I/O thread once the frame is written, and Read hands on no frame while a callback is
        /// due, so a request's callback has run before its reply is dispatched.
        /// </summary>
        public bool Send(Message message, BeforePack beforePack, AsyncCallback callback, object state)
        {
            lock (sendLock)
            {
                Socket s = socket;
                if (s == null || !inited)
                    return false;
                long seq;
                if (Sequence != null)
                    message.Header.SetLong("34", seq = Sequence.Next);
                else
                    seq = message.Header.GetLong("34");
                if (beforePack != null && !beforePack(seq, message))
                    return false;
                byte[] frame = message.Pack();
                lock (sentLock)
                    unsent++;
                try
                {
                    s.BeginSend(frame, 0, frame.Length, SocketFlags.None, ia => Sent(s, ia, message, callback), state);
                }
                catch (Exception)
                {
                    SentDone();
                    return false;
                }
                return true;
            }
        }

        private void Sent(Socket s, IAsyncResult ia, Message message, AsyncCallback callback)
        {
            try
            {
                s.EndSend(ia);
                if (callback != null)
                    callback(new AsyncResult(ia, ia.AsyncState, message));
            }
            catch (Exception ex)
            {
                // A broken link is noticed by the reader; only the caller's own faults are reported.
                if (!(ex is SocketException || ex is ObjectDisposedException) && Failed != null)
                    Failed(ex);
            }
            finally
            {
                SentDone();
            }
        }

        private void SentDone()
        {
            lock (sentLock)
            {
                unsent--;
                Monitor.PulseAll(sentLock);
            }
        }

        /// <summary>Ends the connection; the owner then raises its closing event.</summary>
        public void Close()
        {
            lock (sendLock)
            {
                Closed = true;
                if (socket != null)
                    socket.Close();
            }
        }

        internal bool Attach(Socket s)
        {
            lock (sendLock)
            {
                if (Closed)
                {
                    s.Close();
                    return false;
                }
                socket = s;
                inited = false;
                return true;
            }
        }

        internal void Detach()
        {
            lock (sendLock)
            {
                if (socket != null)
                    socket.Close();
                socket = null;
                inited = false;
            }
        }

        /// <summary>Called once the handshake is done; Send refuses until then.</summary>
        internal void Inited()
        {
            lock (sendLock)
                inited = true;
        }

        internal void SetReceiveTimeout(int milliseconds)
        {
            socket.ReceiveTimeout = milliseconds;
        }

        /// <summary>Writes a handshake frame, before Send is allowed.</summary>
        internal void Write(Message message)
        {
            byte[] frame = message.Pack();
            socket.Send(frame);
        }

        /// <summary>Reads one frame; null when the peer closed between frames.</summary>
        internal Message Read(Action<int, int> progress)
        {
            byte[] prefix = new byte[4];
            if (!Fill(prefix, null))
                return null;
            byte[] payload = new byte[Message.FrameLength(prefix)];
            if (!Fill(payload, progress))
                throw new EndOfStreamException("Connection closed inside a frame");
            lock (sentLock)
                while (unsent > 0)
                    Monitor.Wait(sentLock);
            return Message.Unpack(payload);
        }

        private bool Fill(byte[] buffer, Action<int, int> progress)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
                if (n == 0)
                {
                    if (got == 0)
                        return false;
                    throw new EndOfStreamException("Connection closed inside a frame");
                }
                got += n;
                lock (speedLock)
                    CountReceived(n);
                if (progress != null)
                    progress(buffer.Length, got);
            }
            return true;
        }

        private void CountReceived(long n)
        {
            long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            if (now - windowStart >= 1000)
            {
                lastSecondBytes = now - windowStart < 2000 ? windowBytes : 0;
                windowBytes = 0;
                windowStart = now;
            }
            windowBytes += n;
        }
    }
}
