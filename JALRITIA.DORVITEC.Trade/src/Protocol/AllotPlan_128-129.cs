/*
 * Builds and parses the two messages for a stored fee discount plan: protocol 128 saves a plan and
 * protocol 129 deletes the plan of one member and currency. AllotPlanSave_128.Request.Create lays
 * out the same body as the protocol 127 request, with a main row holding member, currency and the
 * whole-plan flag. That row then carries either a total rate or a group of per-type rates, and no
 * save flag is sent. AllotPlanDelete_129 sends only member and currency. Each Response parses the
 * body and reports the response code as its result.
 */
using System;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class AllotPlanSave_128
    {
        public static class Request
        {
            //交易商方手续费调整保存入参:
            //128	协议号
            //Exchange_id	5	2	市场代码
            //member_id	C8	1	会员代码
            //cur_id	N4	1	币种代码
            //Is_total	N1	1	按总调整标志
            //Adjust_rate_Total	N12	  	按照手续费总优惠比例调整(1~万/按照万比率计算)
            //Group_detail	Group	  	组消息体
            //Type	N1	1	调整类型
            //Adjust_rate	N12	1	调整比率(1~万/按照万比率计算)
            const string MEMBER_ID = "1";
            const string CUR_ID = "2";
            const string IS_TOTAL = "3";
            const string ADJUST_RATE_TOTAL = "4";
            const string GROUP_DETAIL = "5";
            const string ADJUST_TYPE = "1";
            const string ADJUST_RATE = "2";

            public static Message Create(AdjustAllotPlanInfo planInfo, string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("128", exchangeId, null, null, @operator, null);

                DataRow mainRow = message.NewRow();

                mainRow.SetString(MEMBER_ID, planInfo.MemberId);
                mainRow.SetString(CUR_ID, planInfo.CurId);
                mainRow.SetBool(IS_TOTAL, planInfo.IsTotal);

                // Only one rate form is sent: RateTotal when IsTotal is true, otherwise the detail
                // group. For example, a PlanDetail with two entries yields a group of two rows,
                // each with a type and a per-ten-thousand rate.
                if (planInfo.IsTotal)
                    mainRow.SetLong(ADJUST_RATE_TOTAL, planInfo.RateTotal);
                else
                {
                    // A null PlanDetail under IsTotal false leaves the row without any rate field.
                    if (planInfo.PlanDetail != null)
                    {
                        DataGroup planDetailGroup = new DataGroup();
                        foreach (var planDetail in planInfo.PlanDetail)
                        {
                            // Detail rows use keys "1" and "2" as well, but they belong to the
                            // group, so they do not overwrite member and currency on mainRow.
                            DataRow detailRow = planDetailGroup.NewRow();
                            // The adjustment type enum is written as its integer value.
                            detailRow.SetInt(ADJUST_TYPE, (int)planDetail.Type);
                            detailRow.SetLong(ADJUST_RATE, planDetail.Rate);
                        }

                        mainRow.SetGroup(GROUP_DETAIL, planDetailGroup);
                    }
                }

                return message;
            }
        }

        public class Response : IPacketParser<int>
        {
                        //协议号	3	0	数据报代码
            //Exchange_id	5	0	市场代码
            //errorno	6	1	返回码

            public Dealer Dealer { get; private set; }
            
            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<int> Parse(Message message)
            {
                message.ParseBody();

                string operatorId = message.Header.GetString("34");
                int result = PacketUtils.ResponseCode(message);
                
                // Both the result and the code slot carry the same response code; no body field is
                // read.
                return new PacketResult<int>(PacketUtils.MessageType(message),result, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }

    internal static class AllotPlanDelete_129
    {
        public static class Request
        {
            //129	协议号
            //Exchange_id	C5	2	市场代码
            //member_id	C8	1	会员代码
            //cur_id	C4	1	机构币种
            const string MEMBER_ID = "1";
            const string CUR_ID = "2";


            public static Message Create(string memerId, string curId, string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("129", exchangeId, null, null, @operator, null);
                DataRow row = message.NewRow();
                // Member and currency are written through a chained call; a delete sends no
                // whole-plan flag, rate or group.
                row.SetString(MEMBER_ID, memerId).SetString(CUR_ID, curId);
                return message;
            }
        }

        public class Response : IPacketParser<int>
        {
            //协议号	3	0	数据报代码
            //Exchange_id	C5	0	市场代码
            //errorno	C6	1	返回码

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<int> Parse(Message message)
            {
                message.ParseBody();

                string operatorId = message.Header.GetString("34");
                int result = PacketUtils.ResponseCode(message);

                // As in the save reply, the result is the response code itself, with no body
                // fields read.
                return new PacketResult<int>(PacketUtils.MessageType(message), result, PacketUtils.ResponseCode(message));
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
