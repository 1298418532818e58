/*
 * A quick-order panel for one user. The trader picks a contract, a price mode or a typed price, a
 * quantity and deposit or receipt, and the buy and sell buttons show the price each would send.
 * OnActive subscribes to shared data and control events and OnInactive removes the same eight
 * handlers. Quotes for the selected contract are stored as they arrive, and a 200 ms timer posts
 * any changed quote to the buttons on the UI thread. A buy or sell click checks its inputs, builds
 * close orders against the existing position before an open order for the rest, can ask for
 * confirmation, and then sends each request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using TimerS = System.Timers;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 快速报盘
    /// </summary>
    public partial class FastOrderControlT5 : TradeControl
    {
        /// <summary>
        /// Set only by AutoMark, together with contract. QuotaionItems_QuotationChanged keeps a
        /// quote only when both of these match its exchange and contract ids.
        /// </summary>
        private ExchangeInfo exchange;
        private ContractInfo contract;
        /// <summary>
        /// The selected price-mode item. Null means the price was typed or stepped by hand, so
        /// quotes no longer drive the button prices.
        /// </summary>
        private ComboBoxValue<PriceType> price;

        /// <summary>
        /// Created on the first matching quote by InitQuotationTimer. Its Elapsed handler runs off
        /// the UI thread, so every control update it makes goes through BeginInvoke.
        /// </summary>
        private System.Timers.Timer refleshQuotationTimer = null;
        /// <summary>
        /// The latest quote written by the quotation event. The timer compares it with
        /// nowRefleshQuotation, which holds the last quote posted to the buttons, and skips
        /// identical ones.
        /// </summary>
        private QuotationInfo refleshQuotationInfo = null;
        private QuotationInfo nowRefleshQuotation = null;

        /// <summary>
        /// Set when the price or quantity box gets focus. AutoMark posts it again on every contract
        /// change, so the hint in mark keeps following the focused field.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent = null;
        /// <summary>
        /// Guards against starting a second timer. Set true by InitQuotationTimer and false by
        /// DisposeQuotationTimer.
        /// </summary>
        private bool IsQuotationTimerInited = false;

        /// <summary>
        /// 最小报价延时
        /// </summary>
        [DefaultValue(500000L)]
        [Description("Unit Ticks")]
        public long MinOrderDelim { get; set; }
        /// <summary>
        /// Tick count of the last accepted buy or sell click, compared against MinOrderDelim in
        /// DoOrderClicked.
        /// </summary>
        private long lastOrderTime = 0;

        /// <summary>
        /// 快速报盘
        /// </summary>
        public FastOrderControlT5()
        {
            // Measured in DateTime ticks of 100 ns. 500000 ticks is 50 ms, so a second click
            // within 50 ms of the first is ignored.
            MinOrderDelim = 500000;
            InitializeComponent();
            // DEPOSIT is added first, so index 0 makes deposit the default guarantee mode.
            depositReceipt.Items.AddRange(new object[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            depositReceipt.SelectedIndex = 0;
            // The item order matters: index 0 is the opposite-price mode that the constructor
            // selects. The PriceType switches read item values, not indexes.
            orderPrice.Items.AddRange(new ComboBoxValue<PriceType>[]
            {
                new ComboBoxValue<PriceType>(PriceType.OppPrice, "对手价"),
                new ComboBoxValue<PriceType>(PriceType.ThisPrice, "挂牌价"),
                new ComboBoxValue<PriceType>(PriceType.HighPrice, "涨停价"),
                new ComboBoxValue<PriceType>(PriceType.LowPrice, "跌停价"),
                new ComboBoxValue<PriceType>(PriceType.NowPrice, "最新价")
            });
            // NumberOnly is turned off while the first mode is selected.
            orderPrice.NumberOnly = false;
            // With NumberOnly true, the caption text would go through the numeric branch of the
            // nested ComboBox.OnTextChanged, fail to parse and be cleared. Selecting index 0 also
            // raises orderPrice_SelectedIndexChanged, which sets price to OppPrice.
            orderPrice.SelectedIndex = 0;
            // Turned back on so that later keystrokes are filtered to numeric input.
            orderPrice.NumberOnly = true;
        }

        #region TradeControl
        /// <summary>
        /// 激活
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="messageSender"></param>
        /// <param name="datas"></param>
        /// <param name="events"></param>
        protected override void OnActive(object sender, Object messageSender, object datas, ControlEvents events)
        {
            // Each handler added below must have a matching removal in OnInactive. Otherwise
            // shared data sources keep calling into this panel after it goes inactive.
            base.OnActive(sender, messageSender, datas, events);
            UserSetData.GetUserSet(Datas.UserId);
            this.Datas.OrderItems.OrderResponsed += OnOrderResponsed;
            this.Datas.OrderItems.CancelResponsed += OnCancelResponsed;
            this.Datas.LocalChanged += OnLocalChanged;
            ControlEvents.PositionRowClicked += OnPositionRowClicked;
            UserContractData.UserContractChanged += OnUserContractChanged;
            Datas.QuotaionItems.QuotationChanged += QuotaionItems_QuotationChanged;
            ControlEvents.ContractQuotationItemClicked += OnContractQuotationItemClicked;
            this.ControlEvents.QuotationRowClicked += ControlEvents_QuotationRowClicked;
        }

        /// <summary>
        /// 反激活
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            this.ControlEvents.QuotationRowClicked -= ControlEvents_QuotationRowClicked;
            ControlEvents.ContractQuotationItemClicked -= OnContractQuotationItemClicked;
            Datas.QuotaionItems.QuotationChanged -= QuotaionItems_QuotationChanged;
            UserContractData.UserContractChanged -= OnUserContractChanged;
            this.ControlEvents.PositionRowClicked -= OnPositionRowClicked;
            this.Datas.LocalChanged -= OnLocalChanged;
            this.Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
            this.Datas.OrderItems.CancelResponsed -= OnCancelResponsed;
        }

        /// <summary>
        /// 报盘返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            // Builds one numbered line per response, for example "1. 挂牌成功.[id]" then "2.
            // 挂牌失败：<text>". It plays a success or fail sound for each response as it goes.
            StringBuilder message = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                OrderResponse response = e.Data[i];
                message.Append(i + 1);
                message.Append(". ");
                if (response.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    message.Append("挂牌成功.[" + response.OrderId + "]");
                    SoundData.Get(Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    message.Append("挂牌失败：" + Resources.GetResultCode(response.ResultCode));
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
                message.AppendLine();
            }
            // The whole text is handed to BeginInvoke on mark so the assignment runs on the
            // control's thread. It replaces the previous contents instead of appending.
            mark.BeginInvoke(new Action<string>(s => mark.Text = s), message.ToString());
        }

        /// <summary>
        /// 撤单返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            // Same numbering as OnOrderResponsed, but for cancel results, and no sounds are
            // played.
            StringBuilder message = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                CancelOrderResponse response = e.Data[i];
                message.Append(i + 1);
                message.Append(". ");
                if (response.ResultCode == (int)ResultCode.NO_ERROR)
                    message.Append("撤销指令发送成功.[" + response.OrderId + "]");
                else
                    message.Append("挂牌失败：" + Resources.GetResultCode(response.ResultCode));
                message.AppendLine();
            }
            mark.BeginInvoke(new Action<string>(s => mark.Text = s), message.ToString());
        }
        #endregion

        #region Quotation
        private void QuotaionItems_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            // A null quote is ignored, including the one AutoMark passes when the store has no
            // quote for the contract.
            if (null == e.Data)
                return;
            // Only quotes for the selected exchange and contract are kept, and only while a price
            // mode is selected. With a typed price, incoming quotes cannot overwrite the button
            // values.
            if (exchange != null && contract != null && exchange.ExchangeId.Equals(e.Data.ExchangeId)
                && contract.ContractId.Equals(e.Data.ContractId) && price != null)
            {
                // Only the reference is stored here. The timer reads it later, so a burst of
                // quotes between ticks leaves just the last one to be shown.
                refleshQuotationInfo = e.Data;
                if (!IsQuotationTimerInited)
                    InitQuotationTimer();
            }
        }

        /// <summary>
        /// Compares depth rows on their first two entries only. It walks l1's length, and the
        /// caller has already checked that both arrays have the same length.
        /// </summary>
        private static bool Equals(long[][] l1, long[][] l2)
        {
            for (int i = 0; i < l1.Length; i++)
            {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the ids, depth lengths, New, Qtt,
        /// Volume and Position must match before the depth rows are compared, so the row loop only
        /// runs on matching lengths.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            bool flag = false;
            if (q1 == null && q2 != null)
                flag = false;
            else if (q1 != null && q2 == null)
                flag = false;
            else if (q1 == null && q2 == null)
                flag = true;
            else
            {
                flag = q1.ExchangeId.Equals(q2.ExchangeId) && q1.ContractId.Equals(q2.ContractId)
                    && q1.Buy.Length == q2.Buy.Length && q1.Sell.Length == q2.Sell.Length && q1.New == q2.New
                    && q1.Qtt == q2.Qtt && q1.Volume == q2.Volume && q1.Position == q2.Position;
                if (flag)
                    flag = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            }
            return flag;
        }

        /// <summary>
        /// Any earlier timer is disposed first, so only one Elapsed handler ticks at a time.
        /// </summary>
        private void InitQuotationTimer()
        {
            DisposeQuotationTimer();
            refleshQuotationTimer = new System.Timers.Timer();
            // 200 ms caps button refreshes at five per second, however fast quotes arrive.
            refleshQuotationTimer.Interval = 200;
            refleshQuotationTimer.Elapsed += refleshQuotationTimer_Elapsed;
            refleshQuotationTimer.Start();
            IsQuotationTimerInited = true;
        }

        private void DisposeQuotationTimer()
        {
            if (refleshQuotationTimer != null)
            {
                // The handler is detached before Stop and Dispose, so a tick that is already
                // queued on a pool thread cannot reach a timer that is being torn down.
                refleshQuotationTimer.Elapsed -= refleshQuotationTimer_Elapsed;
                refleshQuotationTimer.Stop();
                refleshQuotationTimer.Dispose();
                IsQuotationTimerInited = false;
            }
        }

        private void refleshQuotationTimer_Elapsed(object sender, TimerS.ElapsedEventArgs e)
        {
            // IsHandleCreated is checked because BeginInvoke throws if the control has no window
            // handle yet.
            if (refleshQuotationInfo != null && IsHandleCreated)
            {
                // Unchanged quotes are skipped, so identical ticks do not repost work to the UI
                // thread.
                if (!Equals(refleshQuotationInfo, nowRefleshQuotation))
                {
                    // The quote is recorded as shown before posting, and the same object is passed
                    // as the delegate argument. The UI code therefore uses this snapshot even if a
                    // newer quote is stored in the meantime.
                    nowRefleshQuotation = refleshQuotationInfo;
                    if (nowRefleshQuotation != null)
                    {
                        BeginInvoke(new Action<QuotationInfo>(q =>
                        {
                            // price is read again on the UI thread because the user may have
                            // switched to a typed price after the tick was posted.
                            if (price != null)
                            {
                                switch (price.Value)
                                {
                                    case PriceType.OppPrice: //-对手价（如果自己是买方，那么报价为“卖一价”，如果自己是卖方，那么报价为“买一价”。）
                                        // A zero best price means there is no order on that side.
                                        // It becomes null, the button shows no price, and
                                        // DoOrderClicked refuses with "无价格". For example,
                                        // Sell[0][0] = 0 leaves the buy button empty in this mode.
                                        buyButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                                        sellButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                                        break;
                                    case PriceType.ThisPrice:  //-挂牌价 （如果自己是买方，那么报价为“买一价”，如果自己是卖方，那么报价为“卖一价”。）
                                        buyButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                                        sellButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                                        break;
                                    case PriceType.HighPrice: //-涨停价
                                        // The fuse limits are copied as they are, without the
                                        // zero-to-null mapping used for the book prices.
                                        buyButton.Value = sellButton.Value = q.FuseUpLimit;
                                        break;
                                    case PriceType.LowPrice: //-跌停价
                                        buyButton.Value = sellButton.Value = q.FuseDownLimit;
                                        break;
                                    // Covers NowPrice and any other value. A zero last price
                                    // becomes null, just as zero book prices do.
                                    default: //-最新价
                                        long? v = q.New == 0 ? (long?)null : (long?)q.New;
                                        buyButton.Value = sellButton.Value = v;
                                        break;
                                }
                            }
                        }), nowRefleshQuotation);
                    }
                }
            }
        }
        /// <summary>
        /// 刷新报盘数据
        /// </summary>
        private void RefleshOrderButtonPrice()
        {
            // Runs inline on the UI thread after a price-mode change, so the buttons switch modes
            // without waiting for the next tick. It acts only after at least one quote has been
            // shown.
            if (price != null && nowRefleshQuotation != null)
            {
                // refleshQuotationInfo cannot be null here. nowRefleshQuotation is assigned only
                // from it, and it only ever receives non-null quotes.
                QuotationInfo q = refleshQuotationInfo;
                switch (price.Value)
                {
                    case PriceType.OppPrice: //-对手价（如果自己是买方，那么报价为“卖一价”，如果自己是卖方，那么报价为“买一价”。）
                        buyButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                        sellButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                        break;
                    case PriceType.ThisPrice:  //-挂牌价 （如果自己是买方，那么报价为“买一价”，如果自己是卖方，那么报价为“卖一价”。）
                        buyButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                        sellButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                        break;
                    case PriceType.HighPrice: //-涨停价
                        buyButton.Value = sellButton.Value = q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice: //-跌停价
                        buyButton.Value = sellButton.Value = q.FuseDownLimit;
                        break;
                    default: //-最新价
                        long? v = q.New == 0 ? (long?)null : (long?)q.New;
                        buyButton.Value = sellButton.Value = v;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 点击市场行，联动合同
        /// </summary>
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            // A locked contract ignores market-row clicks. A null row selects index 0, the "请选择合同"
            // placeholder.
            if (!contractLock.Checked)
            {
                if (e.Data == null)
                    contractId.SelectedIndex = 0;
                else
                    contractId.SelectedItem = e.Data;
            }
        }
        /// <summary>
        /// 双击持仓行时调用
        /// </summary>
        private void OnPositionRowClicked(object sender, PositionClickEventArgs e)
        {
            // Three cases decide the quantity and the guarantee mode: buy side takes BuyAvlbQtt
            // with deposit, deposit sell side takes SellAvlbQttDpst with deposit, and otherwise
            // SellAvlbQttRcpt with receipt. Only the first click of the pair, where PriceOrQtt is
            // false, fills anything.
            if (e.IsBuyDirection)
            {
                if (!e.PriceOrQtt)//首次双击数量，第二次双击价格
                {
                    Position position = e.Position;
                    long qtt = position.BuyAvlbQtt;
                    // A zero available quantity changes nothing. For example, BuyAvlbQtt 5 puts
                    // "5" in the quantity box and selects DEPOSIT.
                    if (qtt > 0)
                    {
                        // A locked panel accepts only its own contract. The comparison is by
                        // reference against the object held in Datas.ContractItems.
                        if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[position.ExchangeId, position.ContractId])
                        {
                            // Setting the contract raises contractId_SelectedIndexChanged, which
                            // runs AutoMark and loads the quote for this contract.
                            contractId.SelectedItem = Datas.ContractItems[position.ExchangeId, position.ContractId];
                            orderQtt.Text = qtt.ToString();
                            depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                        }
                    }

                }
            }
            else
            {
                if (e.IsDepositWay)
                {
                    if (!e.PriceOrQtt)//首次双击数量，第二次双击价格
                    {
                        Position position = e.Position;
                        long qtt = position.SellAvlbQttDpst;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[position.ExchangeId, position.ContractId])
                            {
                                contractId.SelectedItem = Datas.ContractItems[position.ExchangeId, position.ContractId];
                                orderQtt.Text = qtt.ToString();
                                depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                            }
                        }
                    }
                }
                else
                {
                    if (!e.PriceOrQtt)//首次双击数量，第二次双击价格
                    {
                        Position position = e.Position;
                        long qtt = position.SellAvlbQttRcpt;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || contractId.SelectedItem == Datas.ContractItems[position.ExchangeId, position.ContractId])
                            {
                                contractId.SelectedItem = Datas.ContractItems[position.ExchangeId, position.ContractId];
                                orderQtt.Text = qtt.ToString();
                                depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 客户编码合同列表改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The client list is rebuilt with at most one entry, the new client id, and that entry
            // is selected. A null id leaves the list empty.
            clientId.BeginInvoke(new Action<string>(id =>
            {
                clientId.Items.Clear();
                if (id != null)
                {
                    clientId.Items.Add(id);
                    clientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // The user's contract filter is loaded on the calling thread before posting. An empty
            // filter means every contract of the exchange is listed.
            var contractIds = new List<string>(UserContractData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            contractId.BeginInvoke(new Action<ContractInfo[]>(o =>
            {
                contractId.Items.Clear();
                contractId.Items.Add("请选择合同");
                // Holds every contract in the new list, whether or not the filter shows it, so the
                // previous selection can be found again by its ids.
                var arr = new Dictionary<string, ContractInfo>();
                if (o != null)
                {
                    foreach (var item in o)
                    {
                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(item.ContractId))
                                contractId.Items.Add(item);

                        }
                        else
                            contractId.Items.Add(item);
                        // The key joins exchange id and contract id with a NUL character, so
                        // "A"+"BC" and "AB"+"C" give different keys.
                        arr[item.ExchangeId + "\0" + item.ContractId] = item;
                    }
                }
                // The contract field is null until AutoMark has seen a real contract, so the first
                // load shows the placeholder.
                if (contract == null)
                    contractId.SelectedIndex = 0;
                else
                {
                    ContractInfo contr;
                    // Matching uses ids rather than references because the new list can hold new
                    // ContractInfo objects for the same contract.
                    if (arr.TryGetValue(contract.ExchangeId + "\0" + contract.ContractId, out contr))
                        contractId.SelectedItem = contr;
                    else
                    {
                        // If the previous contract no longer exists, a locked panel is unlocked,
                        // its box enabled again and reset to the placeholder. An unlocked one
                        // keeps no selection.
                        if (contractLock.Checked)
                        {
                            contractLock.Checked = false;
                            contractId.Enabled = true;
                            contractId.SelectedIndex = 0;
                        }
                    }
                }
            }), new object[] { e.Data.Contracts });
        }

        /// <summary>
        /// Rebuilds the contract list from the new user filter. If the current contract was
        /// filtered out, the lock is released and the placeholder is selected; otherwise it stays
        /// selected.
        /// </summary>
        private void OnUserContractChanged(object sender, DataEventArgs<string[]> e)
        {
            // The new filter is copied into a list. An empty filter shows all contracts of the
            // local exchange, which are read on the calling thread and passed into the posted
            // delegate.
            var contractIds = new List<string>(e.Data);
            contractId.BeginInvoke(new Action<ContractInfo[]>(o =>
            {
                // Captured before Items.Clear, which drops the current selection.
                var currContractInfo = contractId.SelectedItem as ContractInfo;
                contractId.Items.Clear();
                contractId.Items.Add("请选择合同");
                if (o != null)
                {
                    foreach (var item in o)
                    {
                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(item.ContractId))
                                contractId.Items.Add(item);
                            else
                            {
                                // Reference comparison: only the object that was selected triggers
                                // the unlock and the reset to the placeholder.
                                if (currContractInfo == item)
                                {
                                    contractLock.Checked = false;
                                    contractId.Enabled = true;
                                    contractId.SelectedIndex = 0;
                                }
                            }
                        }
                        else
                            contractId.Items.Add(item);
                    }
                }
                // The earlier contract is selected again only if it survived the filter. Otherwise
                // the box keeps the placeholder or no selection.
                if (currContractInfo != null && contractId.Items.Contains(currContractInfo))
                    contractId.SelectedItem = currContractInfo;

            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            AutoMark();
        }

        /// <summary>
        /// Runs on a contract change and on every price-mode change. With a contract, it sets
        /// exchange, contract and the buttons' decimal places, then feeds the stored quote through
        /// QuotaionItems_QuotationChanged so the buttons fill without waiting for the next market
        /// tick.
        /// </summary>
        private void AutoMark()
        {
            var c = contractId.SelectedItem as ContractInfo;
            if (Datas != null)
            {
                if (c != null)
                {
                    // The lock box is enabled only while a real contract is selected, and disabled
                    // for the placeholder.
                    contractLock.Enabled = true;
                    exchange = this.Datas.ExchangeItems[c.ExchangeId];
                    contract = c;
                    buyButton.ContractPriceDecimalPlaces = sellButton.ContractPriceDecimalPlaces = c.PriceDecimalPlaces;
                    QuotaionItems_QuotationChanged(this, new DataEventArgs<QuotationInfo>(Datas.QuotaionItems[c.ExchangeId, c.ContractId]));
                }
                else
                    contractLock.Enabled = false;
                // Raised for the placeholder too, with null data, so other panels can clear their
                // link.
                this.ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(c));
            }
            // Re-posts the hint for whichever of the price or quantity boxes last had focus, using
            // the new contract.
            if (contractChangeEvent != null)
                BeginInvoke(contractChangeEvent, c);
        }

        private void OrderPrice_TextChanged(object sender, EventArgs e)
        {
            // Only typed text is handled. When a mode item is selected, its caption text is left
            // alone.
            if (orderPrice.SelectedItem as ComboBoxValue<PriceType> == null)
            {
                // Clearing price stops the timer and AutoMark from overwriting the typed price on
                // the buttons.
                this.price = null;
                orderPrice.DroppedDown = false;
                double v;
                // Text that does not parse, such as "" or "-", leaves the button prices unchanged.
                // A parsed value is converted to storage units and set on both buttons.
                if (double.TryParse(orderPrice.Text, out v))
                    buyButton.Value = sellButton.Value = StringUtils.DisplayToStorage(v);
            }
        }

        private void orderPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Becomes null when the selection is cleared, which puts the panel in typed-price
            // mode.
            this.price = orderPrice.SelectedItem as ComboBoxValue<PriceType>;
            // Calls AutoMark so the stored quote is fed again for the current contract. The next
            // line then prices the buttons immediately for the new mode.
            contractId_SelectedIndexChanged(sender, e);
            RefleshOrderButtonPrice();
        }

        private void OrderPrice_MouseClick(object sender, EventArgs e)
        {
            // The drop-down opens on click only when the user setting asks for it.
            var set = UserSetData.GetUserSet(Datas.UserId);
            if (set.IsShowFastPriceBox)
                orderPrice.DroppedDown = true;
        }

        private void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            // Without a contract, the price box's limits are reset to the full long range and mark
            // is left as it is. With a contract, mark shows the fuse-limit range and the minimum
            // price step.
            contractChangeEvent = new Action<ContractInfo>((info) =>
            {
                if (info == null)
                {
                    orderPrice.Decimals = 3;
                    orderPrice.MinValue = long.MinValue;
                    orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    var miniV = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    var q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    var msg = new StringBuilder("价格范围：");
                    msg.Append(StringUtils.StorageToDisplay(q.FuseDownLimit));
                    msg.Append(" - ");
                    msg.Append(StringUtils.StorageToDisplay(q.FuseUpLimit));
                    msg.Append("\r\n最小变动价格：");
                    msg.Append( miniV);
                    mark.Text = msg.ToString();
                }
            });
            // Posted rather than run inline, and kept in contractChangeEvent so that AutoMark can
            // run it again when the contract changes.
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }

        private void orderQtt_GotFocus(object sender, EventArgs e)
        {
            // Shows max and min quantity, plus transferable quantities from the position held
            // through this exchange's member id. A long position is listed as sellable, and
            // deposit plus receipt short quantity as buyable. For example, 3 + 2 shows 5.
            contractChangeEvent = new Action<ContractInfo>((info) =>
            {
                if (info != null)
                {
                    var msg = new StringBuilder();
                    msg.Append("最大挂牌数量：");
                    msg.Append(info.MaxQtt);
                    msg.Append("\r\n最小挂牌数量：");
                    msg.Append(info.MinQtt);

                    var brokerId = Datas.MemberInfo[info.ExchangeId];
                    var pos = Datas.PositionItems[brokerId, info.ExchangeId, info.ContractId];
                    if (pos != null)
                    {
                        if (pos.BuyAvlbQtt > 0)
                        {
                            msg.Append("\r\n卖可转让量：");
                            msg.Append(pos.BuyAvlbQtt);
                        }
                        if (pos.SellAvlbQttDpst + pos.SellAvlbQttRcpt > 0)
                        {
                            msg.Append("\r\n买可转让量：");
                            msg.Append(pos.SellAvlbQttDpst + pos.SellAvlbQttRcpt);
                        }
                    }

                    mark.Text = msg.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Checks the typed price against the quote's UpLimit and DownLimit, not the fuse limits.
        /// Text that does not parse, such as a mode caption or empty text, counts as valid.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            var q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            double v;
            if (double.TryParse(orderPrice.Text, out v))
            {
                var p = StringUtils.DisplayToStorage(v);
                if (p > q.UpLimit || p < q.DownLimit)
                    return false;
            }
            return true;
        }

        private void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            var c = contractId.SelectedItem as ContractInfo;
            if (c != null)
            {
                // On an out-of-range price, focus is pulled back, the text is cleared and a line
                // is appended to mark. Clearing the text goes through OrderPrice_TextChanged,
                // which leaves the buttons as they were because "" does not parse.
                if (!CheckPriceValid(c))
                {
                    orderPrice.Focus();
                    orderPrice.Text = string.Empty;
                    mark.AppendText("\r\n价格超出范围");
                }
            }
        }

        /// <summary>
        /// Only runs when quote linkage is enabled in the user settings. The contract is selected
        /// unless locked; a locked panel takes only its own contract's values. The first group of
        /// listed type codes fills a typed price and the second group fills the quantity.
        /// Exceptions are swallowed so a bad item cannot break the click.
        /// </summary>
        private void OnContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            var set = UserSetData.GetUserSet(Datas.UserId);

            if (!set.IsQotationLinkage)
                return;
            
            try
            {
                // The contract is looked up on the local exchange only. Any exception, from this
                // lookup or from the posted handler, is caught and ignored.
                var c = Datas.ContractItems[Datas.LocalExchange.ExchangeId, e.ContractId];
                if (c != null)
                {
                    BeginInvoke(new Action<ContractInfo>(delegate(ContractInfo cInfo)
                    {
                        try
                        {
                            // Unlocked, the clicked contract is selected. Locked, a click on
                            // another contract is dropped.
                            if (!contractLock.Checked)
                                contractId.SelectedItem = cInfo;
                            else if (contractId.SelectedItem != cInfo)
                                return;
                            switch (e.TypeCode)
                            {
                                case 0x100001:
                                case 0x100004:
                                case 0x100008:
                                case 0x100010:
                                case 0x100020:
                                case 0x100040:
                                case 0x100080:
                                case 0x100100:
                                    {
                                        // price is cleared before the item is deselected and the
                                        // text is set. OrderPrice_TextChanged then treats the
                                        // formatted value as a typed price and copies it to both
                                        // buttons.
                                        price = null;
                                        orderPrice.SelectedItem = null;
                                        orderPrice.Text = StringUtils.AsPrice(e.Value,cInfo.PriceDecimalPlaces);
                                        break;
                                    }
                                case 0x200001:
                                case 0x200004:
                                case 0x200008:
                                    // The raw value is written without the MinQtt and MaxQtt
                                    // checks. DoOrderClicked applies those checks.
                                    orderQtt.Text = e.Value.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }), c);

                }
            }
            catch (Exception)
            {
            }
        }

        private void contractLock_CheckedChanged(object sender, EventArgs e)
        {
            // The contract box is disabled only while locked with a real contract selected. The
            // lock box itself is disabled for the placeholder by AutoMark.
            if (contractId.SelectedItem is ContractInfo)
            {
                contractId.Enabled = !(sender as CheckBox).Checked;
            }
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void OnQttUpDown(bool up)
        {
            var info = contractId.SelectedItem as ContractInfo;
            // Steps by the contract's minimum quantity, or by 1 when no contract is selected.
            var delim = info == null ? 1 : info.MinQtt;
            long v;
            // Text that does not parse yields 0, so stepping up from an empty box starts at one
            // step.
            long.TryParse(orderQtt.Text, out v);
            if (up)
                v += delim;
            else
                v -= delim;

            if (v < 0)
                v = 0;
            // With a contract the result is clamped to [MinQtt, MaxQtt], so stepping down never
            // goes below MinQtt. For example, with MinQtt 5 and MaxQtt 100, stepping down from "5"
            // gives 0, which is raised back to 5.
            if (info != null)
            {
                if (v > info.MaxQtt)
                    v = info.MaxQtt;
                if (v < info.MinQtt)
                    v = info.MinQtt;
            }
            // Zero is shown as an empty box. That can happen only when no contract is selected,
            // for example stepping down from "1".
            orderQtt.Text = v == 0 ? string.Empty : v.ToString();
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            this.OnQttUpDown(true);
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            this.OnQttUpDown(false);
        }

        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Up and Down on the quantity box step it by the same path as the two picture
                // boxes.
                case Keys.Up:
                    {
                        this.pictureBox3_Click(sender, e);
                        break;
                    }
                case Keys.Down:
                    {
                        this.pictureBox4_Click(sender, e);
                        break;
                    }

            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(true);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(false);
        }

        private void OnPriceUpDown(bool up)
        {
            var info = contractId.SelectedItem as ContractInfo;
            // Steps by the contract's minimum price change, or by 1 without a contract.
            var delim = info == null ? 1 : info.MinDiffPrice;
            var q = info == null ? null : Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            long v;
            double d;
            // In typed mode the start is the parsed text. When the text is empty, it is the last
            // price, or the base price when the last price is 0. Without a contract and without
            // parseable text there is nothing to step from.
            if (price == null)
            {
                if (double.TryParse(orderPrice.Text, out d))
                    v = StringUtils.DisplayToStorage(d);
                else
                {
                    if (info == null)
                        return;
                    v = q.New;
                    if (v == 0)
                        v = q.BasePrice;
                }
            }
            else
            {
                if (info == null)
                    return;
                // In a mode, the fuse limits start the limit modes. Every other mode starts from
                // the last price, or from the base price when the last price is 0.
                switch (price.Value)
                {
                    case PriceType.HighPrice://-涨停价
                        v = q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice://-跌停价
                        v = q.FuseDownLimit;
                        break;
                    case PriceType.NowPrice://-最新价
                        v = q.New;
                        if (v == 0)
                            v = q.BasePrice;
                        break;
                    case PriceType.OppPrice://-对手价（如果自己是买方，那么报价为“卖一价”，如果自己是卖方，那么报价为“买一价”。）
                    case PriceType.ThisPrice://-挂牌价 （如果自己是买方，那么报价为“买一价”，如果自己是卖方，那么报价为“卖一价”。）
                        v = q.New;
                        if (v == 0)
                            v = q.BasePrice;
                        break;
                    default:
                        v = q.New;
                        if (v == 0)
                            v = q.BasePrice;
                        break;
                }
            }
            // The start value is first aligned with TradingUtils.RoundBy using InitPrice and
            // MinDiffPrice, and then moved one step.
            if (info != null)
                v = TradingUtils.RoundBy(v, info.InitPrice, info.MinDiffPrice);
            if (up)
                v += delim;
            else
                v -= delim;

            // Stepping always switches to typed mode, so later quotes stop moving the price.
            price = null;
            orderPrice.SelectedItem = null;
            if (info == null)
                orderPrice.Text = StringUtils.AsMoney(v);
            else
            {
                // Clamped to the fuse range. For example, with FuseUpLimit 3100, a step of 10 and
                // the HighPrice mode, up gives 3110, which is clamped to 3100.
                if (v > q.FuseUpLimit)
                    v = q.FuseUpLimit;
                if (v < q.FuseDownLimit)
                    v = q.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(v, info.PriceDecimalPlaces);
            }
            // Both buttons are set explicitly, including the no-contract case where the text was
            // formatted as money.
            sellButton.Value = buyButton.Value = v;
        }

        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // These keys reach this handler because the nested ComboBox marks them Handled, so
                // the list selection does not move.
                case Keys.Up:
                    {
                        OnPriceUpDown(true);
                        break;
                    }
                case Keys.Down:
                    {
                        OnPriceUpDown(false);
                        break;
                    }
            }
        }

        private void orderPrice_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private bool CheckQttValid(ContractInfo info)
        {
            long q;
            if (long.TryParse(orderQtt.Text, out q))
            {
                // The quantity must lie within [MinQtt, MaxQtt] and be a whole multiple of MinQtt.
                // With MinQtt 5 and MaxQtt 100: 20 passes, 12 fails as not a multiple, and 105
                // fails as above the maximum. Text that does not parse passes here and is rejected
                // by the caller.
                if (!(q <= info.MaxQtt && q >= info.MinQtt) || q % info.MinQtt != 0)
                    return false;
            }
            return true;
        }

        private void DoOrderClicked(object sender, EventArgs e)
        {
            #region 准备发送
            // Compared in ticks. The time is recorded before validation, so a click that fails
            // validation still blocks another click for MinOrderDelim.
            long currMs = DateTime.Now.Ticks;
            if ((currMs - lastOrderTime) < MinOrderDelim)
                return;
            lastOrderTime = currMs;
            var c = contractId.SelectedItem as ContractInfo;
            // With no contract, the contract list is dropped down for the user and nothing is
            // sent.
            if (c == null)
            {
                contractId.Focus();
                contractId.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }
            if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(c))
            {
                orderQtt.Focus();
                mark.Text = "\r\n挂牌数量超出范围";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }
            else
            {
                // The price sent is the clicked button's own Value, which is exactly what that
                // button displays.
                if (!(sender as FastOrderControlT5.Button).Value.HasValue)
                {
                    mark.Text = "无价格";
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                    return;
                }
            }            
            var v = (sender as FastOrderControlT5.Button).Value.Value;
            var q = long.Parse(orderQtt.Text);
            var brokerId = Datas.MemberInfo[c.ExchangeId];
            var list = new List<OrderInfo>();
            #endregion
            #region 先进行平仓操作
            // Closing comes first. A buy closes short quantity and a sell closes long quantity,
            // today's part first with COMPOSE and then the older part with OFFSET. For example,
            // SellAvlbQttDpst 8 with 3 today and q 10 gives closes of 3 and 5, and leaves 2 to
            // open.
            Position position = Datas.PositionItems[brokerId, c.ExchangeId, c.ContractId];
            if (position != null)
            {
                if (sender == buyButton)
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        if (position.SellAvlbQttDpstToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.SellAvlbQttDpstToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, true, OffsetFlag.CLOSE, OrderType.COMPOSE, true, v, s, string.Empty));
                        }
                        if (position.SellAvlbQttDpst - position.SellAvlbQttDpstToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.SellAvlbQttDpst - position.SellAvlbQttDpstToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, true, OffsetFlag.CLOSE, OrderType.OFFSET, true, v, s, string.Empty));

                        }
                    }
                    else
                    {
                        // The receipt branch uses the receipt quantities and passes false where
                        // the deposit branch passes true.
                        if (position.SellAvlbQttRcptToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.SellAvlbQttRcptToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, true, OffsetFlag.CLOSE, OrderType.COMPOSE, false, v, s, string.Empty));
                        }
                        if (position.SellAvlbQttRcpt - position.SellAvlbQttRcptToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.SellAvlbQttRcpt - position.SellAvlbQttRcptToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, true, OffsetFlag.CLOSE, OrderType.OFFSET, false, v, s, string.Empty));
                        }
                    }
                }
                else
                {
                    // A sell closes long quantity only in deposit mode. With receipt, a sell goes
                    // straight to opening.
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        if (position.BuyAvlbQttToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.BuyAvlbQttToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, false, OffsetFlag.CLOSE, OrderType.COMPOSE, true, v, s, string.Empty));
                        }
                        if (position.BuyAvlbQtt - position.BuyAvlbQttToday > 0 && q > 0)
                        {
                            var s = Math.Min(position.BuyAvlbQtt - position.BuyAvlbQttToday, q);
                            q -= s;
                            list.Add(Sender.CreateOrderRequest(c, brokerId, false, OffsetFlag.CLOSE, OrderType.OFFSET, true, v, s, string.Empty));
                        }
                    }
                }
            }
            #endregion
            #region 再进行开仓操作
            // Any remainder opens a new position. A buy in receipt mode with quantity left over
            // refuses the whole click, so even the close requests already built are not sent.
            if (q > 0)
            {
                if (sender == buyButton)
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        list.Add(Sender.CreateOrderRequest(c, brokerId, true, OffsetFlag.OPEN, OrderType.OFFSET, true, v, q, string.Empty));
                    }
                    else
                    {
                        mark.Text = "仓单订货量不足,不能买仓单";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
                else
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        list.Add(Sender.CreateOrderRequest(c, brokerId, false, OffsetFlag.OPEN, OrderType.OFFSET, true, v, q, string.Empty));
                    }
                    else
                    {
                        list.Add(Sender.CreateOrderRequest(c, brokerId, false, OffsetFlag.OPEN, OrderType.OFFSET, false, v, q, string.Empty));
                    }
                }

            }
            #endregion
            #region  挂牌流程
            // Nothing is sent when no request was built.
            if (list.Count == 0)
                return;
            var exec = true;
            var set = UserSetData.GetUserSet(Datas.UserId);
            // The prompt lists the contract, the price with its unit, then each request's
            // direction, offset type and lots, joined by "、". A return of 1, the second caption
            // "取消", cancels everything.
            if (set.IsCheckOnOrder)
            {
                StringBuilder info = new StringBuilder(string.Format("合同{0}: 以价格{1}{2}", list[0].ContractId, StringUtils.AsPrice(list[0].OrderPrice, c.PriceDecimalPlaces),c.PriceUnitName));

                string itemFormat = " {0}{1} {2}手";

                bool first = true;
                foreach (var item in list)
                {
                    if (first)
                        first = false;
                    else
                        info.Append("、");
                    info.Append(string.Format(itemFormat, item.BuyDirection ? "买入" : "卖出", new OrderTypesT5(item.OffsetFlag, item.OrderType).Text, item.OrderQtt));
                 }

                if (JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), info.ToString(), "询问", MessageBoxIcon.Question, new string[] { "确认", "取消" }, 1) == 1)
                    exec = false;
            }
            if (exec)
            {
                mark.Text = "挂牌发送中...";
                var list2 = new List<int>();
                // Requests are sent one at a time in list order: all closes first, then the open.
                // Each return code is kept, and 0 means accepted.
                foreach (var item in list)
                {
                    list2.Add(Sender.Order(item, null, null));
                }
                // The quantity is cleared after sending unless the user setting keeps it.
                if (!set.IsKeepOrderQtt)
                    orderQtt.Text = string.Empty;
                // mark is rebuilt with one numbered line per request, for example "1. 挂牌发送成功" then
                // "2. <error text>". A fail sound plays for each nonzero code.
                mark.Text = string.Empty;
                int i = 0;
                foreach (var item in list2)
                {
                    if (item != 0)
                    {
                        mark.AppendText(++i + ". " + Resources.GetResultCode(item) + "\r\n");
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                    }
                    else
                        mark.AppendText(++i + ". 挂牌发送成功\r\n");
                }
            }
            #endregion
        }

        /// <summary>
        /// The values are stored in the mode items built by the constructor. The pricing switches
        /// send any value other than the four named cases to the last-price branch.
        /// </summary>
        private enum PriceType
        {
            OppPrice,
            ThisPrice,
            HighPrice,
            LowPrice,
            NowPrice
        }

        /// <summary>
        /// 特殊按钮，有上下两部分文字和值
        /// </summary>
        private class Button : System.Windows.Forms.Button
        {
            private string topText;
            private Font topFont;
            private string bottomText;
            private Font bottomFont;

            /// <summary>
            /// 特殊按钮，有上下两部分文字
            /// </summary>
            public Button()
            {
                // Double buffering keeps the button from flickering, since TopText is repainted on
                // every price change.
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                UpdateStyles();
                // Both fonts start as the control font until TopFont and BottomFont are set.
                topFont = this.Font;
                bottomFont = this.Font;
            }

            /// <summary>
            /// 获取或设置控件上方显示的文字
            /// </summary>
            [DefaultValue(null)]
            public string TopText
            {
                get { return topText; }
                set { topText = value; Refresh(); }
            }

            /// <summary>
            /// 获取控件上方显示的文字使用的字体
            /// </summary>
            public Font TopFont
            {
                get
                {
                    return topFont;
                }
                set
                {
                    topFont = value;
                    Refresh();
                }
            }

            /// <summary>
            /// 获取或设置控件下方显示的文字
            /// </summary>
            [DefaultValue(null)]
            public string BottomText
            {
                get { return bottomText; }
                set { bottomText = value; Refresh(); }
            }

            /// <summary>
            /// 获取或设置控件下方显示的文字使用的字体
            /// </summary>
            public Font BottomFont
            {
                get
                {
                    return bottomFont;
                }
                set
                {
                    bottomFont = value;
                    Refresh();
                }
            }

            /// <summary>
            /// 绘制自定义按钮
            /// </summary>
            /// <param name="pevent"></param>
            protected override void OnPaint(PaintEventArgs pevent)
            {
                // The base button is painted first. TopText is centered in the top third, a line
                // is drawn under it, and BottomText is centered in the lower two thirds. With
                // Height 56, the third is about 18.7 px and the line sits near y 19.7.
                base.OnPaint(pevent);
                var size = pevent.Graphics.MeasureString(TopText, TopFont);

                float f = ClientSize.Height / 3f;

                var rect = new RectangleF((Width - size.Width) / 2, (f - size.Height) / 2 + 2, ClientSize.Width, f);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(TopText, TopFont, brush, rect);

                using (var pen = new Pen(ForeColor)) pevent.Graphics.DrawLine(pen, new PointF(4, f + 1), new PointF(ClientSize.Width - 5, f + 1));

                size = pevent.Graphics.MeasureString(BottomText, BottomFont);

                f = ClientSize.Height / 3f;
                var f2 = 2 * ClientSize.Height / 3f;

                rect = new RectangleF((Width - size.Width) / 2, f + (f2 - size.Height) / 2 + 2, ClientSize.Width, f + f2);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(BottomText, BottomFont, brush, rect);
            }

            /// <summary>
            /// 合同的报价小数位数
            /// </summary>
            public int ContractPriceDecimalPlaces { get; set; }

            private long? value;

            /// <summary>
            /// 获取或设置控件上方显示的数据
            /// </summary>
            [DefaultValue(null)]
            public long? Value
            {
                get
                {
                    return value;
                }
                set
                {
                    long? o = this.value;
                    // The new value is stored at once, so DoOrderClicked reads it even before the
                    // posted text update runs.
                    this.value = value;

                    if (!this.value.HasValue && !o.HasValue && (this.value.HasValue && o.HasValue && this.value.Value == o.Value))
                        return;

                    // The displayed text is updated through BeginInvoke, so Value can be set from
                    // the timer thread. The decimal places are read when the posted delegate runs.
                    BeginInvoke(new MethodInvoker(
                        delegate()
                        {
                            // The value captured at call time is written again and then formatted
                            // with the contract's decimal places.
                            this.TopText = StringUtils.AsPrice(this.value = value, ContractPriceDecimalPlaces);
                        })
                    );
                }
            }
        }

        private class ComboBox : System.Windows.Forms.ComboBox
        {
            /// <summary>
            /// 提供一个允许分辨标价的简易控件
            /// </summary>
            public ComboBox()
            {
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                UpdateStyles();

                // These defaults set up a numeric box with two decimals and negatives allowed.
                // FastOrderControlT5 turns NumberOnly off and back on around its first item
                // selection.
                NumberOnly = true;
                MaxLength = 15;
                DecimalEnabled = true;
                Decimals = 2;
                NegativeEnabled = true;
                MinValue = Double.MinValue;
                MaxValue = Double.MaxValue;
                ImeMode = ImeMode.Disable;
            }

            protected override ImeMode ImeModeBase
            {
                get
                {
                    return base.ImeModeBase;
                }
                // The setter ignores the value it is given and always disables the input method
                // editor, so only direct keystrokes arrive.
                set
                {
                    base.ImeModeBase = ImeMode.Disable;
                }
            }
            /// <summary>
            /// 获取或设置是否允许小数，默认为 true
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许小数")]
            public bool DecimalEnabled { get; set; }

            /// <summary>
            /// 获取或设置小数位数，默认为 2
            /// </summary>
            [DefaultValue(2)]
            [Description("获取或设置小数位数")]
            public int Decimals { get; set; }

            /// <summary>
            /// 获取或设置是否允许负数，默认为 true
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许负数")]
            public bool NegativeEnabled { get; set; }

            /// <summary>
            /// 获取或设置最小值，默认为 Double.MinValue
            /// </summary>
            [DefaultValue(Double.MinValue)]
            public double MinValue { get; set; }

            /// <summary>
            /// 获取或设置最大值，默认为 Double.MaxValue
            /// </summary>
            [DefaultValue(Double.MaxValue)]
            public double MaxValue { get; set; }

            /// <summary>
            /// 获取当前是否是数字输入。如果是，则不是数字的输入将被忽略。
            /// 如果不是，将关闭本地数值校验功能，采用任意方式输入
            /// </summary>
            [DefaultValue(true)]
            public bool NumberOnly { get; set; }

            /// <summary>
            /// 判断是否是允许输入的内容，如果返回值为 false，则进行拦截
            /// </summary>
            /// <param name="c"></param>
            /// <returns></returns>
            private bool AllowedChar(char c)
            {
                switch (c)
                {
                    // A dot is refused when decimals are off, when the text already has one, when
                    // the caret is at 0 before a leading minus, or when the dot would sit next to
                    // a minus.
                    case '.':
                        {
                            if (DecimalEnabled)
                            {
                                if (Text.Contains('.') || Text.StartsWith("-") && SelectionStart == 0 || SelectionStart - 1 >= 0 && Text[SelectionStart - 1] == '-'
                                    || SelectionStart + 1 < Text.Length && Text[SelectionStart + 1] == '-')
                                    return false;
                            }
                            else
                                return false;
                        }
                        break;
                    // A minus is allowed only at the start of text that has none yet.
                    case '-':
                        {
                            if (NegativeEnabled)
                            {
                                if (Text.StartsWith("-"))
                                    return false;
                                if (SelectionStart != 0)
                                    return false;
                            }
                            else
                                return false;
                        }
                        break;
                    default:
                        {
                            // A digit cannot go in front of a leading minus. After the dot, the
                            // fractional part, with the selection removed and the dot counted,
                            // must stay within Decimals. With Decimals 2, "1.2" accepts another
                            // digit because ".2" has length 2, while "1.23" refuses one because
                            // ".23" has length 3.
                            if (char.IsDigit(c))
                            {
                                if (Text.StartsWith("-") && SelectionStart == 0)
                                    return false;
                                var txt = Text.Remove(SelectionStart, SelectionLength);
                                var i = txt.IndexOf('.');
                                if (i > -1 && DecimalEnabled && Decimals >= 0 && SelectionStart > i)
                                {
                                    txt = txt.Substring(i);
                                    if (txt.Length > Decimals)
                                        return false;
                                }
                            }
                            else if (!char.IsControl(c))
                                return false;
                        }
                        break;
                }
                return true;
            }

            /// <summary>
            /// 屏蔽上下键的选择功能
            /// </summary>
            /// <param name="e"></param>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                // Up and Down are marked Handled so the list selection does not change.
                // base.OnKeyDown still raises KeyDown, so the panel can step the price instead.
                e.Handled = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down;
                base.OnKeyDown(e);
            }

            /// <summary>
            /// 当当前是数字输入的时候，屏蔽非数字
            /// </summary>
            /// <param name="e"></param>
            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (!NumberOnly)
                {
                }
                else
                {
                    // Besides the character rules, the text as it would look after the key press
                    // is parsed. A parsed value outside MinValue and MaxValue is refused. With
                    // MaxValue 100, typing 5 after "10" is blocked, and text that does not parse,
                    // such as "-", is allowed.
                    e.Handled = !AllowedChar(e.KeyChar);

                    if (!char.IsControl(e.KeyChar))
                    {
                        string txt = Text;
                        txt = txt.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                        if (!string.IsNullOrEmpty(txt))
                        {
                            double d;
                            if (double.TryParse(txt, out d))
                            {
                                if (d > MaxValue || d < MinValue)
                                    e.Handled = true;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set just before this control rewrites its own Text. The TextChanged raised by that
            /// rewrite is then swallowed once, so subscribers see the raw text but not the
            /// normalized copy.
            /// </summary>
            private bool nodochange = false;
            /// <summary>
            /// 触发事件
            /// </summary>
            /// <param name="e"></param>
            protected override void OnTextChanged(EventArgs e)
            {
                // A picked item's caption is shown as it is.
                if (!NumberOnly || (SelectedIndex != -1 && Text == GetItemText(SelectedItem)))
                {
                    // This branch passes mode captions and free text through without changes.
                    base.OnTextChanged(e);
                }
                else if (nodochange)
                {
                    nodochange = false;
                }
                else
                {
                    base.OnTextChanged(e);

                    string txt = Text;
                    int selIndex = SelectionStart;

                    // A leading dot gets a 0 in front and the caret moves one place right. For
                    // example, ".5" becomes "0.5".
                    if (Text.StartsWith("."))
                    {
                        selIndex = SelectionStart + 1;
                        txt = "0" + Text;
                    }

                    // Empty text and a lone "-" are left as they are, so the user can keep typing.
                    if (DecimalEnabled && !string.IsNullOrEmpty(txt) && !txt.Equals("-"))
                    {
                        var tmp = txt;
                        var i = tmp.IndexOf('.');//小数点位置
                        double v = 0d;
                        // Text that does not parse is cleared. That assignment raises another
                        // TextChanged, which passes straight through because the text is empty.
                        if (!double.TryParse(txt, out v))
                        {
                            Text = string.Empty;
                            return;
                        }
                        // The value is rounded to Decimals. With Decimals 2, "3.456" becomes
                        // "3.46".
                        txt = Math.Round(v, Decimals).ToString("G");
                        // If rounding dropped a dot the user typed, the typed fractional part is
                        // put back, cut to Decimals characters with the dot counted. "12." stays
                        // "12." and "12.0" stays "12.0".
                        if (Decimals > 0 && i != -1)
                        {
                            if (!txt.Contains("."))
                            {
                                tmp = tmp.Substring(i);
                                if (tmp.Length > Decimals)
                                    tmp = tmp.Substring(0, Decimals);
                                txt += tmp;
                            }
                        }
                    }

                    // Text is rewritten only when normalization changed it, and the caret goes
                    // back to the original position, or one further after a leading 0 was added.
                    if (!txt.Equals(Text))
                    {
                        nodochange = true;
                        Text = txt;
                        SelectionStart = selIndex;
                    }
                }
            }
        }
    }
}
