/*
 * Builds the type 110 query for fund transfer records and turns the reply into FundInout objects.
 * Create writes one request row holding only the filters supplied. A null or empty type or state,
 * or an absent date, is left out of the row. Parse maps each reply row to a FundInout, whose
 * constructor reads reply keys 1 to 7.
 */
using System;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Bank.Data.General.Protocol
{
	public static class FundInoutQuery
	{
		#region Constants

		public const string MESSAGE_TYPE = "110";

		private static class Request
		{
			public const string TYPE = "1";
			public const string STATE = "2";
			public const string START_TIME = "3";
			public const string END_TIME = "4";
		}

		private static class Response
		{
			public const string ID = "1";
			public const string TRANSFER_TIME = "2";
			public const string CURRENCY = "3";
			public const string FUND = "4";
			public const string TYPE = "5";
			public const string STATE = "6";
			public const string REMARK = "7";
		}

		#endregion

		public static Message Create(string marketId, string type, string state,
			DateTime? start, DateTime? end, string operatorId)
		{
			Message request = Packet.CreateRequestMessage(MESSAGE_TYPE, marketId, null, null, operatorId, null);
			DataRow row = request.NewRow();
			if (!string.IsNullOrEmpty(type))
			{
				row.SetString(Request.TYPE, type);
			}

			if (!string.IsNullOrEmpty(state))
			{
				row.SetString(Request.STATE, state);
			}

			if (start.HasValue)
			{
				// The time of day is dropped, so the start is midnight of its own day.
				row.SetDate(Request.START_TIME, start.Value.Date);
			}

			if (end.HasValue)
			{
				// The end moves to midnight of the next day, so the whole end day falls before it.
				// For example, day D at 14:00 is sent as D+1 at 00:00.
				row.SetDate(Request.END_TIME, end.Value.Date.AddDays(1));
			}

			return request;
		}

		public class FundInout
		{
			internal FundInout(DataRow row)
			{
				this.Id = row.GetString(FundInoutQuery.Response.ID);
				// TransferTime stays null when the reply row has no time value.
				if (row.GetString(Response.TRANSFER_TIME) != null)
				{
					this.TransferTime = row.GetDate(Response.TRANSFER_TIME);
				}
				this.Currency = row.GetString(Response.CURRENCY);
				this.Amount = row.GetLong(Response.FUND);
				this.Type = row.GetString(Response.TYPE);
				this.State = row.GetString(Response.STATE);
				this.Remark = row.GetString(Response.REMARK);
			}

			public string Id { get; private set; }

			public DateTime? TransferTime { get; private set; }

			public string Currency { get; private set; }

			public long Amount { get; private set; }

			public string Type { get; private set; }

			public string State { get; private set; }

			public string Remark { get; private set; }
		}

		public static FundInout[] Parse(Message message)
		{
			// An empty reply yields a zero-length array, not null.
			if (message.IsEmpty)
			{
				return new FundInout[0];
			}

			FundInout[] result = new FundInout[message.Count];
			int index = 0;
			foreach (DataRow row in message)
			{
				result[index++] = new FundInout(row);
			}
			return result;
		}
	}
}
