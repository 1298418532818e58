/*
 * Parses a message body into CancelBulletin records, one per row, reading each property from a
 * numbered field tag. ParseBody has to run before Count or the row indexer is used. The result
 * uses the two-argument PacketResult constructor, so it carries no response code from the header.
 */
using System;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;
namespace JALRITIA.DORVITEC.Trade.Protocol
{
    class CancelBulletin_894
    {
        public class Response : IPacketParser<CancelBulletin[]>
        {
            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<CancelBulletin[]> Parse(Message message)
            {
                (message).ParseBody();
                // An empty body yields a zero-length array, never null.
                CancelBulletin[] datas = new CancelBulletin[(message).Count];
                for (int i = 0; i < (message).Count; i++)
                {
                    // Rows are read by position 0 to Count-1, so the array order follows the body
                    // order.
                    DataRow df = (message)[i];
                    // Every getter except the one for Validity is called unconditionally; Validity
                    // is read only when the row has a value under tag 21 and is null otherwise.
                    // Integer codes are cast to OffsetFlag, OrderType, DepositCountType and
                    // OrderState without range checks, so an unknown code becomes an unnamed enum
                    // value.
                    datas[i] = new CancelBulletin()
                    {
                        OrderId = df.GetString(ORDER_ID),
                        ExchangeId = df.GetString(EXCHANGE_ID),
                        ContractId = df.GetString(CONTRACT_ID),
                        ClientId = df.GetString(CLIENT_ID),
                        ClearingClientId = df.GetString(CLEARING_CLIENT_ID),
                        BuyDirection = df.GetBool(BUY_DIRECTION),
                        OffsetFlag = (OffsetFlag)df.GetInt(OFFSET_FLAG),
                        OrderType = (OrderType)df.GetInt(ORDER_TYPE),
                        OrderWay = df.GetString(ORDER_WAY),
                        DetailSeq = df.GetString(DETAIL_SEQ),
                        DepositWay = df.GetBool(DEPOSIT_WAY),
                        OrderPrice = df.GetLong(ORDER_PRICE),
                        OrderQtt = df.GetLong(ORDER_QTT),
                        LeftQtt = df.GetLong(LEFT_QTT),
                        DepositRate = df.GetLong(DEPOSIT_RATE),
                        DepositRatio = df.GetBool(DEPOSIT_RATIO),
                        DepositType = (DepositCountType)df.GetInt(DEPOSIT_TYPE),
                        PoundageRate = df.GetLong(POUNDAGE_RATE),
                        PoundageRatio = df.GetBool(POUNDAGE_RATIO),
                        TaxRate = df.GetFloat(TAX_RATE),
                        Validity = null != df[VALIDITY] ? df.GetDate(VALIDITY) : (DateTime?)null,
                        Operator = df.GetLong(OPERATOR),
                        OrderTime = df.GetDate(ORDER_TIME),
                        OrderIp = df.GetString(ORDER_IP),
                        State = (OrderState)df.GetInt(STATE),
                        CancelOrderId = df.GetString(CANCEL_ORDER_ID),
                        CancelOperator = df.GetLong(CANCEL_OPERATOR),
                        CancelTime = df.GetDate(CANCEL_TIME),
                        CancelIp = df.GetString(CANCEL_IP),
                        Remark = df.GetString(REMARK),
                    };
                }
                // ResponseCode stays 0 and IsRequest true here, so IsSuccess is true whatever the
                // header's code says.
                return new PacketResult<CancelBulletin[]>(PacketUtils.MessageType(message), datas);
            }

            /// <summary>
            /// Explicit non-generic entry point, so callers holding only IPacketParser get the same
            /// typed result.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }

            /// <summary>
            /// Tags are the strings 1 to 30 in property order and must match the sender's row
            /// layout. Tags 15 to 19, 28 and 29 mean the same as in the CancelOrder_81 response,
            /// while order id and order ip use 1 and 24 here but 11 and 20 there.
            /// </summary>
            private const string ORDER_ID = "1";
            private const string EXCHANGE_ID = "2";
            private const string CONTRACT_ID = "3";
            private const string CLIENT_ID = "4";
            private const string CLEARING_CLIENT_ID = "5";
            private const string BUY_DIRECTION = "6";
            private const string OFFSET_FLAG = "7";
            private const string ORDER_TYPE = "8";
            private const string ORDER_WAY = "9";
            private const string DETAIL_SEQ = "10";
            private const string DEPOSIT_WAY = "11";
            private const string ORDER_PRICE = "12";
            private const string ORDER_QTT = "13";
            private const string LEFT_QTT = "14";
            private const string DEPOSIT_RATE = "15";
            private const string DEPOSIT_RATIO = "16";
            private const string DEPOSIT_TYPE = "17";
            private const string POUNDAGE_RATE = "18";
            private const string POUNDAGE_RATIO = "19";
            private const string TAX_RATE = "20";
            private const string VALIDITY = "21";
            private const string OPERATOR = "22";
            private const string ORDER_TIME = "23";
            private const string ORDER_IP = "24";
            private const string STATE = "25";
            private const string CANCEL_ORDER_ID = "26";
            private const string CANCEL_OPERATOR = "27";
            private const string CANCEL_TIME = "28";
            private const string CANCEL_IP = "29";
            private const string REMARK = "30";
        }
    }
}
