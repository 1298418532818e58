/*
 * Builds the login request message and reads the server's success or error reply. CreateRequest
 * gets a type "2" request from Packet and fills one row with the credentials, client language and
 * version, and fixed type and protocol values. Response and ErrResponse read only the first row of
 * a reply, and leave every property at its default when the message is empty.
 */
using System;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Login {
    /// <summary>
    /// 登录
    /// </summary>
    internal static class Login {

        public const String MessageType = "2";

        public static Message CreateRequest(String loginName, String password, String verCode, String clientLang, String clientVer) {
            // The login name goes into the header as well as into the row below.
            var message = Packet.CreateRequestMessage(MessageType, null, null, null, loginName, null);
            // Each field is keyed by a numeric-string code from Request, not by name.
            message.NewRow().SetString(Request.LoginName, loginName)
                    .SetString(Request.Password, password)
                    .SetString(Request.VerCode, verCode)
                    .SetString(Request.ClientLang, clientLang)
                    .SetString(Request.ClientVer, clientVer)
                    .SetString(Request.Type, "1")
                    .SetString(Request.ProtocolVer, "JALRITIA.FIX.1.0");
            return message;
        }

        public static Response ParseResponse(Message message) {
            return new Response(message);
        }

        public static ErrResponse ParseErrorResponse(Message message) {
            return new ErrResponse(message);
        }

        /// <summary>
        /// Field codes for the request row; a reply is read with the separate codes in Response.
        /// </summary>
        private static class Request {
            public const String LoginName = "1";
            public const String Password = "2";
            public const String VerCode = "3";
            public const String ClientLang = "4";
            public const String ClientVer = "5";
            public const String Type = "6";
            public const String ProtocolVer = "7";
        }

        public class Response {
            public const String TICKET = "1";
            public const String OPERATOR_ID = "2";
            public const String GATEWAY_IP = "3";
            public const String GATEWAY_PORT = "4";
            public const String OPEN_DAY = "5";
            public const String LAST_OPEN_DAY = "6";

            public String Ticket { get; internal set; }

            /// <summary>
            /// 操作员 ID
            /// </summary>
            public long OperatorId { get; internal set; }

            public String GatewayIp { get; internal set; }

            public int GatewayPort { get; internal set; }

            public String MemberId { get; internal set; }

            public String OpenDay { get; internal set; }

            public String LastOpenDay { get; internal set; }

            /// <summary>
            /// Numeric fields are parsed leniently: a missing or non-numeric value leaves the
            /// property at 0.
            /// </summary>
            internal Response(Message message) {
                if (!message.IsEmpty) {
                    var data = message[0];
                    Ticket = data[TICKET] as String;
                    long operatorId;
                    // A missing field, or one that is not a string, gives null, so TryParse fails
                    // and OperatorId stays 0.
                    if (Int64.TryParse(data[OPERATOR_ID] as String, out operatorId)) {
                        OperatorId = operatorId;
                    }
                    GatewayIp = data[GATEWAY_IP] as String;
                    int gatewayPort;
                    if (Int32.TryParse(data[GATEWAY_PORT] as String, out gatewayPort)) {
                        GatewayPort = gatewayPort;
                    }
                    // MemberId comes from the message header rather than the data row.
                    MemberId = message.Header.GetString("49");
                    OpenDay = data.GetString(OPEN_DAY);
                    LastOpenDay = data.GetString(LAST_OPEN_DAY);
                }
            }
        }

        public class ErrResponse {
            public const String DESC = "1";

            public String Desc { get; private set; }

            /// <summary>
            /// Desc stays null when the error message has no rows.
            /// </summary>
            internal ErrResponse(Message message) {
                if (!message.IsEmpty) {
                    var data = message[0];
                    Desc = data[DESC] as String;
                }
            }
        }

    }
}
