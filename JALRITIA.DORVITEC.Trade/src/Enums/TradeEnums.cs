namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Trade mode of the client settings (TradeConfig) and of a member. Production, the setting of
    /// the T5 screens, and Commodity, a member's T5 flag, are T5.
    /// </summary>
    public enum TradeMode
    {
        Normal = 0,
        T5 = 1,
        Production = T5,
        Commodity = T5,
    }

    /// <summary>
    /// Fee and fund items. OPEN, CLOSE and CLOSE_TODAY are the names the contract page uses for the
    /// three poundages.
    /// </summary>
    public enum ItemId
    {
        OpenPoundage = 1,
        OPEN = OpenPoundage,
        ClosePoundage = 2,
        CLOSE = ClosePoundage,
        CloseTodayPoundage = 3,
        CLOSE_TODAY = CloseTodayPoundage,
        MemberFees = 4,
        CnyBalance = 5,
    }

    /// <summary>
    /// Status texts of the connection and login; the A forms are those of the login server.
    /// </summary>
    public enum BoxMessage
    {
        Connecting,
        Connected,
        ConnectFailed,
        ConnectIniting,
        ConnectInited,
        DisConnected,
        ConnectError,
        ConnectingA,
        ConnectedA,
        ConnectFailedA,
        ConnectInitingA,
        ConnectInitedA,
        ReLoginA,
        LoginSuccessA,
        LoginFailedA,
        ChangePasswordSuccess,
        ChangePasswordFail,
        ChangePasswordFail_10260,
        ChangePasswordFail_10261,
        ChangePasswordFail_10265,
        CheckTicketFail,
        IllegalForceOut,
        ForceOut,
        OtherLoginToOut,
    }

    public enum ContractStatus
    {
        TRADING = 0,
        Finished = 1,
    }

    public enum BulletinDisplayStyle
    {
        Dialog = 1,
    }

    public enum BulletinType
    {
        Normal,
        System,
        Order,
        Deal,
        Cancel,
    }

    public enum BalanceOffsetType
    {
    }

    public enum BalanceClearingType
    {
    }

    public enum PrivilegeType
    {
        Deposit = 1,
        Fee = 2,
    }

    public enum GroupPrivilegeType
    {
        Exchange = 1,
        Contract = 2,
        Goods = 3,
    }

    public enum MemberOutsStates
    {
        Success = 0,
        BrokerBack = 1,
        CenterBack = 2,
        ClientCancel = 3,
        Failed = 4,
    }

    public enum ForceOutType
    {
        ForceOut = 1,
        LoginOther = 2,
    }

    public enum DeliveryPriceType
    {
    }

    public enum AdjustType
    {
        Asia1St = 0,
        AsiaPM = 1,
        Europe1St = 2,
        EuropePM = 3,
        America1St = 4,
        AmericaPM = 5,
        Wednesday = 6,
        PayMargin = 7,
        SpotFrz = 8,
    }
}

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Message types of the requests that name their type through this enum.
    /// </summary>
    public enum RequestType
    {
        TicketCheck = 4,
        ServerTimeRequest = 91,
    }
}
