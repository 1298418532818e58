/*
 * Indexes deal reports two ways: each client has a linked list with the newest entry first, and a
 * map from deal id plus detail sequence points at that entry's list node. Init loads a snapshot
 * sorted by deal id without raising events; Add inserts one live deal and raises Dealed. Look
 * hands a client's list to a callback while the lock is held, and all access goes through the one
 * lock object.
 */
using System;
using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 成交情况
	/// </summary>
	public class DealInfoCollections
	{
		private object locker = new object();

		/// <summary>
		/// A repeated deal id and detail sequence overwrites this map entry, but the earlier node
		/// stays in the client list.
		/// </summary>
		Dictionary<string, LinkedListNode<DealInfo>> dealKeyMap;
		Dictionary<string, LinkedList<DealInfo>> clientMap;

		public DealInfoCollections()
		{
			this.dealKeyMap = new Dictionary<string, LinkedListNode<DealInfo>>();
			this.clientMap = new Dictionary<string, LinkedList<DealInfo>>();
		}

		/// <summary>
		/// The '\0' separator keeps pairs apart, e.g. ("12","3") gives "12\03" while ("1","23")
		/// gives "1\023".
		/// </summary>
		private string GetKey(string dealId, string detailSeq)
		{
			return dealId + '\0' + detailSeq;
		}

		public event EventHandler<DataEventArgs<DealInfo>> Dealed;

		private void FireDealed(DealInfo info)
		{
			if (Dealed != null)
				Dealed(this, new DataEventArgs<DealInfo>(info));
		}

		private void Add0(DealInfo info)
		{
			LinkedList<DealInfo> list;
			if (!clientMap.TryGetValue(info.ClientId, out list))
			{
				list = new LinkedList<DealInfo>();
				clientMap[info.ClientId] = list;
			}
			dealKeyMap[GetKey(info.DealId, info.DetailSeq)] = list.AddFirst(info);
		}

		public void Clear()
		{
			lock (locker)
			{
				dealKeyMap.Clear();
				clientMap.Clear();
			}
		}

		internal void Init(DealInfo[] infos)
		{
			lock (locker)
			{
				// Sorting ascending and then calling AddFirst on each deal leaves the highest deal
				// id at the head of every client list.
				Array.Sort(infos, (d1, d2) => d1.DealId.CompareTo(d2.DealId));
				foreach (DealInfo info in infos)
				{
					Add0(info);
				}
			}
		}

		internal void Add(DealInfo info)
		{
			lock (locker)
			{
				Add0(info);
				// Dealed fires inside the lock, so handlers run while the collection is held.
				FireDealed(info);
			}
		}

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="clientId"></param>
		/// <param name="action"></param>
		public void Look(string clientId, Action<ICollection<DealInfo>> action)
		{
			lock (locker)
			{
				LinkedList<DealInfo> infos;
				if (!clientMap.TryGetValue(clientId, out infos))
					infos = new LinkedList<DealInfo>();
				// For an unknown client the callback gets a fresh empty list that is never stored.
				action(infos);
			}
		}
	}
}
