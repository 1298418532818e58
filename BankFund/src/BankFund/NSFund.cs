/*
 * Both directions build the same kind of request and differ only in the type value taken from
 * UtilClass.FundType: the first entry for deposits and the second for withdrawals, the same
 * entries the query tab uses as its type filter.
 */
using JALRITIA.Net;
using static BankData.Data;

namespace BankFund
{
    /// <summary>The member's own account (BankType 0): deposit and withdrawal in one message (72), type "1" or "2".</summary>
    internal class NSFund : BankPanel
    {
        public NSFund() : base(true, true)
        {
        }

        protected override Message FundIn(long amount, string curId, string remark)
        {
            return NSFundData.FundInOut(FundMangement.MarketId, amount, curId, UtilClass.FundType[0].DataValue, remark, FundMangement.OperatorId);
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return NSFundData.FundInOut(FundMangement.MarketId, amount, curId, UtilClass.FundType[1].DataValue, remark, FundMangement.OperatorId);
        }
    }
}
