/*
 * Keeps exchange info both as the array last passed to Init and as a lookup by exchange id, both
 * under one lock. Clear empties the map and sets Exchanges to null.
 */
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 交易所
	/// </summary>
	public class ExchangeInfoCollections
	{
		Dictionary<string, ExchangeInfo> infos;


		public ExchangeInfo[] Exchanges
		{
			get;
			private set;
		}

		private object locker = new object();


		public ExchangeInfoCollections()
		{
			infos = new Dictionary<string, ExchangeInfo>();
		}

		internal void Init(ExchangeInfo[] data)
		{
			lock (locker)
			{
				foreach (ExchangeInfo info in data)
				{
					// Entries from earlier Init calls stay in the map, while Exchanges holds only
					// the latest array.
					infos[info.ExchangeId] = info;
				}
				Exchanges = data;
			}
		}

		public ExchangeInfo this[string exchangeId]
		{
			get
			{
				lock (locker)
				{
					ExchangeInfo info;
					infos.TryGetValue(exchangeId, out info);
					return info;
				}
			}
		}

		internal void Clear()
		{
			lock (locker)
			{
				infos.Clear();
				Exchanges = null;
			}
		}
	}
}
