/*
 * Immutable record of one fund adjustment: member, currency, a long amount and a remark, all set
 * only by the constructor.
 */
namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// 货款调整
    /// </summary>
    class AccountAdjust
    {
        public string MemberId { get; private set; }

        public string CurId { get; private set; }

        public long Fund { get; private set; }

        public string Remark { get; private set; }

        public AccountAdjust(string memberId, string curId, long fund, string remark)
        {
            MemberId = memberId;
            CurId = curId;
            Fund = fund;
            Remark = remark;
        }
    }
}
