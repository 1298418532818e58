/*
 * Decodes an exchange bulletin push into an array of ExchangeBulletin values. Each is built
 * positionally from a row's id, member id, title, text, display style and effective time. No
 * exchange id or response code is read from the message; the result carries only the bulletins and
 * the message type. The Dealer given to the constructor is only stored, and the non-generic Parse
 * forwards to the typed one.
 */
using System;
using System.Text;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// Parses pushed exchange bulletins, one ExchangeBulletin per body row.
    /// </summary>
    internal static class ExchangeBulletin_910
    {
        public class Request : IPacketParser<ExchangeBulletin[]>
        {
            const string ID = "1";
            const string MEMBER_ID = "2";
            const string TITLE = "3";
            const string CONTEXT = "4";
            const string DISPLAY_STYLE = "5";
            const string EFFECTIVE_TIME = "6";

            public Dealer Dealer { get; private set; }

            public Request(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<ExchangeBulletin[]> Parse(Message message)
            {
                message.ParseBody();
                ExchangeBulletin[] result = new ExchangeBulletin[message.Count];
                for (int i = 0; i < message.Count; i++)
                {
                    DataRow row = message[i];
                    // Arguments are by position, so they must stay in ExchangeBulletin's
                    // constructor order. DISPLAY_STYLE is cast to BulletinDisplayStyle without a
                    // range check, and EFFECTIVE_TIME is read as a date.
                    result[i] = new ExchangeBulletin(
                        row.GetLong(ID),
                        row.GetString(MEMBER_ID),
                        row.GetString(TITLE),
                        row.GetString(CONTEXT),
                        (BulletinDisplayStyle)row.GetInt(DISPLAY_STYLE),
                        row.GetDate(EFFECTIVE_TIME));
                }
                // Bulletins keep body row order and are paired with the message type.
                return new PacketResult<ExchangeBulletin[]>(PacketUtils.MessageType(message), result);
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
