/*
 * Builds the ticket-check request and parses its reply. Create encodes the ticket with the key
 * from CheckKeyConfig, passes the result through Coder64.Encode and MD5.Code32, and then puts that
 * digest into a single body row along with the raw ticket and operator id. CheckKeyConfig returns
 * a built-in default key until Load finds a key file and reads its first line, so Load must run
 * before Create for the file key to apply. Response keeps the response code and fills a
 * TicketCheckingResponse only on success with a non-empty body.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class TicketChecking_4
    {
        public static class Request
        {
            const string CHECKING = "0";
            const string TICKET = "1";
            const string OPERATOR_ID = "2";

            /// <summary>
            /// The operator id goes both into the message header and into the body row under
            /// OPERATOR_ID.
            /// </summary>
            public static Message Create(long operatorId, string ticket)
            {
                Message message = Packet.CreateRequestMessage(
                   ((int)JALRITIA.DORVITEC.Trade.Protocol.RequestType.TicketCheck).ToString(),
                    operatorId: operatorId.ToString()
                );
                
                // The ticket text becomes UTF-8 bytes, is transformed by Coder.Code with the
                // current CheckKey, passes through Coder64.Encode, and is turned back into a
                // string as UTF-8.
                byte[] textContent = UTF8Encoding.UTF8.GetBytes(ticket);
                byte[] resultCode = Coder.Code(textContent, CheckKeyConfig.CheckKey);
                byte[] base64ResultCode = Coder64.Encode(resultCode);
                string checkingCode = UTF8Encoding.UTF8.GetString(base64ResultCode);

                // An empty string array is passed to NewRow, and the three fields are then set
                // through chained calls on the returned row.
                message.NewRow(new string[0])
                    .SetString(CHECKING, MD5.Code32(checkingCode))
                    .SetString(TICKET, ticket)
                    .SetLong(OPERATOR_ID, operatorId);
                return message;
            }
        }

        /// <summary>
        /// response parser
        /// </summary>
        public class Response : IPacketParser<TicketCheckingResponse?>
        {
            const string OPERATOR_ID = "1";
            const string MEMBER_ID = "2";
            const string MEMBER_NAME = "3";
            const string SESSION_TIME = "4";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// Result stays null when the code is not success, and also when a successful reply has
            /// no rows, so a null Result alone does not show which case occurred.
            /// </summary>
            public IPacketResult<TicketCheckingResponse?> Parse(Message message)
            {
                message.ParseBody();

                int responseCode = PacketUtils.ResponseCode(message);
                PacketResult<TicketCheckingResponse?> result = new PacketResult<TicketCheckingResponse?>(PacketUtils.MessageType(message),
                    null, responseCode);
                if (responseCode == PacketUtils.Success)
                {
                    if (!message.IsEmpty)
                    {
                        DataRow row = message[0];
                        result.Result = new TicketCheckingResponse
                        {
                            OperatorId = row.GetString(OPERATOR_ID),
                            MemberId = row.GetString(MEMBER_ID),
                            MemberName = row.GetString(MEMBER_NAME),
                            SessionTime = row.GetLong(SESSION_TIME)
                        };
                    }
                }
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }

        /// <summary>
        /// 配置文件
        /// </summary>
        public static class CheckKeyConfig
        {
            /// <summary>
            /// 默认的配置文件名
            /// </summary>
            public const string FILE_NAME = "CHECK.KEY.dll";

            /// <summary>
            /// Stays null until Load reads a non-empty first line; while it is null, CheckKey
            /// returns the default key.
            /// </summary>
            static byte[] CHECKING_KEY = null;

            /// <summary>
            /// 默认值的KEY
            /// </summary>
            static readonly byte[] CHECKING_KEY_DEFAULT = Encoding.ASCII.GetBytes("CHECK_KEY_PLACEHOLDER");

            /// <summary>
            /// 解析使用的KEY
            /// </summary>
            public static byte[] CheckKey
            {
                // The file key takes priority once loaded; otherwise the compiled default is used.
                get
                {
                    if (CHECKING_KEY == null)
                        return CHECKING_KEY_DEFAULT;
                    else return CHECKING_KEY;
                }
            }

            /// <summary>
            /// 加载KEY
            /// </summary>
            public static void Load()
            {
                // HOME is joined directly to the file name with no separator, so it must already
                // end with a path separator.
                string filePath = UserConfig.HOME + FILE_NAME;
                // If the file is absent, nothing changes, and a key loaded earlier or the default
                // stays in effect.
                if (System.IO.File.Exists(filePath))
                {
                    var reader = new Utils.ConfigLineReader(UserConfig.HOME + FILE_NAME);
                    // Only the first line is used, and it is converted to bytes as ASCII; a null
                    // or empty line leaves the current key untouched.
                    string line = reader.ReadLine();
                    if(!string.IsNullOrEmpty(line))
                        CHECKING_KEY = System.Text.Encoding.ASCII.GetBytes(line);
                }
            }
        }
    }
}
