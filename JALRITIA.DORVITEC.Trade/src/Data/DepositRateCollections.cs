/*
 * Holds deposit rate tables keyed first by a long id and then by an int sequence number, all
 * behind one lock. Init replaces the whole inner table for each incoming id, and the indexer
 * returns null for an unknown id or sequence.
 */
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 保证金率表
	/// </summary>
	class DepositRateCollections
	{
		private Dictionary<long, Dictionary<int, DepositRate>> idMap;
		private object locker = new object();

		public DepositRateCollections()
		{
			idMap = new Dictionary<long, Dictionary<int, DepositRate>>();
		}

		public void Init(Dictionary<long, Dictionary<int, DepositRate>> data)
		{
			lock (locker)
			{
				foreach (KeyValuePair<long, Dictionary<int, DepositRate>> pair in data)
				{
					idMap.Remove(pair.Key);
					// The caller's inner dictionary is stored as the same object, so later changes
					// the caller makes to it show up here.
					idMap[pair.Key] = pair.Value;
				}
			}
		}

		public void Clear()
		{
			lock (locker)
			{
				idMap.Clear();
			}
		}

		public DepositRate this[long id, int seq]
		{
			get
			{
				lock (locker)
				{
					Dictionary<int, DepositRate> hash;
					if (idMap.TryGetValue(id, out hash))
					{
						DepositRate val;
						hash.TryGetValue(seq, out val);
						return val;
					}
					return null;
				}
			}
		}

		public int Count(long id)
		{
			lock (locker)
			{
				// Unlike the indexer, this throws KeyNotFoundException for an id that was never
				// loaded.
				return idMap[id].Count;
			}
		}
	}
}
