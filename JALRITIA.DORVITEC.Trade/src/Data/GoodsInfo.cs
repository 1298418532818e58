/*
 * Defines a goods record whose values are fixed at construction and a collection that finds goods
 * by goods id alone. Init sorts the input by exchange id, then goods id, and loads it into the
 * map. Nothing in the collection takes a lock.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 商品信息
	/// </summary>
	public class GoodsInfo
	{
		/// <summary>
		/// 交易商Id
		/// </summary>
		public string ExchangeId
		{
			get;
			private set;
		}

		/// <summary>
		/// 商品Id
		/// </summary>
		public string GoodsId
		{
			get;
			private set;
		}

		/// <summary>
		/// 商品名称
		/// </summary>
		public string GoodsName
		{
			get;
			private set;
		}

		public string ParentId
		{
			get;
			private set;
		}

		/// <summary>
		/// 是否是联办商品
		/// </summary>
		public bool IsBelongBroker
		{
			get;
			private set;
		}

		public GoodsInfo(string exchangeId, string goodsId, string goodsName, string parentId, bool isBelongBroker)
		{
			this.ExchangeId = exchangeId;
			this.GoodsId = goodsId;
			this.GoodsName = goodsName;
			this.ParentId = parentId;
			this.IsBelongBroker = isBelongBroker;
		}

		public override string ToString()
		{
			// Returns the name, so formatting the object as text shows the goods name instead of
			// the type name.
			return this.GoodsName;
		}
	}

	public class GoodsInfoCollections
	{
		Dictionary<string, GoodsInfo> goods;
		public GoodsInfoCollections()
		{
			goods = new Dictionary<string, GoodsInfo>();
		}

		public void Init(GoodsInfo[] infos)
		{
			// The sort reorders the caller's array in place. Because the map key is the goods id
			// only, when two exchanges share a goods id the one sorting last by exchange id wins.
			Array.Sort(infos, (g1, g2) =>
			{
				int r = g1.ExchangeId.CompareTo(g2.ExchangeId);
				if (r == 0)
					r = g1.GoodsId.CompareTo(g2.GoodsId);
				return r;
			});
			foreach (GoodsInfo info in infos)
			{
				goods[info.GoodsId] = info;
			}
		}

		public void Clear()
		{
			goods.Clear();
		}

		public GoodsInfo this[string goodsId]
		{
			get
			{
				GoodsInfo info;
				goods.TryGetValue(goodsId, out info);
				return info;
			}
		}

		public GoodsInfo[] ToArray()
		{
			GoodsInfo[] infos = new GoodsInfo[goods.Count];
			// The result follows the dictionary's enumeration order, not the order Init sorted
			// into.
			goods.Values.CopyTo(infos, 0);
			return infos;
		}
	}
}
