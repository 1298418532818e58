/*
 * Builds the protocol 127 request that applies one member's fee discount plan for one currency,
 * and parses the reply into its response code. Create copies an AdjustAllotPlanInfo into a single
 * body row. The row always gets the member, the currency and the whole-plan flag. It then gets
 * either one total rate or a nested group of per-type rates, and finally the save flag.
 * Response.Parse parses the body but reads none of its fields, and the outcome is the response
 * code taken from the message.
 */
using System;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class AdjustAllot_127
    {
        public static class Request
        {
            //交易商手续费调整（调整交易商的手续费优惠）入参:
            //127	协议号
            //member_id	C8	1	会员代码
            //cur_id	2	1	币种代码
            //is_total	2	1	按总调整标志
            //Adjust_rate_Total	12	  	按照手续费总优惠比例调整(1~万/按照万比率计算)
            //Group_detail	Group	  	组消息体
            //Type	N1	1	调整类型
            //Adjust_rate	12	1	调整比率(1~万/按照万比率计算)
            const string MEMBER_ID = "1";
            const string CUR_ID = "2";
            const string IS_TOTAL = "3";
            const string ADJUST_RATE_TOTAL = "4";
            const string GROUP_DETAIL = "5";
            const string ADJUST_TYPE = "1";
            const string ADJUST_RATE = "2";

            const string IS_SAVE = "6";

            public static Message Create(AdjustAllotPlanInfo planInfo, bool isSave, string exchangeId, string @operator)
            {
                Message message = Packet.CreateRequestMessage("127", exchangeId, null, null, @operator, null);

                DataRow mainRow = message.NewRow();

                mainRow.SetString(MEMBER_ID, planInfo.MemberId);
                mainRow.SetString(CUR_ID, planInfo.CurId);
                mainRow.SetBool(IS_TOTAL, planInfo.IsTotal);

                // The two rate forms exclude each other: with IsTotal true only the total rate is
                // sent, otherwise only the detail group. Rates are counted per ten-thousand, so a
                // RateTotal of 500 means 5%.
                if (planInfo.IsTotal)
                    mainRow.SetLong(ADJUST_RATE_TOTAL, planInfo.RateTotal);
                else
                {
                    // With IsTotal false and PlanDetail null, the row carries neither a total rate
                    // nor a group.
                    if (planInfo.PlanDetail != null)
                    {
                        DataGroup planDetailGroup = new DataGroup();
                        foreach (var planDetail in planInfo.PlanDetail)
                        {
                            // ADJUST_TYPE and ADJUST_RATE share the strings "1" and "2" with
                            // MEMBER_ID and CUR_ID, but they are set on rows of the detail group,
                            // not on mainRow.
                            DataRow detailRow = planDetailGroup.NewRow();
                            // The enum is sent as its underlying integer value.
                            detailRow.SetInt(ADJUST_TYPE, (int)planDetail.Type);
                            detailRow.SetLong(ADJUST_RATE, planDetail.Rate);
                        }

                        mainRow.SetGroup(GROUP_DETAIL, planDetailGroup);
                    }
                }

                // The save flag is written in every branch, after whichever rate fields were set.
                mainRow.SetBool(IS_SAVE, isSave);

                return message;
            }
        }

        public class Response : IPacketParser<int>
        {
            //交易商费用调整结果出参:
            //协议号	N3	3	
            //errorno	C6	1	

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

                // The same response code fills both the result value and the code slot of the
                // PacketResult.
                return new PacketResult<int>(PacketUtils.MessageType(message), result, PacketUtils.ResponseCode(message));
            }

            /// <summary>
            /// The non-generic interface member forwards to the typed Parse, so callers holding
            /// only IPacketParser get the same result.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return this.Parse(message);
            }
        }
    }
}
