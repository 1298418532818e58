/*
 * Decodes a privilege policy reply into PrivilegePolicy records, one per body row, with no
 * response code check. Each row gives an id, a name, a type cast to PrivilegeType and a reference
 * id.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class PrivilegePolicy_62
    {
        public class Response : IPacketParser<PrivilegePolicy[]>
        {
            /// <summary>
            /// The keys are public, so other classes can read or write rows in the same field
            /// layout.
            /// </summary>
            public const string ID = "1";
            public const string NAME = "2";
            public const string TYPE = "3";
            public const string REF_ID = "4";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<PrivilegePolicy[]> Parse(Message message)
            {
                message.ParseBody();
                PacketResult<PrivilegePolicy[]> result = new PacketResult<PrivilegePolicy[]>(
                    PacketUtils.MessageType(message), new PrivilegePolicy[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // The TYPE integer is cast straight to PrivilegeType, and a C# enum cast
                    // accepts values with no named member.
                    result.Result[i] = new PrivilegePolicy(
                        row.GetLong(ID),
                        row.GetString(NAME),
                        (PrivilegeType)row.GetInt(TYPE),
                        row.GetLong(REF_ID)
                    );
                }
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
