/*
 * Tracks one member's receipt holdings for one goods id as quantity buckets: total, available,
 * frozen by orders, frozen by risk, occupied by positions, frozen for delivery, and delivered.
 * Each internal event method moves a quantity between these buckets, mostly drawing from or
 * returning to AvlbQtt. Only FrzOnOrdering checks that enough is available; the other methods
 * apply their changes without bounds checks.
 */
namespace JALRITIA.DORVITEC.Trade
{
    public class ReceiptInfo
    {
        public string MemberId { get; private set; }
        public string GoodsId { get; private set; }
        public long TotalQtt { get; private set; }
        public long AvlbQtt { get; private set; }
        public long FrzOrder { get; private set; }
        public long FrzRisk { get; private set; }
        public long PositionOccp { get; private set; }
        public long FrzDelivery { get; private set; }
        public long DeliveriedQtt { get; private set; }

        internal ReceiptInfo(string memberId, string goodsId, long totalQtt, long avlbQtt, long frzOrder, long frzRisk, long positionOccp, long frzDelivery, long deliveryQtt)
        {
            MemberId = memberId;
            GoodsId = goodsId;
            TotalQtt = totalQtt;
            AvlbQtt = avlbQtt;
            FrzOrder = frzOrder;
            FrzRisk = frzRisk;
            PositionOccp = positionOccp;
            FrzDelivery = frzDelivery;
            DeliveriedQtt = deliveryQtt;
        }

        /// <summary>
        /// Registration adds the same amount to both TotalQtt and AvlbQtt; cancellation subtracts
        /// it from both.
        /// </summary>
        internal void OnRegist(Data.ReceiptRegist regist)
        {
            TotalQtt += regist.TotalQtt;
            AvlbQtt += regist.TotalQtt;
        }

        internal void OnCancel(Data.ReceiptCancel cancel)
        {
            TotalQtt -= cancel.AvailableNum;
            AvlbQtt -= cancel.AvailableNum;
        }

        /// <summary>
        /// Example: with AvlbQtt 10, qtt 4 returns true and leaves AvlbQtt 6 and FrzOrder 4; qtt 12
        /// returns false and changes nothing.
        /// </summary>
        internal bool FrzOnOrdering(long qtt)
        {
            if (AvlbQtt < qtt)
                return false;
            AvlbQtt -= qtt;
            FrzOrder += qtt;
            return true;
        }

        /// <summary>
        /// Both unfreeze methods exactly reverse FrzOnOrdering.
        /// </summary>
        internal void UnFrzOnOrderFail(long qtt)
        {
            AvlbQtt += qtt;
            FrzOrder -= qtt;
        }

        internal void UnFrzOnOrderCanceled(long qtt)
        {
            AvlbQtt += qtt;
            FrzOrder -= qtt;
        }

        /// <summary>
        /// When hasOrder is true, the quantity comes out of the amount FrzOnOrdering froze;
        /// otherwise it comes straight out of available. In both cases it ends up in PositionOccp.
        /// </summary>
        internal void OnOpenDealed(bool hasOrder, long qtt)
        {
            if (hasOrder)
                FrzOrder -= qtt;
            else
                AvlbQtt -= qtt;
            PositionOccp += qtt;
        }

        /// <summary>
        /// Closing returns the quantity from PositionOccp to AvlbQtt.
        /// </summary>
        internal void OnCloseDealed(long qtt)
        {
            AvlbQtt += qtt;
            PositionOccp -= qtt;
        }



        internal void OnFrzOrUn(long qtt)
        {
            AvlbQtt += qtt;
            FrzRisk -= qtt;
        }

        internal void OnFrzDelivery(long qtt)
        {
            PositionOccp += qtt;
            FrzDelivery -= qtt;
        }

        internal void OnDeliveryStateChanged(bool rollback, bool ahead, long qtt)
        {
            PositionOccp += qtt;
            FrzDelivery -= qtt;
        }

        internal void OnDeliveryOver(long qtt)
        {
            TotalQtt += qtt;
            FrzDelivery += qtt;
            DeliveriedQtt -= qtt;
        }

        internal void OnDeliveryIllegal(long qtt)
        {
            AvlbQtt += qtt;
            FrzDelivery -= qtt;
        }

        /// <summary>
        /// Moves the quantity from available into position occupancy with no order freeze in
        /// between.
        /// </summary>
        internal void OnDepositReceiptExchange(long qtt)
        {
            AvlbQtt -= qtt;
            PositionOccp += qtt;
        }
    }
}
