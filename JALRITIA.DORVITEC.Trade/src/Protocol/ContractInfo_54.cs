/*
 * Parses the protocol 54 reply that describes tradable contracts into an array of ContractInfo,
 * one per body row. Each row is passed to a positional ContractInfo constructor. The values are
 * read from numbered keys as strings, integers, longs, a float and doubles, and the status is
 * converted to ContractStatus. Most key constants are public, while validity, status and delivery
 * fee rate stay private. A missing delivery fee rate is replaced by 1.0.
 */
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol {
    internal static class ContractInfo_54 {
        public class Response : IPacketParser<ContractInfo[]> {
            public const string EXCHANGE_ID = "1";
            public const string CONTRACT_ID = "2";
            public const string CONTRACT_NAME = "3";
            public const string CONTRACT_TYPE = "4";
            public const string GOODS_ID = "5";
            public const string INIT_PRICE = "6";
            public const string BEGIN_DAY = "7";
            public const string END_DAY = "8";
            public const string TIME_ID = "9";
            public const string PRIVILEGE_ID = "10";//权限
            //11-13
            public const string UP = "14"; //涨幅限制  C3
            public const string DOWN = "15";    //跌幅限制C3
            /// <summary>
            /// Read with GetBool, so the 0/1 switch between multiple and proportion arrives as a
            /// bool.
            /// </summary>
            public const string RATIO = "16";   //0-按倍数 1-按比例 Y1
            //17-19
            public const string UPDOWN_BASE = "20";   //涨跌基准
            /// <summary>
            /// Keys "21" and "23" are not read by Parse.
            /// </summary>
            public const string FUSE = "22";  //熔断幅度% N3
            public const string MAX_QTT = "24";  //限制最大交易量
            public const string MIN_QTT = "25";  //限制最小交易量
            public const string EACH_UNIT = "26";    //单位量
            public const string UNIT = "27";  //交易单位
            public const string PRICE_TYPE = "28";    //定价方式
            public const string PRICE_TO_EACH = "29";    //元/单位量
            public const string PRICE_UNIT = "30";  //交易单位 标志
            public const string MIN_DIFF_PRICE = "31";    //最小变动价位   
            public const string MIN_DELIVERY_QTT = "32";   //最小交收量
            public const string TAX_RATE = "33";   //增值税率
            /// <summary>
            /// Read with GetInt, so the 0/1 choice arrives as a number rather than a bool.
            /// </summary>
            public const string CLEARING_PRICE_TYPE = "34";   //0-系统计算、1-交易商 自定义
            public const string DELIVERY_TYPE = "35";   //实物、车单。。。
            public const string POSITION_LIMIT = "36";   //持仓限量
            public const string BALANCE_PRICE_TYPE = "37";   //结算价比例
            public const string BALANCE_TYPE = "38";   //结算方法
            /// <summary>
            /// This key and the two below are private, unlike the preceding constants.
            /// </summary>
            const string IS_VALID = "39";
            const string STATUS = "40";
            /// <summary>
            /// This field may be absent; Parse falls back to 1.0 when it is null or empty.
            /// </summary>
            const string EXCHANGE_RATE = "42"; //交收费率

        public Dealer Dealer { get; private set; }

            public Response(Dealer dealer) {
                this.Dealer = dealer;
            }

            public IPacketResult<ContractInfo[]> Parse(Message message) {
                message.ParseBody();
                // The result array is created up front with one slot per row and filled in place
                // through result.Result.
                PacketResult<ContractInfo[]> result =new PacketResult<ContractInfo[]>(PacketUtils.MessageType(message),new ContractInfo[message.Count]);
                for (int i = 0; i < message.Count; i++) {
                    DataRow row = message[i];
                    // Arguments are positional and must follow the ContractInfo constructor order.
                    // Swapping two fields of the same type, such as BEGIN_DAY and END_DAY, would
                    // still compile but would put each value in the wrong field.
                    result.Result[i] = new ContractInfo(
                        row.GetString(EXCHANGE_ID),
                        row.GetString(CONTRACT_ID),
                        row.GetString(CONTRACT_NAME),
                        row.GetString(CONTRACT_TYPE),
                        row.GetString(GOODS_ID),
                        row.GetLong(INIT_PRICE),
                        row.GetString(BEGIN_DAY),
                        row.GetString(END_DAY),
                        row.GetString(TIME_ID),
                        row.GetInt(PRIVILEGE_ID),
                        row.GetInt(UP),
                        row.GetInt(DOWN),
                        row.GetBool(RATIO),
                        row.GetString(UPDOWN_BASE),
                        row.GetInt(FUSE),
                        row.GetLong(MAX_QTT),
                        row.GetInt(MIN_QTT),
                        row.GetDouble(EACH_UNIT),
                        row.GetString(UNIT),
                        row.GetString(PRICE_TYPE),
                        row.GetString(PRICE_TO_EACH),
                        row.GetString(PRICE_UNIT),
                        row.GetLong(MIN_DIFF_PRICE),
                        row.GetInt(MIN_DELIVERY_QTT),
                        row.GetFloat(TAX_RATE),
                        row.GetInt(CLEARING_PRICE_TYPE),
                        row.GetString(DELIVERY_TYPE),
                        row.GetLong(POSITION_LIMIT),
                        row.GetInt(BALANCE_PRICE_TYPE),
                        row.GetString(BALANCE_TYPE),
                        row.GetBool(IS_VALID),
                        (ContractStatus)row.GetInt(STATUS),
                        string.IsNullOrEmpty(row.GetString(EXCHANGE_RATE)) ? 1.0 : row.GetDouble(EXCHANGE_RATE)   // 交收费率
                        
                        );
                }
                // Only the message type and the contracts are returned; no response code is
                // attached.
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message) {
                return this.Parse(message);
            }
        }
    }
}
