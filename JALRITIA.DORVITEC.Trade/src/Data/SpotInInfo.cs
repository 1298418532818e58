namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 现货入库
	/// </summary>
	public class SpotInInfo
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
		/// 入库配比数量
		/// </summary>
		public long SpotMatchQtt
		{
			get;
			set;
		}

		/// <summary>
		/// 总数
		/// </summary>
		public long SpotTotalQtt
		{
			get;
			set;
		}

		/// <summary>
		/// 可用数
		/// </summary>
		public long SpotAvlbQtt
		{
			get;
			set;
		}

		/// <summary>
		/// 冻结数
		/// </summary>
		public long SpotFrzQtt
		{
			get;
			set;
		}
	}
}
