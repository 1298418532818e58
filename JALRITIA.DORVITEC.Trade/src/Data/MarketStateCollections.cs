using System;
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 市场状态及阶段
	/// </summary>
	public class MarketStateCollections
	{
		/// <summary>
		/// Key is exchangeId and contractId joined by a NUL.
		/// </summary>
		Dictionary<string, MarketState> keyMap;

		private object locker = new object();

		public MarketStateCollections()
		{
			keyMap = new Dictionary<string, MarketState>();
		}


		/// <summary>
		/// Every item goes through the private setter, so the events fire once per item, in array
		/// order.
		/// </summary>
		public void Add(MarketState[] infos)
		{
			lock (locker)
			{
				foreach (MarketState state in infos)
				{
					this[state.ExchangeId, state.ContractId] = state;
				}
			}
		}

		private string GetKey(string exchangeId, string contractId)
		{
			return exchangeId + '\0' + contractId;
		}

		public MarketState this[string exchangeId, string contractId]
		{
			get
			{
				MarketState state;
				lock (locker)
				{
					keyMap.TryGetValue(GetKey(exchangeId, contractId), out state);
				}
				return state;
			}
			// FuseChanged fires on the first state for a key, or when either FuseState is non-null
			// and they differ. For example, old null and new null do not fire it. Both events
			// fire inside the lock.
			private set
			{
				lock (locker)
				{
					MarketState se = this[exchangeId, contractId];
					if (FuseChanged != null && (se == null || ((value.FuseState != null || se.FuseState != null) && (value.FuseState == null || !value.FuseState.Equals(se.FuseState)))))
						FuseChanged(this, new DataEventArgs<MarketState>(value));

					keyMap[GetKey(exchangeId, contractId)] = value;

					if (Changed != null)
						Changed(this, new DataEventArgs<MarketState>(value));
				}
			}
		}

		internal event EventHandler<DataEventArgs<MarketState>> FuseChanged;
		internal event EventHandler<DataEventArgs<MarketState>> Changed;

		internal void Clear()
		{
			lock (locker)
			{
				keyMap.Clear();
			}
		}

		/// <summary>
		/// Values is a live view and is only valid inside the action.
		/// </summary>
		internal void Look(Action<ICollection<MarketState>> action)
		{
			lock (locker)
			{
				action(keyMap.Values);
			}
		}
	}
}
