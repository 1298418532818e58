/*
 * Stores fee rate tables per long id, each a dictionary keyed by ItemId. Init adds or replaces
 * tables by id, and the indexer returns null for an unknown id.
 */
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 费率
	/// </summary>
	class FeeRateCollections
	{
		Dictionary<long, Dictionary<ItemId, FeeRate>> infos;
		private object locker = new object();

		public FeeRateCollections()
		{
			infos = new Dictionary<long, Dictionary<ItemId, FeeRate>>();
		}

		public void Init(Dictionary<long, Dictionary<ItemId, FeeRate>> infos)
		{
			lock (locker)
			{
				foreach (KeyValuePair<long, Dictionary<ItemId, FeeRate>> pair in infos)
				{
					this.infos[pair.Key] = pair.Value;
				}
			}
		}

		/// <summary>
		/// 取得交易所对应的费率列表
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Dictionary<ItemId, FeeRate> this[long id]
		{
			get
			{
				Dictionary<ItemId, FeeRate> hash;
				lock (locker)
				{

					infos.TryGetValue(id, out hash);
				}
				// The table is returned after the lock is released, so callers read and change the
				// shared dictionary without any lock.
				return hash;
			}
		}

		public void Clear()
		{
			lock (locker)
			{
				infos.Clear();
			}
		}
	}
}
