/*
 * Builds the type 509001 request for an operator in a market from only an account number, an
 * account name and optional props.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.Payment.Protocol
{
	public static class SignOut
	{
		#region Message Constants

		public const string MESSAGE_TYPE = "509001";

		#endregion
	
		#region Message Creators

		/// <summary>
		/// Takes no bank name, bank number or clearing-bank flag, so keys 5 to 7 are never set.
		/// </summary>
		public static Message Create(string marketId, string operatorId, string accountNo, string accountName, string props)
		{
			Message msg = Packet.CreateRequestMessage(MESSAGE_TYPE, marketId, null, null, operatorId, null);
			DataRow m = msg.NewRow();
			m.SetString(Request.ACCOUNT_NO, accountNo)
				.SetString(Request.ACCOUNT_NAME, accountName);
			// A null or empty props adds no field.
			if (!string.IsNullOrEmpty(props))
				m.SetString(Request.PROPS, props);
			return msg;
		}

		#endregion

		#region Message Field SpecS

		static class Request
		{
			public const string ACCOUNT_NO = "3";
			public const string ACCOUNT_NAME = "4";
			public const string PROPS = "8";
		}
		#endregion
	}
}
