using System;

namespace JALRITIA.Net
{
    /// <summary>
    /// Header tags: 35 message type, 34 sequence (set while packing, echoed in replies),
    /// 749 response code (absent on requests and pushes), 750 response text, 207 exchange id,
    /// 49 member id, 109 client id, 50 operator id, 55 contract id, 52 send time and 122 receive
    /// time of the replying server (Java ms).
    /// </summary>
    public static class Packet
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static Message CreateRequestMessage(string messageType, string exchangeId = null, string memberId = null,
            string clientId = null, string operatorId = null, string contractId = null)
        {
            Message message = new Message();
            message.Header.SetString("35", messageType).SetString("207", exchangeId).SetString("49", memberId)
                .SetString("109", clientId).SetString("50", operatorId).SetString("55", contractId);
            return message;
        }

        /// <summary>A request, or a server push, carries no response code (749).</summary>
        public static bool IsRequest(Message message)
        {
            return message.Header.GetString("749") == null;
        }

        /// <summary>
        /// For servers: a reply to <paramref name="request"/> with its type (35) and sequence (34),
        /// the response code (749) and the server's receive and send times (122, 52) set.
        /// </summary>
        public static Message CreateResponseMessage(Message request, int responseCode)
        {
            Message message = new Message();
            message.Header.SetString("35", request.Header.GetString("35")).SetString("34", request.Header.GetString("34"))
                .SetInt("749", responseCode).SetDate("122", DateTime.Now).SetDate("52", DateTime.Now);
            return message;
        }

        internal static long ToJavaMillis(DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalMilliseconds;
        }
    }
}
