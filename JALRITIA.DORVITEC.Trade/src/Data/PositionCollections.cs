/*
 * Tracks positions per client, exchange and contract, and raises Changed whenever one of them is
 * altered. Each Position sits in a per-client LinkedList, and keyMap points from a composite key
 * straight to its node. Setup runs in two steps: the summary Init clears the collection and
 * rebuilds the positions, then the detail Init merges detail data into positions that already
 * exist. Trading, delivery and spot handlers then find the position by key under the lock, pass
 * the arithmetic to Position, and notify subscribers while still holding the lock. Two small data
 * holders, for detail lines and position style exchanges, sit alongside.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// Plain data holder for one detail line: its detail sequence, a deposit way flag and a receipt
    /// quantity.
    /// </summary>
    internal class PositionDetailList
    {
        public PositionDetailList()
        {
        }

        public string DetailSeq { get; set; }
        public bool DepositWay { get; set; }
        public long ReceiptQtt { get; set; }
    }

    /// <summary>
    /// Plain data holder for a position style exchange for one client, exchange and contract,
    /// carrying amounts, quantity, a remark and its detail lines.
    /// </summary>
    internal class PositionStyleExchange
    {
        public string ClientId { get; set; }
        public string ExchangeId { get; set; }
        public long Amt { get; set; }
        public bool IsToDepositPosition { get; set; }
        public string ContractId { get; set; }
        public long Qtt { get; set; }
        public string Remark { get; set; }
        public long DepositReal { get; set; }

        /// <summary>
        /// The setter is private and the constructor creates the list, so it starts empty rather
        /// than null. Callers fill it through the list itself.
        /// </summary>
        public List<PositionDetailList> PositionDetailLists { get; private set; }

        public PositionStyleExchange()
        {
            PositionDetailLists = new List<PositionDetailList>();
        }
    }

    /// <summary>
    /// 持仓信息集合
    /// </summary>
    public class PositionCollections
    {
        /// <summary>
        /// One monitor guards both maps. Because it is reentrant, locked methods can call the
        /// locking indexer and Clear.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Positions per ClientId, kept in the order they were added.
        /// </summary>
        private Dictionary<string, LinkedList<Position>> clientMap;
        /// <summary>
        /// Maps the composite key to its node; the node is shared with the client list.
        /// </summary>
        private Dictionary<string, LinkedListNode<Position>> keyMap;

        /// <summary>
        /// 持仓量改变
        /// </summary>
        public event EventHandler<DataEventArgs<Position>> Changed;

        public PositionCollections()
        {
            clientMap = new Dictionary<string, LinkedList<Position>>();
            keyMap = new Dictionary<string, LinkedListNode<Position>>();
        }

        /// <summary>
        /// Joins the three ids with NUL separators so that split points stay distinct. For example,
        /// ("AB","C","x") gives "AB\0C\0x", while ("A","BC","x") gives "A\0BC\0x".
        /// </summary>
        private string Key(string clientId, string exchangeId, string contractId)
        {
            return clientId + '\0' + exchangeId + '\0' + contractId;
        }

        /// <summary>
        /// Caller must hold locker. Appends to the client's list, creating it on first use. A
        /// repeated key replaces the keyMap entry, while the older node remains in the list.
        /// </summary>
        private void Add0(Position position)
        {
            LinkedList<Position> list;
            if (!clientMap.TryGetValue(position.ClientId, out list))
            {
                list = new LinkedList<Position>();
                clientMap[position.ClientId] = list;
            }
            keyMap[Key(position.ClientId, position.ExchangeId, position.ContractId)] = list.AddLast(position);
        }

        /// <summary>
        /// 某客户，某交易所，某合约的持仓集合
        /// </summary>
        /// <param name="clientId">客户代码</param>
        /// <param name="exchangeId">交易所代码</param>
        /// <param name="contractId">合约代码</param>
        /// <returns>持仓</returns>
        public Position this[string clientId, string exchangeId, string contractId]
        {
            get
            {
                lock (locker)
                {
                    LinkedListNode<Position> node;
                    // Unknown keys give null. Most handlers below use the result directly, so they
                    // require the key to exist.
                    if (keyMap.TryGetValue(Key(clientId, exchangeId, contractId), out node))
                        return node.Value;
                    return null;
                }
            }
        }

        internal void Init(PositionSum[] infos)
        {
            lock (locker)
            {
                // Starts from empty, so calling Init again replaces all positions instead of
                // adding to them.
                Clear();
                foreach (PositionSum info in infos)
                {
                    // Several summaries for the same key fold into one Position. The first one
                    // creates and registers it, and every summary, including the first, is applied
                    // through InitAdd.
                    Position position = this[info.ClientId, info.ExchangeId, info.ContractId];
                    if (position == null)
                    {
                        position = new Position(info.ClientId, info.ClearingClientId, info.ExchangeId, info.ContractId);
                        Add0(position);
                    }
                    position.InitAdd(info);
                }
            }
        }

        /// <summary>
        /// 从详细信息初始化
        /// </summary>
        /// <param name="infos">详细信息</param>
        /// <param name="tradeMode">交易模式</param>
        internal void Init(PositionDetail[] infos, TradeMode tradeMode)
        {
            // Detail rows are grouped into temporary positions before taking the lock, since only
            // this local dictionary is touched. For example, three rows for one client, exchange
            // and contract build a single Position through three InitAdd calls.
            Dictionary<string, Position> detailPositionMap = new Dictionary<string, Position>();
            Position position;
            foreach (PositionDetail info in infos)
            {
                string key = Key(info.ClientId, info.ExchangeId, info.ContractId);
                if (!detailPositionMap.TryGetValue(key, out position))
                {
                    position = new Position(info.ClientId, info.ClearingClientId, info.ExchangeId, info.ContractId);
                    detailPositionMap[key] = position;
                }
                position.InitAdd(info);
            }

            lock (locker)
            {
                Position merger;
                // Only keys already in keyMap receive detail data, and groups with no matching
                // position are dropped. This step therefore has effect only after the summary Init
                // has filled the map.
                foreach (var pair in keyMap)
                {
                    if (detailPositionMap.TryGetValue(pair.Key, out merger))
                        merger.MergerTo(pair.Value.Value, tradeMode);
                }
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                clientMap.Clear();
                keyMap.Clear();
            }
        }

        /// <summary>
        /// 在锁内查看集合
        /// </summary>
        /// <param name="action">操作</param>
        internal void Look(Action<PositionCollections> action)
        {
            lock (locker)
            {
                // The action runs entirely under the lock and can call internal members that lock
                // again.
                action(this);
            }
        }

        /// <summary>
        /// 在锁内查看指定的客户代码下持仓集合
        /// </summary>
        /// <param name="clientId">客户代码</param>
        /// <param name="action">操作</param>
        public void Look(string clientId, Action<ICollection<Position>> action)
        {
            lock (locker)
            {
                LinkedList<Position> infos;
                // A client without positions gets a fresh empty list, never null, and changes made
                // to that list are not kept.
                if (!clientMap.TryGetValue(clientId, out infos))
                    infos = new LinkedList<Position>();
                // The action receives the live internal list, not a copy.
                action(infos);
            }
        }

        /// <summary>
        /// Only called from methods that hold locker, so Changed handlers run under the lock.
        /// </summary>
        private void FireChanged(Position position)
        {
            if (Changed != null)
                Changed(this, new DataEventArgs<Position>(position));
        }

        /// <summary>
        /// An opening deal may be the first one for this key, so the position is created and
        /// registered when missing.
        /// </summary>
        internal void OnOpenDealed(PositionDetail info)
        {
            lock (locker)
            {
                Position position = this[info.ClientId, info.ExchangeId, info.ContractId];
                if (position == null)
                {
                    position = new Position(info.ClientId, info.ClearingClientId, info.ExchangeId, info.ContractId);
                    Add0(position);
                }
                position.OnOpenDealed(info);
                FireChanged(position);
            }
        }

        internal bool OnCloseOrdering(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, OrderType type, long qtt, OffsetFlag offsetFlag)
        {
            lock (locker)
            {
                // Returns false and fires nothing when there is no position or when
                // Position.OnCloseOrdering returns false. Changed fires only when the close is
                // accepted.
                Position position = this[clientId, exchangeId, contractId];
                if (position == null)
                    return false;
                if (position.OnCloseOrdering(buyDirection, depositWay, type, qtt, offsetFlag))
                {
                    FireChanged(position);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Requires an existing position for the key, because the indexer's result is used
        /// directly.
        /// </summary>
        internal void OnCloseOrderFail(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, OrderType type, long qtt)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnCloseOrderFail(buyDirection, depositWay, type, qtt);
                FireChanged(position);
            }
        }

        internal void OnCloseOrderCanceled(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, OrderType type, long qtt)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnCloseOrderCanceled(buyDirection, depositWay, type, qtt);
                FireChanged(position);
            }
        }

        /// <summary>
        /// Passes the quantity and money figures of a today-only close straight to Position, which
        /// does the arithmetic. This class only finds the position and announces the change.
        /// </summary>
        internal void OnCloseDealToday(bool hasOrder, string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, long qtt, long cost, long deposit, long balancePlus, long costOpen, bool isT5, OrderType orderType)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnCloseDealToday(hasOrder, buyDirection, depositWay, qtt, cost, deposit, balancePlus, costOpen, isT5, orderType);
                FireChanged(position);
            }
        }

        /// <summary>
        /// Takes the total and today's share of each figure as separate arguments and forwards them
        /// unchanged, in the same order.
        /// </summary>
        internal void OnCloseDealDefault(bool hasOrder, string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, long qtt, long todayQtt, long cost, long todayCost, long deposit, long todayDeposit, long balancePlus, long balancePlusToday, long costOpen, long costOpenToday, bool isT5, OrderType orderType)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnCloseDealDefault(hasOrder, buyDirection, depositWay, qtt, todayQtt, cost, todayCost, deposit, todayDeposit, balancePlus, balancePlusToday, costOpen, costOpenToday, isT5, orderType);
                FireChanged(position);
            }
        }

        /// <summary>
        /// Unlike the other close handlers, a virtual close creates a missing position, and it
        /// passes on only the deal's direction and quantity.
        /// </summary>
        internal void OnCloseDealVirtual(DealInfoBulletin deal)
        {
            lock (locker)
            {
                Position position = this[deal.ClientId, deal.ExchangeId, deal.ContractId];
                if (position == null)
                {
                    position = new Position(deal.ClientId, deal.ClearingClientId, deal.ExchangeId, deal.ContractId);
                    Add0(position);
                }
                position.OnCloseDealVirtual(deal.BuyDirection, deal.DealQtt);
                FireChanged(position);
            }
        }

        internal void SetBalance(string clientId, string exchangeId, string contractId, BalanceCount balance)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                // Changed fires only when Position.SetBalance returns true.
                if (position.SetBalance(balance))
                    FireChanged(position);
            }
        }

        /// <summary>
        /// 平仓提交指定仓位的冻结或解冻
        /// </summary>
        /// <param name="clientId">客户代码</param>
        /// <param name="exchangeId">交易所</param>
        /// <param name="contractId">合约ID</param>
        /// <param name="buyDirection">买卖方向</param>
        /// <param name="depositWay">交易方式（实金或现货）</param>
        /// <param name="todayPosition">是否今仓</param>
        /// <param name="qtt">冻结数量</param>
        internal void OnFrzOrUn(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, bool todayPosition, long qtt)
        {
            lock (locker)
            {
                // Requires an existing position for the key; the flags and quantity are forwarded
                // to Position unchanged.
                Position position = this[clientId, exchangeId, contractId];
                position.OnFrzOrUn(buyDirection, depositWay, todayPosition, qtt);
                FireChanged(position);
            }
        }

        /// <summary>
        /// Forwards the total quantity and today's part separately; requires an existing position.
        /// </summary>
        internal void OnDeliveryApply(string clientId, string exchangeId, string contractId, bool buyDirection, long qtt, long todayQtt)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnDeliveryApply(buyDirection, qtt, todayQtt);
                FireChanged(position);
            }
        }

        /// <summary>
        /// Mirrors OnDeliveryApply with the same arguments, calling Position.OnDeliveryOver
        /// instead.
        /// </summary>
        internal void OnDeliveryOver(string clientId, string exchangeId, string contractId, bool buyDirection, long qtt, long todayQtt)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnDeliveryOver(buyDirection, qtt, todayQtt);
                FireChanged(position);
            }
        }

        /// <summary>
        /// The rollback and ahead flags are passed through to Position, which decides how the
        /// delivery state change applies. The collection only looks up the position and notifies.
        /// </summary>
        internal void OnDeliveryStateChanged(bool rollback, bool ahead, string clientId, string exchangeId, string contractId, bool buyDirection, long qtt, long todayQtt, long deposit, long depositToday, long cost, long costToday, long balancePlus, long balancePlusToday, long costOpen, long costOpenToday)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnDeliveryStateChanged(rollback, ahead, buyDirection, qtt, todayQtt, deposit, depositToday, cost, costToday, balancePlus, balancePlusToday, costOpen, costOpenToday);
                FireChanged(position);
            }
        }

        /// <summary>
        /// depositToReceipt chooses the direction of the conversion, and each amount comes as a
        /// total plus today's part.
        /// </summary>
        internal void OnDepositReceiptExchange(string clientId, string exchangeId, string contractId, bool depositToReceipt, long qtt, long todayQtt, long deposit, long depositToday, long cost, long costToday, long costOpen, long costOpenToday)
        {
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];

                position.OnDepositReceiptExchange(depositToReceipt, qtt, todayQtt, deposit, depositToday, cost, costToday, costOpen, costOpenToday);
                FireChanged(position);
            }
        }

        /// <summary>
        /// 现货出金
        /// </summary>
        /// <param name="clientId">客户ID</param>
        /// <param name="exchangeId">交易所ID</param>
        /// <param name="contractId">合约ID</param>
        /// <param name="buyDirection">买卖方向</param>
        /// <param name="depositWay">交易模式</param>
        /// <param name="qtt">出金数量</param>
        internal void OnSpotOut(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, long qtt)
        {
            // Requires an existing position for the key.
            lock (locker)
            {
                Position position = this[clientId, exchangeId, contractId];
                position.OnSpotOut(buyDirection, depositWay, qtt);
                FireChanged(position);
            }
        }

        internal void OnSpotPositionPush(string clientId, string exchangeId, string contractId, bool buyDirection, bool depositWay, long spotDeliveryQtt, long spotMatchQtt, long spotTotalQtt, long spotAvlbQtt, long spotFrzQtt, long avlbQtt)
        {
            lock (locker)
            {
                // The pushed spot quantities are handed over together, and Changed fires after
                // Position has applied them.
                Position position = this[clientId, exchangeId, contractId];
                position.OnSpotPositionPush(buyDirection, depositWay, spotDeliveryQtt, spotMatchQtt, spotTotalQtt, spotAvlbQtt, spotFrzQtt, avlbQtt);
                FireChanged(position);
            }
        }
    }
}
