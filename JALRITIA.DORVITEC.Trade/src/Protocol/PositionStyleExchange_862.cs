/*
 * Decodes a position-style exchange reply into PositionStyleExchange items, each carrying a nested
 * list of detail entries. ExchangeId and ClientId are derived once from the message and shared by
 * every item. Each top-level row supplies the item's own fields, and its POSITION_DETAIL_LIST
 * group supplies one PositionDetailList entry per inner row. The finished array is wrapped in a
 * PacketResult with the message type.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class PositionStyleExchange_862
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange[]>
        {
            const string AMT = "1";
            const string TYPE = "2";
            const string CONTRACT_ID = "3";
            const string QTT = "4";
            const string REMARK = "5";
            const string POSITION_DETAIL_LIST = "6";
            const string DETAIL_SEQ = "7";
            const string DEPOSIT_WAY = "8";
            const string REPLACE_QTT = "9";
            const string DEPOSIT_REAL = "12";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange[]> Parse(Message message)
            {
                message.ParseBody();
                string exchangeId = PacketUtils.ExchangeId(message);
                // ClientId is built by joining the exchange id and member id with no separator;
                // for example, exchange "E1" and member "M9" give "E1M9".
                string clientId = exchangeId + PacketUtils.MemberId(message);

                JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange[] result = new JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // TYPE is read as a bool into IsToDepositPosition.
                    JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange item = new JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange
                    {
                        ExchangeId = exchangeId,
                        ClientId = clientId,
                        Amt = row.GetLong(AMT),
                        IsToDepositPosition = row.GetBool(TYPE),
                        ContractId = row.GetString(CONTRACT_ID),
                        Qtt = row.GetLong(QTT),
                        Remark = row.GetString(REMARK),
                        DepositReal = row.GetLong(DEPOSIT_REAL)
                    };
                    // The group holds the per-detail rows for this item, and it is read with inner
                    // keys 7 to 9, which are separate from the outer row keys.
                    DataGroup dg = row.GetGroup(POSITION_DETAIL_LIST);
                    foreach (DataRow d in dg)
                    {
                        // Add assumes PositionDetailLists already exists after the object
                        // initializer, since the initializer does not set it; REPLACE_QTT is
                        // stored as ReceiptQtt.
                        item.PositionDetailLists.Add(new JALRITIA.DORVITEC.Trade.Data.PositionDetailList { 
                             DetailSeq = d.GetString(DETAIL_SEQ),
                             DepositWay = d.GetBool(DEPOSIT_WAY),
                             ReceiptQtt = d.GetLong(REPLACE_QTT)
                        });
                    }
                    // The item is stored only after its detail list has been filled, so every
                    // array slot is complete.
                    result[i] = item;
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.PositionStyleExchange[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
