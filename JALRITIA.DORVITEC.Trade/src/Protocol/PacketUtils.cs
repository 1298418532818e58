/*
 * Reads routing and status values from a message header by fixed numeric tags, one lookup per
 * method, so every caller reads the same tag for the same value.
 */
using JALRITIA.Net;
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    class PacketUtils
    {
        /// <summary>
        /// Response code meaning success; PacketResult.IsSuccess compares against the same 0.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// 获取响应码
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static int ResponseCode(Message message)
        {
            return (message).Header.GetInt("749");
        }
        
        public static MessageType MessageType(Message message)
        {
            // The header integer is cast to MessageType without checking that the value is
            // defined.
            return (MessageType)(message).Header.GetInt("35");
        }
        
        public static string ExchangeId(Message message)
        {
            return (message).Header.GetString("207");
        }
        
        public static string ContractId(Message message)
        {
            return (message).Header.GetString("55");
        }
        
        public static string MemberId(Message message)
        {
            return (message).Header.GetString("49");
        }
        
        public static bool IsRequest(Message message)
        {
            return Packet.IsRequest(message);
        }

        public static long Sequence(Message message)
        {
            return (message).Header.GetLong("34");
        }
    }
}
