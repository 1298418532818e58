/*
 * Login request data that sends itself over the shared socket.
 */
using System;
using JALRITIA.DORVITEC.Trade.Protocol;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade
{
    internal class AuthenticateData : AuthBaseData
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Language { get; set; }
        public string Version { get; set; }

        public void Send()
        {
            // Builds the login request from the four fields; the before-pack callback reports
            // ReLoginA and returns true.
            Send(
                Login_2.Request.Create(UserId, Password, Language, Version),
                (seq, msg) =>
                    {
                        FireMessage(BoxMessage.ReLoginA);
                        return true;
                    }
                );
        }
    }
}
