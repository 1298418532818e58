using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 资金帐户转帐
	/// </summary>
	class FundTransfer
	{
		/// <summary>
		/// 转出者
		/// </summary>
		public string TransferOut
		{
			get;
			set;
		}

		/// <summary>
		/// 转入者
		/// </summary>
		public string TransferIn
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
		/// 金额
		/// </summary>
		public long Amount
		{
			// Amount is a long.
			get;
			set;
		}

		/// <summary>
		/// 科目Id
		/// </summary>
		public ItemId ItemId
		{
			get;
			set;
		}

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get;
			set;
		}
	}
}
