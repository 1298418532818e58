/*
 * Carries the data for a receipt cancel: receipt and goods ids, registered, available and real
 * quantities, and a remark.
 */
namespace JALRITIA.DORVITEC.Trade.Data
{
    internal class ReceiptCancel
    {
        public string WreceiptId { get; set; }

        public string GoodsId { get; set; }

        public long RegisterNum { get; set; }

        public long AvailableNum { get; set; }

        public double RealNum { get; set; }

        public string Remark { get; set; }
    }
}
