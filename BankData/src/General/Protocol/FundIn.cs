/*
 * Builds the type 105 fund-in request: a request header with the market and operator ids, then one
 * row holding the amount, currency and remark under field keys 1 to 3.
 */
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.General.Protocol
{
	public static class FundIn
	{
		#region Constants

		public const string MESSAGE_TYPE = "105";
		#endregion

		private static class Request
		{
			public const string PAY_AMOUNT = "1";
			public const string CURRENCY = "2";
			public const string REMARK = "3";
		}

		public static Message Create(string marketId, string operatorId, long amount, string currency, string remark)
		{
			Message request = Packet.CreateRequestMessage(MESSAGE_TYPE, marketId, null, null, operatorId, null);
			// The amount is sent as a long, with no scaling applied here.
			request.NewRow().SetLong(Request.PAY_AMOUNT, amount).SetString(Request.CURRENCY, currency).SetString(Request.REMARK, remark);
			return request;
		}
	}
}
