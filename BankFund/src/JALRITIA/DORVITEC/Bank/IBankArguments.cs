namespace JALRITIA.DORVITEC.Bank
{
    /// <summary>
    /// 银行数据参数接口。
    /// </summary>
    public interface IBankArguments
    {
        /// <summary>
        /// 获取银行标识。
        /// </summary>
        int BankId { get; }
        /// <summary>
        /// 获取银行所属市场编码。
        /// </summary>
        string MarketId { get; }
        /// <summary>
        /// 获取银行操作员标识 。
        /// </summary>
        string OperatorId { get; }
        /// <summary>
        /// 获取签约会员标识。
        /// </summary>
        string ClientId { get; }
        /// <summary>
        /// 获取银行的机构账户账号。
        /// </summary>
        string BankAccount { get; }
        /// <summary>
        /// 获取银行的机构账户账户名。
        /// </summary>
        string MemberAccountName { get; }
        /// <summary>
        /// 获取会员名称。
        /// </summary>
        string ClientName { get; }
        /// <summary>
        /// 获取可签约银行的名称。
        /// </summary>
        string SignBankName { get; }
        /// <summary>
        /// 获取可签约银行支行的编码。
        /// </summary>
        string SignBankBranchCode { get; }
        /// <summary>
        /// 获取一个值，指示现在会员账户是否已经签约。
        /// </summary>
        bool IsSigned { get; }
        /// <summary>
        /// 签约登录。
        /// </summary>
        /// <param name="clientId">会员代码。</param>
        /// <param name="signBankName">签约银行名称。</param>
        /// <param name="signBankBranchCode">签约银行支行的编码。</param>
        void SignIn(string clientId, string signBankName, string signBankBranchCode);
        /// <summary>
        /// 签约登出。
        /// </summary>
        void SignOut();
    }

    /// <summary>
    /// 签约登录事件委托。
    /// </summary>
    /// <param name="clientId">会员代码。</param>
    /// <param name="clientName">会员名称。</param>
    /// <param name="signBankName">签约银行名称。</param>
    /// <param name="signBankBranchCode">签约银行支行编码。</param>
    public delegate void SignedInEvent(string clientId, string clientName, string signBankName, string signBankBranchCode);
    /// <summary>
    /// 签约登出事件委托。
    /// </summary>
    public delegate void SignedOutEvent();
}
