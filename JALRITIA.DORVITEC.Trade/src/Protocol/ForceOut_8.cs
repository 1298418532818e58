using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Message 8 is pushed when the gateway ends the session; there is no request side.
    /// </summary>
    internal static class ForceOut_8
    {
        public class Request : IPacketParser<ForceOutType>
        {
            const string TYPE = "1";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// The reason is read from the first body row.
            /// </summary>
            public IPacketResult<ForceOutType> Parse(Message message)
            {
                message.ParseBody();
                return new PacketResult<ForceOutType>(PacketUtils.MessageType(message), (ForceOutType)message[0].GetInt(TYPE));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
