/*
 * Decodes a position freeze or unfreeze reply into PositionFrzOrUn records. The exchange id comes
 * from the message once and is copied onto every record; the other fields come from each body row
 * by string key. The operation flag is inverted into IsFreeze, and the array is wrapped in a
 * PacketResult with the message type.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    internal static class PositionFrzOrUn_881
    {
        public class Request : IPacketParser<JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn[]>
        {
            /// <summary>
            /// Key strings are field names, not ordinal positions, which is why IS_TODAY can be "9"
            /// while REMARK is "7".
            /// </summary>
            const string CONTRACT_ID = "1";
            const string MEMBER_ID = "2";
            const string BUY_DIRECTION = "3";
            const string DEPOSIT_WAY = "4";
            const string CHANGE_NUM = "5";
            const string DETAIL_SEQ = "6";
            const string IS_TODAY = "9";
            const string REMARK = "7";
            const string OPERATE_TYPE = "8";
            const string CLEARING_CLIENT_ID = "10";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn[]> Parse(Message message)
            {
                message.ParseBody();
                // Read once from the message rather than per row, so all records in one reply
                // share the same ExchangeId.
                string exchangeId = PacketUtils.ExchangeId(message);
                JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn[] result = new JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // IsFreeze is the negation of OPERATE_TYPE: a row whose flag reads true
                    // becomes an unfreeze (IsFreeze false), and false becomes a freeze. CHANGE_NUM
                    // is stored in ChangeSum.
                    result[i] = new JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn
                    {
                        ExchangeId = exchangeId,
                        ContractId = row.GetString(CONTRACT_ID),
                        MemberId = row.GetString(MEMBER_ID),
                        BuyDirection = row.GetBool(BUY_DIRECTION),
                        DepositWay = row.GetBool(DEPOSIT_WAY),
                        ChangeSum = row.GetLong(CHANGE_NUM),
                        DetailSeq = row.GetString(DETAIL_SEQ),
                        IsTodayPosition = row.GetBool(IS_TODAY),
                        Remark = row.GetString(REMARK),
                        IsFreeze = !row.GetBool(OPERATE_TYPE),
                        ClearingClientId = row.GetString(CLEARING_CLIENT_ID)
                    };
                }
                return new PacketResult<JALRITIA.DORVITEC.Trade.Data.PositionFrzOrUn[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
