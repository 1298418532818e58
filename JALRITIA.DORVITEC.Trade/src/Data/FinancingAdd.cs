namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 融资借款
	/// </summary>
	class FinancingAdd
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
		/// 费用
		/// </summary>
		public long FeeMoney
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
