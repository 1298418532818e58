/*
 * Keeps a client's open position details in memory, indexed two ways: a dictionary from a
 * composite key (detail sequence, buy direction, deposit way) to the linked-list node holding the
 * detail, and a dictionary from client id to that client's list of details. Init loads a snapshot.
 * The On... methods apply trade, delivery, freeze and price events to the stored details, drop
 * details that close out, and raise Changed. Every public and internal method does its map work
 * under locker. The private helpers Add0 and Remove take no lock, so the caller must already hold
 * it.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class PositionDetailCollections
    {
        /// <summary>
        /// Maps the composite key from GetKey to the node inside the client's list, so a detail can
        /// be found and unlinked from that list in one step without scanning.
        /// </summary>
        private Dictionary<string, LinkedListNode<PositionDetail>> keyMap;
        /// <summary>
        /// Per-client lists of details; a client's list stays in this map, possibly empty, after
        /// its last detail is removed.
        /// </summary>
        private Dictionary<string, LinkedList<PositionDetail>> clientMap;

        /// <summary>
        /// Raised synchronously while locker is held, after each change to a single detail, so
        /// handlers run inside the lock.
        /// </summary>
        public event EventHandler<DataEventArgs<PositionDetail>> Changed;
        public PositionDetailCollections()
        {
            keyMap = new Dictionary<string, LinkedListNode<PositionDetail>>();
            clientMap = new Dictionary<string, LinkedList<PositionDetail>>();
        }

        /// <summary>
        /// Joins the three parts with '\0' separators so the fields cannot run together; sequence
        /// "A12", buy, not deposit way gives "A12\01\00". The same sequence with a different
        /// direction or deposit way is a separate entry.
        /// </summary>
        private string GetKey(string detailSeq, bool buyDirection, bool depositWay)
        {
            return detailSeq + '\0' + (buyDirection ? "1" : "0") + '\0' + (depositWay ? "1" : "0");
        }

        private object locker = new object();

        /// <summary>
        /// Inserts at the head of the client's list, creating the list on first use, and records
        /// the new node under the detail's key.
        /// </summary>
        private void Add0(PositionDetail info)
        {
            LinkedList<PositionDetail> orders;
            if (!clientMap.TryGetValue(info.ClientId, out orders))
            {
                orders = new LinkedList<PositionDetail>();
                clientMap[info.ClientId] = orders;
            }
            keyMap[GetKey(info.DetailSeq, info.BuyDirection, info.DepositWay)] = orders.AddFirst(info);
        }

        /// <summary>
        /// Does nothing when the key is unknown; otherwise unlinks the node from both maps.
        /// </summary>
        private void Remove(PositionDetail info)
        {
            string key = GetKey(info.DetailSeq, info.BuyDirection, info.DepositWay);
            LinkedListNode<PositionDetail> node;
            if (keyMap.TryGetValue(key, out node))
            {
                keyMap.Remove(key);

                LinkedList<PositionDetail> orders;
                if (clientMap.TryGetValue(info.ClientId, out orders))
                    orders.Remove(node);
            }
        }

        internal void Init(PositionDetail[] infos)
        {
            // Sorts the caller's array in place, descending by DetailSeq, before taking the lock.
            // Add0 then prepends each detail, so every client's list ends up ascending:
            // "3","2","1" inserted head-first gives "1","2","3".
            Array.Sort<PositionDetail>(infos, delegate(PositionDetail order1, PositionDetail order2) { return order2.DetailSeq.CompareTo(order1.DetailSeq); });
            lock (locker)
            {
                // Replaces the whole contents; Clear takes the same lock again, which is allowed
                // because Monitor locks are reentrant.
                Clear();
                foreach (var qinfo in infos)
                {
                    Add0(qinfo);
                }
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                keyMap.Clear();
                clientMap.Clear();
            }
        }

        /// <summary>
        /// 在锁定状态下遍历数据
        /// </summary>
        /// <param name="action"></param>
        internal void Look(Action<PositionDetailCollections> action)
        {
            lock (locker)
            {
                // Runs the caller's code under the lock so it can read or call several members as
                // one consistent step; the action may call back into this object because the lock
                // is reentrant.
                action(this);
            }
        }

        /// <summary>
        /// 在客户名下遍历可能存在的头寸
        /// </summary>
        /// <param name="clientId"></param>
        public void Look(string clientId, Action<ICollection<PositionDetail>> action)
        {
            lock (locker)
            {
                LinkedList<PositionDetail> clientOrders;
                // For an unknown client a fresh empty list is passed and is not stored, so
                // anything added to it is lost; otherwise the action receives the stored list
                // itself.
                if (!clientMap.TryGetValue(clientId, out clientOrders))
                    clientOrders = new LinkedList<PositionDetail>();

                action(clientOrders);
            }
        }

        private void FireChanged(PositionDetail detail)
        {
            if (Changed != null)
                Changed(this, new DataEventArgs<PositionDetail>(detail));
        }

        /// <summary>
        /// Adds a newly opened detail and announces it; the detail overload of
        /// OnDepositReceiptExchange also calls this for details not yet held.
        /// </summary>
        internal void OnOpenDealed(PositionDetail detail)
        {
            lock (locker)
            {
                Add0(detail);
                FireChanged(detail);
            }
        }

        /// <summary>
        /// 平仓成交
        /// </summary>
        /// <param name="detailSeq"></param>
        /// <param name="buyDirection"></param>
        /// <param name="depositWay"></param>
        /// <param name="dealPrice"></param>
        /// <param name="dealQtt"></param>
        /// <param name="isT5"></param>
        internal PositionDetail OnCloseDeal(string detailSeq, bool buyDirection, bool depositWay, long dealPrice, long dealQtt, bool isT5, out bool todayPosition)
        {
            lock (locker)
            {
                // The key must exist: the dictionary indexer throws KeyNotFoundException for an
                // unknown detail before anything is changed.
                var position = keyMap[GetKey(detailSeq, buyDirection, depositWay)].Value;
                // Read before the close is applied, so the caller gets the flag as it was before
                // this deal.
                todayPosition = position.TodayPosition;
                if (position.OnCloseDeal(dealPrice, dealQtt, isT5))
                {
                    //必须T+D模式下，锁定数为0，才可能删除头寸，否则金额可能不为0，必须保留头寸记录
                    //如果铜T+5，必须平盘，锁定数为0，手里也没合约，才可能删除头寸
                    if (!isT5 || position.LockQtt == 0)
                        Remove(position);
                }
                // Raised even when the detail was just removed, so listeners see its final state;
                // the caller also gets the removed object back.
                FireChanged(position);
                return position;
            }
        }

        /// <summary>
        /// 虚拟平仓成交
        /// </summary>
        /// <param name="deal"></param>
        internal PositionDetail OnCloseDealVirtual(DealInfoBulletin deal)
        {
            lock (locker)
            {
                LinkedListNode<PositionDetail> node = null;
                PositionDetail virtualDetail = null;
                // Virtual details are always looked up and created with deposit way true, whatever
                // the deal carries.
                if (keyMap.TryGetValue(GetKey(deal.DetailSeqVirtual, deal.BuyDirection, true), out node))
                    virtualDetail = node.Value;

                if (virtualDetail == null)
                {
                    // No virtual detail exists yet for this sequence and direction, so one is
                    // built from the deal's own fields and stored.
                    virtualDetail = new PositionDetail(
                        deal.DetailSeqVirtual,
                        deal.ClientId,
                        deal.ClearingClientId,
                        deal.ExchangeId,
                        deal.ContractId,
                        deal.BuyDirection,
                        true,
                        deal.DealPrice,
                        deal.DealPrice,
                        deal.DealQtt,
                        0,
                        deal.DepositRate,
                        deal.DepositRadio,
                        deal.DepositType,
                        true,
                        deal.DealTime,
                        0,
                        0,
                        0,
                        deal.ExchangeRate,
                        deal.DealQtt,
                        deal.OppMemberId,
                        deal.DeliveryPlace,
                        0);
                    Add0(virtualDetail);
                }
                else
                {
                    // An existing virtual detail is updated by the deal quantity instead of a
                    // second entry being created.
                    virtualDetail.OnCloseDealVirtual(deal.DealQtt);
                }

                FireChanged(virtualDetail);
                return virtualDetail;
            }
        }

        internal void OnBalancePriceChanged(string exchangeId, string contractId, long balancePrice, double exchangeRate, Action<PositionDetail> action)
        {
            lock (locker)
            {
                // Scans every detail of every client, so cost grows with the total number of
                // positions; only details whose exchange and contract both match are touched.
                foreach (var orders in clientMap.Values)
                {
                    foreach (var detail in orders)
                    {
                        if (detail.ExchangeId.Equals(exchangeId) && detail.ContractId.Equals(contractId))
                        {
                            detail.OnBalancePriceChanged(balancePrice, exchangeRate);
                            // The caller's callback runs for each matching detail inside the lock,
                            // before Changed is raised for it.
                            action(detail);
                            FireChanged(detail);
                        }
                    }
                }
            }
        }

        internal void OnFrzOrUn(string detailSeq, bool buyDirection, bool depositWay, long qtt)
        {
            lock (locker)
            {
                // Same lookup rule as OnCloseDeal: an unknown key throws and nothing is changed.
                var position = keyMap[GetKey(detailSeq, buyDirection, depositWay)].Value;
                position.OnFrzOrUn(qtt);
                FireChanged(position);
            }
        }

        internal PositionDetail OnDeliveryApply(string detailSeq, bool buyDirection, bool depositWay, long qtt, out bool todayPosition)
        {
            lock (locker)
            {
                var position = keyMap[GetKey(detailSeq, buyDirection, depositWay)].Value;
                todayPosition = position.TodayPosition;
                position.OnDeliveryApply(qtt);
                FireChanged(position);
                return position;
            }
        }

        internal PositionDetail OnDeliveryStateChanged(bool rollback, bool ahead, string detailSeq, bool buyDirection, bool depositWay, long qtt, out bool todayPosition, out long deposit, out long cost)
        {
            lock (locker)
            {
                var position = keyMap[GetKey(detailSeq, buyDirection, depositWay)].Value;
                todayPosition = position.TodayPosition;
                // The detail's own exchange rate is passed in, and the resulting deposit and cost
                // are handed back through the out parameters.
                position.OnDeliveryStateChanged(rollback, ahead, qtt, out deposit, out cost, position.ExchangeRate);
                FireChanged(position);
                return position;
            }
        }

        internal void OnDeliveryOver(string detailSeq, bool buyDirection, bool depositWay, long qtt, out bool today)
        {
            lock (locker)
            {
                var position = keyMap[GetKey(detailSeq, buyDirection, depositWay)].Value;
                today = position.TodayPosition;
                position.OnDeliveryOver(qtt);
                FireChanged(position);
            }
        }

        internal PositionDetail OnDepositReceiptExchange(string detailSeq, bool depositWay, long qtt, out bool today, out long deposit, out long cost)
        {
            lock (locker)
            {
                // Buy direction is fixed to false for this lookup. When the detail reports true it
                // is removed from both maps, then still announced and returned.
                var position = keyMap[GetKey(detailSeq, false, depositWay)].Value;
                today = position.TodayPosition;
                if (position.OnDepositReceiptExchange(qtt, out deposit, out cost, position.ExchangeRate))
                    Remove(position);
                FireChanged(position);
                return position;
            }
        }

        internal PositionDetail OnDepositReceiptExchange(PositionDetail detail)
        {
            lock (locker)
            {
                PositionDetail position;
                LinkedListNode<PositionDetail> node;
                // Same false buy direction; an existing detail absorbs the incoming one, otherwise
                // the incoming object itself becomes the stored detail through OnOpenDealed.
                if (keyMap.TryGetValue(GetKey(detail.DetailSeq, false, detail.DepositWay), out node))
                {
                    position = node.Value;
                    position.OnDepositReceiptExchange(detail);
                }
                else
                {
                    position = detail;
                    OnOpenDealed(position);
                }
                FireChanged(position);
                return position;
            }
        }
    }
}
