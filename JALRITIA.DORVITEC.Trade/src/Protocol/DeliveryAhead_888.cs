/*
 * Decodes an early-delivery push into an array of DeliveryAhead records, one per body row.
 * Request.Parse reads the exchange id once from the message and copies it onto every record. It
 * fills the scalar fields from the row by numeric string key, then walks two optional nested
 * groups: cargo rows become CargoList entries and position rows become PositionList entries on
 * that record. Records keep the body's row order. The explicit non-generic Parse forwards to the
 * typed one, and the Dealer given to the constructor is only stored.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed early-delivery allocations, each with nested receipt and position lists laid
    /// out as in DeliveryStateChanged_874.
    /// </summary>
    internal static class DeliveryAhead_888
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.DeliveryAhead[]>
        {
            /// <summary>
            /// Keys 1 to 25 are top-level row fields. Keys 26 and 29 name the nested groups, and 27
            /// to 28 and 30 to 32 are looked up only inside those groups' rows.
            /// </summary>
            const string ID = "1";
            const string CONTRACT_ID = "2";
            const string CLIENT_ID = "3";
            const string BUY_DIRECTION = "4";
            const string IS_ROLL_BACK = "5";
            const string AHEAD = "6";
            const string MATCH_QTT = "7";
            const string QTT = "8";
            const string PRICE = "9";
            const string PRICE_TYPE = "10";
            const string AGIO = "11";
            const string BUY_SUBMEMBER_ID = "12";
            const string BUY_RATE = "13";
            const string BUY_RATIO = "14";
            const string BUY_POUNDAGE = "15";
            const string BUY_AVERAGE_PRICE = "16";
            const string SELL_SUBMEMBER_ID = "17";
            const string SELL_RATE = "18";
            const string SELL_RATIO = "19";
            const string SELL_POUNDAGE = "20";
            const string SELL_AVERAGE_PRICE = "21";
            const string STATUS = "22";
            const string TO_STATUS = "23";
            const string REMARK = "24";
            const string CHANGE_REMARK = "25";
            const string CARGO_LIST = "26";
            const string CARD_ID = "27";
            const string CARGO_MATCH_QTT = "28";
            const string POSITION_LIST = "29";
            const string DETAIL_SEQ = "30";
            const string POSITION_MATCH_QTT = "31";
            const string POSITION_DELIVERY_BALANCE = "32";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.DeliveryAhead[]> Parse(Message message)
            {
                message.ParseBody();
                // The exchange id is not a row field here. It is taken from the message once and
                // copied to every record.
                string exchangeId = PacketUtils.ExchangeId(message);
                // Sized from the body row count, so an empty body gives an empty array.
                JALRITIA.DORVITEC.Trade.Data.DeliveryAhead[] result = new JALRITIA.DORVITEC.Trade.Data.DeliveryAhead[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Qtt is read as a double while MatchQtt is a long. BuyRatio and SellRatio are
                    // flags read as bools. PriceType is an int cast to DeliveryPriceType without a
                    // range check, and Status and ToStatus stay raw longs.
                    JALRITIA.DORVITEC.Trade.Data.DeliveryAhead item = new JALRITIA.DORVITEC.Trade.Data.DeliveryAhead
                    {
                        Id = row.GetLong(ID),
                        ExchangeId = exchangeId,
                        ContractId = row.GetString(CONTRACT_ID),
                        ClientId = row.GetString(CLIENT_ID),
                        IsBuyDirection = row.GetBool(BUY_DIRECTION),
                        IsRollBack = row.GetBool(IS_ROLL_BACK),
                        Ahead = row.GetBool(AHEAD),
                        MatchQtt = row.GetLong(MATCH_QTT),
                        Qtt = row.GetDouble(QTT),
                        Price = row.GetLong(PRICE),
                        PriceType = (DeliveryPriceType)row.GetInt(PRICE_TYPE),
                        Agio = row.GetLong(AGIO),
                        BuySubmemberId = row.GetString(BUY_SUBMEMBER_ID),
                        BuyRate = row.GetLong(BUY_RATE),
                        BuyRatio = row.GetBool(BUY_RATIO),
                        BuyPoundage = row.GetLong(BUY_POUNDAGE),
                        BuyAveragePrice = row.GetLong(BUY_AVERAGE_PRICE),
                        SellSubmemberId = row.GetString(SELL_SUBMEMBER_ID),
                        SellRate = row.GetLong(SELL_RATE),
                        SellRatio = row.GetBool(SELL_RATIO),
                        SellPoundage = row.GetLong(SELL_POUNDAGE),
                        SellAveragePrice = row.GetLong(SELL_AVERAGE_PRICE),
                        Status = row.GetLong(STATUS),
                        ToStatus = row.GetLong(TO_STATUS),
                        Remark = row.GetString(REMARK),
                        ChangeRemark = row.GetString(CHANGE_REMARK)
                    };
                    // GetGroup gives null when the row has no cargo group, and the check then
                    // skips the loop. CargoLists is added to without a null check, so it must
                    // already exist once the record is constructed.
                    DataGroup cargos = row.GetGroup(CARGO_LIST);
                    if (cargos != null)
                        foreach (DataRow d in cargos)
                            item.CargoLists.Add(new CargoList { CardId = d.GetString(CARD_ID), MatchQtt = d.GetLong(CARGO_MATCH_QTT) });
                    // The position group works the same way: each nested row gives a detail
                    // sequence, its matched quantity and its delivery balance.
                    DataGroup positions = row.GetGroup(POSITION_LIST);
                    if (positions != null)
                        foreach (DataRow d in positions)
                            item.PositionLists.Add(new PositionList
                            {
                                DetailSeq = d.GetString(DETAIL_SEQ),
                                MatchQtt = d.GetLong(POSITION_MATCH_QTT),
                                DeliveryBalance = d.GetLong(POSITION_DELIVERY_BALANCE)
                            });
                    // Stored at the row's index, so record i always comes from body row i.
                    result[i] = item;
                }
                // Pairs the records with the message type read from the same message.
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.DeliveryAhead[]>(PacketUtils.MessageType(message), result);
            }

            /// <summary>
            /// Explicit non-generic implementation that delegates to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
