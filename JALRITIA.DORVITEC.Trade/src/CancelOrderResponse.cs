/*
 * An immutable reply row. The constructor sets every property once and the private setters stop
 * later changes, so a response can be read but not altered. It pairs the reply's own OrderId with
 * the id of the order it cancelled, and carries the result code, the rates and the cancel's time
 * and addresses.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 撤单结果: one row of a cancel reply. ResultCode 0 means the cancel was accepted.
    /// </summary>
    public class CancelOrderResponse
    {
        public string OrderId { get; private set; }

        /// <summary>
        /// 被撤订单编号
        /// </summary>
        public string CancleOrderId { get; private set; }

        public int ResultCode { get; private set; }

        public string Remark { get; private set; }

        public long DepositRate { get; private set; }

        public bool DepositRatio { get; private set; }

        public DepositCountType DepositType { get; private set; }

        public long PoundageRate { get; private set; }

        public bool PoundageRatio { get; private set; }

        public string OrderIp { get; private set; }

        /// <summary>
        /// Unlike CancelBulletin's nullable CancelTime, this is a plain DateTime, so a reply always
        /// holds some time value.
        /// </summary>
        public DateTime CancelTime { get; private set; }

        public string CancelIp { get; private set; }

        /// <summary>
        /// Each argument goes to the property of the same name and nothing is checked, so null
        /// strings pass straight through.
        /// </summary>
        public CancelOrderResponse(string orderId, string cancleOrderId, int resultCode, string remark,
            long depositRate, bool depositRatio, DepositCountType depositType, long poundageRate, bool poundageRatio,
            string orderIp, DateTime cancelTime, string cancelIp)
        {
            OrderId = orderId;
            CancleOrderId = cancleOrderId;
            ResultCode = resultCode;
            Remark = remark;
            DepositRate = depositRate;
            DepositRatio = depositRatio;
            DepositType = depositType;
            PoundageRate = poundageRate;
            PoundageRatio = poundageRatio;
            OrderIp = orderIp;
            CancelTime = cancelTime;
            CancelIp = cancelIp;
        }
    }
}
