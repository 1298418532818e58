/*
 * Reads a storage charge reply into StorageChargeInfo objects, one per body row, each with member
 * ID, amount and currency. Only the parser is defined, and its non-generic Parse forwards to the
 * typed one.
 */
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class StorageCharge_1694
    {
        // ======= trade-dealer to JALRITIA, request =======
        // not defined yet

        // JALRITIA to trade-daler, response

        /// <summary>
        /// 确认库存费
        /// </summary>
        public class Response : IPacketParser<StorageChargeInfo[]>
        {
            private const string MEMBER_ID = "1";
            private const string AMOUNT = "2";
            private const string CUR_ID = "3";

            public Dealer Dealer
            {
                get;
                private set;
            }

            public Response(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<StorageChargeInfo[]> Parse(Message message)
            {
                message.ParseBody();
                int cnt = message.Count;
                // The array is always allocated, so an empty body gives a zero-length array, not
                // null.
                StorageChargeInfo[] infos = new StorageChargeInfo[cnt];
                for (int i = 0; i < cnt; ++i)
                {
                    DataRow row = message[i];
                    // Key 2 is the amount and key 3 the currency here, the reverse of the account
                    // adjustment reply, where currency is 2 and amount is 3.
                    infos[i] = new StorageChargeInfo()
                    {
                        MemberId = row.GetString(MEMBER_ID),
                        Amount = row.GetLong(AMOUNT),
                        CurId = row.GetString(CUR_ID)
                    };
                }

                // No response code is passed, matching the account adjustment parser.
                return new PacketResult<StorageChargeInfo[]>(PacketUtils.MessageType(message), infos);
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
