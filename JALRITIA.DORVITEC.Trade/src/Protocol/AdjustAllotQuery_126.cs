/*
 * Builds a request for the adjustment reserve details of one member and currency and turns the
 * reply into AdjustAllotInfo objects. Each reply row gives member and currency data, total
 * amounts, an optional detail group and flags. The detail group is copied into AllotDetail and,
 * when the IsTotal field is present, an AllotPlan is also built from the same row. A total plan
 * takes its single rate from the row, while a non-total plan takes per-type rates from the detail
 * group, so that group is walked twice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class AdjustAllotQuery_126
    {/*
        调整准备金明细查询
        请求报文
        第二位(2)     126    1.0    Integer    报文类型    N    固定值126.    N
        第三位(3)     1    1.0    String    会员ID    N        N
        第四位(4)     3    1.0    String    币种代码    N        N
        返回报文
        字段    命名    描述    备注
        1    MemberID    会员代码    String
        2    MemberName    会员名称    String
        3    CurID    币种代码    String
        4    IsTotal    是否总量调整    Boolean
        5    AmountTotal    总准备金量    Long
        6    AmountTotalLeft    总剩余准备金量    Long
        7    RateTotal    总量百分比    Long    总量调整后准备金占资金百分比，只有总量调整才会有
        8    (AllotDetail)    有多组
        1    Type    调整类型    Integer
        2    Amount    调整量    Long
        3    AmountLeft    剩余量    Long
        4    Rate    Long    百分比，非总量调整才会有    
        9    IsRemember    是否协议保存    Boolean
        指定传输数据格式
        VAR
        Member char(9)
        MemberName char(17)
        CurID char(3)
        IsTotal boolean
        AmountTotal i64
        AmountTotalLeft i64
        RateTotal i64
        GroupDetail GROUP##8
        Type enum##[0]Asia1St[1]AsiaPM[2]Europe1St[3]EuropePM[4]America1St[5]AmericaPM[6]Wednesday[7]PayMargin[8]SpotFrz
        Amount i64
        AmountLeft i64
        Rate i32
        GroupDetail FIN
        IsRemember boolean
        NO8END
        CONST
        RESPONSE true
        REQUEST false   
        VARBLKBEG GROUP
        Member
        MemberName
        CurID
        IsTotal
        AmountTotal
        AmountTotalLeft
        RateTotal
        GroupDetail
        Type
        Amount
        AmountLeft
        Rate
        GroupEnd GROUP
        IsRemember
        VARBLKEND
        VARBLKBEG REQUEST
        Member
        CurID
        VARBLKEND
        VARBLKSIZ 64
    */
        public static class Request
        {
            /// <summary>
            /// Request keys differ from the reply layout: currency is key 2 here but key 3 in the
            /// reply.
            /// </summary>
            private const string MEMBER_ID = "1";
            private const string CUR_ID = "2";

            /// <summary>
            /// CreateRequestMessage receives type "126", the exchange ID and the operator, with
            /// null for the other three arguments; one body row carries member and currency.
            /// </summary>
            public static Message Create(string exchangeId, string memerId, string curId, string @operator)
            {
                // 序列化请求包
                Message req = Packet.CreateRequestMessage("126", exchangeId, null, null, @operator, null);
                DataRow row = req.NewRow();
                // The setters return the row, which lets both fields be set in one chained call.
                row.SetString(MEMBER_ID, memerId).SetString(CUR_ID, curId);
                return req;
            }
        }

        public class Response : IPacketParser<AdjustAllotInfo[]>
        {
            private const string MSG_SEQ_NUM = "34";

            private const string MEMBER_ID = "1";
            private const string MEMBER_NAME = "2";
            private const string CUR_ID = "3";
            private const string IS_TOTAL = "4";
            private const string AMOUNT_TOTAL = "5";
            private const string AMOUNT_TOTAL_LEFT = "6";
            private const string ADJUST_RATE_TOTAL = "7";
            /// <summary>
            /// Key 8 is a nested group whose rows reuse keys 1 to 4 for type, amount, amount left
            /// and rate, which is why the constants below repeat top-level values.
            /// </summary>
            private const string GROUP_DETAIL = "8";

            private const string ADJUST_TYPE = "1";
            private const string AMOUNT = "2";
            private const string AMOUNT_LEFT = "3";
            private const string ADJUST_RATE = "4";
            /// <summary>
            /// IS_REMEMBER is a top-level row key, listed after the group keys.
            /// </summary>
            private const string IS_REMEMBER = "9";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<AdjustAllotInfo[]> Parse(Message message)
            {
                message.ParseBody();

                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                AdjustAllotInfo[] allotInfos = new AdjustAllotInfo[message.Count];
                for (int i = 0; i < allotInfos.Length; i++)
                {
                    DataRow row = message[i];

                    allotInfos[i] = new AdjustAllotInfo();
                    allotInfos[i].MemberId = row.GetString(MEMBER_ID);
                    allotInfos[i].MemberName = row.GetString(MEMBER_NAME);
                    allotInfos[i].CurId = row.GetString(CUR_ID);
                    //是否总量调整             0:非总量调整 1：总量调整 
                    bool? isTotal = !string.IsNullOrEmpty(row.GetString(IS_TOTAL)) ? (bool?)row.GetBool(IS_TOTAL) : null;
                    allotInfos[i].AmountTotal = row.GetLong(AMOUNT_TOTAL);
                    allotInfos[i].AmountTotalLeft = row.GetLong(AMOUNT_TOTAL_LEFT);

                    //是否计划是否保存，一定与isTotal值一致
                    DataGroup adjustDetail = row.GetGroup(GROUP_DETAIL);
                    if (adjustDetail != null)
                    {
                        allotInfos[i].AllotDetail = new List<AdjustAllotDetail>();
                        foreach (DataRow adjustRow in adjustDetail)
                        {
                            // The int at group key 1 is cast to AdjustType; a C# enum cast does
                            // not check range, so any integer converts.
                            allotInfos[i].AllotDetail.Add(new AdjustAllotDetail()
                            {
                                Type = (AdjustType)adjustRow.GetInt(ADJUST_TYPE),
                                Amount = adjustRow.GetLong(AMOUNT),
                                AmountLeft = adjustRow.GetLong(AMOUNT_LEFT),
                            });
                        }
                    }
                    // The plan copies MemberId and CurId from the info filled above, so those
                    // assignments must stay before this block.
                    if (isTotal.HasValue)
                    {
                        allotInfos[i].AllotPlan = new AdjustAllotPlanInfo();
                        allotInfos[i].AllotPlan.MemberId = allotInfos[i].MemberId;
                        allotInfos[i].AllotPlan.CurId = allotInfos[i].CurId;
                        allotInfos[i].AllotPlan.IsTotal = isTotal.Value;
                        if (isTotal.Value)
                            allotInfos[i].AllotPlan.RateTotal = row.GetLong(ADJUST_RATE_TOTAL);
                        else
                        {
                            // Non-total adjustment: PlanDetail is created even when the group is
                            // missing, giving an empty list; each group row adds its type and its
                            // int rate from group key 4.
                            allotInfos[i].AllotPlan.PlanDetail = new List<AdjustAllotPlanDetail>();
                            if (adjustDetail != null)
                            {
                                foreach (DataRow adjustRow in adjustDetail)
                                {
                                    allotInfos[i].AllotPlan.PlanDetail.Add(new AdjustAllotPlanDetail()
                                    {
                                        Type = (AdjustType)adjustRow.GetInt(ADJUST_TYPE),
                                        Rate = adjustRow.GetInt(ADJUST_RATE),
                                    });
                                }
                            }
                        }
                        // IsRemember falls back to false when its string is null or empty, whereas
                        // isTotal becomes null.
                        allotInfos[i].AllotPlan.IsRemember = !string.IsNullOrEmpty(row.GetString(IS_REMEMBER)) ? row.GetBool(IS_REMEMBER) : false;
                    }
                }
                // This result carries the message's response code alongside the array.
                return new PacketResult<AdjustAllotInfo[]>(PacketUtils.MessageType(message), allotInfos, PacketUtils.ResponseCode(message));
            }

            #region iplugin
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
            #endregion
        }
    }
}
