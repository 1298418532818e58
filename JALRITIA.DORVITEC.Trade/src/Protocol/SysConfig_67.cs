/*
 * Parses a system configuration reply into a string dictionary, taking one key/value pair from
 * each body row. The dictionary is created with capacity equal to the row count and filled in row
 * order, with no response code check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    static class SysConfig_67
    {
        public class Response : IPacketParser<Dictionary<string, string>>
        {
            public const string KEY = "1";
            public const string VALUE = "2";

            public Dealer Dealer { get; private set; }

            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<Dictionary<string, string>> Parse(Message message)
            {
                message.ParseBody();
                // The capacity is only a sizing hint, and the dictionary still grows if needed.
                PacketResult<Dictionary<string, string>> result = new PacketResult<Dictionary<string, string>>(
                    PacketUtils.MessageType(message), new Dictionary<string, string>(message.Count));
                foreach (DataRow row in message)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so two rows with
                    // the same KEY make Parse fail instead of overwriting.
                    result.Result.Add(row.GetString(KEY), row.GetString(VALUE));
                }
                return result;
            }

            IPacketResult IPacketParser.Parse(Message message)
            {
                return Parse(message);
            }
        }
    }
}
