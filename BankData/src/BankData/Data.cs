/*
 * Builds the request Message objects for bank fund operations, such as deposits, withdrawals,
 * signing on and off, password changes and lookups, and turns reply Messages back into plain
 * objects. Each nested class covers one bank channel and holds three kinds of members: string
 * message-type codes, static factory methods and a Response part. Each factory calls
 * Packet.CreateRequestMessage with the market and operator IDs, usually fills one DataRow under
 * numeric string field keys, writes a debug log line and returns the message. The Response part
 * holds either field-key constants or Parse methods that copy reply rows into small objects.
 * Sending the message and choosing the parser for its reply are left to the caller. The only state
 * shared across the classes is the static logger and the static bind-status dictionary in YZFData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JALRITIA.Net;
using JALRITIA.Logs;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BankData
{
    /// <summary>
    /// Has no instance members and is used only as a namespace-like container. Every nested class
    /// is reached as Data.X, and all of them write through the private static logger below, which
    /// nested classes are allowed to read.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// One logger serves the whole type and is keyed on typeof(Data), so log lines from every
        /// nested class carry the same source name rather than the nested class name. Each factory
        /// logs only after its row is filled, so where the whole message is logged the text shows
        /// the final field values.
        /// </summary>
        static Logger logger = LoggerManager.GetLogger(typeof(Data));
        /// <summary>
        /// The common reply shape: a result code plus a message. GongShangData's reply types derive
        /// from it, and its parsers fill both properties from fields "1" and "2" of the first row.
        /// When the reply has no rows, both properties stay null.
        /// </summary>
        public class RspInfo
        {
            public string ResCode { get; set; }
            public string ResMessage { get; set; }
        }
       /// <summary>
       /// 公共部分数据请求包及应答字段
       /// </summary>
        public class PublicData
        {
             #region 公共部分请求包定义
            /// <summary>
            /// These type codes serve every bank channel. Each one is passed as the first argument
            /// to Packet.CreateRequestMessage by the matching factory in this class, and none of
            /// these factories adds bank-specific fields.
            /// </summary>
            public const string PUBLIC_CURRENCY_MESSAGETYPE = "51";//币种枚举
            public const string PUBLIC_FUND_QUERY_MESSAGETYPE = "110";//出入金查询
            public const string PUBLIC_FUND_CANCLE_MESSAGETYPE = "111";//出入金撤销

            /// <summary>
            /// 107, 108 and 109 belong to PasswordVerify, ModifyPassword and InitPassword, in that
            /// order. Those three log only msg.Header, while the other factories in this class log
            /// the whole message.
            /// </summary>
            public const string PASS_MESSAGETYPE = "107";//出金密码
            public const string MODIFY_PASS_MESSAGETYPE = "108";
            public const string INIT_PASS_MESSAGETYPE = "109";
            public const string FUNDOUT_TIME_QUERY_MESSAGE_TYPE = "190";//查询出金时间

            /// <summary>
            /// 币种枚举
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message GetCurrencyInfo(string marketId, string operatorID)
            {
                // The request carries only a header: there is no NewRow call, so the returned
                // message has no data row at all. The only inputs are the market and the operator.
                Message msg = Packet.CreateRequestMessage(PUBLIC_CURRENCY_MESSAGETYPE, marketId, null, null, operatorID, null);
                logger.Debug("获取币种请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 出入金查询
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="type"></param>
            /// <param name="state"></param>
            /// <param name="start"></param>
            /// <param name="end"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message QueryFundState(string marketId, string type, string state, DateTime? start, DateTime? end, string operatorID)
            {
                // The message is created before the row, because the row is obtained from it
                // through msg.NewRow. No explicit add follows, so the filters written below travel
                // with msg only by way of that call.
                Message msg = Packet.CreateRequestMessage(PUBLIC_FUND_QUERY_MESSAGETYPE, marketId, null, null, operatorID, null);
                // A single row holds all the filters. Every filter is optional, so a call with all
                // of them null or empty still produces one row with no fields, rather than a
                // message with no rows.
                DataRow data = msg.NewRow();
                // The type filter goes to field 1 and the state filter to field 2. Both checks
                // treat null and "" alike, so an empty string can never be sent as a filter value.
                if (!string.IsNullOrEmpty(type))
                {
                    data.SetString("1", type);
                }
                if (!string.IsNullOrEmpty(state))
                {
                    data.SetString("2", state);
                }
                // The date range is open on either side. Start goes to field 3 and end to field 4,
                // each only when given, so passing only start yields a row with field 3 alone.
                // SetDate receives the unwrapped DateTime through .Value.
                if (start != null)
                {
                    data.SetDate("3", start.Value);
                }
                if (end != null)
                {
                    data.SetDate("4", end.Value);
                }
                logger.Debug("出入金查询请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 出金撤销
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="ids"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message CancleFund(string marketId, List<long> ids, string operatorID)
            {
                // ids must not be null, because foreach over a null list throws
                // NullReferenceException.
                Message msg = Packet.CreateRequestMessage(PUBLIC_FUND_CANCLE_MESSAGETYPE, marketId, null, null, operatorID, null);
                // Each id gets a row of its own with field 1. For ids {5, 9} the message has two
                // rows; an empty list gives a message with no rows, and a duplicate id becomes a
                // second, separate row.
                foreach (long id in ids)
                {
                    msg.NewRow().SetLong("1", id);
                }
                logger.Debug("出入金撤销请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 密码验证
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="password"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message PasswordVerify(string marketId, string password, string operatorID)
            {
                // The password sits in field 1 of the single row. The log line uses
                // msg.Header.ToString() rather than msg.ToString(), so it does not print the
                // message as a whole.
                Message msg = Packet.CreateRequestMessage(PASS_MESSAGETYPE, marketId, null, null, operatorID, null);
                msg.NewRow().SetString("1", password);
                logger.Debug("密码验证请求包:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 修改密码
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="password"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message ModifyPassword(string marketId, string password, string oldPass, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(MODIFY_PASS_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The new password goes to field 1 and the old one to field 2. Both are strings,
                // so swapping the password and oldPass arguments at a call site swaps the two
                // fields without any compile error.
                msg.NewRow().SetString("1", password).SetString("2", oldPass);
                logger.Debug("修改密码请求包:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 初始化密码
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="password"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message InitPassword(string marketId, string password, string operatorID)
            {
                // Same row layout as PasswordVerify, with the password in field 1. The two
                // messages differ only in their type code, 109 here and 107 there.
                Message msg = Packet.CreateRequestMessage(INIT_PASS_MESSAGETYPE, marketId, null, null, operatorID, null);
                msg.NewRow().SetString("1", password);
                logger.Debug("增密码请求包:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 查询出金时间
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundoutTimeQuery(string marketId, string operatorID)
            {
                // Header-only request with no data row. Unlike the password builders, this one
                // logs the whole message.
                Message msg = Packet.CreateRequestMessage(FUNDOUT_TIME_QUERY_MESSAGE_TYPE, marketId, null, null, operatorID, null);
                logger.Debug("查询出金时间:" + msg.ToString());
                return msg;
            }
            #endregion 公共部分请求包定义

            #region 公共部分返回包定义
            /// <summary>
            /// 公共部分返回包
            /// </summary>
            public class Response
            {
                /// <summary>
                /// 工行币种ID
                /// </summary>
                public const string ICBC_CURRENCY_ID = "1";
                /// <summary>
                /// 币种名称
                /// </summary>
                public const string ICBC_CURRENCY_NAME = "2";
                /// <summary>
                /// 压缩分组ID
                /// </summary>
                public const string ID = "1";
                /// <summary>
                /// 出入金时间
                /// </summary>
                public const string TRANSFER_TIME = "2";
                /// <summary>
                /// 币种
                /// </summary>
                public const string CURRENCY = "3";
                /// <summary>
                /// 资金
                /// </summary>
                public const string FUND = "4";
                /// <summary>
                /// 类型
                /// </summary>
                public const string TYPE = "5";
                /// <summary>
                /// 状态
                /// </summary>
                public const string STATE = "6";
                /// <summary>
                /// 备注
                /// </summary>
                public const string REMARK = "7";
                /// <summary>
                /// Keys for the rows of the fund-cancel reply: CANCLE_ID reads field 1 and
                /// CANCLE_RESLUT reads field 2. ID, ICBC_CURRENCY_ID and CANCLE_ID are all "1", so
                /// they can be swapped at a call site; only the name says which reply the caller
                /// has in mind.
                /// </summary>
                public const string CANCLE_ID = "1";
                public const string CANCLE_RESLUT = "2";
                /// <summary>
                /// 出入金记录
                /// </summary>
                public class FundInOutLog
                {
                    /// <summary>
                    /// The class is public but every accessor is internal, so only code in the same
                    /// assembly can fill or read an entry. Each property has a key constant of
                    /// similar name in Response, from ID ("1") to STATE ("6"), while REMARK ("7")
                    /// has no property here. Fund is a long.
                    /// </summary>
                    internal long ID { get; set; }
                    internal DateTime TransferTime { get; set; }
                    internal string Currency { get; set; }
                    internal long Fund { get; set; }
                    internal string Type { get; set; }
                    internal string StateName { get; set; }
                }
            }

            #endregion 公共部分返回包定义
        }

        /// <summary>
        /// 农行数据
        /// </summary>
        public class ABCData
        {
            #region ABC请求包
            /// <summary>
            /// Codes 100 to 104 are this channel's own. The requestId parameters of SignOn,
            /// SignOff, FundIn and FundOut all go to field 1 of their rows.
            /// </summary>
            public const string GET_REQUEST_ID_MESSAGETYPE = "100";//获取市场请求流水
            public const string ABC_SIGN_MESSAGETYPE = "101";//农行签约
            public const string ABC_SIGNOFF_MESSAGETYPE = "102";//农行解约
            public const string ABC_FUNDIN_MESSAGETYPE = "103";//农行入金
            public const string ABC_FUNDOUT_MESSAGETYPE = "104";//农行出金
            /// <summary>
            /// 获取市场请求流水
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message CreateGetRequestID(string marketId, string operatorID)
            {
                // Header only; no row is added. The other builders in this class each add exactly
                // one row.
                Message msg = Packet.CreateRequestMessage(GET_REQUEST_ID_MESSAGETYPE, marketId, null, null, operatorID, null);
                logger.Debug("获取市场流水号请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 农行签约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="requestId"></param>
            /// <param name="signInfo"></param>
            /// <param name="custName"></param>
            /// <param name="merchantName"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message SignOn(string marketId, string requestId, string signInfo, string custName, string merchantName, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(ABC_SIGN_MESSAGETYPE, marketId, null, null, operatorID, null);
                // Fields 1 to 4 follow the parameter order: requestId, signInfo, custName,
                // merchantName. Each value is set with no emptiness check, unlike the optional
                // remark handling in the NewICBCData-style builders.
                msg.NewRow().SetString("1", requestId).SetString("2", signInfo).SetString("3", custName).SetString("4", merchantName);
                logger.Debug("农行签约请求包:" + msg.ToString());
                return msg;
            }

            /// <summary>
            /// 农行解约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="requestId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message SignOff(string marketId, string requestId, string signInfo, string custName,string merchantName,string custId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(ABC_SIGNOFF_MESSAGETYPE, marketId, null, null, operatorID, null);
                // Fields 1 to 4 match SignOn, with custId added in field 5. Every value is set
                // unconditionally, so the row always carries all five keys.
                msg.NewRow().SetString("1", requestId).SetString("2", signInfo).SetString("3", custName).SetString("4", merchantName).SetString("5",custId);
                logger.Debug("农行解约请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 农行入金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="requestId"></param>
            /// <param name="signInfo"></param>
            /// <param name="custName"></param>
            /// <param name="num"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundIn(string marketId, string requestId, string signInfo, string custId, long num, string remark, string custName, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(ABC_FUNDIN_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The Set calls run out of key order. By key, the row holds 1 requestId, 2
                // signInfo, 3 num (a long), 4 custName, 5 custId and 6 remark. Remark is written
                // even when null or empty.
                msg.NewRow().SetString("1", requestId).SetString("2", signInfo).SetString("5", custId).SetLong("3", num).SetString("6", remark).SetString("4",custName);
                logger.Debug("农行入金请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 农行出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="requestId"></param>
            /// <param name="custId"></param>
            /// <param name="num"></param>
            /// <param name="remark"></param>
            /// <param name="custName"></param>
            /// <param name="signInfo"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, string requestId, string custId, long num, string remark, string custName, string signInfo, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(ABC_FUNDOUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The key layout is the same as FundIn: 1 requestId, 2 signInfo, 3 num, 4
                // custName, 5 custId, 6 remark. The parameters come in a different order, with
                // custId before num and signInfo last, so a FundIn call can't be copied by
                // position.
                msg.NewRow().SetString("1", requestId).SetString("5", custId).SetLong("3", num).SetString("4",custName).SetString("6",remark).SetString("2",signInfo);
                logger.Debug("农行出金请求包:" + msg.ToString());
                return msg;
            }
            #endregion ABC请求包

            #region ABC返回
            /// <summary>
            /// ABC_REQUEST_ID, ABC_OPERATE_CODE and ABC_FUND_INOUT are all "1", so each reads the
            /// same field of whichever reply row it is applied to. ABC_OPERATE_INFO reads field 2
            /// and ABC_CUST_ID reads field 3.
            /// </summary>
            public class Response
            {
                /// <summary>
                /// 市场流水号
                /// </summary>
                public const string ABC_REQUEST_ID = "1";
                /// <summary>
                /// 操作状态
                /// </summary>
                public const string ABC_OPERATE_CODE = "1";
                /// <summary>
                /// 交易主键
                /// </summary>
                public const string ABC_CUST_ID = "3";
                /// <summary>
                /// 交易详情
                /// </summary>
                public const string ABC_OPERATE_INFO = "2";
                /// <summary>
                /// 出入金结果
                /// </summary>
                public const string ABC_FUND_INOUT = "1";
            }
            #endregion ABC反回
        }
        /// <summary>
        /// 新工行出入金数据类
        /// </summary>
        public class NewICBCData
        {
            # region 新工行入出金请求包结构
            /// <summary>
            /// JSBANKData and GongShangData also use 105 and 106, and PingAnData also uses 106.
            /// Their rows put the amount in field 1 and a currency in field 2 as well, so these
            /// messages look the same as theirs by both type code and layout.
            /// </summary>
            public const string NEW_ICBC_FUND_IN_MESSAGETYPE = "105";
            public const string NEW_ICBC_FUND_OUT_MESSAGETYPE = "106";
            /// <summary>
            /// 新工行入金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundIn(string marketId, long num, string curency, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(NEW_ICBC_FUND_IN_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The amount goes to field 1 and the currency code to field 2. The remark goes to
                // field 3 only when it is non-empty, so a null or "" remark leaves key 3 absent
                // rather than set to an empty value.
                DataRow data = msg.NewRow();
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("新工行入金请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 新工行出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string curency, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(NEW_ICBC_FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The row is the same as in FundIn; only the type code, 106 against 105, sets a
                // withdrawal apart from a deposit.
                DataRow data = msg.NewRow();
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("新工行出金请求包:" + msg.ToString());
                return msg;
            }
            #endregion 新工行入出金请求包结构
        }
        /// <summary>
        /// 交易商账户数据
        /// </summary>
        public class NSFundData
        {
            #region 交易商账户出入金请求数据
            /// <summary>
            /// Only one type code, 72, is defined for this class, and FundInOut is its only
            /// builder.
            /// </summary>
            public const string NS_FUND_INOUT_MESSAGETYPE = "72";
            /// <summary>
            /// Builds one row holding the amount, the currency, the type argument and an optional
            /// remark, all under message type 72.
            /// </summary>
            public static Message FundInOut(string marketId, long num, string curency, string type, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(NS_FUND_INOUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The keys start higher than in the other amount builders: amount in 5, currency
                // in 6 and the type argument in 16, all set unconditionally. Only the remark, in
                // field 7, is skipped when it is null or empty.
                data.SetLong("5", num).SetString("6", curency).SetString("16",type);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("7", remark);
                }
                logger.Debug("非结算会员出入金请求包:" + msg.ToString());
                return msg;
            }
            #endregion
        }

       /// <summary>
       /// 老工行
       /// </summary>
        public class OldICBCData
        {
            #region 工行出入金请求包结构
            public const string OLD_ICBC_FUND_OUT_MESSAGETYPE = "112";
            /// <summary>
            /// 老工行
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string curency, string remark, string operatorID)
            {
                // Same row layout as NewICBCData.FundOut (amount in 1, currency in 2, optional
                // remark in 3), under type code 112 instead of 106.
                Message msg = Packet.CreateRequestMessage(OLD_ICBC_FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("老工行出金请求包:" + msg.ToString());
                return msg;
            }
            #endregion 工行出入金请求包结构
        }

       /// <summary>
       /// 中信银行
       /// </summary>
        public class CITICData
        {
            #region 请求包定义
            /// <summary>
            /// Codes 121 to 125 are this channel's own. Every builder below adds exactly one row,
            /// but the keys for the same kind of value change from one message type to the next.
            /// </summary>
            public const string CITIC_SIGN_ON_MESSAGETYPE = "121";//签约
            public const string CITIC_SIGN_OFF_MESSAGETYPE = "122";//解约
            public const string CITIC_FUND_QUERY_MESSAGETYPE = "123";//查询
            public const string CITIC_FUND_IN_MESSAGETYPE = "124";//入金
            public const string CITIC_FUND_OUT_MESSAGETYPE = "125";//出金
            /// <summary>
            /// 中信签约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="password"></param>
            /// <param name="remark"></param>
            /// <returns></returns>
            public static Message SignOn(string marketId, string operatorID,string password,string remark)
            {
                // The parameter order here is marketId, operatorID, then the payload, which
                // differs from most builders in this file where operatorID comes last. The
                // password goes to field 6 in SignOn, to field 4 in SignOff and FundQuery, and to
                // field 5 in FundOut.
                Message msg = Packet.CreateRequestMessage(CITIC_SIGN_ON_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The password is always written. The remark goes to field 21, but only when it is
                // non-empty.
                data.SetString("6", password);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("21", remark);
                }
                // Logs a fixed text only, without the message. SignOff and FundOut in this class
                // do the same.
                logger.Debug("中信签约请求");
                return msg;
            }
            /// <summary>
            /// 中信解约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="password"></param>
            /// <param name="remark"></param>
            /// <returns></returns>
            public static Message SignOff(string marketId, string operatorID, string password, string remark)
            {
                Message msg = Packet.CreateRequestMessage(CITIC_SIGN_OFF_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // Both fields are optional here: the remark goes to field 8 and the password to
                // field 4. With both null or empty, the row is still created but holds no fields.
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("8", remark);
                }
                if (!string.IsNullOrEmpty(password))
                {
                    data.SetString("4", password);
                }
                logger.Debug("中信解约请求");
                return msg;
            }
            /// <summary>
            /// 中信查询银行账户余额
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="password"></param>
            /// <returns></returns>
            public static Message FundQuery(string marketId, string operatorID, string password)
            {
                Message msg = Packet.CreateRequestMessage(CITIC_FUND_QUERY_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The password is written to field 4 with no emptiness check, so this row always
                // carries that key.
                msg.NewRow().SetString("4",password);
                logger.Debug("中信查询会员银行账户余额");
                return msg;
            }
            /// <summary>
            /// 中信入金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundIn(string marketId, long num,  string remark,  string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(CITIC_FUND_IN_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // This request has no password field, unlike FundOut. The amount goes to field 4
                // and the optional remark to field 7, whereas FundOut uses field 8 for its remark.
                data.SetLong("4",num);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("7",remark);
                }
                logger.Debug("中信入金请求包:" + msg.ToString());
                return msg;
            }

            /// <summary>
            /// 中信出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string password,string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(CITIC_FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The amount goes to field 4 and the password to field 5, both unconditionally;
                // the remark goes to field 8 only when it is non-empty. Password comes before
                // remark in the parameter list, so the two string arguments can be swapped at a
                // call site without any compile error.
                data.SetLong("4", num).SetString("5",password);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("8", remark);
                }
                logger.Debug("中信出金请求");
                return msg;
            }
            #endregion 请求包定义

            #region 返回
            /// <summary>
            /// There is no constant for field 5. The keys 1 to 4 and 6 to 8 have the same names and
            /// values as those in JSBANKData.Response.
            /// </summary>
            public class Response
            {
                
                /// <summary>
                /// 中信流水号
                /// </summary>
                public const string BANK_SEQ = "1";
                /// <summary>
                /// 市场流水号
                /// </summary>
                public const string MARKET_SEQ = "2";
                /// <summary>
                /// 状态
                /// </summary>
                public const string CODE = "3";
                /// <summary>
                /// 错误信息
                /// </summary>
                public const string MESSAGE = "4";
                /// <summary>
                /// 会员账面余额
                /// </summary>
                public const string FUND = "6";
                /// <summary>
                /// 可用余额
                /// </summary>
                public const string AVA_FUND = "7";
                /// <summary>
                /// 客户应收账户
                /// </summary>
                public const string GET_FUND = "8";
            }
            #endregion 返回
        }

        /// <summary>
        /// 中信银行翼 支付
        /// </summary>
        public class YZFData
        {
            /// <summary>
            /// 绑定银行卡请求包
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCardNum"></param>
            /// <param name="openBankName"></param>
            /// <param name="bankCode"></param>
            /// <param name="areaCode"></param>
            /// <param name="moblie"></param>
            /// <returns></returns>
            public static Message BindBankCard(string marketId, string operatorID, string bankCardNum,string openBankName,string bankCode,string areaCode,string moblie)
            {
                // Every YZFData builder takes its type code from the nested MessageType class
                // rather than from a constant on YZFData itself. All of them log only msg.Header.
                Message msg = Packet.CreateRequestMessage(MessageType.BindBankCard, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // All five fields are set without checks, at keys 1 to 5: card number, bank name,
                // bank code, area code and mobile. QueryBindBankCards.Parse reads keys 1 to 5 of
                // each reply row in the same order into BankCardInfo.
                data.SetString("1", bankCardNum);
                data.SetString("2", openBankName);
                data.SetString("3", bankCode);
                data.SetString("4", areaCode);
                data.SetString("5", moblie);
                logger.Debug("中信翼支付绑定银行卡请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCardNum"></param>
            /// <param name="num"></param>
            /// <param name="remark"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, string operatorID, string bankCardNum, long num, string remark)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.FundOut, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // Key 3 is not written here, while FundIn puts its check code there. Both builders
                // use keys 1, 2 and 4 for card, amount and remark, and both write the remark even
                // when it is null or empty.
                data.SetString("1", bankCardNum);
                data.SetLong("2", num);
                data.SetString("4", remark);
                logger.Debug("中信翼支付出金请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 入金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCardNum"></param>
            /// <param name="num"></param>
            /// <param name="checkCode"></param>
            /// <param name="remark"></param>
            /// <returns></returns>
            public static Message FundIn(string marketId, string operatorID, string bankCardNum, long num,string checkCode, string remark)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.FundIn, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The card number goes to key 1, the amount to key 2 as a long, the check code to
                // key 3 and the remark to key 4. All four are set unconditionally.
                data.SetString("1", bankCardNum);
                data.SetLong("2", num);
                data.SetString("3", checkCode);
                data.SetString("4", remark);
                logger.Debug("中信翼支付入金请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 查询银行余额
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCards"></param>
            /// <returns></returns>
            public static Message QueryFund(string marketId, string operatorID, List<string> bankCards)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.QueryFund, marketId, null, null, operatorID, null);
                // There is always one top-level row. The card numbers go into a nested DataGroup
                // stored under that row's key 1.
                DataRow data = msg.NewRow();
                // Each card becomes one group row with its number in key 1, so for the cards {"a",
                // "b"} the group has two rows. A null or empty list leaves key 1 unset, rather
                // than attaching an empty group.
                if (bankCards != null && bankCards.Count > 0)
                {
                    DataGroup group = new DataGroup();
                    foreach (string bank in bankCards)
                    {
                        group.NewRow().SetString("1", bank);
                    }
                    data.SetGroup("1", group);
                }
                logger.Debug("中信翼支付查询银行卡余额请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 获取手机验证码
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCardNum"></param>
            /// <returns></returns>
            public static Message QueryPhoneCheckCode(string marketId, string operatorID, string bankCardNum)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.QueryPhoneCheckCode, marketId, null, null, operatorID, null);
                // The single row carries only the card number, in key 1.
                msg.NewRow().SetString("1", bankCardNum);
                logger.Debug("中信翼支付获取短信验证码请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 查询绑定银行卡
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message QueryBindBankCards(string marketId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.QueryBindBankCards, marketId, null, null, operatorID, null);
                // The row is added with no fields, so the message carries one empty data row
                // rather than none.
                msg.NewRow();
                logger.Debug("中信翼支付查询绑定银行卡请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// Maps the BankCardInfo.Status codes "0", "1" and "2" to display labels. Any other
            /// code is missing, so the indexer throws KeyNotFoundException while TryGetValue
            /// returns false. The dictionary is public, static and mutable, so one instance is
            /// shared by every caller.
            /// </summary>
            public static Dictionary<string, string> dicBindCardStatus = new Dictionary<string, string>() { { "0", "待审核" }, { "1", "审核" }, { "2", "驳回" } };
            /// <summary>
            /// 查询翼支付中心开户行
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankName"></param>
            /// <returns></returns>
            public static Message QueryYZFBanks(string marketId, string operatorID, string bankName)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.QueryYZFBanks, marketId, null, null, operatorID, null);
                // The bank name goes unconditionally to key 1. The reply rows are read by
                // Response.QueryYZFBanks.Parse.
                msg.NewRow().SetString("1", bankName);
                logger.Debug("中信翼支付查询银行信息请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            ///  查询翼支付中心区域编码信息
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="regionName"></param>
            /// <returns></returns>
            public static Message QueryRegion(string marketId, string operatorID, string regionName)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.QueryRegion, marketId, null, null, operatorID, null);
                // The region name goes unconditionally to key 1. QueryRegion.Parse turns each
                // reply row into a RegionInfo.
                msg.NewRow().SetString("1", regionName);
                logger.Debug("中信翼支付查询区域编码信息请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 解除绑定
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCardNum"></param>
            /// <returns></returns>
            public static Message UnBindBankCard(string marketId, string operatorID, string bankCardNum)
            {
                Message msg = Packet.CreateRequestMessage(MessageType.UnBindBankCard, marketId, null, null, operatorID, null);
                // The card number goes to key 1, with the same one-field layout as
                // QueryPhoneCheckCode.
                msg.NewRow().SetString("1", bankCardNum);
                logger.Debug("中信翼支付解除绑定银行卡请求:" + msg.Header.ToString());
                return msg;
            }
            /// <summary>
            /// 返回基本基类
            /// </summary>
            public class ResponseData
            {
                /// <summary>
                /// Filled by the row-0 parsers from keys 1 and 2. Both properties stay null when
                /// the reply has no rows.
                /// </summary>
                public string Code { get; set; }
                public string CodeMessage { get; set; }
            }
            /// <summary>
            /// 银行余额信息
            /// </summary>
            public class FundInfo
            {
                /// <summary>
                /// 银行账户
                /// </summary>
                public string BankCardNum { get; set; }
                /// <summary>
                /// 余额
                /// </summary>
                public long Fund { get; set; }
            }
            /// <summary>
            /// 银行卡信息
            /// </summary>
            public class BankCardInfo
            {
                /// <summary>
                /// 银行账户
                /// </summary>
                public string BankCardNum { get; set; }
                /// <summary>
                /// 开户行名称
                /// </summary>
                public string OpenBankName { get; set; }
                /// <summary>
                /// 开户行编码
                /// </summary>
                public string BankCode { get; set; }
                /// <summary>
                /// 开户行行政区域编码
                /// </summary>
                public string AreaCode { get; set; }
                /// <summary>
                /// 手机号
                /// </summary>
                public string Mobile { get; set; }
                /// <summary>
                /// 审核状态 0-待审核,1-审核通过,2-审核不通过
                /// </summary>
                public string Status { get; set; }
                /// <summary>
                /// 银行账号末尾
                /// </summary>
                public string Suffix { get; set; }
                /// <summary>
                /// 解绑状态： 0:未解绑 1:已解绑
                /// </summary>
                public string BindType { get; set; }
                /// <summary>
                /// Joins the card number and the bracketed suffix, skipping each when it is null or
                /// empty. BankCardNum "6222" with Suffix "1234" gives "6222(1234)", Suffix alone
                /// gives "(1234)", and neither gives "".
                /// </summary>
                public override string ToString()
                {
                    string str = string.Empty;
                    if (!string.IsNullOrEmpty(BankCardNum))
                    {
                        str = str + BankCardNum;
                    }
                    if (!string.IsNullOrEmpty(Suffix))
                    {
                        str = str + "(" + Suffix + ")";
                    }
                    return str;
                }
            }
            /// <summary>
            /// 银行信息
            /// </summary>
            public class BankInfo
            {
                /// <summary>
                /// 联行编码
                /// </summary>
                public string BankCode { get; set; }
                /// <summary>
                /// 银行名称
                /// </summary>
                public string BankName { get; set; }
                /// <summary>
                /// 是否热门银行 1-RM 0-N
                /// </summary>
                public string HotFlag { get; set; }
                /// <summary>
                /// 汉语首字母简拼
                /// </summary>
                public string LetterIndex { get; set; }
                /// <summary>
                /// 单笔限额
                /// </summary>
                public long SingleLimit { get; set; }
                /// <summary>
                /// 日累计限额
                /// </summary>
                public long DayLimit { get; set; }
                /// <summary>
                /// Returns BankName as stored, which may be null when the reply had no key 2.
                /// </summary>
                public override string ToString()
                {
                    return BankName;
                }
            }
            /// <summary>
            /// 区域编码信息
            /// </summary>
            public class RegionInfo
            {
                /// <summary>
                /// 区域编码
                /// </summary>
                public string RegionCode { get; set; }
                /// <summary>
                /// 区域名称
                /// </summary>
                public string RegionName { get; set; }
                /// <summary>
                /// Returns RegionName as stored, which may be null.
                /// </summary>
                public override string ToString()
                {
                    return RegionName;
                }
            }
            /// <summary>
            /// 中信翼支付应答
            /// </summary>
            public static class Response
            {
                /// <summary>
                /// 绑定银行卡应答
                /// </summary>
                public static class BindBankCard
                {
                    /// <summary>
                    /// Reads only row 0: key 1 into Code and key 2 into CodeMessage. Any further
                    /// rows are ignored, an empty reply gives a ResponseData with both properties
                    /// null, and message must not be null because Count is read first.
                    /// </summary>
                    public static ResponseData Parse(Message message)
                    {
                        ResponseData data = new ResponseData();
                        if (message.Count > 0)
                        {
                            data.Code = message[0].GetString("1");
                            data.CodeMessage = message[0].GetString("2");
                        }
                        logger.Debug("中信翼支付绑定银行卡应答:" + message.Header.ToString());
                        return data;
                    }
                }
                /// <summary>
                /// 出金应答
                /// </summary>
                public static class FundOut
                {
                    /// <summary>
                    /// Reads row 0 in the same way as BindBankCard.Parse: key 1 into Code, key 2
                    /// into CodeMessage, and both null for an empty reply.
                    /// </summary>
                    public static ResponseData Parse(Message message)
                    {
                        ResponseData data = new ResponseData();
                        if (message.Count > 0)
                        {
                            data.Code = message[0].GetString("1");
                            data.CodeMessage = message[0].GetString("2");
                        }

                        logger.Debug("中信翼支付出金应答:" + message.Header.ToString());
                        return data;
                    }
                }
                /// <summary>
                /// 入金应答
                /// </summary>
                public static class FundIn
                {
                    /// <summary>
                    /// Reads row 0 with the same keys as the other single-result parsers, so the
                    /// caller checks Code for null before comparing it.
                    /// </summary>
                    public static ResponseData Parse(Message message)
                    {
                        ResponseData data = new ResponseData();
                        if (message.Count > 0)
                        {
                            data.Code = message[0].GetString("1");
                            data.CodeMessage = message[0].GetString("2");
                        }
                        logger.Debug("中信翼支付入金应答:" + message.Header.ToString());
                        return data;
                    }
                }
                /// <summary>
                /// 查询银行账户金额应答
                /// </summary>
                public static class QueryFund
                {
                    /// <summary>
                    /// Produces one FundInfo per reply row, in row order, with key 1 as the card
                    /// number and key 2 as the amount (a long). A reply with zero rows gives an
                    /// empty list, never null.
                    /// </summary>
                    public static List<FundInfo> Parse(Message message)
                    {
                        List<FundInfo> list = new List<FundInfo>();
                        if (message.Count > 0)
                        {
                            for (int i = 0; i < message.Count; i++)
                            {
                                list.Add(new FundInfo()
                                    {
                                        BankCardNum = message[i].GetString("1"),
                                        Fund = message[i].GetLong("2")
                                    });
                            }
                        }
                        logger.Debug("中信翼支付查询银行卡余额应答:" + message.Header.ToString());
                        return list;
                    }
                }
                /// <summary>
                /// 获取手机短信验证码应答
                /// </summary>
                public static class QueryPhoneCheckCode
                {
                    /// <summary>
                    /// Reads row 0 in the same way as BindBankCard.Parse.
                    /// </summary>
                    public static ResponseData Parse(Message message)
                    {
                        ResponseData data = new ResponseData();
                        if (message.Count > 0)
                        {
                            data.Code = message[0].GetString("1");
                            data.CodeMessage = message[0].GetString("2");
                        }
                        logger.Debug("中信翼支付获取短信验证码应答:" + message.Header.ToString());
                        return data;
                    }
                }
                /// <summary>
                /// 查询绑定银行卡应答
                /// </summary>
                public static class QueryBindBankCards
                {
                    /// <summary>
                    /// Reads keys 1 to 7 of each row into one BankCardInfo. Suffix is not among
                    /// them, so ToString on these items shows only the card number unless a caller
                    /// sets Suffix.
                    /// </summary>
                    public static List<BankCardInfo> Parse(Message message)
                    {
                        List<BankCardInfo> list = new List<BankCardInfo>();
                        if (message.Count > 0)
                        {
                            for (int i = 0; i < message.Count; i++)
                            {
                                list.Add(new BankCardInfo()
                                    {
                                        BankCardNum = message[i].GetString("1"),
                                        OpenBankName=message[i].GetString("2"),
                                        BankCode=message[i].GetString("3"),
                                        AreaCode=message[i].GetString("4"),
                                        Mobile=message[i].GetString("5"),
                                        Status=message[i].GetString("6"),
                                        BindType=message[i].GetString("7")
                                    });
                            }
                        }
                        logger.Debug("中信翼支付查询绑定银行卡应答:" + message.Header.ToString());
                        return list;
                    }
                }
                /// <summary>
                /// 查询翼支付中心开户行应答
                /// </summary>
                public static class QueryYZFBanks
                {
                    /// <summary>
                    /// Keys 1 to 4 are read as strings, and keys 5 and 6 as longs for the single
                    /// and daily limits. Each row becomes one BankInfo, and an empty reply gives an
                    /// empty list.
                    /// </summary>
                    public static List<BankInfo> Parse(Message message)
                    {
                        List<BankInfo> list = new List<BankInfo>();
                        if (message.Count > 0)
                        {
                            for (int i = 0; i < message.Count; i++)
                            {
                                list.Add(new BankInfo()
                                    {
                                        BankCode = message[i].GetString("1"),
                                        BankName=message[i].GetString("2"),
                                        HotFlag=message[i].GetString("3"),
                                        LetterIndex=message[i].GetString("4"),
                                        SingleLimit=message[i].GetLong("5"),
                                        DayLimit=message[i].GetLong("6")
                                    });
                            }
                        }
                        logger.Debug("中信翼支付查询银行信息应答:" + message.Header.ToString());
                        return list;
                    }
                }
                /// <summary>
                /// 查询翼支付中心区域编码信息应答
                /// </summary>
                public static class QueryRegion
                {
                    /// <summary>
                    /// One RegionInfo per row, with the code from key 1 and the name from key 2.
                    /// </summary>
                    public static List<RegionInfo> Parse(Message message)
                    {
                        List<RegionInfo> list = new List<RegionInfo>();
                        if (message.Count > 0)
                        {
                            for (int i = 0; i < message.Count; i++)
                            {
                                list.Add(new RegionInfo()
                                    {
                                        RegionCode = message[i].GetString("1"),
                                        RegionName = message[i].GetString("2")
                                    });
                            }
                        }
                        logger.Debug("中信翼支付查询区域编码信息应答:" + message.Header.ToString());
                        return list;
                    }
                }
                /// <summary>
                /// 解除绑定银行卡应答
                /// </summary>
                public static class UnBindBankCard
                {
                    /// <summary>
                    /// Reads row 0 in the same way as the other single-result parsers; extra rows
                    /// are ignored.
                    /// </summary>
                    public static ResponseData Parse(Message message)
                    {
                        ResponseData data = new ResponseData();
                        if (message.Count > 0)
                        {
                            data.Code = message[0].GetString("1");
                            data.CodeMessage = message[0].GetString("2");
                        }

                        logger.Debug("中信翼支付解除绑定银行卡应答:" + message.Header.ToString());
                        return data;
                    }
                }
            }
            /// <summary>
            /// 中信翼支付支付请求报文码
            /// </summary>
            public static class MessageType
            {
                /// <summary>
                /// 绑定银行卡
                /// </summary>
                public const string BindBankCard = "140";
                /// <summary>
                /// 出金
                /// </summary>
                public const string FundOut = "141";
                /// <summary>
                /// 入金
                /// </summary>
                public const string FundIn = "142";
                /// <summary>
                /// 查询银行卡余额
                /// </summary>
                public const string QueryFund = "143";
                /// <summary>
                /// 获取验证码
                /// </summary>
                public const string QueryPhoneCheckCode = "144";
                /// <summary>
                /// 查询绑定银行卡
                /// </summary>
                public const string QueryBindBankCards = "145";
                /// <summary>
                /// 查询开户行
                /// </summary>
                public const string QueryYZFBanks = "146";
                /// <summary>
                /// 查询地区
                /// </summary>
                public const string QueryRegion = "147";
                /// <summary>
                /// 解除绑定
                /// </summary>
                public const string UnBindBankCard = "148";
            }
        }
        /// <summary>
        /// 浙江辅镍银行请求数据
        /// </summary>
        public class PFData
        {
            #region 出金请求包
            /// <summary>
            /// Same row layout as NewICBCData.FundOut, under type code 119.
            /// </summary>
            public const string FUND_OUT = "119";
            /// <summary>
            /// 辅镍银行出金请求
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string curency, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(FUND_OUT, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("辅镍银行出金请求包:" + msg.ToString());
                return msg;
            }
            #endregion 出金请求包
        }
        /// <summary>
        /// 江苏银行数据
        /// </summary>
        public class JSBANKData
        {

            #region  江苏银行 请求包
            /// <summary>
            /// 105 and 106 are shared with NewICBCData and GongShangData, and 106 also with
            /// PingAnData. The row layouts match as well, so a deposit or withdrawal built here
            /// looks the same, by code and fields, as one built by those classes.
            /// </summary>
            public const string JSBANK_FUND_IN_MESSAGETYPE = "105"; // 入金
            public const string JSBANK_FUND_OUT_MESSAGETYPE = "106";// 出金
            public const string JSBANK_SIGN_ON_MESSAGETYPE = "183";// 签约
            public const string JSBANK_SIGN_OFF_MESSAGETYPE = "184";// 解约
            public const string JSBANK_REGION_QUERY_MESSAGETYPE = "185";// 查询地区
            public const string JSBANK_BANK_QUERY_MESSAGETYPE = "186";// 查询银行
            public const string JSBANK_BANK_BRANCH_QUERY_MESSAGETYPE = "187";// 查询银行分支
            /// <summary>
            /// Edit builds exactly the same row as SignOn; only this code, 188 instead of 183,
            /// tells the two messages apart.
            /// </summary>
            public const string JSBANK_EDIT_MESSAGETYPE = "188";//修改行号【交易商之需用修改功能】
            /// <summary>
            /// 入金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundIn(string marketId, long num, string curency, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(JSBANK_FUND_IN_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The amount goes to field 1 and the currency to field 2. The remark goes to field
                // 3 only when it is non-empty.
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("江苏银行入金请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string curency, string remark, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(JSBANK_FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // Same as FundIn apart from type code 106.
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("江苏银行出金请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 签约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="flag"></param>
            /// <param name="bankCode"></param>
            /// <param name="bankName"></param>
            /// <param name="accountCode"></param>
            /// <returns></returns>
            public static Message SignOn(string marketId, bool flag, string bankCode, string bankName, string accountCode, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(JSBANK_SIGN_ON_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // flag is always written, as a boolean, to key 1. bankCode (key 2) and bankName
                // (key 3) are left out when they are null or empty.
                data.SetBool("1", flag);
                if (!string.IsNullOrEmpty(bankCode))
                {
                    data.SetString("2", bankCode);
                }
                if (!string.IsNullOrEmpty(bankName))
                {
                    data.SetString("3", bankName);
                }
                // accountCode is written to key 4 without a check, so key 4 is always present even
                // when the value is null.
                data.SetString("4", accountCode);
                logger.Debug("江苏银行签约请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 解约
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message SignOff(string marketId, string operatorID)
            {
                // Header-only request with no row; the message carries only the market and the
                // operator.
                Message msg = Packet.CreateRequestMessage(JSBANK_SIGN_OFF_MESSAGETYPE, marketId, null, null, operatorID, null);
                logger.Debug("江苏银行解约请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 查询地区
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message RegionQuery(string marketId, string operatorID)
            {
                // Header-only request, like SignOff and BankListQuery in this class.
                Message msg = Packet.CreateRequestMessage(JSBANK_REGION_QUERY_MESSAGETYPE, marketId, null, null, operatorID, null);
                logger.Debug("江苏银行查询地区请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 查询银行
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message BankListQuery(string marketId, string operatorID)
            {
                // Header-only request with no row. Its fields are listed in BankInfo: BankCode,
                // BankName and AliveFlag.
                Message msg = Packet.CreateRequestMessage(JSBANK_BANK_QUERY_MESSAGETYPE, marketId, null, null, operatorID, null);
                logger.Debug("江苏银行查询银行列表请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 查询银行分支
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="bankCode"></param>
            /// <param name="areaCode"></param>
            /// <returns></returns>
            public static Message BankBranchListQuery(string marketId, string operatorID, string bankCode, string areaCode)
            {
                Message msg = Packet.CreateRequestMessage(JSBANK_BANK_BRANCH_QUERY_MESSAGETYPE, marketId, null, null, operatorID, null);
                // The bank code goes to key 1 and the area code to key 2, both unconditionally.
                msg.NewRow().SetString("1", bankCode).SetString("2", areaCode);
                logger.Debug("江苏银行查询银行分支列表请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// 修改行号
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="operatorID"></param>
            /// <param name="flag"></param>
            /// <param name="bankCode"></param>
            /// <param name="bankName"></param>
            /// <param name="accountCode"></param>
            /// <returns></returns>
            public static Message Edit(string marketId, bool flag, string bankCode, string bankName, string accountCode, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(JSBANK_EDIT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // Same rules as SignOn: key 1 and key 4 are always set, while keys 2 and 3 are set
                // only when non-empty.
                data.SetBool("1", flag);
                if (!string.IsNullOrEmpty(bankCode))
                {
                    data.SetString("2", bankCode);
                }
                if (!string.IsNullOrEmpty(bankName))
                {
                    data.SetString("3", bankName);
                }
                data.SetString("4", accountCode);
                logger.Debug("江苏银行修改行号请求包:" + msg.ToString());
                return msg;
            }
            #endregion
            #region 江苏银行 返回
            /// <summary>
            /// 江苏银行应答
            /// </summary>
            public class Response
            {
                /// <summary>
                /// 银行流水号
                /// </summary>
                public const string BANK_SEQ = "1";
                /// <summary>
                /// 市场流水号
                /// </summary>
                public const string MARKET_SEQ = "2";
                /// <summary>
                /// 状态
                /// </summary>
                public const string CODE = "3";
                /// <summary>
                /// 错误信息
                /// </summary>
                public const string MESSAGE = "4";
                /// <summary>
                /// 会员账面余额
                /// </summary>
                public const string FUND = "6";
                /// <summary>
                /// 可用余额
                /// </summary>
                public const string AVA_FUND = "7";
                /// <summary>
                /// 客户应收账户
                /// </summary>
                public const string GET_FUND = "8";
                /// <summary>
                /// 地区信息
                /// </summary>
                public class RegionInfo
                {
                    /// <summary>
                    /// 地区代码
                    /// </summary>
                    public long RegionId { get; private set; }
                    /// <summary>
                    /// 行政区名称
                    /// </summary>
                    public string RegionName { get; private set; }
                    /// <summary>
                    /// 邮编
                    /// </summary>
                    public string PostCode { get; private set; }
                    /// <summary>
                    /// 地区号
                    /// </summary>
                    public string AreaCode { get; private set; }
                    /// <summary>
                    /// 上级区ID
                    /// </summary>
                    public long ParentId { get; private set; }
                    /// <summary>
                    /// 改区是否还有下级区
                    /// </summary>
                    public bool Leaf { get; private set; }
                    /// <summary>
                    /// A null row leaves the defaults: RegionId and ParentId are 0, the strings are
                    /// null and Leaf is false. The setters are private, so the constructors are the
                    /// only way to fill these properties.
                    /// </summary>
                    public RegionInfo(DataRow row)
                    {
                        if (row != null)
                        {
                            this.RegionId = row.GetLong("1");
                            this.RegionName = row.GetString("2");
                            this.PostCode = row.GetString("3");
                            this.AreaCode = row.GetString("4");
                            this.ParentId = row.GetLong("5");
                            this.Leaf = row.GetBool("6");
                        }
                    }
                    /// <summary>
                    /// Leaves every property at its default, and the private setters keep it that
                    /// way for the life of the instance.
                    /// </summary>
                    public RegionInfo() { }
                    /// <summary>
                    /// Never returns null: a null or empty RegionName becomes string.Empty.
                    /// </summary>
                    public override string ToString()
                    {
                        if (!string.IsNullOrEmpty(RegionName))
                        {
                            return RegionName;
                        }
                        return string.Empty;
                    }
                }
                /// <summary>
                /// 银行信息
                /// </summary>
                public class BankInfo
                {
                    /// <summary>
                    /// Produces an instance whose three properties stay null, since they can only
                    /// be set from inside the class.
                    /// </summary>
                    public BankInfo() { }
                    /// <summary>
                    /// 银行代码
                    /// </summary>
                    public string BankCode { get; private set; }
                    /// <summary>
                    /// 银行名称
                    /// </summary>
                    public string BankName { get; private set; }
                    /// <summary>
                    /// 存存状态 0 失效 1 生效
                    /// </summary>
                    public string AliveFlag { get; private set; }
                    /// <summary>
                    /// Reads keys 1 to 3 as strings. A null row leaves all three properties null.
                    /// </summary>
                    public BankInfo(DataRow row)
                    {
                        if (row != null)
                        {
                            this.BankCode = row.GetString("1");
                            this.BankName = row.GetString("2");
                            this.AliveFlag = row.GetString("3");
                        }
                    }
                    /// <summary>
                    /// Returns string.Empty rather than null when BankName is missing.
                    /// </summary>
                    public override string ToString()
                    {
                        if (!string.IsNullOrEmpty(BankName))
                        {
                            return BankName;
                        }
                        return string.Empty;
                    }
                }
                /// <summary>
                /// 银行分支信息
                /// </summary>
                public class BankBranchInfo
                {
                    /// <summary>
                    /// 银行联行代码
                    /// </summary>
                    public string BankLineCode { get; private set; }
                    /// <summary>
                    /// 银行行名
                    /// </summary>
                    public string BankFullName { get; private set; }
                    /// <summary>
                    /// 银行代码
                    /// </summary>
                    public string BankCode { get; private set; }
                    /// <summary>
                    /// 城市代码
                    /// </summary>
                    public string CityCode { get; private set; }
                    /// <summary>
                    /// 邮政地址
                    /// </summary>
                    public string PostCode { get; private set; }
                    /// <summary>
                    /// 银行地址
                    /// </summary>
                    public string Address { get; private set; }
                    /// <summary>
                    /// Leaves all six properties null.
                    /// </summary>
                    public BankBranchInfo() { }
                    /// <summary>
                    /// Copies the six arguments as given, with no checks.
                    /// </summary>
                    public BankBranchInfo(string bankLineCode, string bankFullName, string bankCode, string cityCode, string postCode, string address)
                    {
                        this.BankLineCode = bankLineCode;
                        this.BankFullName = bankFullName;
                        this.BankCode = bankCode;
                        this.CityCode = cityCode;
                        this.PostCode = postCode;
                        this.Address = address;
                    }
                    /// <summary>
                    /// Chains to the six-argument constructor with the last four set to null. For
                    /// example, ("x", "y") leaves BankCode, CityCode, PostCode and Address all
                    /// null.
                    /// </summary>
                    public BankBranchInfo(string bankLineCode, string bankFullName)
                        : this(bankLineCode, bankFullName, null, null, null, null)
                    {
                    }
                    /// <summary>
                    /// Reads keys 1 to 6 as strings into the six properties. A null row leaves all
                    /// of them null.
                    /// </summary>
                    public BankBranchInfo(DataRow row)
                    {
                        if (row != null)
                        {
                            this.BankLineCode = row.GetString("1");
                            this.BankFullName = row.GetString("2");
                            this.BankCode = row.GetString("3");
                            this.CityCode = row.GetString("4");
                            this.PostCode = row.GetString("5");
                            this.Address = row.GetString("6");
                        }
                    }
                    /// <summary>
                    /// Returns string.Empty when BankFullName is null or empty.
                    /// </summary>
                    public override string ToString()
                    {
                        if (!string.IsNullOrEmpty(BankFullName))
                        {
                            return BankFullName;
                        }
                        return string.Empty;
                    }
                }
            }
            #endregion 江苏银行返回 
        }
        /// <summary>
        /// 浙江平安银行
        /// </summary>
        public class PingAnData
        {
            #region 请求包
            /// <summary>
            /// 签约信息查询
            /// </summary>
            public const string SIGN_QUERY = "92";
            /// <summary>
            /// 出金请求包
            /// </summary>
            public const string FUND_OUT_MESSAGETYPE = "106";
            public const string SIGN_REPORT_MESSAGETYPE = "90623";
            public const string UNSIGN_REPORT_MESSAGETYPE = "90624";
            public const string CHANGE_CARD_MESSAGETYPE = "90625";
            /// <summary>
            /// 平安银行出金
            /// </summary>
            /// <param name="marketId"></param>
            /// <param name="num"></param>
            /// <param name="curency"></param>
            /// <param name="remark"></param>
            /// <param name="operatorID"></param>
            /// <returns></returns>
            public static Message FundOut(string marketId, long num, string curency, string remark, string operatorID)
            {
                // The row layout and the code 106 are the same as NewICBCData.FundOut: amount in
                // 1, currency in 2 and an optional remark in 3.
                Message msg = Packet.CreateRequestMessage(FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                data.SetLong("1", num).SetString("2", curency);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("平安银行出金请求包:" + msg.ToString());
                return msg;
            }
            /// <summary>
            /// Header-only request using SIGN_QUERY (92), with no data row.
            /// </summary>
            public static Message SignInQuery(string marketId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(SIGN_QUERY, marketId, null, null, operatorID, null);
                logger.Debug("平安银行签约信息查询请求包:" + msg.ToString());
                return msg;
            }
            #endregion
            /// <summary>
            /// 平安银行应答
            /// </summary>
            public class Response
            {
                /// <summary>
                /// Holds nine string fields read from one reply row. There is no parameterless
                /// constructor, so every instance comes from a DataRow.
                /// </summary>
                public class SignInfo
                {
                    /// <summary>
                    /// 证券账号
                    /// </summary>
                    public string CustId { get; private set; }
                    /// <summary>
                    /// 会员名称，营业部名称
                    /// </summary>
                    public string MemberName { get; private set; }
                    /// <summary>
                    /// 1：证券营业部   2：期货公司
                    /// </summary>
                    public string MemberType { get; private set; }
                    /// <summary>
                    /// 证件类型   1:身份证    2：组织机构代码    3：企业工商执照编码  4：其他
                    /// </summary>
                    public string CertType { get; private set; }
                    /// <summary>
                    /// 证件号码
                    /// </summary>
                    public string CertNo { get; private set; }
                    /// <summary>
                    /// 工商执照编码
                    /// </summary>
                    public string LicenseCode { get; private set; }
                    /// <summary>
                    /// 银证预留手机号码
                    /// </summary>
                    public string Mobile { get; private set; }
                    /// <summary>
                    /// 平台会员编号
                    /// </summary>
                    public string BankMemberId { get; private set; }
                    /// <summary>
                    /// 营业部签约卡号，账号为账簿号
                    /// </summary>
                    public string CardNo { get; private set; }
                    /// <summary>
                    /// Reads keys 1 to 9 into the properties in declaration order. A null row
                    /// leaves all of them null.
                    /// </summary>
                    public SignInfo(DataRow row)
                    {
                        if (row != null)
                        {
                            this.CustId = row.GetString("1");
                            this.MemberName = row.GetString("2");
                            this.MemberType = row.GetString("3");
                            this.CertType = row.GetString("4");
                            this.CertNo = row.GetString("5");
                            this.LicenseCode = row.GetString("6");
                            this.Mobile = row.GetString("7");
                            this.BankMemberId = row.GetString("8");
                            this.CardNo = row.GetString("9");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each request builder here adds exactly one row, even when it has no fields. Each reply
        /// parser reads only row 0.
        /// </summary>
        public class GongShangData
        {
            public const string SIGN_ON_MESSAGETYPE = "153";    //签约
            public const string SIGN_OFF_MESSAGETYPE = "154";   //解约
            public const string MODIFY_MESSAGETYPE = "155";     //修改
            public const string SIGN_ON_RESULT_MESSAGE = "156"; //签约结果返回

            /// <summary>
            /// 158 is also GangBaoData.FUND_OUT_MESSAGETYPE, so the code by itself does not say
            /// which class built a message.
            /// </summary>
            public const string FUND_IN_REDIRECT_MESSAGE = "158"; //入金异常补单

            public const string FUND_IN_MESSAGETYPE = "105";    //入金
            public const string FUND_OUT_MESSAGETYPE = "106";   //出金

            public static Message SignOn(string marketId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(SIGN_ON_MESSAGETYPE, marketId, null, null,operatorID, null);
                // An empty row is added, unlike the header-only JSBANKData.SignOff, so the message
                // has one row with no fields.
                msg.NewRow();
                logger.Debug("工行现货签约请求" + msg.ToString());
                return msg;
            }

            public static Message SignOff(string marketId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(SIGN_OFF_MESSAGETYPE, marketId, null, null,operatorID, null);
                // Same empty-row shape as SignOn, with type code 154.
                msg.NewRow();
                logger.Debug("工行现货解约请求" + msg.ToString());
                return msg;
            }

            public static Message Modify(string marketId, string operatorID)
            {
                Message msg = Packet.CreateRequestMessage(MODIFY_MESSAGETYPE, marketId, null, null, operatorID, null);
                // Same empty-row shape as SignOn, with type code 155.
                msg.NewRow();
                logger.Debug("工行现货修改请求" + msg.ToString());
                return msg;
            }

            public static Message FundIn(string marketId, string operatorID, long num, string remark)
            {
                // The constant is qualified with GongShangData here. Inside this class the
                // unqualified name binds to the same value.
                Message msg = Packet.CreateRequestMessage(GongShangData.FUND_IN_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                data.SetLong("1", num);
                // Field 2 gets the fixed string "086" instead of a currency from the caller, so
                // every deposit built here carries that one value. NewICBCData and JSBANKData take
                // it as a parameter instead.
                data.SetString("2", "086");
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("工行现货入金请求包:" + msg.ToString());
                return msg;
            }

            public static Message FundOut(string marketId,string operatorID, long num, string remark)
            {
                // Same row as FundIn, including the fixed "086" in field 2 and the optional remark
                // in field 3; only the type code differs.
                Message msg = Packet.CreateRequestMessage(GongShangData.FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                data.SetLong("1", num);
                data.SetString("2", "086");
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("工行现货出金请求" + msg.ToString());
                return msg;
            }

            /// <summary>
            /// 答复说明
            /// </summary>
            public class RspSignOn:RspInfo
            {
                /// <summary>
                /// Filled from key 3 of reply row 0 by ParseSignOn.
                /// </summary>
                public string FormDataStr { get; set; }
      
            }
            /// <summary>
            /// 答复说明
            /// </summary>
            public class RspModify : RspInfo
            {
                /// <summary>
                /// Filled from key 3 of reply row 0 by ParseModify.
                /// </summary>
                public string FormDataStr { get; set; }
            }
            /// <summary>
            /// Adds no members; ParseFundIn fills only the code and message it inherits.
            /// </summary>
            public class RspFundIn : RspInfo
            {

            }
            public class RspFundInRedirect : RspInfo
            {
                /// <summary>
                /// Filled from key 3 of reply row 0 by ParseFundInRedirect.
                /// </summary>
                public string RedirectUrl { get; set; }
            }
            /// <summary>
            /// Adds no members; ParseFundOut fills only the inherited ResCode and ResMessage.
            /// </summary>
            public class RspFundOut : RspInfo
            {

            }

            /// <summary>
            /// 数据返回
            /// </summary>
            public class Response
            {

                /// <summary>
                /// Reads keys 1, 2 and 3 of row 0. msg must not be null. With no rows, all three
                /// properties stay null. Unlike the YZFData parsers, nothing is logged.
                /// </summary>
                public static RspSignOn ParseSignOn(Message msg)
                {
                    RspSignOn res = new RspSignOn();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                        res.FormDataStr = msg[0].GetString("3");
                    }
                    return res;
                }


                /// <summary>
                /// 签约确认
                /// </summary>
                /// <param name="msg"></param>
                /// <returns></returns>
                public static RspInfo ParseSignOnResult(Message msg)
                {
                    // Reads keys 1 and 2 of row 0 into a plain RspInfo; an empty reply leaves both
                    // null.
                    RspInfo res = new RspInfo();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                    }
                    return res;
                }

                /// <summary>
                /// Same reading as ParseSignOnResult.
                /// </summary>
                public static RspInfo ParseSignOff(Message msg)
                {
                    RspInfo res = new RspInfo();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                    }
                    return res;
                }

                /// <summary>
                /// Same three keys as ParseSignOn, but returns RspModify.
                /// </summary>
                public static RspModify ParseModify(Message msg)
                {
                    RspModify res = new RspModify();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                        res.FormDataStr = msg[0].GetString("3");
                    }
                    return res;
                }

                /// <summary>
                /// Reads only the code and the message, from keys 1 and 2 of row 0.
                /// </summary>
                public static RspFundIn ParseFundIn(Message msg)
                {
                    RspFundIn res = new RspFundIn();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                    }
                    return res;
                }

                /// <summary>
                /// Key 3 of row 0 becomes RedirectUrl; keys 1 and 2 fill the code and the message.
                /// </summary>
                public static RspFundInRedirect ParseFundInRedirect(Message msg)
                {
                    RspFundInRedirect res = new RspFundInRedirect();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                        res.RedirectUrl = msg[0].GetString("3");
                    }
                    return res;
                }

                /// <summary>
                /// Reads keys 1 and 2 of row 0; an empty reply gives null values.
                /// </summary>
                public static RspFundOut ParseFundOut(Message msg)
                {
                    RspFundOut res = new RspFundOut();
                    if (msg.Count > 0)
                    {
                        res.ResCode = msg[0].GetString("1");
                        res.ResMessage = msg[0].GetString("2");
                    }
                    return res;
                }

            
            }
        }

        /// <summary>
        /// Both builders put the amount in key 1 and the optional remark in key 3. Key 2 is never
        /// written.
        /// </summary>
        public class GangBaoData
        {
            #region  港宝请求包
            public const string FUND_IN_MESSAGETYPE = "157"; //入金
            public const string FUND_OUT_MESSAGETYPE = "158"; //出金

            public static Message FundIn(string marketId, string operatorID, long num, string remark)
            {
                Message msg = Packet.CreateRequestMessage(FUND_IN_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // The amount is always set. The remark is added only when it is non-empty.
                data.SetLong("1", num);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("不锈钢宝入金请求包:" + msg.ToString());
                return msg;
            }
            public static Message FundOut(string marketId, string operatorID, long num, string remark)
            {
                Message msg = Packet.CreateRequestMessage(FUND_OUT_MESSAGETYPE, marketId, null, null, operatorID, null);
                DataRow data = msg.NewRow();
                // Same layout as FundIn, under type code 158.
                data.SetLong("1", num);
                if (!string.IsNullOrEmpty(remark))
                {
                    data.SetString("3", remark);
                }
                logger.Debug("不锈钢宝出金请求" + msg.ToString());
                return msg;
            }
            #endregion

            #region 港宝应答

            /// <summary>
            /// Unlike the other parsers in this file, these read a header field instead of the
            /// rows.
            /// </summary>
            public class Response
            {
                /// <summary>
                /// Returns header field "749" as an int and ignores any rows. msg and msg.Header
                /// must not be null. The result for a header without that field depends on GetInt.
                /// </summary>
                public static int ParseFundIn(Message msg)
                {
                   return msg.Header.GetInt("749");
                }
                /// <summary>
                /// Identical to ParseFundIn, so the same message gives the same value through
                /// either method.
                /// </summary>
                public static int ParseFundOut(Message msg)
                {
                    return msg.Header.GetInt("749");
                }
            }

            #endregion 港宝应答
        }
    }
}
