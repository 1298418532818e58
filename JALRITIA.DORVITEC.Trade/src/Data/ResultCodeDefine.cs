namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 结果代码
	/// </summary>
	class ResultCodeDefine
	{
		/// <summary>
		/// 成功
		/// </summary>
		public const int SUCCESS = 0;

		/// <summary>
		/// 资金不足
		/// </summary>
		public const int FUND_NOT_ENOUGH = 10210;

		/// <summary>
		/// 仓单不足
		/// </summary>
		public const int RECEPIT_NOT_ENOUGH = 10220;

		/// <summary>
		/// 持仓不足
		/// </summary>
		public const int POSITION_NOT_ENOUGH = 10206;
	}
}
