/*
 * Shared state for one authentication request: the connection target, the socket used to send, and
 * the callback that receives progress BoxMessages.
 */
using System;
using JALRITIA.Net;
using System.Net;

namespace JALRITIA.DORVITEC.Trade
{
    internal class AuthBaseData
    {
        public SocketStandard Client { get; set; }

        public IPAddress IP { get; set; }

        public int Port { get; set; }
        public Action<BoxMessage> ResultHandler { get; set; }

        public void FireMessage(BoxMessage message)
        {
            // Runs the handler asynchronously without waiting for it.
            ResultHandler.BeginInvoke(message, null, null);
        }

        protected void Send(Message message, BeforePack before)
        {
            Client.Send(message, before);
        }
    }
}
