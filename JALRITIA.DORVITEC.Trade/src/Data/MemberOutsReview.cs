using System;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 会员资金转出复核
	/// </summary>
	class MemberOutsReview
	{
		/// <summary>
		/// 转帐流水号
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
		/// 银行帐户
		/// </summary>
		public long BankId
		{
			get;
			set;
		}

		/// <summary>
		/// 科目
		/// </summary>
		public string Type
		{
			get;
			set;
		}

		/// <summary>
		/// 资金
		/// </summary>
		public long Fund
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
		/// 说明
		/// </summary>
		public string Remark
		{
			get;
			set;
		}

		/// <summary>
		/// 状态(finish result)
		/// </summary>
		public MemberOutsStates Status
		{
			get;
			set;
		}
	}
}
