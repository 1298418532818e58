/*
 * Builds the #2 login request and reads its reply. Create makes a request message of type "2",
 * with every other header argument null. It writes one body row holding the caller's user id,
 * password, language and version, plus three fixed values. Parse reads the response code and, only
 * when it is 0, builds a LoginResponse from the first body row.
 */
using System.Net.Sockets;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #2 Login
    /// </summary>
    static class Login_2
    {
        /// <summary>
        /// #2 Login Request
        /// </summary>
        /// <remarks>
        /// 登录 请求
        /// </remarks>
        public static class Request
        {
            /// <summary>
            /// Body field keys for the single login row.
            /// </summary>
            const string LOGIN_NAME = "1";
            const string PASSWORD = "2";
            const string VER_CODE = "3";
            const string CLIENT_LANG = "4";
            const string CLIENT_VER = "5";
            const string TYPE = "6";
            const string PROTOCOL_VER = "7";

            public static Net.Message Create(string userId, string password, string language, string version)
            {
                Net.Message message = Net.Packet.CreateRequestMessage(
                    2.ToString(), null, null, null, null, null);

                // VER_CODE, TYPE and PROTOCOL_VER are always sent as the same constant strings;
                // only the other four fields come from the arguments.
                message.NewRow().SetString(LOGIN_NAME, userId)
                    .SetString(PASSWORD, password)
                    .SetString(VER_CODE, "#1#")
                    .SetString(CLIENT_LANG, language)
                    .SetString(CLIENT_VER, version)
                    .SetString(TYPE, "1")
                    .SetString(PROTOCOL_VER, "JALRITIA.FIX.1.0");
                return message;
            }
        }

        /// <summary>
        /// #2 Login Response
        /// </summary>
        /// <remarks>
        /// 登录 应答
        /// </remarks>
        public static class Response
        {
            /// <summary>
            /// Reply field keys, read from row 0 only.
            /// </summary>
            const string TICKET = "1";
            const string OPERATOR_ID = "2";
            const string GATEWAY_IP = "3";
            const string GATEWAY_PORT = "4";

            public static IPacketResult<LoginResponse> Parse(Net.Message message)
            {
                message.ParseBody();

                int code = message.ResponseCode();

                // Result starts null and carries the response code, so on any non-zero code the
                // caller gets a null Result beside that code.
                PacketResult<LoginResponse> result = new PacketResult<LoginResponse>(message.MessageType(), null, code);

                if (code == 0)
                {
                    // Only the first row is read, so a successful reply must hold at least one
                    // row.
                    Net.DataRow row = message[0];

                    result.Result = new LoginResponse(row.GetString(TICKET),
                        row.GetLong(OPERATOR_ID),
                        row.GetString(GATEWAY_IP),
                        row.GetInt(GATEWAY_PORT));
                }
                return result;
            }
        }
    }

}
