/*
 * Maps exchange id and contract id to a deposit change sequence number under a lock. Init adds or
 * overwrites entries from an array, and the indexer returns null for a pair that was never loaded.
 */
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 保证金变化序号
	/// </summary>
	class DepositChangeSeqCollections
	{
		private object locker = new object();
		Dictionary<string, int> keyMap;

		public DepositChangeSeqCollections()
		{
			keyMap = new Dictionary<string, int>();
		}

		private string GetKey(string exchangeId, string contractId)
		{
			return exchangeId + "\0" + contractId;
		}
		public void Init(DepositChangeSeq[] infos)
		{
			lock (locker)
			{
				foreach (DepositChangeSeq se in infos)
				{
					// A later item with the same pair replaces an earlier one; Init never clears
					// keys already present.
					keyMap[GetKey(se.ExchangeId, se.ContractId)] = se.Seq;
				}
			}
		}

		public int? this[string exchangeId, string contractId]
		{
			get
			{
				lock (locker)
				{
					int seq;
					if (keyMap.TryGetValue(GetKey(exchangeId, contractId), out seq))
						return seq;
					return null;
				}
			}
		}

		public void Clear()
		{
			lock (locker)
			{
				keyMap.Clear();
			}
		}
	}
}
