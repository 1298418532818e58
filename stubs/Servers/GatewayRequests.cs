// Part of the stand-in trade gateway (GatewayServer.cs): the requests of the trade client's pages besides orders and
// cancels. 91 answers the server time; the others get a success reply with what the member's state holds.
using System;
using JALRITIA.Net;

namespace Stubs
{
    internal static partial class GatewayServer
    {
        private static void OnRequest(Session s, Message request)
        {
            Message reply = Packet.CreateResponseMessage(request, 0);
            switch (request.Header.GetString("35"))
            {
                case "91":
                    reply.NewRow().SetDate("3", DateTime.Now);
                    break;
            }
            s.Conn.Send(reply);
        }
    }
}
