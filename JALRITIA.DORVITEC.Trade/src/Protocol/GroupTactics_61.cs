/*
 * Reads a #61 permission-group strategy response into a GroupTactics array, one element per body
 * row. The PacketResult is built first around an empty array sized to the row count, and the loop
 * fills that same array in place through result.Result.
 */
using System.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #61 GroupTactics
    /// </summary>
    static class GroupTactics_61
    {
        /// <summary>
        /// #61 GroupTactics Response
        /// </summary>
        /// <remarks>
        /// 权限组策略 应答
        /// </remarks>
        public class Response : IPacketParser<GroupTactics[]>
        {
            /// <summary>
            /// Row field keys, public so they can be read from outside this parser.
            /// </summary>
            public const string GROUP_ID = "1";
            public const string EXCHANGE_ID = "2";
            public const string TYPE = "3";
            public const string REF_ID = "4";
            public const string PROVILEGE_ID = "5";

            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<GroupTactics[]> Parse(Net.Message message)
            {
                message.ParseBody();
                PacketResult<GroupTactics[]> result =
                    new PacketResult<GroupTactics[]>(message.MessageType(), new GroupTactics[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    Net.DataRow row = message[i];
                    // TYPE arrives as an int and is cast to GroupPrivilegeType; a C# cast accepts
                    // any int, so an unlisted number becomes an unnamed enum value. The privilege
                    // value is read as a long.
                    result.Result[i] = new GroupTactics(
                        row.GetString(GROUP_ID),
                        row.GetString(EXCHANGE_ID),
                        (GroupPrivilegeType)row.GetInt(TYPE),
                        row.GetString(REF_ID),
                        row.GetLong(PROVILEGE_ID)
                        );
                }
                return result;
            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
