/*
 * Overrides only the withdrawal builder, so the base panel shows no deposit button and FundIn
 * still returns null; the currency is passed on.
 */
using JALRITIA.Net;
using static BankData.Data;

namespace BankFund
{
    /// <summary>The large customers' bank (BankType 8): withdrawal only (119).</summary>
    internal class PF : BankPanel
    {
        public PF() : base(false, true)
        {
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return PFData.FundOut(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }
    }
}
