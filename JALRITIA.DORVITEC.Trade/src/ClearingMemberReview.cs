namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 清算会员出金申请 (message 541); the two reviews carry the same fields and their outcome.
    /// </summary>
    public class ClearingMemberOutsApply
    {
        public long Id { get; set; }
        public string MemberId { get; set; }
        public long BankId { get; set; }
        public string Type { get; set; }
        public long Fund { get; set; }
        public string CurId { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// 清算会员资金入账审核 (message 540). IsSuccess is the message's result.
    /// </summary>
    public class ClearingMemberInReview : ClearingMemberOutsApply
    {
        public bool IsSuccess { get; set; }
    }

    /// <summary>
    /// 清算会员出金复核 (message 542).
    /// </summary>
    public class ClearingMemberOutsReview : ClearingMemberOutsApply
    {
        public MemberOutsStates Status { get; set; }
    }
}
