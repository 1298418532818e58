namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 现货出库
	/// </summary>
	public class SpotOutInfo
	{
		/// <summary>
		/// 会员号
		/// </summary>
		public string MemberId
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
		/// 交易商号
		/// </summary>
		public string ExchangeId
		{
			get;
			set;
		}

		/// <summary>
		/// 是否买方向
		/// </summary>
		public bool BuyDirection
		{
			get;
			set;
		}


		/// <summary>
		/// 是否为合约价值交易
		/// </summary>
		public bool DepositWay
		{
			get;
			set;
		}

		/// <summary>
		/// 出库价格
		/// </summary>
		public long Price
		{
			get;
			set;
		}

		/// <summary>
		/// 出库数量
		/// </summary>
		public long Qtt
		{
			get;
			set;
		}
	}
}
