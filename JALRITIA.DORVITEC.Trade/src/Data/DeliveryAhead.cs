using System.Collections.Generic;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 提前交收摊分
	/// </summary>
	class DeliveryAhead
	{
		/// <summary>
		/// 买方会员号
		/// </summary>
		public string ClientId
		{
			get;
			set;
		}

		/// <summary>
		/// 交易商号
		/// </summary>
		public string ExchangeId
		{
			get;
			set;
		}

		/// <summary>
		/// 合约号
		/// </summary>
		public string ContractId
		{
			get;
			set;
		}

		/// <summary>
		/// 匹配数量
		/// </summary>
		public long MatchQtt
		{
			get;
			set;
		}

		/// <summary>
		/// 交收量
		/// </summary>
		public double Qtt
		{
			get;
			set;
		}

		/// <summary>
		/// 交收价格
		/// </summary>
		public long Price
		{
			get;
			set;
		}

		/// <summary>
		/// 交收价格类型
		/// </summary>
		public DeliveryPriceType PriceType
		{
			get;
			set;
		}

		/// <summary>
		/// 溢价
		/// </summary>
		public long Agio
		{
			get;
			set;
		}


		/// <summary>
		/// 买方子会员号
		/// </summary>
		public string BuySubmemberId
		{
			get;
			set;
		}

		/// <summary>
		/// 买方提前交收费率
		/// </summary>
		public long BuyRate
		{
			get;
			set;
		}

		/// <summary>
		/// 买方提前交收费率是否按百分比
		/// </summary>
		public bool BuyRatio
		{
			get;
			set;
		}

		/// <summary>
		/// 卖方子会员号
		/// </summary>
		public string SellSubmemberId
		{
			get;
			set;
		}

		/// <summary>
		/// 卖方提前交收费率
		/// </summary>
		public long SellRate
		{
			get;
			set;
		}

		/// <summary>
		/// 卖方提前交收费率是否按百分比
		/// </summary>
		public bool SellRatio
		{
			get;
			set;
		}

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get;
			set;
		}

		/// <summary>
		/// 交收仓单明细
		/// </summary>
		public List<CargoList> CargoLists
		{
			// The setter is private; callers fill the list created in the constructor and never
			// receive null.
			get;
			private set;
		}

		/// <summary>
		/// 交收持货明细
		/// </summary>
		public List<PositionList> PositionLists
		{
			get;
			private set;
		}

		/// <summary>
		/// 提前交收编号
		/// </summary>
		public long Id
		{
			get;
			set;
		}

		/// <summary>
		/// 是否提前交收
		/// </summary>
		public bool Ahead
		{
			get;
			set;
		}

		/// <summary>
		/// 买方提前交收手续费
		/// </summary>
		public long BuyPoundage
		{
			get;
			set;
		}

		/// <summary>
		/// 买方提前交收申请价格
		/// </summary>
		public long BuyAveragePrice
		{
			get;
			set;
		}

		/// <summary>
		/// 卖方提前交收手续费
		/// </summary>
		public long SellPoundage
		{
			get;
			set;
		}

		/// <summary>
		/// 卖方提前交收申请价格
		/// </summary>
		public long SellAveragePrice
		{
			get;
			set;
		}

		/// <summary>
		/// 原提前交收状态编码
		/// </summary>
		public long Status
		{
			get;
			set;
		}

		/// <summary>
		/// 提前交收状态编码
		/// </summary>
		public long ToStatus
		{
			get;
			set;
		}

		/// <summary>
		/// 状态改变备注
		/// </summary>
		public string ChangeRemark
		{
			get;
			set;
		}

		/// <summary>
		/// 提前交收方向
		/// </summary>
		public bool IsBuyDirection
		{
			get;
			set;
		}

		/// <summary>
		/// 是否为回退信号
		/// </summary>
		public bool IsRollBack
		{
			get;
			set;
		}

		/// <summary>
		/// Both lists start empty so callers can add to them straight away.
		/// </summary>
		public DeliveryAhead()
		{
			CargoLists = new List<CargoList>();
			PositionLists = new List<PositionList>();
		}
	}
}
