namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// Every setter is internal, so code outside this assembly can only read these values.
	/// </summary>
	class FundFrzOrUn
	{
		/// <summary>
		/// 会员
		/// </summary>
		public string MemberId
		{
			get;
			internal set;
		}

		/// <summary>
		/// 币种
		/// </summary>
		public string CurId
		{
			get;
			internal set;
		}

		/// <summary>
		/// 资金
		/// </summary>
		public long FundSum
		{
			// FundSum is a long.
			get;
			internal set;
		}

		/// <summary>
		/// 解冻说明
		/// </summary>
		public string Remark
		{
			get;
			internal set;
		}

		/// <summary>
		/// 客户帐户
		/// </summary>
		public string ClearingClientId
		{
			get;
			internal set;
		}
	}
}
