/*
 * Plain data holder describing one freeze or unfreeze change on a position. It carries exchange,
 * contract, member, direction, deposit way, changed amount, detail sequence, today flag, remark
 * and clearing client, with IsFreeze telling the two kinds apart.
 */
namespace JALRITIA.DORVITEC.Trade.Data
{
    internal class PositionFrzOrUn
    {
        public PositionFrzOrUn()
        {
        }

        public string ExchangeId { get; set; }
        public string ContractId { get; set; }
        public string MemberId { get; set; }
        public bool BuyDirection { get; set; }
        /// <summary>
        ///  推荐定单的成交方式，为true代替现货，为false代表替金。
        /// </summary>
        public bool DepositWay { get; set; }
        public long ChangeSum { get; set; }
        public string DetailSeq { get; set; }
        public bool IsTodayPosition { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// 是否是冻结或解冻
        /// </summary>
        public bool IsFreeze { get; set; }
        /// <summary>
        /// 交易客户代码
        /// </summary>
        public string ClearingClientId { get; set; }
    }
}
