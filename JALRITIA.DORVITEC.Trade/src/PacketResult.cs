/*
 * Wraps a parsed value with its message type; which constructor is used decides IsRequest and
 * whether a response code is set.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade
{
    public class PacketResult<T> : IPacketResult<T>
    {
        public MessageType MessageType { get; private set; }

        public T Result { get; internal set; }

        public bool IsRequest { get; private set; }

        public int ResponseCode { get; private set; }

        public bool IsSuccess
        {
            get
            {
                // Request results keep ResponseCode at its default 0, so they always count as
                // successful.
                return 0 == ResponseCode;
            }
        }

        public PacketResult(MessageType messageType, T result)
        {
            this.MessageType = messageType;
            this.Result = result;
            IsRequest = true;
        }

        public PacketResult(MessageType messageType, T result, int responseCode)
        {
            this.MessageType = messageType;
            this.Result = result;
            this.ResponseCode = responseCode;
            IsRequest = false;
        }

        /// <summary>
        /// Non-generic view for IPacketResult callers; value types are boxed here.
        /// </summary>
        object IPacketResult.Result
        {
            get { return Result; }
        }

    }
}
