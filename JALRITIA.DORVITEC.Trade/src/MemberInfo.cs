/*
 * Holds a member's account profile and resolves which of its client ids belongs to a given
 * exchange. The constructor stores the profile fields and creates an empty map; SetExchangeInfos
 * then fills that map by testing each exchange id as a prefix of the client ids, and the indexer
 * reads it back. Both take the instance lock, so a lookup never sees the map while it is being
 * filled. HasPassword (through UpdateHasPassword), IsAutoClose and ToClientId can also change
 * after construction.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 会员信息
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberId { get; private set; }

        /// <summary>
        /// 账户类型
        /// </summary>
        public string GroupId { get; private set; }

        /// <summary>
        /// 客户全称
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string OfficeAddress { get; private set; }

        /// <summary>
        /// 开户行编码
        /// </summary>
        public int BankId { get; private set; }

        /// <summary>
        /// 开户行名称
        /// </summary>
        public string BankName { get; private set; }

        /// <summary>
        /// 开户行账号
        /// </summary>
        public string BankAccount { get; private set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contractor { get; private set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string ContractTelephone { get; private set; }

        /// <summary>
        /// 联系人手机
        /// </summary>
        public string ContractMobile { get; private set; }

        /// <summary>
        /// 员工编号
        /// </summary>
        public string Servant { get; private set; }

        /// <summary>
        /// 市场名称
        /// </summary>
        public string MarketName { get; private set; }

        /// <summary>
        /// 客户号
        /// </summary>
        public string[] ClientIds { get; private set; }

        /// <summary>
        /// 转户名
        /// </summary>
        public string ToAccountName { get; private set; }

        /// <summary>
        /// 转户账号
        /// </summary>
        public string ToAccount { get; private set; }

        /// <summary>
        /// 转账客户
        /// </summary>
        public string ToClientId { get; set; }

        /// <summary>
        /// 银行英文名称
        /// </summary>
        public string BankEname { get; private set; }

        /// <summary>
        /// 银行英文简称
        /// </summary>
        public string BankEnameAbbr { get; private set; }

        /// <summary>
        /// 保证金账户名
        /// </summary>
        public string CenterAccountName { get; private set; }

        /// <summary>
        /// 保证金账户
        /// </summary>
        public string CenterAccount { get; private set; }

        /// <summary>
        /// 是否设置交易密码
        /// </summary>
        public bool HasPassword { get; private set; }

        /// <summary>
        /// 是否大额客户
        /// </summary>
        public bool IsLargeCustomer { get; private set; }

        /// <summary>
        /// 会员类型
        /// </summary>
        public string MemberType { get; private set; }

        /// <summary>
        /// 会员限制时间
        /// </summary>
        public string LimitTime { get; private set; }

        /// <summary>
        /// 交易方式
        /// </summary>
        public TradeMode TradeMode { get; private set; }

        /// <summary>
        /// 是否自动平仓
        /// </summary>
        public bool IsAutoClose { get; set; }

        /// <summary>
        /// 自动出库
        /// </summary>
        public bool IsAutoSpotOut { get; private set; }

        /// <summary>
        /// 自动预配
        /// </summary>
        public bool IsAutoSpotMatch { get; private set; }

        /// <summary>
        /// 自动入库
        /// </summary>
        public bool IsAutoSpotIn { get; private set; }

        /// <summary>
        /// 是否自动现货
        /// </summary>
        public bool IsAutoSpot { get { return IsAutoSpotIn && IsAutoSpotMatch && IsAutoSpotOut; } }

        /// <summary>
        /// 是否济商银行账户
        /// </summary>
        public bool IsJSBankAccount { get; private set; }

        /// <summary>
        /// 签约银行名称
        /// </summary>
        public string SignBankName { get; private set; }

        /// <summary>
        /// 签约银行支行代号
        /// </summary>
        public string SignBankBranchCode { get; private set; }

        /// <summary>
        /// 安心签手机号 (empty when the server sends none)
        /// </summary>
        public string AxsMobile { get; internal set; }

        /// <summary>
        /// 实名认证剩余宽限天数 (0 when the server sends none)
        /// </summary>
        public int RealNameDelayDays { get; internal set; }

        /// <summary>
        /// Takes the profile as one long positional list and stores it without checks. AxsMobile
        /// and RealNameDelayDays are not among the arguments, so they stay null and 0 until code in
        /// this assembly sets them.
        /// </summary>
        internal MemberInfo(string memberId,
            string groupId,
            string fullName,
            string officeAddress,
            int bankId,
            string bankName,
            string bankAccount,
            string contractor,
            string contractTelephone,
            string contractMobile,
            string servant,
            string marketName,
            string[] clientIds,
            string toAccountName,
            string toAccount,
            string toClientId,
            string bankEname,
            string bankEnameAbbr,
            string centerAccountName,
            string centerAccount,
            bool hasPassword,
            bool isLargeCustomer,
            string memberType,
            string limitTime,
            TradeMode tradeMode,
            bool isAutoClose,
            bool isAutoSpotOut,
            bool isAutoSpotMatch,
            bool isAutoSpotIn,
            bool isJSBankAcount,
            string signBankName,
            string signBankBranchCode)
        {
            MemberId = memberId;
            GroupId = groupId;
            FullName = fullName;
            OfficeAddress = officeAddress;
            BankId = bankId;
            BankName = bankName;
            BankAccount = bankAccount;
            Contractor = contractor;
            ContractTelephone = contractTelephone;
            ContractMobile = contractMobile;
            Servant = servant;
            MarketName = marketName;
            // The array is stored by reference, not copied, and SetExchangeInfos later scans it; a
            // null array makes that scan throw.
            ClientIds = clientIds;
            // The exchange-to-client map starts empty, so until SetExchangeInfos runs the indexer
            // returns an empty string for every exchange.
            ids = new Dictionary<string, string>();
            ToAccountName = toAccountName;
            ToAccount = toAccount;
            ToClientId = toClientId;
            BankEname = bankEname;
            BankEnameAbbr = bankEnameAbbr;
            CenterAccountName = centerAccountName;
            CenterAccount = centerAccount;
            HasPassword = hasPassword;
            IsLargeCustomer = isLargeCustomer;
            MemberType = memberType;
            LimitTime = limitTime;
            TradeMode = tradeMode;
            IsAutoClose = isAutoClose;
            // IsAutoSpot is true only when all three of these spot flags are true; any one false
            // makes it false.
            IsAutoSpotOut = isAutoSpotOut;
            IsAutoSpotMatch = isAutoSpotMatch;
            IsAutoSpotIn = isAutoSpotIn;
            IsJSBankAccount = isJSBankAcount;
            SignBankName = signBankName;
            SignBankBranchCode = signBankBranchCode;
        }

        /// <summary>
        /// For each exchange, records under its id the first client id, in ClientIds order, that
        /// starts with that id. Example: ClientIds {"01A","02B","02C"} and exchange "02" map "02"
        /// to "02B". An exchange with no matching client id gets no entry, and a repeat call
        /// overwrites existing entries but never removes any.
        /// </summary>
        internal void SetExchangeInfos(ExchangeInfo[] infos)
        {
            // Takes the same lock as the indexer, so readers never observe a half-filled map.
            lock(this)
            {
                foreach (var info in infos)
                {
                    foreach (var iter1 in ClientIds)
                    {
                        // The match is a prefix test only, so exchange id "1" also matches a
                        // client id "12X"; the order of ClientIds then decides which id is kept.
                        if (iter1.StartsWith(info.ExchangeId))
                        {
                            ids[info.ExchangeId] = iter1;
                            // Stops at the first match, so later client ids for the same exchange
                            // never replace it.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据交易所获取客户号
        /// </summary>
        /// <param name="exchangeId"></param>
        /// <returns></returns>
        public string this[string exchangeId]
        {
            // Looks up the client id recorded for the exchange. A missing exchange yields
            // string.Empty rather than null or an exception, while a null exchangeId makes the
            // dictionary throw ArgumentNullException.
            get
            {
                lock(this)
                {
                    string id;
                    if (!ids.TryGetValue(exchangeId, out id))
                        id = string.Empty;
                    return id;
                }
            }
        }

        /// <summary>
        /// 更新是否设置交易密码
        /// </summary>
        /// <param name="Value"></param>
        public void UpdateHasPassword(bool Value)
        {
            // Sets the flag directly, without the instance lock that guards the client id map.
            HasPassword = Value;
        }

        /// <summary>
        /// Maps exchange id to client id. It is written by SetExchangeInfos and read by the
        /// indexer, both under lock(this).
        /// </summary>
        private Dictionary<string, string> ids;
    }
}
