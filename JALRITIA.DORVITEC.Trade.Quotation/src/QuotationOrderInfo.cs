/*
 * Carries one order's fields as settable properties and, on each read, derives a delivery-month
 * label and a member code from them.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class QuotationOrderInfo
    {
        public string OrderId { get; set; }
        public string ExchangeId { get; set; }
        public string ContractId { get; set; }
        public string ClientId { get; set; }
        public bool BuyDirection { get; set; }
        public bool DepositWay { get; set; }
        public long OrderPrice { get; set; }
        public long LeftQtt { get; set; }
        public DateTime? OrderTime { get; set; }
        public string DeliveryPlace { get; set; }
        //交货月份
        public string DeliveryMonth
        {
            get
            {
                string v = string.Empty;
                // The last four characters are read as a two-digit year and month, so an id ending
                // in 2409 gives 24年09月; null or shorter ids give an empty string.
                if (!string.IsNullOrEmpty(ContractId) && ContractId.Length >= 4)
                    v = string.Format("{0}年{1}月", ContractId.Substring(ContractId.Length - 4, 2), ContractId.Substring(ContractId.Length - 2, 2));

                return v;
            }
        }
        //会员代号
        public string MemberId
        {
            get
            {
                string v = ClientId;
                // Drops as many leading characters as the exchange id has, so client AB123 with
                // exchange AB gives 123; otherwise the client id comes back unchanged.
                if (!string.IsNullOrEmpty(ExchangeId) && !string.IsNullOrEmpty(ClientId) && ClientId.Length > ExchangeId.Length)
                {
                    v = ClientId.Substring(ExchangeId.Length);
                }
                return v;
            }
        }
    }
}
