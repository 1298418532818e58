/*
 * Builds the type 509000 request, which carries an account, its holder name and bank details for
 * an operator in a market. The body of Create matches ChangeCard's: a Packet request message with
 * only market and operator ids, one new row, and four fields that are always written.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.Payment.Protocol
{
	public static class SignIn
	{
		#region Message Constants

		public const string MESSAGE_TYPE = "509000";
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
			// The clearing-bank flag is written only when a value is given, so null differs from
			// false.
			if (isInternal.HasValue)
				m.SetBool(Request.IS_CLEARING_BANK, isInternal.Value);
			// Props is skipped when null or empty.
			if (!string.IsNullOrEmpty(props))
				m.SetString(Request.PROPS, props);
			return msg;
		}

		#endregion

		#region Message Field SpecS

		/// <summary>
		/// Row field keys for this request.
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
