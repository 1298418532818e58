/*
 * Requests the last fund-out time as type 190, a request with no data row. The reply's text is
 * kept unparsed in FundInoutTime.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.General.Protocol
{
	public static class FundInoutTimeQuery
	{
		#region Constants

		public const string MESSAGE_TYPE = "190";

		private static class Response
		{
			public const string TIME = "1";
		}

		#endregion

		public class FundInoutTime
		{
			public string OutLastTime { get; internal set; }
		}

		public static Message Create(string marketId, string operatorId)
		{
			return Packet.CreateRequestMessage(MESSAGE_TYPE, marketId, null, null, operatorId, null);
		}

		public static FundInoutTime Parse(Message message)
		{
			// An empty reply gives null; otherwise only the first row is read.
			if (message.IsEmpty)
			{
				return null;
			}
			return new FundInoutTime()
			{
				OutLastTime = message[0].GetString(Response.TIME)
			};
		}
	}
}
