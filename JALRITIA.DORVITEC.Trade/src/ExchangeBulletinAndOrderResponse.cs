using System;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 机构公告信息。
    /// </summary>
    public class ExchangeBulletin
    {

        /// <summary>
        /// 编号。
        /// </summary>
        public long Id { get; private set; }
        /// <summary>
        /// 会员ID，表示地区范围。
        /// </summary>
        public string MemberId { get; private set; }
        /// <summary>
        /// 标题。
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// 正文。
        /// </summary>
        public string Context { get; private set; }
        /// <summary>
        /// 公告条数。
        /// </summary>
        public BulletinDisplayStyle DisplayStyle { get; private set; }
        /// <summary>
        /// 刷新时段，表示几个公告循环滚动。
        /// </summary>
        public DateTime EffectiveTime { get; private set; }

        /// <summary>
        /// 初始化机构公告信息对象。
        /// </summary>
        /// <param name="id">编号。</param>
        /// <param name="memberId">会员ID，表示地区范围。</param>
        /// <param name="title">标题。</param>
        /// <param name="context">正文。</param>
        /// <param name="displayStyle">公告条数。</param>
        /// <param name="effectiveTime">刷新时段，表示几个公告循环滚动。</param>
        public ExchangeBulletin(long id, string memberId, string title, string context, BulletinDisplayStyle displayStyle, DateTime effectiveTime)
        {
            // The values are stored as given, with no checks. A null title, body or member id
            // passes through unchanged.
            Id = id;
            MemberId = memberId;
            Title = title;
            Context = context;
            DisplayStyle = displayStyle;
            EffectiveTime = effectiveTime;
        }
    }

    /// <summary>
    /// 委托结果。
    /// </summary>
    public class OrderResponse
    {

        /// <summary>
        /// 委托编号。
        /// </summary>
        public string OrderId { get; private set; }
        /// <summary>
        /// 结果代码，通过这个属性可以得知此 OrderResponse 对象属性值的可用性。
        /// </summary>
        public int ResultCode { get; private set; }
        /// <summary>
        /// 备注。
        /// </summary>
        public string Remark { get; private set; }
        /// <summary>
        /// 委托时间。
        /// </summary>
        public DateTime OrderTime { get; private set; }
        /// <summary>
        /// 交易定金比例/定金金额。
        /// </summary>
        public long DepositRate { get; private set; }
        /// <summary>
        /// 定金比率标识。
        /// true为交易定金比。
        /// </summary>
        public bool DepositRatio { get; private set; }
        /// <summary>
        /// 定金计量单位。
        /// </summary>
        public DepositCountType DepositType { get; private set; }
        /// <summary>
        /// 交易手续费/手续费金额。
        /// </summary>
        public long PoundageRate { get; private set; }
        /// <summary>
        /// 手续费率标识。
        /// true为手续费率。
        /// </summary>
        public bool PoundageRatio { get; private set; }
        /// <summary>
        /// 委托IP。
        /// </summary>
        public string OrderIp { get; private set; }
        /// <summary>
        /// 撤单时间。
        /// </summary>
        public DateTime CancelTime { get; private set; }
        /// <summary>
        /// 撤单IP。
        /// </summary>
        public string CancelIp { get; private set; }
        /// <summary>
        /// 委托请求序列号。
        /// </summary>
        public string Sequence { get; private set; }

        /// <summary>
        /// 初始化委托结果。
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="resultCode"></param>
        /// <param name="remark"></param>
        /// <param name="orderTime"></param>
        /// <param name="depositRate"></param>
        /// <param name="depositRatio"></param>
        /// <param name="depositType"></param>
        /// <param name="poundageRate"></param>
        /// <param name="poundageRatio"></param>
        /// <param name="orderIp"></param>
        /// <param name="cancelTime"></param>
        /// <param name="cancelIp"></param>
        /// <param name="sequence"></param>
        internal OrderResponse(string orderId, int resultCode, string remark,
            DateTime orderTime, long depositRate, bool depositRatio, DepositCountType depositType,
            long poundageRate, bool poundageRatio, string orderIp,
            DateTime cancelTime, string cancelIp, string sequence)
        {
            OrderId = orderId;
            // Nothing here ties ResultCode to the other values; the constructor stores whatever
            // the caller supplies.
            ResultCode = resultCode;
            Remark = remark;
            OrderTime = orderTime;
            // DepositRate and PoundageRate each hold either a rate or a plain amount. Read
            // DepositRatio and PoundageRatio to tell which, and DepositType for the deposit's
            // unit.
            DepositRate = depositRate;
            DepositRatio = depositRatio;
            DepositType = depositType;
            PoundageRate = poundageRate;
            PoundageRatio = poundageRatio;
            OrderIp = orderIp;
            CancelTime = cancelTime;
            CancelIp = cancelIp;
            Sequence = sequence;
        }
    }

}
