/*
 * Keeps orders in memory, grouped by client, and raises an event at each step of an order's life:
 * placing, response, cancel request, cancel response, cancel bulletin and deal bulletin. Each
 * order sits in one LinkedList per client, and orderIdMap points from an id straight to that list
 * node, so a lookup or unlink needs no scan. An order not yet confirmed is keyed by its sequence
 * and is moved to its exchange OrderId once a successful response arrives. Every non-private
 * method that reads or changes the maps takes the single locker object, and events fire while that
 * lock is still held.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// 报单信息集合
    /// </summary>
    public class OrderInfoCollections
    {
        /// <summary>
        /// Single monitor guarding both maps. Monitor locks are reentrant, so a method holding it
        /// can still call the locking indexer.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Maps an OrderId, or the sequence of an order not yet confirmed, to its node in the
        /// owning client's list. The node is the same object held by clientMap, so removing through
        /// it takes constant time.
        /// </summary>
        private Dictionary<string, LinkedListNode<OrderInfo>> orderIdMap;
        /// <summary>
        /// One list per ClientId. Add0 uses AddFirst, so the most recently added order is at the
        /// front.
        /// </summary>
        private Dictionary<string, LinkedList<OrderInfo>> clientMap;

        /// <summary>
        /// 正在报单
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> Ordering;
        /// <summary>
        /// 报单失败
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> OrderFailed;
        /// <summary>
        /// 报单成功
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> Ordered;
        /// <summary>
        /// 报单应答
        /// </summary>
        public event EventHandler<DataEventArgs<OrderResponse[]>> OrderResponsed;
        /// <summary>
        /// 撤消报单
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo[]>> Canceling;
        /// <summary>
        /// 撤单失败
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> CancelFailed;
        /// <summary>
        /// 撤单成功
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> Canceled;
        /// <summary>
        /// 撤单应答
        /// </summary>
        public event EventHandler<DataEventArgs<CancelOrderResponse[]>> CancelResponsed;
        /// <summary>
        /// 撤单通知
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> OrderCancelBulletin;
        /// <summary>
        /// 成交通知
        /// </summary>
        public event EventHandler<DataEventArgs<OrderInfo>> OrderDealBulletin;

        public OrderInfoCollections()
        {
            orderIdMap = new Dictionary<string, LinkedListNode<OrderInfo>>();
            clientMap = new Dictionary<string, LinkedList<OrderInfo>>();
        }

        /// <summary>
        /// Caller must hold locker. Creates the client's list on first use and inserts at the
        /// front. Assigning by index means a repeated id replaces the map entry, while the older
        /// node stays in the list.
        /// </summary>
        private void Add0(OrderInfo info)
        {
            LinkedList<OrderInfo> list;
            if (!clientMap.TryGetValue(info.ClientId, out list))
            {
                list = new LinkedList<OrderInfo>();
                clientMap[info.ClientId] = list;
            }
            //如果有序号用序号，否则用内部自动加入Id
            orderIdMap[info.OrderId == null ? info.Seqeunce : info.OrderId] = list.AddFirst(info);
        }

        /// <summary>
        /// 报单信息
        /// </summary>
        /// <param name="id">报单序号</param>
        public OrderInfo this[string id]
        {
            get
            {
                lock (locker)
                {
                    LinkedListNode<OrderInfo> node;
                    // TryGetValue turns an unknown id into a null result instead of a
                    // KeyNotFoundException.
                    if (orderIdMap.TryGetValue(id, out node))
                        return node.Value;
                    return null;
                }
            }
        }

        internal void Init(OrderInfo[] infos)
        {
            // Sorting ascending by OrderId and then pushing each order to the front leaves every
            // client list in descending order; for example, ids "1","2","3" end up as "3","2","1".
            // The sort runs before taking the lock because it only reorders the caller's array in
            // place.
            Array.Sort(infos, (order1, order2) =>
            {
                return order1.OrderId.CompareTo(order2.OrderId);
            });
            lock (locker)
            {
                foreach (OrderInfo info in infos)
                {
                    Add0(info);
                }
            }
        }

        /// <summary>
        /// Caller must hold locker. Unlinks the node from its client's list and returns its order,
        /// or returns null for an unmapped id.
        /// </summary>
        private OrderInfo Remove0(string id)
        {
            LinkedListNode<OrderInfo> node;
            if (orderIdMap.TryGetValue(id, out node))
            {
                LinkedList<OrderInfo> list;
                if (clientMap.TryGetValue(node.Value.ClientId, out list))
                    list.Remove(node);
                return node.Value;
            }
            return null;
        }

        /// <summary>
        /// 只保留客户正在排队或正在撤消的报单
        /// </summary>
        public void ClearInvaid()
        {
            lock (locker)
            {
                foreach (var pair in clientMap)
                {
                    // Walks each list by hand rather than with foreach, so nodes can be removed
                    // during the walk.
                    LinkedListNode<OrderInfo> node = pair.Value.First;
                    while (node != null)
                    {
                        // Next must be read first: LinkedList.Remove detaches the node and resets
                        // its Next to null, which would end the walk early.
                        var nextNode = node.Next;
                        if (node.Value.State == OrderState.Canceled
                            || node.Value.State == OrderState.Dealed)
                        {
                            orderIdMap.Remove(node.Value.OrderId);
                            pair.Value.Remove(node);
                        }
                        node = nextNode;
                    }
                }
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                orderIdMap.Clear();
                clientMap.Clear();
            }
        }

        /// <summary>
        /// 在锁内查看集合
        /// </summary>
        /// <param name="action">操作</param>
        internal void Look(Action<OrderInfoCollections> action)
        {
            lock (locker)
            {
                // The whole action runs under the lock, so it sees a stable view but blocks every
                // other caller until it returns.
                action(this);
            }
        }

        /// <summary>
        /// 在锁内查看指定的客户代码下报单集合
        /// </summary>
        /// <param name="clientId">客户代码</param>
        /// <param name="action">操作</param>
        public void Look(string clientId, Action<ICollection<OrderInfo>> action)
        {
            lock (locker)
            {
                LinkedList<OrderInfo> infos;
                // A client with no orders gets a fresh empty list, so the action never receives
                // null. Anything added to that list is discarded.
                if (!clientMap.TryGetValue(clientId, out infos))
                    infos = new LinkedList<OrderInfo>();
                // The action receives the live internal list, not a copy, so a reference kept
                // after the callback sees later changes made without the lock.
                action(infos);
            }
        }

        /// <summary>
        /// The Fire helpers are called only from inside locked methods, so subscribers run while
        /// locker is held.
        /// </summary>
        private void FireOrdering(OrderInfo info)
        {
            if (Ordering != null)
                Ordering(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireOrdered(OrderInfo info)
        {
            if (Ordered != null)
                Ordered(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireOrderFailed(OrderInfo info)
        {
            if (OrderFailed != null)
                OrderFailed(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireCanceling(params OrderInfo[] infos)
        {
            if (Canceling != null)
                Canceling(this, new DataEventArgs<OrderInfo[]>(infos));
        }

        private void FireCanceled(OrderInfo info)
        {
            if (Canceled != null)
                Canceled(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireCancelFailed(OrderInfo info)
        {
            if (CancelFailed != null)
                CancelFailed(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireOrderCancelBulletin(OrderInfo info)
        {
            if (OrderCancelBulletin != null)
                OrderCancelBulletin(this, new DataEventArgs<OrderInfo>(info));
        }

        private void FireOrderDealBulletin(OrderInfo info)
        {
            if (OrderDealBulletin != null)
                OrderDealBulletin(this, new DataEventArgs<OrderInfo>(info));
        }

        internal void OnOrdering(OrderInfo info)
        {
            lock (locker)
            {
                Add0(info);
                FireOrdering(info);
            }
        }

        /// <summary>
        /// For orders that arrive already confirmed: stores them and raises Ordering then Ordered
        /// back to back, so listeners see the same two steps as for a locally placed order.
        /// </summary>
        internal void OnOtherOrdered(OrderInfo info)
        {
            lock (locker)
            {
                Add0(info);
                FireOrdering(info);
                FireOrdered(info);
            }
        }

        internal void OnOrderResponse(OrderResponse[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                {
                    // A ResultCode of zero counts as success; any other value counts as failure.
                    if (info.ResultCode == 0)
                    {
                        LinkedListNode<OrderInfo> node;
                        // On success, the node found under its sequence is re-keyed to the
                        // exchange OrderId. For example, key "s7" is removed and "O123" now points
                        // at the same node, whose place in the client list is unchanged.
                        node = orderIdMap[info.Sequence];
                        node.Value.OnOrdered(info);
                        orderIdMap.Remove(info.Sequence);
                        orderIdMap[info.OrderId] = node;
                        FireOrdered(node.Value);
                    }
                    else
                    {
                        // On failure, the order is unlinked from its client list and handed to
                        // OrderFailed.
                        OrderInfo orderInfo = Remove0(info.Sequence);
                        FireOrderFailed(orderInfo);
                    }
                }
                // The batch-level event fires once, after every item in the array has been
                // handled.
                if (OrderResponsed != null)
                    OrderResponsed(this, new DataEventArgs<OrderResponse[]>(infos));
            }
        }

        internal void OnCanceling(CancelOrderRequest request)
        {
            lock (locker)
            {
                // The array is sized from request.Count and filled in enumeration order, one slot
                // per id.
                OrderInfo[] orderInfos = new OrderInfo[request.Count];
                int i = 0;
                foreach (string id in request)
                {
                    // The indexer takes locker again, which works because this thread already owns
                    // it.
                    OrderInfo info = this[id];
                    info.OnCanceling(request);
                    orderInfos[i++] = info;
                }
                FireCanceling(orderInfos);
            }
        }

        internal void OnCancelResponse(CancelOrderResponse[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                {
                    OrderInfo orderInfo = this[info.CancleOrderId];
                    if (info.ResultCode == 0)
                    {
                        orderInfo.OnCanceled(info);
                        FireCanceled(orderInfo);
                    }
                    else
                    {
                        orderInfo.OnCancelFail(info);
                        FireCancelFailed(orderInfo);
                    }
                }
                if (CancelResponsed != null)
                    CancelResponsed(this, new DataEventArgs<CancelOrderResponse[]>(infos));
            }
        }

        internal void OnOrderCanceled(bool force, CancelBulletin[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                {
                    LinkedListNode<OrderInfo> node;
                    // Bulletins for ids not in the map are skipped without error.
                    if (orderIdMap.TryGetValue(info.CancelOrderId, out node))
                    {
                        node.Value.OnCancelBulletin(info);
                        // The force flag is set after the bulletin is applied, and it is the same
                        // for every order in the batch.
                        node.Value.ForceCancel = force;
                        FireOrderCancelBulletin(node.Value);
                    }
                }
            }
        }

        internal void OnOrderDealed(DealInfoBulletin info)
        {
            lock (locker)
            {
                LinkedListNode<OrderInfo> node;
                // A deal for an unknown OrderId is ignored and raises no event.
                if (orderIdMap.TryGetValue(info.OrderId, out node))
                {
                    node.Value.OnDealBulletin(info);
                    FireOrderDealBulletin(node.Value);
                }
            }
        }
    }
}
