using JALRITIA.Net;
using static BankData.Data;

namespace BankFund
{
    /// <summary>老工商银行: withdrawal only (112); deposits are made at the bank.</summary>
    internal class OldICBC : BankPanel
    {
        public OldICBC() : base(false, true)
        {
        }

        protected override Message FundOut(long amount, string curId, string remark)
        {
            return OldICBCData.FundOut(FundMangement.MarketId, amount, curId, remark, FundMangement.OperatorId);
        }
    }
}
