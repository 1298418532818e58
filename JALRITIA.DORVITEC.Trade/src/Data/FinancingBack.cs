namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 返还融资操作
	/// </summary>
	class FinancingBack
	{
		/// <summary>
		/// 融资信息编码
		/// </summary>
		public long Id
		{
			get;
			set;
		}

		/// <summary>
		/// 会员号
		/// </summary>
		public string MemberId
		{
			get;
			set;
		}

		/// <summary>
		/// 科目
		/// </summary>
		public long FinancingItemId
		{
			get;
			set;
		}

		/// <summary>
		/// 融资借入金额
		/// </summary>
		public long Amount
		{
			get;
			set;
		}

		/// <summary>
		/// 融资类型
		/// </summary>
		public string MonyType
		{
			get;
			set;
		}

		/// <summary>
		/// 币种
		/// </summary>
		public string CurId
		{
			get;
			set;
		}

		/// <summary>
		/// 费用税种
		/// </summary>
		public string FeeCurId
		{
			get;
			set;
		}
	}
}
