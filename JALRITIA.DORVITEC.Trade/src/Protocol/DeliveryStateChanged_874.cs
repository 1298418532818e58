/*
 * Decodes a delivery state change push into DeliveryStateChanged records, one per body row. Parse
 * stamps every record with the exchange id read once from the message and fills the money and flag
 * fields by numeric string key. It then appends the rows of the optional receipt and position
 * groups to that record's lists. Records keep the body's row order. The non-generic Parse forwards
 * to the typed one, and the Dealer given to the constructor is only stored.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed delivery state changes, each with nested receipt and position lists. The
    /// cancel, over and illegal pushes carry the same rows.
    /// </summary>
    internal static class DeliveryStateChanged_874
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged[]>
        {
            /// <summary>
            /// Keys 1 to 17 are top-level fields, 18 and 21 name the nested groups, and 19 to 20
            /// and 22 to 24 are read inside the group rows. The numbering differs from
            /// DeliveryAhead_888, which has a record id at key 1, so the two key tables are not
            /// interchangeable.
            /// </summary>
            const string CONTRACT_ID = "1";
            const string CLIENT_ID = "2";
            const string CLEARING_MEMBER_ID = "3";
            const string BUY_DIRECTION = "4";
            const string IS_AHEAD = "5";
            const string IS_ROLL_BACK = "6";
            const string DELIVERY_MONEY = "7";
            const string AVLIB_MONEY = "8";
            const string POUNDAGE = "9";
            const string DO_MONEY = "10";
            const string REAL_DO_MONEY = "11";
            const string BACK_AND_REUSE = "12";
            const string ILLEGAL_MONEY = "13";
            const string DELIVERY_BALANCE = "14";
            const string DEPOSIT = "15";
            const string DEPOSIT_REAL = "16";
            const string NOT_CLOSE_FUND = "17";
            const string CARGO_LIST = "18";
            const string CARD_ID = "19";
            const string CARGO_MATCH_QTT = "20";
            const string POSITION_LIST = "21";
            const string DETAIL_SEQ = "22";
            const string POSITION_MATCH_QTT = "23";
            const string POSITION_DELIVERY_BALANCE = "24";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged[]> Parse(Message message)
            {
                // Called before Count and the row indexer are read.
                message.ParseBody();
                // As for position freezes, the exchange id comes from the message header.
                string exchangeId = PacketUtils.ExchangeId(message);
                // One slot per body row, so an empty body gives an empty array, not null.
                JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged[] result = new JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Every money field is copied as a long and the three flags as bools. Nothing
                    // is checked or derived here.
                    JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged item = new JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged
                    {
                        ExchangeId = exchangeId,
                        ContractId = row.GetString(CONTRACT_ID),
                        ClientId = row.GetString(CLIENT_ID),
                        ClearingMemberId = row.GetString(CLEARING_MEMBER_ID),
                        IsBuyDirection = row.GetBool(BUY_DIRECTION),
                        IsAhead = row.GetBool(IS_AHEAD),
                        IsRollBack = row.GetBool(IS_ROLL_BACK),
                        DeliveryMoney = row.GetLong(DELIVERY_MONEY),
                        AvlibMoney = row.GetLong(AVLIB_MONEY),
                        Poundage = row.GetLong(POUNDAGE),
                        DoMoney = row.GetLong(DO_MONEY),
                        RealDoMoney = row.GetLong(REAL_DO_MONEY),
                        BackAndReUse = row.GetLong(BACK_AND_REUSE),
                        IllegalMoney = row.GetLong(ILLEGAL_MONEY),
                        DeliveryBalance = row.GetLong(DELIVERY_BALANCE),
                        Deposit = row.GetLong(DEPOSIT),
                        DepositReal = row.GetLong(DEPOSIT_REAL),
                        NotCloseFund = row.GetLong(NOT_CLOSE_FUND)
                    };
                    // An absent group leaves its list empty.
                    DataGroup cargos = row.GetGroup(CARGO_LIST);
                    // CargoLists must already be non-null after construction, because Add is
                    // called on it directly.
                    if (cargos != null)
                        foreach (DataRow d in cargos)
                            item.CargoLists.Add(new CargoList { CardId = d.GetString(CARD_ID), MatchQtt = d.GetLong(CARGO_MATCH_QTT) });
                    // Each nested position row gives a detail sequence, its matched quantity and
                    // its delivery balance.
                    DataGroup positions = row.GetGroup(POSITION_LIST);
                    if (positions != null)
                        foreach (DataRow d in positions)
                            item.PositionLists.Add(new PositionList
                            {
                                DetailSeq = d.GetString(DETAIL_SEQ),
                                MatchQtt = d.GetLong(POSITION_MATCH_QTT),
                                DeliveryBalance = d.GetLong(POSITION_DELIVERY_BALANCE)
                            });
                    // The index keeps record i tied to body row i.
                    result[i] = item;
                }
                // Pairs the records with the message type read from the same message.
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.DeliveryStateChanged[]>(PacketUtils.MessageType(message), result);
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
