using System;
using System.Net;
using JALRITIA.Net;
using JALRITIA.DORVITEC.Bank.Data.General;

namespace JALRITIA.DORVITEC.Bank.Data
{
	/// <summary>
	/// The exception argument defaults to null. Callers should check it before they trust obj.
	/// </summary>
	public delegate void HttpResponseCallback<T>(T obj, WebException exception = null);

	/// <summary>
	/// The newer bank client; its first four members are those of the older BankData.Client.
	/// </summary>
	public interface Client : global::BankData.Client
	{
		void OnFundInOutReversal(string curId, bool isIn, long amt);

		T HttpGet<T>(string url);
		IAsyncResult HttpGetAsync<T>(string url, HttpResponseCallback<T> resultCallback);

		T HttpPost<T>(string url, object data);
		IAsyncResult HttpPostAsync<T>(string url, object data, HttpResponseCallback<T> resultCallback);

		ICurrency[] Currencies { get; }
	}
}

namespace BankData
{
	/// <summary>
	/// The bank client that the trade session (Datas) is to the bank screens.
	/// </summary>
	public interface Client
	{
		/// <summary>
		/// The isIn flag picks the direction: true for a deposit and false for a withdrawal. The
		/// amount uses the same long units as the requests.
		/// </summary>
		void OnFundInOut(string curId, bool isIn, long amt);
		void OnClientIdChanged(string clientId);

		event EventHandler<JALRITIA.DataEventArgs<string, Message>> DataReceived;
		/// <summary>
		/// Returns a long value for each send.
		/// </summary>
		long Send(Message message);
	}
}
