/*
 * Builds a filtered quotation order query and reads the reply into QuotationOrderInfo objects. The
 * request writes each filter only when it has a value but always writes start and limit. The reply
 * holds its records in a group under key 104 on the first body row, and each group row becomes one
 * order. The result array stays null when no such rows arrive, and the response code is attached
 * either way.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class QuotationOrder_137
    {
        public static class Request
        {
            private const string GOODS_ID = "1";
            private const string CONTRACT_ID = "2";
            private const string PRICE = "3";
            private const string BUY_DIRECTION = "4";
            private const string START = "99";
            private const string LIMIT = "100";

            public static Message Create(
                string goodsId,
                string contractId,
                long? price,
                bool? buyDirection,
                int start,
                int limit,
                string exchangeId,
                string @operator)
            {
                // The exchange ID goes only to CreateRequestMessage with type "137"; the body row
                // carries just the filters plus start and limit.
                Message message = Packet.CreateRequestMessage("137", exchangeId, null, null, @operator, null);
                DataRow NewRow = message.NewRow();
                // Null or empty strings and null nullables are left out of the row entirely rather
                // than sent as empty values, so leaving a filter out means not setting its key.
                if (!string.IsNullOrEmpty(goodsId))
                    NewRow.SetString(GOODS_ID, goodsId);
                if (!string.IsNullOrEmpty(contractId))
                    NewRow.SetString(CONTRACT_ID, contractId);
                if (price.HasValue)
                    NewRow.SetLong(PRICE, price.Value);
                if (buyDirection.HasValue)
                    NewRow.SetBool(BUY_DIRECTION, buyDirection.Value);
                // start and limit are written even when zero; for example start 0 and limit 20
                // sends both keys.
                NewRow.SetInt(START, start);
                NewRow.SetInt(LIMIT, limit);
                return message;
            }
        }

        public class Response : IPacketParser<QuotationOrderInfo[]>
        {
            private const string MSG_SEQ_NUM = "34";
            private const string QUERY_GROUP = "104";
            private const string ORDER_ID = "1";
            private const string CLIENT_ID = "2";
            private const string CONTRACT_ID = "3";
            private const string BUY_DIRECTION = "4";
            private const string DEPOSIT_WAY = "5";
            private const string ORDER_PRICE = "6";
            private const string EXCHANGE_ID = "7";
            private const string LEFT_QTT = "8";
            private const string DELIVERY_PLACE = "9";
            private const string ORDER_TIME = "10";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<QuotationOrderInfo[]> Parse(Message message)
            {
                message.ParseBody();
                string reqId = message.Header.GetString(MSG_SEQ_NUM);
                //应答报文
                QuotationOrderInfo[] quotationOrderInfos = null;
                // Only message[0] is read, and its group supplies all records.
                if (message.Count > 0)
                {
                    DataGroup group = message[0].GetGroup(QUERY_GROUP);
                    // A null or empty group leaves quotationOrderInfos null, so callers must
                    // handle a null Result rather than an empty array.
                    if (group != null && group.Count > 0)
                    {
                        quotationOrderInfos = new QuotationOrderInfo[group.Count];
                        for (int i = 0; i < group.Count; i++)
                        {
                            DataRow row = group[i];
                            quotationOrderInfos[i] = new QuotationOrderInfo();
                            QuotationOrderInfo quotationOrderInfo = quotationOrderInfos[i];
                            quotationOrderInfo.OrderId = row.GetString(ORDER_ID);
                            quotationOrderInfo.ClientId = row.GetString(CLIENT_ID);
                            quotationOrderInfo.ContractId = row.GetString(CONTRACT_ID);
                            // Keys differ between request and reply: buy direction is 4 in both,
                            // but contract is 2 in the request and 3 here.
                            quotationOrderInfo.BuyDirection = row.GetBool(BUY_DIRECTION);
                            quotationOrderInfo.DepositWay = row.GetBool(DEPOSIT_WAY);
                            quotationOrderInfo.OrderPrice = row.GetLong(ORDER_PRICE);
                            quotationOrderInfo.ExchangeId = row.GetString(EXCHANGE_ID);
                            quotationOrderInfo.LeftQtt = row.GetLong(LEFT_QTT);
                            quotationOrderInfo.DeliveryPlace = row.GetString(DELIVERY_PLACE);
                            // OrderTime is read through GetDate, the only date field in this
                            // reply.
                            quotationOrderInfo.OrderTime = row.GetDate(ORDER_TIME);
                        }
                    }
                }
                return new PacketResult<QuotationOrderInfo[]>(PacketUtils.MessageType(message), quotationOrderInfos, PacketUtils.ResponseCode(message));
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
