/*
 * Provides the two transfer builders for this bank, passing currency, amount and remark to
 * NewICBCData; all replies are left to the base panel.
 */
using JALRITIA.Net;
using static BankData.Data;

namespace BankFund
{
    /// <summary>新工商银行: deposit (105) and withdrawal (106) by currency.</summary>
    internal class NewICBC : BankPanel
    {
        public NewICBC() : base(true, true)
        {
        }

        protected override Message FundIn(long amount, string curId, string remark)
        {
            return NewICBCData.FundIn(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return NewICBCData.FundOut(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }
    }
}
