using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 调整准备金: a member's reserve per currency, with its adjustments and saved plan (message 126).
    /// </summary>
    public class AdjustAllotInfo
    {
        public string MemberId { get; set; }
        public string MemberName { get; set; }
        public string CurId { get; set; }
        public long AmountTotal { get; set; }
        public long AmountTotalLeft { get; set; }
        public List<AdjustAllotDetail> AllotDetail { get; set; }
        public AdjustAllotPlanInfo AllotPlan { get; set; }
    }

    /// <summary>
    /// 调整方案: either one total rate (IsTotal) or a rate per adjustment type (messages 126-128).
    /// </summary>
    public class AdjustAllotPlanInfo
    {
        public string MemberId { get; set; }
        public string CurId { get; set; }
        public bool IsTotal { get; set; }
        public long RateTotal { get; set; }
        public List<AdjustAllotPlanDetail> PlanDetail { get; set; }
        public bool IsRemember { get; set; }
    }

    public class AdjustAllotDetail
    {
        public AdjustType Type { get; set; }
        public long Amount { get; set; }
        public long AmountLeft { get; set; }
    }

    public class AdjustAllotPlanDetail
    {
        public AdjustType Type { get; set; }
        public long Rate { get; set; }
    }
}
