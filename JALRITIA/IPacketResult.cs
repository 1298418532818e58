namespace JALRITIA
{
    /// <summary>
    /// Result of one parsed packet, as the trade library's PacketResult gives it.
    /// </summary>
    public interface IPacketResult
    {
        object Result { get; }

        bool IsRequest { get; }

        int ResponseCode { get; }

        bool IsSuccess { get; }
    }

    public interface IPacketResult<T> : IPacketResult
    {
        new T Result { get; }
    }
}
