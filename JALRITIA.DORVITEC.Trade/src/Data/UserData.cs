/*
 * Holds a trading client's in-memory state: contracts, rates, accounts, positions, orders and
 * quotations. It also drives both the initial load and the live updates. During a load each Init
 * or Add method fills one collection and calls FireIniting, which counts steps up to INIT_COUNT
 * and then raises DataInited and starts listening for balance-price changes. Deposit and fee rates
 * for every contract are re-derived whenever contracts, group tactics, privilege policies, rates
 * or change sequences arrive, so those messages may come in any order. Quotations go through
 * AddQuotationInit until every expected contract has one and operator info has loaded; after that
 * they go straight into the collection. Balance-price changes are queued to an AsyncDealer whose
 * callback revalues position details and account balances, while the second part freezes and
 * releases funds, receipts and positions as orders, cancels and deals flow through.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JALRITIA.DORVITEC.Trade;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public partial class UserData : UserConfig, IUserData
    {
        /// <summary>
        /// Set by InitMemberInfo and reset to null by Clear. InitExchangeInfo dereferences it, so
        /// member info must be loaded before exchange info.
        /// </summary>
        public MemberInfo MemberInfo { get; private set; }
        public CurrentTradeDayCollections CurrentTradeDayItems { get; private set; }
        public GoodsInfoCollections GoodsItems { get; private set; }
        public CurrencyInfoCollections CurrencyItems { get; private set; }
        public ExchangeInfoCollections ExchangeItems { get; private set; }
        public ContractInfoCollections ContractItems { get; private set; }
        public AccountInfoCollections AccountItems { get; private set; }
        public MarketStateCollections MarketStateItems { get; private set; }
        public ReceiptInfoCollections ReceiptItems { get; private set; }
        public PositionCollections PositionItems { get; private set; }
        public PositionDetailCollections PositionDetailItems { get; private set; }
        public OrderInfoCollections OrderItems { get; private set; }
        public DealInfoCollections DealItems { get; private set; }
        public DateTime ServerTime { get; internal set; }
        public QuotationInfoCollections QuotaionItems { get; private set; }
        /// <summary>
        /// Group privileges keyed by exchange, by goods or by contract; InitDeposit and InitFee
        /// pick the most specific one per contract.
        /// </summary>
        private GroupTacticsCollections groupTacticses = new GroupTacticsCollections();
        /// <summary>
        /// Maps a privilege id and privilege type to a policy whose RefId selects a deposit-rate
        /// table or a fee-rate table.
        /// </summary>
        private PrivilegePolicyCollections privilegePolicies = new PrivilegePolicyCollections();
        /// <summary>
        /// Deposit rates keyed by a policy RefId and a sequence number; Count(refId) gives how many
        /// sequences that RefId has.
        /// </summary>
        private DepositRateCollections depositRates = new DepositRateCollections();
        private FeeRateCollections feeRates = new FeeRateCollections();
        private SysConfigs sysConfigs = new SysConfigs();
        /// <summary>
        /// Current deposit sequence per exchange and contract; a contract with no entry gets no
        /// deposit rate from the lookups below.
        /// </summary>
        private DepositChangeSeqCollections depositChangedSeqs = new DepositChangeSeqCollections();
        /// <summary>
        /// Collects revalued position details per currency, so an account's position and today
        /// balances can be read back with Balance.
        /// </summary>
        private AccountBalanceCache accountBalanceCache = new AccountBalanceCache();
        /// <summary>
        /// Started in the constructor; items queued with Add come back through its QuotationChanged
        /// event into dealer_QuotationChanged.
        /// </summary>
        private AsyncDealer dealer = new AsyncDealer();
        /// <summary>
        /// Initing stays false until Clear runs, so FireIniting ignores load steps until the first
        /// Clear. QuotationAction starts as AddQuotationInit so that early quotations are tracked
        /// against the contracts still waiting for one.
        /// </summary>
        public UserData()
        {
            QuotationAction = new Action<QuotationInfo>(AddQuotationInit);
            CurrentTradeDayItems = new CurrentTradeDayCollections();
            GoodsItems = new GoodsInfoCollections();
            CurrencyItems = new CurrencyInfoCollections();
            ExchangeItems = new ExchangeInfoCollections();
            ContractItems = new ContractInfoCollections();
            AccountItems = new AccountInfoCollections();
            MarketStateItems = new MarketStateCollections();
            MarketStateItems.FuseChanged += new EventHandler<DataEventArgs<MarketState>>(MarketStateItems_FuseChanged);
            ReceiptItems = new ReceiptInfoCollections();
            PositionItems = new PositionCollections();
            PositionDetailItems = new PositionDetailCollections();
            OrderItems = new OrderInfoCollections();
            DealItems = new DealInfoCollections();

            QuotaionItems = new QuotationInfoCollections();
            QuotaionItems.NeedCountFused += new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_NeedCountFused);

            dealer.QuotationChanged += new Action<QuotationInfo>(dealer_QuotationChanged);
            dealer.Start();
        }

        /// <summary>
        /// Removing a newly built delegate works because delegates for the same instance method on
        /// the same target compare equal. Clear then leaves the object in its fresh loading state.
        /// </summary>
        public virtual void Dispose()
        {
            MarketStateItems.FuseChanged -= new EventHandler<DataEventArgs<MarketState>>(MarketStateItems_FuseChanged);
            QuotaionItems.NeedCountFused -= new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_NeedCountFused);
            Clear();
        }



        /// <summary>
        /// Carries the step just completed, the total INIT_COUNT and the message type. It is raised
        /// without a null check, so a handler must be attached before Clear or any load step runs.
        /// </summary>
        public event EventHandler<JALRITIA.DataEventArgs<int, int, MessageType>> DataIniting;
        public event EventHandler<DataEventArgs<int>> DataInited;
        public bool Initing { get; private set; }
        /// <summary>
        /// Matches the 21 distinct MessageType values passed to FireIniting in this class, from
        /// CurrentTradeDay through Quotation.
        /// </summary>
        const int INIT_COUNT = 21;
        /// <summary>
        /// Counts calls, not distinct types, so a step repeated during one load reaches the total
        /// early. Once the count hits INIT_COUNT, Initing turns false, and any later step is
        /// ignored until the next Clear.
        /// </summary>
        private void FireIniting(MessageType type)
        {
            if (Initing)
            {
                DataIniting(this, new DataEventArgs<int, int, MessageType>(++initCount, INIT_COUNT, type));

                if (initCount == INIT_COUNT)
                {
                    // Builds one log line per contract containing its id followed by each of its
                    // fee rates.
                    ContractItems.Look(cs =>
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (ContractInfo c in cs)
                        {
                            sb.Append(c.ContractId);
                            sb.Append(": ");
                            if (c.DepositRate != null)
                                Console.Write(c.DepositRate.ToString());
                            sb.Append(" || ");
                            Dictionary<ItemId, FeeRate> rs = c.FeeRate;
                            if (rs != null)
                            {
                                foreach (var r in rs.Values)
                                {
                                    sb.Append(r.ToString());
                                    sb.Append(" ");
                                }
                            }
                            sb.AppendLine();
                        }
                        logger.Info(sb.ToString());
                    });
                    DataInited(this, new DataEventArgs<int>(INIT_COUNT));
                    Initing = false;
                    // Balance-price recalculation starts only after the load finishes; Clear
                    // removes this handler first, so a reload never subscribes it twice.
                    QuotaionItems.BalancePriceChanged += new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_BalancePriceChanged);
                }
            }
        }

        /// <summary>
        /// Set by InitOperatorInfo. Until then CheckQuotationInitOver does nothing, so quotations
        /// that arrive early are stored without being ticked off.
        /// </summary>
        bool tradeInited = false;
        int initCount;
        /// <summary>
        /// Becomes true once every contract in contractQuotationInit has received a quotation after
        /// tradeInited; it is guarded by quotationInitLocker.
        /// </summary>
        bool QuotationFired = false;
        /// <summary>
        /// Puts the object back into loading state. The balance-price handler is removed first so
        /// revaluation stops during the reload. Initing and initCount are reset before DataIniting
        /// reports step 0 with TicketChecking, and then every collection is emptied.
        /// </summary>
        protected void Clear()
        {
            
            QuotaionItems.BalancePriceChanged -= new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_BalancePriceChanged);
            QuotationFired = false;
            QuotationAction = new Action<QuotationInfo>(AddQuotationInit);
            Initing = true;
            initCount = 0;
            DataIniting(this, new DataEventArgs<int, int, MessageType>(0, INIT_COUNT, MessageType.TicketChecking));
            tradeInited = false;
            CurrentTradeDayItems.Clear();
            GoodsItems.Clear();
            contractQuotationInit.Clear();
            MemberInfo = null;
            CurrencyItems.Clear();
            ExchangeItems.Clear();
            ContractItems.Clear();
            AccountItems.Clear();
            groupTacticses.Clear();
            privilegePolicies.Clear();
            depositRates.Clear();
            feeRates.Clear();
            MarketStateItems.Clear();
            sysConfigs.Clear();
            depositChangedSeqs.Clear();
            ReceiptItems.Clear();
            PositionItems.Clear();
            PositionDetailItems.Clear();
            OrderItems.Clear();
            DealItems.Clear();
            accountBalanceCache.Clear();                
        }

        protected void InitCurrentTradeDay(Dictionary<string, string> infos)
        {
            CurrentTradeDayItems.Init(infos);
            FireIniting(MessageType.CurrentTradeDay);
        }
        protected void InitGoodsInfo(GoodsInfo[] infos)
        {
            GoodsItems.Init(infos);
            FireIniting(MessageType.GoodsInfo);
        }
        /// <summary>
        /// If exchanges are already loaded they are handed to the new member info here; otherwise
        /// InitExchangeInfo does it later.
        /// </summary>
        protected void InitMemberInfo(MemberInfo info)
        {
            MemberInfo = info;
            var es = ExchangeItems.Exchanges;
            if (es != null)
                MemberInfo.SetExchangeInfos(es);
            // With no group id no group tactics apply, so they are cleared and every contract's
            // deposit and fee fall back to its own privilege policy.
            if (info.GroupId==null)
            {
                groupTacticses.Clear();
                InitDeposit();
                InitFee();
                FireContractDepositAndFeeChanged();
            }
            FireIniting(MessageType.MemberInfo);
        }
        /// <summary>
        /// Contracts may already be loaded, so their exchange rates are refreshed from the new
        /// currencies.
        /// </summary>
        protected void InitCurrencyInfo(CurrencyInfo[] infos)
        {
            CurrencyItems.Init(infos);
            InitContractRate();
            FireIniting(MessageType.CurrencyInfo);
        }
        /// <summary>
        /// Currencies must already be loaded for each exchange to be linked to its CurrencyInfo.
        /// </summary>
        protected void InitExchangeInfo(ExchangeInfo[] infos)
        {
            MemberInfo.SetExchangeInfos(infos);
            foreach (var e in infos)
            {
                e.CurrencyInfo = CurrencyItems[e.CurId];
            }
            ExchangeItems.Init(infos);
            FireIniting(MessageType.ExchangeInfo);
        }

        /// <summary>
        /// Keys are exchange id, a NUL character and contract id, for contracts still waiting for a
        /// first quotation. The separator keeps "AB"+"C" and "A"+"BC" from sharing a key.
        /// </summary>
        Dictionary<string, string[]> contractQuotationInit = new Dictionary<string, string[]>();
        /// <summary>
        /// Guards contractQuotationInit, tradeInited, QuotationFired and the QuotationAction swap.
        /// </summary>
        object quotationInitLocker = new object();
        /// <summary>
        /// Contracts are sorted by exchange id and then contract id before storing. During a load,
        /// each valid contract that is not finished and has no quotation yet is recorded as
        /// waiting; quotation initialisation completes only when all of them have one.
        /// </summary>
        protected void InitContractInfo(ContractInfo[] infos)
        {
            Array.Sort(infos, (c1, c2) =>
            {
                int i = c1.ExchangeId.CompareTo(c2.ExchangeId);
                if (i == 0) i = c1.ContractId.CompareTo(c2.ContractId);
                return i;
            });
            foreach (var ct in infos)
            {
                if (Initing)
                {
                    lock (quotationInitLocker)
                    {
                        if (QuotaionItems[ct.ExchangeId, ct.ContractId] == null && ct.IsValid && ct.Status != ContractStatus.Finished) 
                            contractQuotationInit[ct.ExchangeId + '\0' + ct.ContractId] = new string[] { ct.ExchangeId, ct.ContractId };
                    }
                }
                // Exchanges must be loaded first for each contract to find its ExchangeInfo.
                ct.ExchangeInfo = ExchangeItems[ct.ExchangeId];
            }
            ContractItems.Init(infos);
            lock (localLocker)
            {
                if (localParams != null)
                {
                    // Reassigning through the setter rebuilds LocalParams from the new contract
                    // and member objects and raises LocalChanged. The setter takes localLocker
                    // again, which is allowed because Monitor locks are reentrant.
                    LocalExchange = localParams.ExchangeInfo;
                }
            }
            InitDeposit();
            InitFee();
            InitContractRate();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.ContractInfo);
        }
        protected void InitAccountInfo(AccountInfo[] infos)
        {
            // Each account shows its currency, which arrives before the accounts.
            foreach (var a in infos)
                a.CurrencyInfo = CurrencyItems[a.CurId];
            AccountItems.Init(infos);
            FireIniting(MessageType.AccountInfo);
        }

        /// <summary>
        /// Each of these Add methods reruns whichever rate derivations depend on its data and then
        /// announces the change.
        /// </summary>
        protected void AddGroupTactics(GroupTactics[] infos)
        {
            groupTacticses.Init(infos);
            InitDeposit();
            InitFee();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.GroupTactics);
        }
        protected void AddPrivilegePolicy(PrivilegePolicy[] infos)
        {
            privilegePolicies.Init(infos);
            InitDeposit();
            InitFee();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.PrivilegePolicy);
        }
        /// <summary>
        /// Only deposits depend on deposit rates, so fees are not recomputed here.
        /// </summary>
        protected void AddDepositRate(Dictionary<long, Dictionary<int, DepositRate>> infos)
        {
            depositRates.Init(infos);
            InitDeposit();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.DepositRate);
        }

        protected void AddFeeRates(Dictionary<long, Dictionary<ItemId, FeeRate>> infos)
        {
            feeRates.Init(infos);
            InitFee();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.FeeRate);
        }

        protected void AddMarketState(MarketState[] infos)
        {
            MarketStateItems.Add(infos);
            FireIniting(MessageType.MarketState);
        }

        /// <summary>
        /// Registers every loaded contract with the balance cache under its exchange's currency and
        /// balance config. Contracts and exchanges must therefore be loaded first.
        /// </summary>
        protected void AddSysConfig(Dictionary<string, string> infos)
        {
            sysConfigs.Init(infos);
            ContractItems.Look(cs =>
            {
                foreach (var c in cs)
                {
                    accountBalanceCache.InitAdd(ExchangeItems[c.ExchangeId].CurId, c, sysConfigs.BalanceConfig(c.ExchangeId, c.GoodsId, c.ContractId));
                }
            });
            FireIniting(MessageType.SysConfig);
        }

        protected void AddDepositChangeSeq(DepositChangeSeq[] infos)
        {
            depositChangedSeqs.Init(infos);
            InitDeposit();
            FireContractDepositAndFeeChanged();
            FireIniting(MessageType.DepositChangeSeq);
        }


        protected void AddReceiptInfo(ReceiptInfo[] infos)
        {
            ReceiptItems.Init(infos);
            FireIniting(MessageType.ReceiptInfo);
        }

        /// <summary>
        /// Positions are stored sorted by client id and then contract id.
        /// </summary>
        protected void InitPosition(PositionSum[] infos)
        {
            Array.Sort(infos, (p1, p2) =>
            {
                int i = p1.ClientId.CompareTo(p2.ClientId);
                if (i == 0) i = p1.ContractId.CompareTo(p2.ContractId);
                return i;
            });
            PositionItems.Init(infos);
            FireIniting(MessageType.PositionSum);
        }
        protected void InitPositionDetail(PositionDetail[] infos, TradeMode tradeMode)
        {
            // The same details also go into PositionItems together with the trade mode.
            PositionDetailItems.Init(infos);
            PositionItems.Init(infos,tradeMode);
            FireIniting(MessageType.PositionDetail);
        }
        protected void InitOrderInfo(OrderInfo[] infos)
        {
            OrderItems.Init(infos);
            FireIniting(MessageType.OrderList);
        }
        protected void InitDealInfo(DealInfo[] infos)
        {
            DealItems.Init(infos);
            FireIniting(MessageType.DealList);
        }
        /// <summary>
        /// Marks the trade data as loaded. Quotations that arrived earlier were stored but never
        /// ticked off, so each one is replayed through CheckQuotationInitOver under the lock. If
        /// the waiting set is empty but no quotation is held yet, completion waits for the next
        /// quotation.
        /// </summary>
        protected void InitOperatorInfo(List<OperatorInfo> infos)
        {
            InitOperators(infos);
            FireIniting(MessageType.OperatorInfo);
            lock (quotationInitLocker)
            {
                tradeInited = true;
                if (QuotationFired)
                    FireIniting(MessageType.Quotation);
                else
                {
                    QuotaionItems.Look(qs =>
                    {
                        foreach (var q in qs)
                        {
                            CheckQuotationInitOver(q);
                        }
                    });
                    if (QuotationFired)
                        FireIniting(MessageType.Quotation);
                }
            }                    
        }

        /// <summary>
        /// Joins the items with ", " after each one, including the last; {"a","b"} gives "a, b, ".
        /// </summary>
        static string AsString(ICollection<string> os)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object o in os)
            {
                sb.Append(o.ToString());
                sb.Append(", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Callers hold quotationInitLocker. Removing a key that is not waiting is harmless. When
        /// the set empties, initial balances are computed and later quotations bypass this check.
        /// Each quotation then takes the price decimal places of its contract.
        /// </summary>
        private void CheckQuotationInitOver(QuotationInfo info)
        {
            if (tradeInited && !QuotationFired)
            {
                contractQuotationInit.Remove(info.ExchangeId + '\0' + info.ContractId);
                logger.Debug("Quotation Need {0}", AsString(contractQuotationInit.Keys));
                if (contractQuotationInit.Count == 0)
                {
                    InitPositionDetailBalance();
                    // From here on AddQuotation stores quotations directly, without locking or
                    // counting.
                    QuotationAction = new Action<QuotationInfo>(QuotaionItems.Add);
                    QuotationFired = true;
                    QuotaionItems.Look(infos =>
                    {
                        foreach (QuotationInfo i in infos)
                        {
                            ContractInfo cc = ContractItems[i.ExchangeId, i.ContractId];
                            if (cc != null)
                                i.PriceDecimalPlaces = cc.PriceDecimalPlaces;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Runs with PositionItems and then QuotaionItems held, in that order. For each quotation
        /// it revalues that contract's details at the balance price, using the price currency's
        /// exchange rate or 1 if that currency is missing. The details are tallied per client and
        /// the sums pushed to positions, and every currency's account balance is refreshed.
        /// </summary>
        private void InitPositionDetailBalance()
        {
            PositionItems.Look(ps =>
            {
                QuotaionItems.Look(qs =>
                {
                    foreach (QuotationInfo qinfo in qs)
                    {
                        Dictionary<string, BalanceCount> dic = new Dictionary<string, BalanceCount>();
                        CurrencyInfo currency = CurrencyItems[ContractItems[qinfo.ExchangeId, qinfo.ContractId].PriceUnit];
                        PositionDetailItems.OnBalancePriceChanged(qinfo.ExchangeId,qinfo.ContractId,qinfo.BalancePrice,currency==null?1:currency.ExchangeRate,detail =>
                        {
                            BalanceCount count;
                            if (!dic.TryGetValue(detail.ClientId, out count))
                            {
                                count = new BalanceCount();
                                dic[detail.ClientId] = count;
                            }
                            // Example: a client with a buy detail of balance 100 opened today and
                            // an older deposit-way sell detail of balance 40 ends with BuyBalance
                            // 100, BuyBalanceToday 100 and SellBalanceDpst 40.
                            if (detail.BuyDirection)
                            {
                                count.BuyBalance += detail.Balance;
                                if (detail.TodayPosition)
                                    count.BuyBalanceToday += detail.Balance;
                            }
                            else
                            {
                                if (detail.DepositWay)
                                {
                                    count.SellBalanceDpst += detail.Balance;
                                    if (detail.TodayPosition)
                                        count.SellBalanceDpstToday += detail.Balance;
                                }
                                else
                                {
                                    count.SellBalanceRcpt += detail.Balance;
                                    if (detail.TodayPosition)
                                        count.SellBalanceRcptToday += detail.Balance;
                                }
                            }
                            accountBalanceCache.AddPositionDetail(detail);
                        });
                        foreach (var p in dic)
                        {

                            ps.SetBalance(p.Key, qinfo.ExchangeId,qinfo.ContractId,p.Value);
                        }
                    }                    
                });
            });
            // Refreshes every currency known to the cache, because this pass covered every quoted
            // contract.
            accountBalanceCache.Foreach(curId =>
            {
                long pBlc,tBlc;
                accountBalanceCache.Balance(curId,out pBlc,out tBlc);
                AccountItems.OnBalanceChanged(curId, pBlc, tBlc);
            });
        }

        public event EventHandler ContractDepositAndFeeChanged;
        private void FireContractDepositAndFeeChanged()
        {
            if (ContractDepositAndFeeChanged != null)
                ContractDepositAndFeeChanged(this, new EventArgs());
        }

        /// <summary>
        /// Uses the contract's own deposit policy only when its rate table has exactly as many
        /// sequences as the current sequence number. Otherwise it uses the group's policy,
        /// returning null when the sequence is past that table. Example: at sequence 3, a contract
        /// table of 3 rates wins; if not, a group table of 2 gives null.
        /// </summary>
        private DepositRate GetPrivilegeDeposit(long privilegeId, ContractInfo contract)
        {
            int? depSeq = depositChangedSeqs[contract.ExchangeId, contract.ContractId];
            if (depSeq!=null)
            {
                PrivilegePolicy policy = privilegePolicies[contract.PrivilegeId, PrivilegeType.Deposit];
                if (policy != null && depSeq == depositRates.Count(policy.RefId))
                   return depositRates[policy.RefId, depSeq.Value];
                policy = privilegePolicies[privilegeId, PrivilegeType.Deposit];
                if (policy!=null)
                {
                    if (depSeq.Value > depositRates.Count(policy.RefId))
                        return null;
                    return depositRates[policy.RefId, depSeq.Value];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null when the contract has no deposit policy or no current deposit sequence.
        /// </summary>
        private DepositRate GetContractDeposit(ContractInfo contract)
        {
            PrivilegePolicy pp = privilegePolicies[contract.PrivilegeId, PrivilegeType.Deposit];
            if (pp != null)
            {
                int? seq = depositChangedSeqs[contract.ExchangeId, contract.ContractId];
                if (seq != null)
                    return depositRates[pp.RefId, seq.Value];
            }
            return null;
        }

        /// <summary>
        /// Holds ContractItems and then groupTacticses. With no tactics each contract uses its own
        /// policy. Otherwise the tactic is searched at contract level, then for the goods and each
        /// ancestor goods via ParentId, then at exchange level. A contract keeps its earlier rate
        /// when nothing resolves.
        /// </summary>
        private void InitDeposit()
        {
            ContractItems.Look(cs =>
            {
                groupTacticses.Look(gs =>
                {
                    if (gs.Count == 0)
                    {
                        foreach (ContractInfo c in cs)
                        {
                            DepositRate d = GetContractDeposit(c);
                            if (d != null)
                                c.DepositRate = d;
                        }
                    }
                    else
                    {
                        foreach (ContractInfo c in cs)
                        {
                            GroupTactics g = gs[c.ExchangeId,GroupPrivilegeType.Contract,c.ContractId];
                            if (g == null)
                            {
                                GoodsInfo gift = GoodsItems[c.GoodsId];
                                if (gift != null)
                                {
                                    // Walks up the goods tree until a tactic is found, a goods has
                                    // no parent, or the parent is not loaded. For G3→G2→G1 with a
                                    // tactic only on G1, it checks G3, G2 and then G1.
                                    do
                                    {
                                        g = gs[c.ExchangeId,GroupPrivilegeType.Goods,gift.GoodsId];
                                        gift = gift.ParentId == null ? null : GoodsItems[gift.ParentId];
                                    } while (g == null && gift != null);
                                }
                            }
                            if (g == null)
                                g = gs[c.ExchangeId];
                            DepositRate d;
                            if (g == null)
                                d = GetContractDeposit(c);
                            else
                            {
                                // A group tactic whose policy yields no rate falls back to the
                                // contract's own rate.
                                d = GetPrivilegeDeposit(g.PrivilegeId, c);
                                if (d == null)
                                    d = GetContractDeposit(c);
                            }
                            if (d != null)
                                c.DepositRate = d;
                        }
                    }
                });
            });
        }
       

        /// <summary>
        /// Returns the fee table for the privilege's fee policy, or null if it has none.
        /// </summary>
        private Dictionary<ItemId, FeeRate> GetPrivilegeFee(long privilegeId, ContractInfo contract)
        {
            PrivilegePolicy policy = privilegePolicies[privilegeId, PrivilegeType.Fee];
            return policy == null ? null : feeRates[policy.RefId];
        }
        private Dictionary<ItemId, FeeRate> GetContractFee(ContractInfo contract)
        {
            return GetPrivilegeFee(contract.PrivilegeId, contract);
        }
        /// <summary>
        /// Resolves fees the same way as InitDeposit. With no group tactics a null result
        /// overwrites the contract's fee, but with tactics only a non-null result is stored.
        /// </summary>
        private void InitFee()
        {
            ContractItems.Look(cs =>
            {
                groupTacticses.Look(gs =>
                {
                    if (gs.Count == 0)
                    {
                        foreach (ContractInfo c in cs)
                        {
                            c.FeeRate = GetContractFee(c);
                        }
                    }
                    else
                    {
                        foreach (ContractInfo c in cs)
                        {
                            GroupTactics g = gs[c.ExchangeId,GroupPrivilegeType.Contract,c.ContractId];
                            if (g == null)
                            {
                                GoodsInfo gift = GoodsItems[c.GoodsId];
                                if (gift != null)
                                {
                                    do
                                    {
                                        g = gs[c.ExchangeId,GroupPrivilegeType.Goods,gift.GoodsId];
                                        gift = gift.ParentId == null ? null : GoodsItems[gift.ParentId];
                                    } while (g == null && gift != null);
                                }
                            }
                            if (g == null)
                                g = gs[c.ExchangeId];
                            Dictionary<ItemId, FeeRate> f;
                            if (g == null)
                                f = GetContractFee(c);
                            else
                            {
                                f = GetPrivilegeFee(g.PrivilegeId, c);
                                if (f == null)
                                    f = GetContractFee(c);
                            }
                            if (f != null)
                            {
                                c.FeeRate = f;
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Runs when either currencies or contracts arrive, so arrival order does not matter. A
        /// contract whose price currency is missing gets both rates set to 1.
        /// </summary>
        private void InitContractRate()
        {
            ContractItems.Look(cs =>
            {
                foreach (var c in cs)
                {
                    var cur = this.CurrencyItems[c.PriceUnit];
                    c.CurInfo = cur;
                    if (cur != null)
                    {
                        c.ExchangeRate = cur.ExchangeRate;
                        c.ExchangeRateLast = cur.ExchangeRateLast;
                    }
                    else
                    {
                        c.ExchangeRateLast = 1;
                        c.ExchangeRate = 1;
                    }
                }
            });
        }

       

        /// <summary>
        /// Holds the lock while adding, so checking completion and firing the Quotation step cannot
        /// interleave with InitOperatorInfo.
        /// </summary>
        private void AddQuotationInit(QuotationInfo info)
        {
            lock (quotationInitLocker)
            {
                QuotaionItems.Add(info);
                CheckQuotationInitOver(info);
                if (QuotationFired)
                    FireIniting(MessageType.Quotation);
            }
        }

        Action<QuotationInfo> QuotationAction;
        /// <summary>
        /// Entry point for every incoming quotation; QuotationAction decides whether it still
        /// counts toward initialisation.
        /// </summary>
        public void AddQuotation(QuotationInfo info)
        {
            logger.Debug("Received Quotation {0} {1}", info.ExchangeId, info.ContractId);
            QuotationAction(info);
        }



        /// <summary>
        /// When a contract's fuse state changes and it has a quotation, fuse state "A" or a
        /// contract Fuse of 0 uses the parameterless CountFuse. Any other case passes the
        /// contract's Fuse and MinDiffPrice. An unknown contract leaves the quotation unchanged.
        /// </summary>
        void MarketStateItems_FuseChanged(object sender, DataEventArgs<MarketState> e)
        {
            QuotaionItems.Look(q =>
            {
                QuotationInfo info = q[e.Data.ExchangeId, e.Data.ContractId];
                if (info != null)
                {
                    if ("A".Equals(e.Data.FuseState))
                        info.CountFuse();
                    else
                    {
                        ContractInfo cont = ContractItems[e.Data.ExchangeId, e.Data.ContractId];
                        if (cont != null)
                        {
                            if (cont.Fuse == 0)
                                info.CountFuse();
                            else
                                info.CountFuse(cont.Fuse, cont.MinDiffPrice);
                        }
                    }
                }
            });
        }

       

        /// <summary>
        /// Applies the same fuse rule from the quotation side. A contract with a nonzero Fuse but
        /// no market state is left alone.
        /// </summary>
        void QuotaionItems_NeedCountFused(object sender, DataEventArgs<QuotationInfo> e)
        {
            ContractInfo cont = ContractItems[e.Data.ExchangeId, e.Data.ContractId];
            if (cont != null)
            {
                if (cont.Fuse == 0)
                    e.Data.CountFuse();
                else
                {
                    MarketState ms = MarketStateItems[e.Data.ExchangeId, e.Data.ContractId];
                    if (ms != null)
                    {
                        if ("A".Equals(ms.FuseState))
                            e.Data.CountFuse();
                        else
                            e.Data.CountFuse(cont.Fuse, cont.MinDiffPrice);
                    }
                }
            }
        }

        /// <summary>
        /// Latest balance price per exchange and contract key. The dealer callback writes it and
        /// CountBalanceOnDeal reads it, both under this dictionary's lock.
        /// </summary>
        Dictionary<string, long> balancePriceCache = new Dictionary<string, long>();
        /// <summary>
        /// Quotations for unknown contracts are ignored. Otherwise the price is cached, and only
        /// this contract's details are revalued and tallied per client as in
        /// InitPositionDetailBalance. After updating positions, only the account balance of this
        /// exchange's currency is refreshed.
        /// </summary>
        void dealer_QuotationChanged(QuotationInfo quotation)
        {
            if (ContractItems[quotation.ExchangeId, quotation.ContractId] == null)
                return;
            lock (balancePriceCache)
            {
                balancePriceCache[quotation.ExchangeId + '\0' + quotation.ContractId] = quotation.BalancePrice;
            }
            QuotationInfo qinfo = quotation;
            Dictionary<string, BalanceCount> dic = new Dictionary<string, BalanceCount>();
            CurrencyInfo currency = CurrencyItems[ContractItems[qinfo.ExchangeId, qinfo.ContractId].PriceUnit];
            PositionDetailItems.OnBalancePriceChanged(qinfo.ExchangeId,qinfo.ContractId,quotation.BalancePrice,currency==null?1:currency.ExchangeRate,detail =>
                {
                    BalanceCount count;
                    if (!dic.TryGetValue(detail.ClientId, out count))
                    {
                        count = new BalanceCount();
                        dic[detail.ClientId] = count;
                    }
                    if (detail.BuyDirection)
                    {
                        count.BuyBalance += detail.Balance;
                        if (detail.TodayPosition)
                            count.BuyBalanceToday += detail.Balance;
                    }
                    else
                    {
                        if (detail.DepositWay)
                        {
                            count.SellBalanceDpst += detail.Balance;
                            if (detail.TodayPosition)
                                count.SellBalanceDpstToday += detail.Balance;
                        }
                        else
                        {
                            count.SellBalanceRcpt += detail.Balance;
                            if (detail.TodayPosition)
                                count.SellBalanceRcptToday += detail.Balance;
                        }
                    }
                    accountBalanceCache.AddPositionDetail(detail);
                });
            PositionItems.Look(ps =>
            {
                foreach (var p in dic)
                {

                    ps.SetBalance(p.Key, qinfo.ExchangeId,qinfo.ContractId,p.Value);
                }
            });
            var curId = ExchangeItems[qinfo.ExchangeId].CurId;
            long pBlc, tBlc;
            accountBalanceCache.Balance(curId, out pBlc, out tBlc);
            AccountItems.OnBalanceChanged(curId, pBlc, tBlc);
            logger.Info("Count Balance " + qinfo.ToString());
        }

        /// <summary>
        /// Null data is dropped; otherwise the quotation is queued on the dealer, which returns it
        /// through dealer_QuotationChanged.
        /// </summary>
        protected void QuotaionItems_BalancePriceChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            if (e.Data == null)
                return;
            dealer.Add(e.Data);
        }

        /// <summary>
        /// Revalues one detail at the cached balance price for its contract and refreshes that
        /// currency's account balance. If no balance price has been cached for the contract yet,
        /// nothing happens. The whole update runs under the cache's lock.
        /// </summary>
        public void CountBalanceOnDeal(long dealPrice,PositionDetail detail)
        {
            long bpice;
            lock (balancePriceCache)
            {
                if (balancePriceCache.TryGetValue(detail.ExchangeId+'\0'+detail.ContractId,out bpice))
                {
                    var curInfo = CurrencyItems[ContractItems[detail.ExchangeId,detail.ContractId].PriceUnit];
                    detail.OnBalancePriceChanged(bpice,curInfo==null?1:curInfo.ExchangeRate);
                    accountBalanceCache.AddPositionDetail(detail);
                    var curId = ExchangeItems[detail.ExchangeId].CurId;
                    long p, q;
                    accountBalanceCache.Balance(curId,out p,out q);
                    AccountItems.OnBalanceChanged(curId,p,q);
                }
            }
        }

        /// <summary>
        /// Serialises building localParams and subscribing to LocalChanged, so a new subscriber
        /// cannot miss a change.
        /// </summary>
        readonly object localLocker = new object();
        public ExchangeInfo LocalExchange
        {
            get
            {
                return localParams == null ? null : localParams.ExchangeInfo;
            }
            // MemberInfo must be loaded, since it is indexed by the exchange id here.
            set
            {
                lock (localLocker)
                {
                    localParams = new LocalParams(value, ContractItems[value.ExchangeId],MemberInfo[value.ExchangeId]);
                    if (LocalChanged0 != null)
                        LocalChanged0(this, new DataEventArgs<LocalParams>(localParams));
                }
            }
        }

        private event EventHandler<DataEventArgs<LocalParams>> LocalChanged0;
        /// <summary>
        /// A new handler is first called with the current LocalParams, which may be null inside the
        /// arguments, and is then subscribed under the same lock.
        /// </summary>
        public event EventHandler<DataEventArgs<LocalParams>> LocalChanged
        {
            add
            {
                lock (localLocker)
                {
                    value(this, new DataEventArgs<LocalParams>(localParams));
                    LocalChanged0 += value;
                }
            }
            remove
            {
                LocalChanged0 -= value;
            }
        }

        LocalParams localParams;
        /// <summary>
        /// A new handler first receives every known market state and is then attached to the
        /// collection's Changed event.
        /// </summary>
        public event EventHandler<DataEventArgs<MarketState>> MarketStateChanged
        {
            add
            {
                MarketStateItems.Look(states =>
                {
                    foreach (MarketState s in states)
                    {
                        value(this, new DataEventArgs<MarketState>(s));
                    }
                });
                MarketStateItems.Changed += value;
            }
            remove
            {
                MarketStateItems.Changed -= value;
            }
        }
    }

    public partial class UserData
    {
        /// <summary>
        /// Freezes resources before recording an order. An open order freezes deposit in its
        /// exchange's currency or receipts of its goods for LeftQtt. A close order reserves the
        /// opposite-direction position. Only on success is the order recorded, as another party's
        /// order or as this client's own.
        /// </summary>
        protected int AddOrdering(bool other, OrderInfo order)
        {
            int result = ResultCodeDefine.SUCCESS;
            ExchangeInfo e = ExchangeItems[order.ExchangeId];
            if (order.OffsetFlag == OffsetFlag.Open)
            {
                ContractInfo cc = ContractItems[order.ExchangeId, order.ContractId];
				if (order.DepositWay)
                {
                    // Deposit comes from price, remaining quantity, deposit rate, ratio and the
                    // contract's exchange rate, all as given on the order.
                    long dep = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate);
                    if (!AccountItems.FrzOnOrdering(e.CurId, dep))
                        result = ResultCodeDefine.FUND_NOT_ENOUGH;
                }
                else
                {
                    if (!ReceiptItems.FrzOnOrdering(ContractItems[order.ExchangeId, order.ContractId].GoodsId,order.LeftQtt))
                        result = ResultCodeDefine.RECEPIT_NOT_ENOUGH;
                }
            }
            else
            {
                // The position being closed lies opposite the order, so a buy closes a sell
                // position.
                if (!PositionItems.OnCloseOrdering(order.ClientId, order.ExchangeId, order.ContractId, !order.BuyDirection, order.DepositWay,order.OrderType,order.LeftQtt,order.OffsetFlag))
                    result = ResultCodeDefine.POSITION_NOT_ENOUGH;
            }
            if (result == ResultCodeDefine.SUCCESS)
            {
                if (other)
                    OrderItems.OnOtherOrdered(order);
                else
                    OrderItems.OnOrdering(order);
            }
            return result;
        }
        /// <summary>
        /// Each response is matched to its order by sequence number. On success with changed
        /// deposit terms, only the difference is frozen: order terms of 500 against server terms of
        /// 600 freeze 100 more, while 400 passes -100. On failure the AddOrdering freeze is
        /// released. OnOrderResponse runs after the loop, so every adjustment reads orders before
        /// responses are applied.
        /// </summary>
        protected void AddOrderResponse(params OrderResponse[] infos)
        {
            OrderItems.Look(orders =>
            {
                foreach (OrderResponse res in infos)
                {
                    OrderInfo order = orders[res.Sequence];
                    ContractInfo cc = ContractItems[order.ExchangeId, order.ContractId];
                    if (res.ResultCode == 0)
                    {
                        if (order.OffsetFlag == OffsetFlag.Open && order.DepositWay && (res.DepositRate!=order.DepositRate || res.DepositRatio!=order.DepositRatio))
                        {
                            long frz = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, res.DepositRate, res.DepositRatio, cc.ExchangeRate) - TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate);
                            AccountItems.FrzOnOrdered(ExchangeItems[order.ExchangeId].CurId, frz);
                        }
                    }
                    else
                    {
                        if (order.OffsetFlag == OffsetFlag.Open)
                        {
                            if (order.DepositWay)
                            {
                                long dep = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate);
                                AccountItems.UnFrzOnOrderFail(ExchangeItems[order.ExchangeId].CurId, dep);
                            }
                            else
                            {
                                ReceiptItems.UnFrzOnOrderFail(ContractItems[order.ExchangeId, order.ContractId].GoodsId, order.LeftQtt);
                            }
                        }
                        else
                        {
                            PositionItems.OnCloseOrderFail(order.ClientId, order.ExchangeId, order.ContractId, !order.BuyDirection, order.DepositWay,order.OrderType,order.LeftQtt);
                        }
                    }
                }
                orders.OnOrderResponse(infos);
            });
        }
        internal void OrderCanceling(CancelOrderRequest request)
        {
            OrderItems.OnCanceling(request);
        }
        protected void CancelResponse(params CancelOrderResponse[] infos)
        {
            OrderItems.OnCancelResponse(infos);
        }
        /// <summary>
        /// Releases whatever was frozen for each cancelled order's remaining quantity, mirroring
        /// AddOrdering. OnOrderCanceled runs last, so LeftQtt still holds the remainder.
        /// </summary>
        internal void OnCancelBulletin(bool force,params CancelBulletin[] infos)
        {
            foreach (CancelBulletin bul in infos)
            {
                OrderInfo order = OrderItems[bul.CancelOrderId];
                ContractInfo cc = ContractItems[order.ExchangeId, order.ContractId];
                if (order.OffsetFlag == OffsetFlag.Open)
                {
                    if (order.DepositWay)
                    {
                        long dep = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate);
                        AccountItems.UnFrzOnCancelOrder(ExchangeItems[order.ExchangeId].CurId, dep);
                    }
                    else
                    {
                        ReceiptItems.UnFrzOnOrderCanceled(ContractItems[order.ExchangeId, order.ContractId].GoodsId, order.LeftQtt);
                    }
                }
                else
                {
                    PositionItems.OnCloseOrderCanceled(order.ClientId, order.ExchangeId, order.ContractId, !order.BuyDirection, order.DepositWay, order.OrderType, order.LeftQtt);
                }
            }
            OrderItems.OnOrderCanceled(force,infos);
        }
        /// <summary>
        /// Applies each deal to positions, receipts, accounts, orders and the deal list.
        /// OnOrderDealed runs at the end of each iteration, so LeftQtt read inside is the remainder
        /// before this fill.
        /// </summary>
        internal void OnDealBulletin(bool hasOrder,TradeMode tradeMode, params DealInfoBulletin[] infos)
        {
            foreach (DealInfoBulletin info in infos)
            {
                ContractInfo cc = ContractItems[info.ExchangeId, info.ContractId];
                if (info.OffsetFlag == OffsetFlag.Open)
                {
                    // An opening deal creates a new detail at the deal price and quantity,
                    // carrying the contract's current exchange rate.
                    PositionDetail detail = new PositionDetail(info.DetailSeq,
                        info.ClientId, info.ClearingClientId, info.ExchangeId, info.ContractId, info.BuyDirection, info.DepositWay,
                        info.DealPrice, info.DealPrice, info.DealQtt, info.DealQtt, 
                        info.DepositRate, info.DepositRadio, info.DepositType, true, info.DealTime, 0, 0, 0, cc.ExchangeRate, 0,
                        info.OppMemberId,info.DeliveryPlace,0);
                    // The detail is revalued at the cached balance price while quotations are
                    // held, before it joins the detail and position collections.
                    QuotaionItems.Look((QuotationInfoCollections q) =>
                        {
                            CountBalanceOnDeal(info.DealPrice, detail);
                        });
                    PositionDetailItems.OnOpenDealed(detail);
                    PositionItems.OnOpenDealed(detail);
                    long origDep = 0, frzDep = 0;
                    if (info.DepositWay)
                    {
                        if (hasOrder)
                        {
                            OrderInfo order = OrderItems[info.OrderId];
                            // Releases the frozen deposit for this fill as the difference between
                            // the deposit on the remainder before and after it. Fills of 4 and
                            // then 6 on a LeftQtt of 10 release D(10)-D(6) and D(6)-D(0), which
                            // together match what AddOrdering froze. Without an order nothing is
                            // released.
                            origDep = TradingUtils.Deposit(order.OrderPrice, order.LeftQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate)
                                - TradingUtils.Deposit(order.OrderPrice, order.LeftQtt - info.DealQtt, order.DepositRate, order.DepositRatio, cc.ExchangeRate);
                        }
                        // Deposit actually required, computed at the deal's price and deposit
                        // terms.
                        frzDep = TradingUtils.Deposit(info.DealPrice, info.DealQtt, info.DepositRate, info.DepositRadio, cc.ExchangeRate);
                    }
                    else
                    {
                        ReceiptItems.OnOpenDealed(ContractItems[info.ExchangeId, info.ContractId].GoodsId, hasOrder, info.DealQtt);
                    }

                    AccountItems.OnOpenDealed(hasOrder, ExchangeItems[info.ExchangeId].CurId,
                      info.Poundage, origDep, frzDep,info.DepositReal);
                }
                else
                {
                    // Held while closing, so the detail stays consistent while it is reduced and
                    // revalued.
                    PositionDetailItems.Look(detailItems =>
                        {
                            bool all;
                            // Reduces the detail given by DetailSeq on the side opposite the deal;
                            // all reports whether the close used up the detail. T5 handling
                            // applies only when the trade mode is T5 and the deal is marked T5.
                            PositionDetail detail = PositionDetailItems.OnCloseDeal(info.DetailSeq, !info.BuyDirection, info.DepositWay, info.DealPrice, info.DealQtt, tradeMode == TradeMode.T5 && info.IsT5, out all);

                            QuotaionItems.Look((QuotationInfoCollections q) =>
                            {
                                CountBalanceOnDeal(info.DealPrice,detail);
                            });

                            // Open cost of the closed quantity, using the detail's open price and
                            // the absolute deal quantity.
                            long openCost = detail.OpenPrice * Math.Abs(info.DealQtt);
                            // Close-today deals take one position update. Other closes pass each
                            // amount twice, the second copy nonzero only when the whole detail was
                            // closed.
                            if (info.OrderType == OrderType.CloseToday)
                                PositionItems.OnCloseDealToday(hasOrder, info.ClientId, info.ExchangeId, info.ContractId, !info.BuyDirection, info.DepositWay,
                                    info.DealQtt, info.OpenCost, info.Deposit, 
                                    detail.Balance - detail.LastBalance, openCost,
                                    tradeMode == TradeMode.T5 && info.IsT5, info.OrderType);
                           else
                               PositionItems.OnCloseDealDefault(hasOrder, info.ClientId, info.ExchangeId, info.ContractId, !info.BuyDirection, info.DepositWay,
                                   info.DealQtt, all ? info.DealQtt : 0, info.OpenCost, all ? info.OpenCost : 0,
                                   info.Deposit, all ? info.Deposit : 0, detail.Balance - detail.LastBalance, all ? (detail.Balance - detail.LastBalance) : 0,
                                   openCost, all ? openCost : 0,
                                   tradeMode == TradeMode.T5 && info.IsT5, info.OrderType);

                            // Receipt-way closes return receipts for the contract's goods.
                            if (!info.DepositWay)
                                ReceiptItems.OnCloseDealed(ContractItems[info.ExchangeId, info.ContractId].GoodsId,  info.DealQtt);

                            AccountItems.OnCloseDealed(ExchangeItems[info.ExchangeId].CurId, info.Poundage,
                                info.Deposit, info.Balance,info.DepositReal,info.OrderType);

                        });
                }
                if(hasOrder)
                    OrderItems.OnOrderDealed(info);
                DealItems.Add(info);
            }
        }
    }
}
