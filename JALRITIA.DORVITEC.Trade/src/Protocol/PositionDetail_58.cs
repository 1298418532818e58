/*
 * Turns a position-detail reply into an array of PositionDetail, one per body row, wrapped in a
 * PacketResult tagged with the message type. The nested Response parser reads each row by the
 * numeric string keys declared below and passes the values, in a fixed order, to the
 * PositionDetail constructor. Callers can reach it through the typed Parse or through the
 * non-generic IPacketParser.Parse, which forwards to it.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class PositionDetail_58
    {
        public class Response : IPacketParser<PositionDetail[]>
        {
            /// <summary>
            /// Keys are the field names used in each body row, not array positions; each constant
            /// is looked up by name in DataRow.
            /// </summary>
            const string DETAIL_SEQ = "1";
            const string CLIENT_ID = "2";
            const string CLEARING_CLIENT_ID = "3";
            const string EXCHANGE_ID = "4";
            const string CONTRACT_ID = "5";
            const string BUY_DIRECTION = "6";
            const string DEPOSIT_WAY = "7";
            const string OPEN_PRICE = "8";
            const string POSITION_PRICE = "9";
            const string DEAL_QTT = "10";
            const string LEFT_QTT = "11";
            const string DEPOSIT_RATE = "12";
            const string DEPOSIT_RATIO = "13";
            const string TYPE = "14";
            const string TODAY_POSITION = "15";
            const string DEAL_TIME = "16";
            const string FRZ_SPECIFY = "17";
            const string FRZ_RISK = "18";
            const string FRZ_DELIVERY = "19";
            const string EXCHANGE_RATE = "20";
            const string LOCK_QTT = "21";
            /// <summary>
            /// 对市场会员编号
            /// </summary>
            const string OPP_MEMBER_ID = "25";
            /// <summary>
            /// 交收地点
            /// </summary>
            const string DELIVERY_PLACE = "26";
            /// <summary>
            /// 持仓天数
            /// </summary>
            const string POSITION_DAYS = "27";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            /// <summary>
            /// No response code is checked here, unlike PositionSum_57, so rows are read whatever
            /// the reply status is, and an empty body gives an empty array rather than null.
            /// </summary>
            public IPacketResult<PositionDetail[]> Parse(Message message)
            {
                message.ParseBody();
                // The array is sized from Count after ParseBody, and each slot is filled by the
                // loop, so Result never holds unfilled entries once the loop ends.
                PacketResult<PositionDetail[]> result = new PacketResult<PositionDetail[]>(
                    PacketUtils.MessageType(message), new PositionDetail[message.Count]);
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Arguments are positional, so their order must match the PositionDetail
                    // constructor exactly; the TYPE value is cast to DepositCountType, and a C#
                    // enum cast does not check that the integer names a defined member.
                    result.Result[i] = new PositionDetail(
                        row.GetString(DETAIL_SEQ),
                        row.GetString(CLIENT_ID),
                        row.GetString(CLEARING_CLIENT_ID),
                        row.GetString(EXCHANGE_ID),
                        row.GetString(CONTRACT_ID),
                        row.GetBool(BUY_DIRECTION),
                        row.GetBool(DEPOSIT_WAY),
                        row.GetLong(OPEN_PRICE),
                        row.GetLong(POSITION_PRICE),
                        row.GetLong(DEAL_QTT),
                        row.GetLong(LEFT_QTT),
                        row.GetLong(DEPOSIT_RATE),
                        row.GetBool(DEPOSIT_RATIO),
                        (DepositCountType)row.GetInt(TYPE),
                        row.GetBool(TODAY_POSITION),
                        row.GetDate(DEAL_TIME),
                        row.GetLong(FRZ_SPECIFY),
                        row.GetLong(FRZ_RISK),
                        row.GetLong(FRZ_DELIVERY),
                        row.GetDouble(EXCHANGE_RATE),
                        row.GetLong(LOCK_QTT),
                        row.GetString(OPP_MEMBER_ID),
                        row.GetString(DELIVERY_PLACE),
                        row.GetInt(POSITION_DAYS)
                    );
                }
                return result;
            }

            /// <summary>
            /// The non-generic interface entry point forwards to the typed Parse, so both paths
            /// return the same object.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
