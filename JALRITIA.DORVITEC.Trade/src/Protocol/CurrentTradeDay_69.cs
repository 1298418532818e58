/*
 * Parses the protocol 69 reply into a map from exchange id to that exchange's current trading day,
 * one entry per body row.
 */
using System.Collections.Generic;
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol{
    internal static class CurrentTradeDay_69{
        public class Request : IPacketParser<Dictionary<string,string>>{
            const string EXCHANGE_ID = "1";
            const string OPEN_DAY = "2";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                this.Dealer = dealer;
            }

            public IPacketResult<Dictionary<string, string>> Parse(Message message){
                message.ParseBody();
                // An empty body yields an empty dictionary, not null.
                Dictionary<string,string> dict = new Dictionary<string,string>();
                foreach (DataRow row in message){
                    // Indexer assignment means a repeated exchange id keeps the day from its last
                    // row instead of throwing.
                    dict[row.GetString(EXCHANGE_ID)] = row.GetString(OPEN_DAY);
                }
                return new PacketResult<Dictionary<string, string>>(PacketUtils.MessageType(message), dict);
            }

            IPacketResult IPacketParser.Parse(Message message){
                return this.Parse(message);
            }
        }
    }
}
