/*
 * Builds the type 509002 request that sets an account and its bank details for an operator in a
 * market. Create gets a request message from Packet with only the market and operator ids filled,
 * takes a new row from it, and writes the values under the keys of the nested Request class.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.Payment.Protocol
{
	public static class ChangeCard
	{
		#region Message Constants

		public const string MESSAGE_TYPE = "509002";

		#endregion
	
		#region Message Creators

		public static Message Create(string marketId, string operatorId, string accountNo, string accountName, string bankName, string bankNo, bool? isInternal, string props)
		{
			Message msg = Packet.CreateRequestMessage(MESSAGE_TYPE, marketId, null, null, operatorId, null);
			DataRow m = msg.NewRow();
			m.SetString(Request.ACCOUNT_NO, accountNo)
				.SetString(Request.ACCOUNT_NAME, accountName)
				.SetString(Request.BANK_NAME, bankName)
				.SetString(Request.BANK_NO, bankNo);
			// A null isInternal leaves the clearing-bank field out of the row rather than writing
			// false.
			if (isInternal.HasValue)
				m.SetBool(Request.IS_CLEARING_BANK, isInternal.Value);
			// Null and empty props are both left out.
			if (!string.IsNullOrEmpty(props))
				m.SetString(Request.PROPS, props);
			return msg;
		}

		#endregion

		#region Message Field SpecS

		/// <summary>
		/// Row field keys. SignIn uses the same key values.
		/// </summary>
		static class Request
		{
			public const string ACCOUNT_NO = "3";
			public const string ACCOUNT_NAME = "4";
			public const string BANK_NAME = "5";
			public const string BANK_NO = "6";
			public const string IS_CLEARING_BANK = "7";
			public const string PROPS = "8";
		}
		#endregion
	}
}
