namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 交收持货列表
	/// </summary>
	class PositionList
	{
		/// <summary>
		/// 开仓编码
		/// </summary>
		public string DetailSeq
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
		/// 交收持货余额
		/// </summary>
		public long DeliveryBalance
		{
			get;
			set;
		}
	}
}
