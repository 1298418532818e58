/*
 * Extends the base deal record with deposit settings, the state of the order that produced the
 * deal and related sequence codes, so one object carries both the deal report and its order
 * context. All added values are set once by the internal constructor and exposed through
 * properties with private setters, while the shared deal fields are handed straight to the base
 * constructor.
 */
using System;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 成交回报信息
	/// </summary>
	class DealInfoBulletin : DealInfo
	{
		/// <summary>
		/// 保证金费率
		/// </summary>
		public long DepositRate
		{
			get;
			private set;
		}

		/// <summary>
		/// 保证金比率
		/// </summary>
		public bool DepositRadio
		{
			get;
			private set;
		}

		/// <summary>
		/// 保证金类型
		/// </summary>
		public DepositCountType DepositType
		{
			get;
			private set;
		}

		/// <summary>
		/// 保证金检查形式 false-按合约价值交易,true-按差价交易
		/// </summary>
		public bool DepositWay
		{
			get;
			private set;
		}

		/// <summary>
		/// 订单剩余情形
		/// </summary>
		public OrderState OrderState
		{
			get;
			private set;
		}

		/// <summary>
		/// 订货剩余量
		/// </summary>
		public long OrderLeftQtt
		{
			get;
			private set;
		}

		/// <summary>
		/// 订单发生时的市场行情价格
		/// </summary>
		public long OrderPrice
		{
			get;
			private set;
		}

		/// <summary>
		/// 订单类型
		/// </summary>
		public OrderType OrderType
		{
			get;
			private set;
		}

		/// <summary>
		/// 订货时候的成交明细码
		/// </summary>
		public string OrderDetailSeq
		{
			get;
			private set;
		}

		/// <summary>
		/// 实际保证金
		/// </summary>
		public long DepositReal
		{
			get;
			private set;
		}

		/// <summary>
		/// 虚拟持货成交明细码
		/// </summary>
		public string DetailSeqVirtual
		{
			get;
			private set;
		}

		/// <summary>
		/// 是否T+5数据
		/// </summary>
		public bool IsT5
		{
			get;
			private set;
		}

		/// <summary>
		/// The first 21 parameters, dealId through oppOrderId, then exchangeRate, oppMemberId and
		/// deliveryPlace go to the base in that order; the rest are stored here. dealType goes to
		/// the base as the deal's type, while orderType is kept separately in OrderType.
		/// </summary>
		internal DealInfoBulletin(string dealId, string exchangeId, string contractId, string clientId, string clearingClientId, bool buyDirection, OffsetFlag offsetFlag, OrderType dealType, OperateType operateType, long dealPrice, long dealQtt, long deposit, long receipt, long poundage, long openCost, long balance, long spread, string detailSeq, DateTime dealTime, string orderId, string oppOrderId, long depositRate, bool depositRatio, DepositCountType depositType, bool depositWay, OrderState orderState, long orderLeftQtt, long orderPrice, OrderType orderType, string orderDetailSeq, double exchangeRate, long depositReal, string detailSeqVirtual, bool isT5, string oppMemberId, string deliveryPlace)
			: base(dealId, exchangeId, contractId, clientId, clearingClientId, buyDirection, offsetFlag, dealType, operateType, dealPrice, dealQtt, deposit, receipt, poundage, openCost, balance, spread, detailSeq, dealTime, orderId, oppOrderId, exchangeRate, oppMemberId, deliveryPlace)
		{
			// Values are stored exactly as received with no checks, so any range or null
			// validation has to happen before construction.
			this.DepositRate = depositRate;
			this.DepositRadio = depositRatio;
			this.DepositType = depositType;
			this.DepositWay = depositWay;
			this.OrderState = orderState;
			this.OrderLeftQtt = orderLeftQtt;
			this.OrderPrice = orderPrice;
			this.OrderType = orderType;
			this.OrderDetailSeq = orderDetailSeq;
			this.DepositReal = depositReal;
			this.DetailSeqVirtual = detailSeqVirtual;
			this.IsT5 = isT5;
		}
	}
}
