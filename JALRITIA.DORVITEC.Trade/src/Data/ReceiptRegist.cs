using System;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// One warehouse receipt registration; the collection keys it by GoodsId only, so WreceiptId is
    /// not used to find an entry.
    /// </summary>
    internal class ReceiptRegist
    {
        /// <summary>
        /// 	仓单id 重新注册不能发为0。
        /// </summary>
        public string WreceiptId { get; set; }
        /// <summary>
        /// 	会员号
        /// </summary>
        public string MemberId { get; set; }
        /// <summary>
        /// 	商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 	仓库编号
        /// </summary>
        public long WarehouseId { get; set; }
        /// <summary>
        /// 	卡号
        /// </summary>
        public string CardNo { get; set; }
        /// <summary>
        /// 	通知书编号
        /// </summary>
        public string NotificationNo { get; set; }
        /// <summary>
        /// 	原始总数量
        /// </summary>
        public long TotalQtt { get; set; }
        /// <summary>
        /// 	增发数量 新增为0，必须重新注册
        /// </summary>
        public double Qtt { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string Goods { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string Specification { get; set; }
        /// <summary>
        /// 产地
        /// </summary>
        public string Factory { get; set; }
        /// <summary>
        /// 升贴水
        /// </summary>
        public long Agio { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public DateTime? ValidateDate { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
