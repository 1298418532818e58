/*
 * Tracks one order and moves its state as responses and bulletins arrive. One constructor rebuilds
 * a full order record; the other starts a locally placed order in WaitDeal with its whole quantity
 * left. OnOrdered fills in the id and the server-computed rates; OnCanceling, OnCanceled and
 * OnCancelFail step through a cancel attempt; OnCancelBulletin and OnDealBulletin apply exchange
 * notices. LeftQtt, compared against OrderQtt and zero, decides between NotDeal, PartDealed and
 * Dealed.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 订单信息
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 合约编号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// 结算客户号
        /// </summary>
        public string ClearingClientId { get; private set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public bool BuyDirection { get; private set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public OffsetFlag OffsetFlag { get; private set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public OrderType OrderType { get; private set; }

        /// <summary>
        /// 有效期类型
        /// </summary>
        public string OrderWay { get; private set; }

        /// <summary>
        /// 所平仓位流水
        /// </summary>
        public string DetailSeq { get; private set; }

        /// <summary>
        /// 存款方式
        /// </summary>
        public bool DepositWay { get; private set; }

        /// <summary>
        /// 委托价
        /// </summary>
        public Int64 OrderPrice { get; private set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public Int64 OrderQtt { get; private set; }

        /// <summary>
        /// 剩余数量(独立计算剩余数量,冻结存款后剩余数量仍然不变,直到成交)
        /// </summary>
        public Int64 LeftQtt { get; private set; }

        /// <summary>
        /// 存款费率
        /// </summary>
        public Int64 DepositRate { get; private set; }

        /// <summary>
        /// 存款是否按比例收取
        /// </summary>
        public bool DepositRatio { get; private set; }

        /// <summary>
        /// 担保方式
        /// </summary>
        public DepositCountType DepositType { get; private set; }

        /// <summary>
        /// 手续费费率
        /// </summary>
        public Int64 PoundageRate { get; private set; }

        /// <summary>
        /// 手续费是否按比例收取
        /// </summary>
        public bool PoundageRatio { get; private set; }

        /// <summary>
        /// 税费
        /// </summary>
        public float TaxRate { get; private set; }
        
        /// <summary>
        /// 委托有效期
        /// </summary>
        public DateTime? Validity { get; private set; }

        /// <summary>
        /// 委托操作员
        /// </summary>
        public Int64 Operator { get; private set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        public DateTime? OrderTime { get; private set; }

        /// <summary>
        /// 委托Ip地址
        /// </summary>
        public string OrderIp { get; private set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public OrderState State { get; private set; }

        /// <summary>
        /// 撤销订单号
        /// </summary>
        public string CancelOrderId { get; private set; }

        /// <summary>
        /// 撤销操作员
        /// </summary>
        public Int64? CancelOperator { get; private set; }

        /// <summary>
        /// 撤销时间
        /// </summary>
        public DateTime? CancelTime { get; private set; }

        /// <summary>
        /// 撤销ip地址
        /// </summary>
        public string CancelIp { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; private set; }

        /// <summary>
        /// 顺序号
        /// </summary>
        public string Seqeunce { get; internal set; }

        /// <summary>
        /// 是否强平
        /// </summary>
        public bool ForceCancel { get; set; }

        /// <summary>
        /// 交收地点
        /// </summary>
        public string DeliveryPlace { get; private set; }

        /// <summary>
        /// 是否现货
        /// </summary>
        public bool SpotFlag { get { return OrderType == OrderType.SpotReceipt; } }

        /// <summary>
        /// Rebuilds an order with every field supplied. State and LeftQtt are taken as given rather
        /// than derived, so the record can start in any state.
        /// </summary>
        internal OrderInfo(string orderId,
            string exchangeId,
            string contractId,
            string clientId,
            string clearingClientId,
            bool buyDirection,
            OffsetFlag offsetFlag,
            OrderType orderType,
            string orderWay,
            string detailSeq,
            bool depositWay,
            Int64 orderPrice,
            Int64 orderQtt,
            Int64 leftQtt,
            Int64 depositRate,
            bool depositRatio,
            DepositCountType depositType,
            Int64 poundageRate,
            bool poundageRatio,
            float taxRate,
            DateTime? validity,
            Int64 @operator,
            DateTime? orderTime,
            string orderIp,
            OrderState state,
            string cancelOrderId,
            Int64? cancelOperator,
            DateTime? cancelTime,
            string cancelIp,
            string remark, 
            string deliveryPlace)
        {
            OrderId = orderId;
            ExchangeId = exchangeId;
            ContractId = contractId;
            ClientId = clientId;
            ClearingClientId = clearingClientId;
            BuyDirection = buyDirection;
            OffsetFlag = offsetFlag;
            OrderType = orderType;
            OrderWay = orderWay;
            DetailSeq = detailSeq;
            DepositWay = depositWay;
            OrderPrice = orderPrice;
            OrderQtt = orderQtt;
            LeftQtt = leftQtt;
            DepositRate = depositRate;
            DepositRatio = depositRatio;
            DepositType = depositType;
            PoundageRate = poundageRate;
            PoundageRatio = poundageRatio;
            TaxRate = taxRate;
            Validity = validity;
            Operator = @operator;
            OrderTime = orderTime;
            OrderIp = orderIp;
            State = state;
            CancelOrderId = cancelOrderId;
            CancelOperator = cancelOperator;
            CancelTime = cancelTime;
            CancelIp = cancelIp;
            Remark = remark;
            DeliveryPlace = deliveryPlace;
        }

        /// <summary>
        /// Creates an order that has not been sent yet: it has no OrderId, times, IP or cancel
        /// data, and its rates are later replaced by OnOrdered with the values in the response.
        /// </summary>
        internal OrderInfo(string exchangeId,
            string contractId,
            string clientId,
            bool buyDirection,
            OffsetFlag offsetFlag,
            OrderType orderType,
            bool depositWay,
            Int64 orderPrice,
            Int64 orderQtt,
            float taxRate,
            Int64 @operator,
            Int64 depositRate,
            bool depositRatio,
            DepositCountType depositType,
            Int64 poundageRate,
            bool poundageRatio,
            string deliveryPlace)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            ClientId = clientId;
            BuyDirection = buyDirection;
            OffsetFlag = offsetFlag;
            OrderType = orderType;
            // OrderWay is fixed to "1" for every order created this way; callers cannot choose
            // another.
            OrderWay = "1";
            DepositWay = depositWay;
            OrderPrice = orderPrice;
            OrderQtt = orderQtt;
            // Nothing has traded yet, so the remaining quantity starts equal to the ordered
            // quantity. OnCancelFail relies on this equality to recognise an untouched order as
            // NotDeal.
            LeftQtt = orderQtt;
            DepositRate = depositRate;
            DepositRatio = depositRatio;
            DepositType = depositType;
            PoundageRate = poundageRate;
            PoundageRatio = poundageRatio;
            TaxRate = taxRate;
            Operator = @operator;
            // New orders start in WaitDeal; OnOrdered moves them to NotDeal once the response
            // arrives.
            State = OrderState.WaitDeal;
            DeliveryPlace = deliveryPlace;
        }

        /// <summary>
        /// Applies the order response: it takes the assigned OrderId, the deposit and poundage
        /// settings the response carries, and the order time and IP, overwriting what the local
        /// constructor set.
        /// </summary>
        internal void OnOrdered(OrderResponse info)
        {
            OrderId = info.OrderId;
            DepositRate = info.DepositRate;    //根据用户收费标准计算得到的费率
            DepositRatio = info.DepositRatio;
            DepositType = info.DepositType;
            PoundageRate = info.PoundageRate;  //根据用户收费标准计算得到的费率
            PoundageRatio = info.PoundageRatio;
            OrderTime = info.OrderTime;
            OrderIp = info.OrderIp;
            // Only an order that is still waiting moves to NotDeal; if a deal or cancel bulletin
            // has already changed State, that newer state is kept.
            if (State == OrderState.WaitDeal)
                State = OrderState.NotDeal;
        }

        /// <summary>
        /// Records who asked to cancel and marks the order WaitCancel unless it has fully dealt, so
        /// an order at Dealed keeps that state. Any other state, PartDealed or Canceled included,
        /// is replaced.
        /// </summary>
        internal void OnCanceling(CancelOrderRequest info)
        {
            CancelOperator = info.Operator;
            if (State != OrderState.Dealed)
                State = OrderState.WaitCancel;
        }

        /// <summary>
        /// Accepts the cancel response: stores its IP and time and advances WaitCancel to
        /// Canceling. Any other state, such as one a bulletin has already set, is left alone.
        /// </summary>
        internal void OnCanceled(CancelOrderResponse info)
        {
            CancelIp = info.CancelIp;
            CancelTime = info.CancelTime;
            if (State == OrderState.WaitCancel)
                State = OrderState.Canceling;
        }

        /// <summary>
        /// Undoes a failed cancel: clears the cancel IP and time and, if the order was still
        /// WaitCancel, restores the state from its quantities. Example: with OrderQtt 10, LeftQtt
        /// 10 gives NotDeal, LeftQtt 0 gives Dealed and LeftQtt 4 gives PartDealed.
        /// </summary>
        internal void OnCancelFail(CancelOrderResponse info)
        {
            CancelIp = null;
            CancelTime = null;
            if (State == OrderState.WaitCancel)
                State = LeftQtt == OrderQtt ? OrderState.NotDeal : LeftQtt == 0 ? OrderState.Dealed : OrderState.PartDealed;
            // The cancel operator is cleared only once the order is out of every cancel state.
            // After the restore above it is cleared, but if State was already Canceling or
            // Canceled it is kept.
            if (State != OrderState.Canceling && State != OrderState.Canceled && State != OrderState.WaitCancel)
                CancelOperator = null;
        }

        /// <summary>
        /// The exchange's cancel notice is final: State becomes Canceled whatever it was before,
        /// and the bulletin's IP, operator and time replace any earlier cancel data.
        /// </summary>
        internal void OnCancelBulletin(CancelBulletin info)
        {
            CancelIp = info.CancelIp;
            CancelOperator = info.CancelOperator;
            CancelTime = info.CancelTime;
            State = OrderState.Canceled;
        }

        /// <summary>
        /// Subtracts the dealt quantity and sets State from the result, whatever the state was
        /// before. A deal that arrives during a cancel therefore moves the order back to PartDealed
        /// or Dealed and drops the cancel operator. Example: LeftQtt 10 and a deal of 4 leave 6 and
        /// PartDealed; a further deal of 6 leaves 0 and Dealed. Any non-zero remainder, negative
        /// included, counts as PartDealed.
        /// </summary>
        internal void OnDealBulletin(Data.DealInfoBulletin info)
        {
            CancelOperator = null;
            LeftQtt -= info.DealQtt;
            State = LeftQtt == 0 ? OrderState.Dealed : OrderState.PartDealed;
        }
    }
}
