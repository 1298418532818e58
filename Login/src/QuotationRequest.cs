/*
 * Builds message type "12", which carries one endpoint string, and reads the quotation host and
 * port out of the first row of the reply.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Login
{
    internal static class QuotationRequest
    {
        public const string MessageType = "12";

        public static Message CreateRequest(string ipport)
        {
            Message message = Packet.CreateRequestMessage(MessageType, null, null, null, null, null);
            // The endpoint goes into column "1" of a single new row.
            message.NewRow(new string[0]).SetString("1", ipport);
            return message;
        }

        public static Response ParseResponse(Message message)
        {
            return new Response(message);
        }

        public class Response
        {
            public const string QUOTATION_IP = "1";
            public const string QUOTATION_PORT = "2";

            public string QuotationIp { get; internal set; }

            public int QuotationPort { get; internal set; }

            internal Response(Message message)
            {
                // An empty reply leaves QuotationIp null and QuotationPort 0. A port that is not
                // numeric also leaves QuotationPort at 0.
                if (!message.IsEmpty)
                {
                    QuotationIp = message[0][QUOTATION_IP] as string;
                    int port;
                    if (int.TryParse(message[0][QUOTATION_PORT] as string, out port))
                    {
                        QuotationPort = port;
                    }
                }
            }
        }
    }
}
