/*
 * Runs one-shot authentication requests, login and password change, each over its own new Client
 * connection. Connect wires the client's connection events to the AuthBaseData stored on the
 * socket's ActionAttr and turns each stage into a BoxMessage for the caller's result handler. Once
 * the connection finishes initialising, the request object sends itself. The first reply that maps
 * back to request data goes to the response callback, and the client is then closed. Login and
 * ChangePassword build the request data, check the reply's message type and translate the result
 * into BoxMessages.
 */
using System;
using System.Net;
using JALRITIA.DORVITEC.Trade.Protocol;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade
{
    internal static class ClientForAuthenticate
    {
        /// <summary>
        /// Expects sender to be a Client; it is only called with the Client created in Connect.
        /// </summary>
        private static void Close(object sender)
        {
            (sender as Client).Close();
        }

        /// <summary>
        /// Event senders can be either the Client, whose socket for the session id is looked up
        /// through its indexer, or a SocketStandard itself; anything else yields null.
        /// </summary>
        private static SocketStandard GetClient(object sender, string sessionId)
        {
            Client client = sender as Client;
            if (null == client)
            {
                return sender as SocketStandard;
            }
            return client[sessionId];
        }

        /// <summary>
        /// Returns null both for a missing socket and for one whose ActionAttr is not an
        /// AuthBaseData, so the event handlers ignore such sessions.
        /// </summary>
        private static AuthBaseData GetAuthBaseData(SocketStandard client)
        {
            return client == null ? null : client.ActionAttr as AuthBaseData;
        }

        private static void Connect(
            AuthBaseData d,
            Action<AuthBaseData> connInited,
            Action<DataEventArgs<AuthBaseData, Message>> dataReceived)
        {
            Client c = new Client();
            // Each progress event is forwarded only when its socket carries request data.
            c.Connecting += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data));
                if (auth != null) auth.FireMessage(BoxMessage.ConnectingA);
            };
            c.Connected += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data));
                if (auth != null) auth.FireMessage(BoxMessage.ConnectedA);
            };
            c.ConnectFailed += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data));
                if (auth != null) auth.FireMessage(BoxMessage.ConnectFailedA);
            };
            c.ConnectIniting += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data));
                if (auth != null) auth.FireMessage(BoxMessage.ConnectInitingA);
            };
            // ConnectInited and DataReceived carry the session in Data1, unlike the events above,
            // which use Data; the request is sent through connInited only after initialisation.
            c.ConnectInited += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data1));
                if (auth != null)
                {
                    auth.FireMessage(BoxMessage.ConnectInitedA);
                    connInited(auth);
                }
            };
            c.DataReceived += (s, e) =>
            {
                AuthBaseData auth = GetAuthBaseData(GetClient(s, e.Data1));
                if (auth != null)
                {
                    // The reply goes to dataReceived first and the whole Client is closed
                    // afterwards, so each connection handles a single response.
                    dataReceived(new DataEventArgs<AuthBaseData, Message>(auth, e.Data2));
                    Close(c);
                }
            };
            // The connect callback stores e.Data2 on the socket as ActionAttr, which
            // GetAuthBaseData reads back in every event, and records the socket in d.Client so
            // Send can reach it.
            c.Connect(d.IP, d.Port, null, (s, e) =>
            {
                SocketStandard client = s as SocketStandard;
                client.ActionAttr = e.Data2;
                d.Client = client;
            }, d);
        }

        public static void Login(
            IPAddress ip, int port,
            string userId, string password,
            string language, string version,
            Action<BoxMessage> resultHandler,
            Action<IPacketResult<LoginResponse>> response)
        {
            AuthenticateData data = new AuthenticateData()
            {
                IP = ip,
                Port = port,
                UserId = userId,
                Password = password,
                Language = language,
                Version = version,
                ResultHandler = resultHandler
            };

            Connect(data, c =>
            {
                (c as AuthenticateData).Send();
            }, e =>
            {
                // Other message types are only written to the console, so the caller receives
                // neither a BoxMessage nor a response for them.
                if (PacketUtils.MessageType(e.Data2) == MessageType.Login)
                {
                    AuthenticateData auth = e.Data1 as AuthenticateData;
                    if (null != auth)
                    {
                        // Success or failure is taken from the parsed result; the optional
                        // response callback is called after the BoxMessage is raised.
                        IPacketResult<LoginResponse> res = Login_2.Response.Parse(e.Data2);
                        if (res.IsSuccess)
                            data.FireMessage(BoxMessage.LoginSuccessA);
                        else
                            data.FireMessage(BoxMessage.LoginFailedA);
                        if (null != response) response(res);
                    }
                }
                else
                    Console.WriteLine("NO Parser**********ReLogin*********************" + PacketUtils.MessageType(e.Data2));
            });
        }

        /// <summary>
        /// Password change request; unlike AuthenticateData it sends with no before-pack callback.
        /// </summary>
        private class PasswordData : AuthBaseData
        {
            public string Ticket { get; set; }
            public long OperatorId { get; set; }
            public string OldPassword { get; set; }
            public string NewPassword { get; set; }

            public void Send()
            {
                Send(ChangePassword_10.Request.Create(Ticket, OperatorId, OldPassword, NewPassword), null);
            }
        }


        /// <summary>
        /// Unlike Login there is no response callback, so the outcome reaches the caller only as a
        /// BoxMessage.
        /// </summary>
        public static void ChangePassword(
            IPAddress ip, int port,
            string ticket, long operatorId,
            string oldPasswd, string newPasswd,
            Action<BoxMessage> resultHandler)
        {
            PasswordData data = new PasswordData()
            {
                IP = ip,
                Port = port,
                Ticket = ticket,
                OperatorId = operatorId,
                OldPassword = oldPasswd,
                NewPassword = newPasswd,
                ResultHandler = resultHandler
            };

            Connect(data, c =>
            {
                (c as PasswordData).Send();
            }, e =>
            {
                if (PacketUtils.MessageType(e.Data2) == MessageType.ChangePassword)
                {
                    PasswordData auth = e.Data1 as PasswordData;
                    if (null != auth)
                    {
                        e.Data2.ParseBody();
                        int code = PacketUtils.ResponseCode(e.Data2);
                        // Code 0 reports success; 10260, 10261 and 10265 each have their own
                        // failure message, and any other code falls back to ChangePasswordFail.
                        if (code == 0)
                            data.FireMessage(BoxMessage.ChangePasswordSuccess);
                        else if (code == 10260)
                            data.FireMessage(BoxMessage.ChangePasswordFail_10260);
                        else if (code == 10261)
                            data.FireMessage(BoxMessage.ChangePasswordFail_10261);
                        else if (code == 10265)
                            data.FireMessage(BoxMessage.ChangePasswordFail_10265);
                        else
                            data.FireMessage(BoxMessage.ChangePasswordFail);
                    }
                }
                else
                    Console.WriteLine("NO Parser************ChangePassword*******************" + PacketUtils.MessageType(e.Data2));
            });
        }
    }
}
