namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// A receipt freeze or unfreeze request for one member's goods.
    /// </summary>
    internal class ReceiptFrzOrUn
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public long ChangeSum { get; set; }
        /// <summary>
        /// 仓单号
        /// </summary>
        public string WReceipt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 是否冻结；冻结=T，解冻=F
        /// </summary>
        public bool IsFreeze { get; set; }
        /// <summary>
        /// 结算号
        /// </summary>
        public string ClearingClientId { get; set; }
    }
}
