using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Handles one parsed message; delay is null for pushes.
    /// </summary>
    public delegate void Dealer(string sessionId, IPacketResult result, NetDelay delay);

    /// <summary>
    /// Parses one message type and names the handler of its result.
    /// </summary>
    public interface IPacketParser
    {
        Dealer Dealer { get; }

        IPacketResult Parse(Message message);
    }

    public interface IPacketParser<T> : IPacketParser
    {
        new IPacketResult<T> Parse(Message message);
    }
}

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// PacketUtils' header readers as calls on the message.
    /// </summary>
    static class MessageExtensions
    {
        public static MessageType MessageType(this JALRITIA.Net.Message message)
        {
            return PacketUtils.MessageType(message);
        }

        public static int ResponseCode(this JALRITIA.Net.Message message)
        {
            return PacketUtils.ResponseCode(message);
        }
    }
}
