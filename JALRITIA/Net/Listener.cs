/*
 * Server side of JALRITIA.Net, for the stand-in servers (stubs/Servers). Usage:
 *
 *   var server = new Listener(IPAddress.Loopback, 17003);
 *   server.Accepted += (s, e) => { SocketStandard conn = e.Data; };        // handshake done
 *   server.DataReceived += (s, e) =>                                       // body already parsed
 *   {
 *       SocketStandard conn = e.Data1; Message request = e.Data2;
 *       Message reply = Packet.CreateResponseMessage(request, 0);           // 35, 34 echoed; 749, 52, 122 set
 *       reply.NewRow().SetString("1", "...");
 *       conn.Send(reply);
 *       conn.Send(push);   // a push: Packet.CreateRequestMessage("861") + rows; it has no 749
 *   };
 *   server.Closed += (s, e) => { };                                        // e.Data: the connection
 *   server.Start();        // returns at once; one background thread per connection
 *
 * Every event runs on that connection's thread. A handler's exception is written to the
 * console and the connection goes on. conn.Close() drops a client; Stop() ends the listener.
 * The handshake answers any ConnectId/ConnectKey with 16 random key bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;

namespace JALRITIA.Net
{
    public class Listener
    {
        private readonly TcpListener listener;

        public Listener(IPAddress ip, int port)
        {
            listener = new TcpListener(ip, port);
        }

        /// <summary>The port listened on (useful after binding port 0).</summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public event EventHandler<DataEventArgs<SocketStandard>> Accepted;
        public event EventHandler<DataEventArgs<SocketStandard, Message>> DataReceived;
        public event EventHandler<DataEventArgs<SocketStandard>> Closed;

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "JALRITIA.Net Listener " + Port }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Socket socket = listener.AcceptSocket();
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // Stop() ends the accept loop.
            }
        }

        private void Serve(Socket socket)
        {
            SocketStandard conn = new SocketStandard(Guid.NewGuid().ToString("N"));
            conn.Failed = ex => Console.Error.WriteLine(ex);
            conn.Attach(socket);
            try
            {
                Message hello = conn.Read(null);
                if (hello == null)
                    return;
                byte[] keys = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(keys);
                Message reply = new Message();
                reply.Header.SetString("Keys", Convert.ToBase64String(keys));
                conn.Write(reply);
                conn.Inited();
                Fire(Accepted, h => h(this, new DataEventArgs<SocketStandard>(conn)));
                Message message;
                while ((message = conn.Read(null)) != null)
                {
                    message.ParseBody();
                    Fire(DataReceived, h => h(this, new DataEventArgs<SocketStandard, Message>(conn, message)));
                }
            }
            catch (Exception ex)
            {
                if (!(conn.Closed || ex is SocketException || ex is IOException || ex is ObjectDisposedException))
                    Console.Error.WriteLine(ex);
            }
            finally
            {
                conn.Detach();
            }
            Fire(Closed, h => h(this, new DataEventArgs<SocketStandard>(conn)));
        }

        private static void Fire<T>(T h, Action<T> raise) where T : class
        {
            if (h == null)
                return;
            try
            {
                raise(h);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }
    }
}
