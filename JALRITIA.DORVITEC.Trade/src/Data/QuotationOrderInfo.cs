using System;
using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
	/// <summary>
	/// 报盘
	/// </summary>
	public class QuotationOrderInfo
	{
		/// <summary>
		/// 订货Id
		/// </summary>
		public string OrderId
		{
			get;
			set;
		}

		/// <summary>
		/// 交易商Id
		/// </summary>
		public string ExchangeId
		{
			get;
			set;
		}

		/// <summary>
		/// 合约Id
		/// </summary>
		public string ContractId
		{
			get;
			set;
		}

		/// <summary>
		/// 出市代码
		/// </summary>
		public string ClientId
		{
			get;
			set;
		}

		/// <summary>
		/// 买卖方向
		/// </summary>
		public bool BuyDirection
		{
			get;
			set;
		}

		/// <summary>
		/// 保证金检查形式
		/// </summary>
		public bool DepositWay
		{
			get;
			set;
		}

		/// <summary>
		/// 订货价格
		/// </summary>
		public long OrderPrice
		{
			get;
			set;
		}

		/// <summary>
		/// 剩余量
		/// </summary>
		public long LeftQtt
		{
			get;
			set;
		}

		/// <summary>
		/// 下订单时间
		/// </summary>
		public DateTime? OrderTime
		{
			get;
			set;
		}

		/// <summary>
		/// 交割仓库（厂库）
		/// </summary>
		public string DeliveryPlace
		{
			get;
			set;
		}

		/// <summary>
		/// When ClientId is longer than ExchangeId, the first ExchangeId.Length characters are
		/// dropped. For example, ExchangeId "AB" with ClientId "AB123" gives "123". This happens
		/// without checking that ClientId starts with ExchangeId. Otherwise ClientId is returned as
		/// is, including null.
		/// </summary>
		public string MemberId
		{
			get
			{
				string memberId = this.ClientId;
				if (!string.IsNullOrEmpty(this.ExchangeId) && (!string.IsNullOrEmpty(this.ClientId) && this.ClientId.Length > this.ExchangeId.Length))
				{
					memberId = this.ClientId.Substring(ExchangeId.Length);
				}
				return memberId;
			}
		}
	}
}
