using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 交收状态改变时的信息
	/// </summary>
	class DeliveryStateChanged
	{
		/// <summary>
		/// 交易商Id
		/// </summary>
		public string ExchangeId
		{
			get;
			set;
		}

		/// <summary>
		/// 合约号  交收返回
		/// </summary>
		public string ContractId
		{
			get;
			set;
		}

		/// <summary>
		/// 客户帐户 交收返回
		/// </summary>
		public string ClientId
		{
			get;
			set;
		}

		/// <summary>
		/// 交收清退款金额
		/// </summary>
		public long DeliveryMoney
		{
			get;
			set;
		}

		/// <summary>
		/// 交收可用资金
		/// </summary>
		public long AvlibMoney
		{
			get;
			set;
		}

		/// <summary>
		/// 交收手续费
		/// </summary>
		public long Poundage
		{
			get;
			set;
		}

		/// <summary>
		/// 应交收处理资金
		/// </summary>
		public long DoMoney
		{
			get;
			set;
		}

		/// <summary>
		/// 实际交收处理资金
		/// </summary>
		public long RealDoMoney
		{
			get;
			set;
		}

		/// <summary>
		/// 交收后可回退并可再利用资金
		/// </summary>
		public long BackAndReUse
		{
			get;
			set;
		}

		/// <summary>
		/// 交收不合法资金
		/// </summary>
		public long IllegalMoney
		{
			get;
			set;
		}

		/// <summary>
		/// 交收持货余额
		/// </summary>
		public long DeliveryBalance
		{
			get;
			set;
		}

		/// <summary>
		/// 可解冻保证金
		/// </summary>
		public long Deposit
		{
			get;
			set;
		}

		/// <summary>
		/// 交收仓单列表
		/// </summary>
		public List<CargoList> CargoLists
		{
			// The setter is private; the list is created empty in the constructor and is never
			// null.
			get;
			private set;
		}

		/// <summary>
		/// 交收持货列表
		/// </summary>
		public List<PositionList> PositionLists
		{
			get;
			private set;
		}

		/// <summary>
		/// 是否提前交收
		/// </summary>
		public bool IsAhead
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
		/// 是否为买方向
		/// </summary>
		public bool IsBuyDirection
		{
			get;
			set;
		}

		/// <summary>
		/// 清算会员号
		/// </summary>
		public string ClearingMemberId
		{
			get;
			set;
		}

		public long DepositReal
		{
			get;
			set;
		}

		public long NotCloseFund
		{
			get;
			set;
		}

		/// <summary>
		/// Both lists start empty so callers can fill them without a null check.
		/// </summary>
		public DeliveryStateChanged()
		{
			CargoLists = new List<CargoList>();
			PositionLists = new List<PositionList>();
		}
	}
}
