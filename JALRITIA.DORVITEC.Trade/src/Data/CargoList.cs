namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 交收仓单列表
	/// </summary>
	class CargoList
	{
		/// <summary>
		/// 仓单
		/// </summary>
		public string CardId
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
	}
}
