/*
 * Value type with operator, member and session-time fields whose setters are internal to this
 * assembly.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    public struct TicketCheckingResponse
    {
        public string OperatorId { get; internal set; }

        public string MemberId { get; internal set; }

        public string MemberName { get; internal set; }

        public long SessionTime { get; internal set; }
    }
}
