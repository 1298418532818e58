/*
 * Looks up group tactics by exchange id, privilege type and reference id under one lock. Init
 * clears and then reloads every entry, and Look runs a callback with the whole collection locked.
 */
using System;
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	class GroupTacticsCollections
	{
		private object locker = new object();
		Dictionary<string, GroupTactics> keyMap;
		public GroupTacticsCollections()
		{
			keyMap = new Dictionary<string, GroupTactics>();
		}

		private string GetKey(string exchangeId, GroupPrivilegeType type, string id)
		{
			// For the Exchange type the id is dropped, so every Exchange-level entry of one
			// exchange shares a single key whatever its RefId.
			if (type == GroupPrivilegeType.Exchange)
				return exchangeId + '\0' + (int)type + '\0';
			else
				return exchangeId + '\0' + (int)type + '\0' + id;
		}

		public void Init(GroupTactics[] data)
		{
			lock (locker)
			{
				keyMap.Clear();
				foreach (GroupTactics item in data)
				{
					keyMap[GetKey(item.ExchangeId, item.Type, item.RefId)] = item;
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

		public GroupTactics this[string exchangeId, GroupPrivilegeType type, string id]
		{
			get
			{
				lock (locker)
				{
					GroupTactics info;
					keyMap.TryGetValue(GetKey(exchangeId, type, id), out info);
					return info;
				}
			}
		}

		public GroupTactics this[string exchangeId]
		{
			get
			{
				lock (locker)
				{
					// Calling the three-key indexer here takes the same lock again, which C# lock
					// allows on the same thread.
					return this[exchangeId, GroupPrivilegeType.Exchange, null];
				}
			}
		}

		internal int Count
		{
			// Count reads without locking; read it inside Look for a value consistent with the
			// entries.
			get { return keyMap.Count; }
		}

		internal void Look(Action<GroupTacticsCollections> action)
		{
			lock (locker)
			{
				action(this);
			}
		}
	}
}
