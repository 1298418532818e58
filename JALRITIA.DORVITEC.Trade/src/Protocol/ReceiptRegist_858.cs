/*
 * Decodes a warehouse receipt registration reply into ReceiptRegist records, one per body row, and
 * wraps them in a PacketResult with the message type. Fields are copied by string key into an
 * object initializer. The validity date is the one field checked for presence first: it becomes
 * null when the row lacks it, instead of being read.
 */
using System;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class ReceiptRegist_858
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.ReceiptRegist[]>
        {
            const string WRECEIPT_ID = "1";
            const string MEMBER_ID = "2";
            const string GOODS_ID = "3";
            const string WAREHOUSE_ID = "4";
            const string CARD_NO = "5";
            const string NOTIFICATION_NO = "6";
            const string TOTAL_QTT = "7";
            const string QTT = "8";
            const string GOODS = "9";
            const string SPECIFICATION = "10";
            const string FACTORY = "11";
            const string AGIO = "12";
            const string VALIDATE_DATE = "13";
            const string REMARK = "14";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }


            /// <summary>
            /// 解析返回
            /// </summary>
            /// <param name="message"></param>
            /// <returns></returns>
            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptRegist[]> Parse(Message message)
            {
                // ParseBody runs first because the array below is sized from Count; an empty body
                // yields an empty array.
                message.ParseBody();
                JALRITIA.DORVITEC.Trade.Data.ReceiptRegist[] result = new JALRITIA.DORVITEC.Trade.Data.ReceiptRegist[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // TotalQtt is read as a long but Qtt as a double, and Agio and WarehouseId are
                    // longs, so these must stay in step with the property types of ReceiptRegist.
                    result[i] = new JALRITIA.DORVITEC.Trade.Data.ReceiptRegist
                    {
                        WreceiptId = row.GetString(WRECEIPT_ID),
                        MemberId = row.GetString(MEMBER_ID),
                        GoodsId = row.GetString(GOODS_ID),
                        WarehouseId = row.GetLong(WAREHOUSE_ID),
                        CardNo = row.GetString(CARD_NO),
                        NotificationNo = row.GetString(NOTIFICATION_NO),
                        TotalQtt = row.GetLong(TOTAL_QTT),
                        Qtt = row.GetDouble(QTT),
                        Goods = row.GetString(GOODS),
                        Specification = row.GetString(SPECIFICATION),
                        Factory = row.GetString(FACTORY),
                        Agio = row.GetLong(AGIO),
                        ValidateDate = row[VALIDATE_DATE] != null ? row.GetDate(VALIDATE_DATE) : (DateTime?)null,
                        Remark = row.GetString(REMARK)
                    };
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.ReceiptRegist[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// Forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
