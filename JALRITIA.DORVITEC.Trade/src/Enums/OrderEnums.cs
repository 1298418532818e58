namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Open or close flag of an order or deal; an int on the wire. The screens of several versions
    /// name the same flag differently, so those names stand for the same value.
    /// </summary>
    public enum OffsetFlag
    {
        Open = 0,
        OPEN = Open,
        OF_OPEN = Open,
        OpenPosition = Open,
        Close = 1,
        CLOSE = Close,
        OF_CLOSE = Close,
        OFFSET = Close,
        CloseMatch = Close,
        ForceClose = 2,
        FORCE_CLOSE = ForceClose,
        CloseToday = 3,
        CloseMatchToday = CloseToday,
        CloseYesterday = 4,
        // The T5 listing (订货) opens a forward position, as OPEN (订立) did in the older T5 screens.
        FUTURE = Open,
        SPOT = 6,
        STransfer = 7,
    }

    /// <summary>
    /// Order type; an int on the wire. Names of several versions for the same type share a value.
    /// </summary>
    public enum OrderType
    {
        Limited = 0,
        LIMIT = Limited,
        ORDER_LIMIT = Limited,
        CommonOrder = Limited,
        NORMAL = Limited,
        AUTO = Limited,
        YD = Limited,
        Order = Limited,
        Transation = Limited,
        OFFSET = Limited,
        CloseToday = 1,
        Today = CloseToday,
        TODAY = CloseToday,
        CLOSETODAY = CloseToday,
        CloseTodayOrder = CloseToday,
        SpotReceipt = 2,
        Spot = SpotReceipt,
        Receipt = SpotReceipt,
        ORDER_CLOSE_SPOT = SpotReceipt,
        DEPOSIT_RECEIPT = SpotReceipt,
        Trust = 3,
        Lock = 4,
        Transition = 5,
        CHANGE = 6,
        COMPOSE = 7,
        PAYMENT = 8,
        TODAY_PLELIST = 9,
    }

    /// <summary>
    /// Order state; an int on the wire. The first seven follow an order's life in OrderInfo; the
    /// Chinese names are the ones the state texts (OrderStates) are keyed by.
    /// </summary>
    public enum OrderState
    {
        WaitDeal = 0,
        新订单 = WaitDeal,
        Ordering = WaitDeal,
        REQUEST_SENDED = WaitDeal,
        NotDeal = 1,
        未成交 = NotDeal,
        申报 = NotDeal,
        NotDealed = NotDeal,
        // The cancel page of the other screens lists New as CancelPage lists 申报.
        New = NotDeal,
        PartDealed = 2,
        部分成交 = PartDealed,
        PartialFilled = PartDealed,
        Dealed = 3,
        全部成交 = Dealed,
        WaitCancel = 4,
        已撤待处理 = WaitCancel,
        CanceledOrdering = WaitCancel,
        Canceling = 5,
        撤销处理中 = Canceling,
        Canceled = 6,
        已撤销 = Canceled,
        Candidate = 7,
        Extracted = 8,
        Confirmed = 9,
        Valid = 10,
        LInput = 11,
        LSuccess = 12,
        LFailing = 13,
        ORDER_UNDONE = 14,
        ORDER_UNDONE_CHANGE = 15,
        WAITING_REPORT = 16,
        已拒绝 = 17,
    }

    /// <summary>
    /// Whether the deposit is counted on the open price or on the position's price.
    /// </summary>
    public enum DepositCountType
    {
        OpenPrice = 0,
        PositionPrice = 1,
    }

    /// <summary>
    /// How a deal came about, when it is not a plain order (0).
    /// </summary>
    public enum OperateType
    {
        PROTOCOL_OPEN = 1,
        PROTOCOL_CLOSE = 2,
        CHANGE_POSITION = 3,
        FORCE_CLOSE = 4,
        CASH_DELIVERY = 5,
    }
}
