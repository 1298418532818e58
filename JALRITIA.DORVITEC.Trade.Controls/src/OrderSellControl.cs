/*
 * Runs an order-entry panel for selling: it fills the client, goods, contract and delivery-place
 * lists from local data, shows quote-driven prices on its two order buttons, and checks and sends
 * orders. OnActive subscribes to the data and control events and OnInactive removes them, so the
 * handlers only react while the control is active. Quotations for the selected contract are kept
 * in a field and pushed to the buttons by a 200 ms timer through BeginInvoke. Choosing a goods
 * item reloads its contracts. Choosing a contract updates the exchange, the price decimals and the
 * selection events, and reruns whichever hint the price or quantity box set up. DoOrderClicked
 * runs the throttle, the selection checks, the quantity, price and delivery-place checks, and the
 * direction-specific position checks before it builds and sends one request.
 */
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class OrderSellControl : TradeControl
    {
        /// <summary>
        /// The value is in DateTime ticks of 100 ns, so the default 500000 is 50 ms. A click on
        /// either order button that comes sooner than this after the last accepted one is ignored.
        /// </summary>
        [DefaultValue(500000L)]
        [Description("Unit Ticks")]
        public long MinOrderDelim { get; set; } //限制两次挂单时间间隔


        public OrderSellControl()
        {
            // This is set before InitializeComponent so the property matches its DefaultValue
            // attribute before any handler can read it.
            MinOrderDelim = 500000L;
            InitializeComponent();
            // The guarantee box offers exactly two entries, and DEPOSIT is selected by default.
            // DoOrderClicked compares SelectedItem against these same two values.
            depositReceipt.Items.AddRange(new object[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            depositReceipt.SelectedIndex = 0;
            // The price box gets two presets, each pairing a PriceType with its caption. Picking a
            // preset means button prices follow the quote; typing a number means a fixed price.
            orderPrice.Items.AddRange(new object[] { new ComboBoxValue<PriceType>(PriceType.ThisPrice, "挂单价"), new ComboBoxValue<PriceType>(PriceType.NowPrice, "最新价") });
            // NumberOnly is switched off while a preset is selected.
            orderPrice.NumberOnly = false;
            // Setting the index raises orderPrice_SelectedIndexChanged, which records _price and
            // runs the contract-selection path. That path does nothing harmful yet, because there
            // is no contract, quote or hint at this point.
            orderPrice.SelectedIndex = 0;
            orderPrice.NumberOnly = true;
            // The control starts with no preset selected, so the price box is empty and _price
            // ends up null.
            InitOrderPrice();
        }

        private void InitOrderPrice()
        {
            // Clearing the selection raises SelectedIndexChanged again, and _price becomes null.
            orderPrice.SelectedIndex = -1;
        }

        /// <summary>
        /// _exchange and _contract are set by AutoMark from the contract box.
        /// QuotaionItems_QuotationChanged uses them to pick out quotes for the current contract.
        /// </summary>
        private ExchangeInfo _exchange;
        private ContractInfo _contract;
        /// <summary>
        /// Holds the selected price preset, or null when the price was typed or stepped. While it
        /// is null, the timer-driven button updates are skipped.
        /// </summary>
        private ComboBoxValue<PriceType> _price;
        private Dictionary<string, ContractInfo> dicContracts = new Dictionary<string, ContractInfo>(); //防止重复添加
        private GoodsInfo _goods;
        /// <summary>
        /// Keyed by goods id, so a goods item shared by several contracts is added to cmbGoodsId
        /// only once. It is cleared on every OnLocalChanged.
        /// </summary>
        private Dictionary<string, GoodsInfo> dicGoods = new Dictionary<string, GoodsInfo>(); //防止重复添加
        /// <summary>
        /// Holds the last delivery place chosen, which OnLocalChanged reselects after rebuilding
        /// the list.
        /// </summary>
        private string _deliveryPlace;

        /// <summary>
        /// Every subscription added here has a matching removal in OnInactive. A handler added here
        /// but not removed there keeps reacting after the control is deactivated.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            UserSetData.GetUserSet(Datas.UserId);
            Datas.OrderItems.OrderResponsed += OnOrderResponsed;
            Datas.OrderItems.CancelResponsed += OnCancelResponsed;
            Datas.LocalChanged += OnLocalChanged;
            ControlEvents.PositionRowClicked += OnPositionRowClicked;
            UserContractData.UserContractChanged += OnUserContractChanged;
            Datas.QuotaionItems.QuotationChanged += QuotaionItems_QuotationChanged;
            ControlEvents.ContractQuotationItemClicked += OnContractQuotationItemClicked;
            ControlEvents.QuotationRowClicked += ControlEvents_QuotationRowClicked;
        }

        /// <summary>
        /// Removes the same nine handlers that OnActive added.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            ControlEvents.QuotationRowClicked -= ControlEvents_QuotationRowClicked; 
            ControlEvents.ContractQuotationItemClicked -= OnContractQuotationItemClicked;
            Datas.QuotaionItems.QuotationChanged -= QuotaionItems_QuotationChanged;
            UserContractData.UserContractChanged -= OnUserContractChanged;
            ControlEvents.PositionRowClicked -= OnPositionRowClicked;
            Datas.LocalChanged -= OnLocalChanged;
            Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
            Datas.OrderItems.CancelResponsed -= OnCancelResponsed;
        }

        /// <summary>
        /// Builds one numbered line per response, then sets it on the mark box through BeginInvoke
        /// so the update runs on the UI thread. For example, one success followed by one failure
        /// gives "1. 挂单成功.[id]" and "2. 挂单失败：&lt;reason&gt;".
        /// </summary>
        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                var info = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (info.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    sb.Append("挂单成功.[" + info.OrderId + "]");
                    // A sound plays for each response, so a batch of three successes plays the
                    // success sound three times.
                    SoundData.Get(this.Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    sb.Append("挂单失败：" + Resources.GetResultCode(info.ResultCode));
                    SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                }
                sb.AppendLine();
            }
            // The text replaces the mark box content; it is not appended.
            mark.BeginInvoke(new Action<string>(s => mark.Text = s), sb.ToString());
        }

        /// <summary>
        /// Uses the same numbered format as order responses, but for cancel results, and plays no
        /// sounds.
        /// </summary>
        private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                var info = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (info.ResultCode == (int)ResultCode.NO_ERROR) sb.Append("撤销指令发送成功.[" + info.OrderId + "]");
                else sb.Append("挂单失败：" + Resources.GetResultCode(info.ResultCode));
                sb.AppendLine();
            }
            mark.BeginInvoke(new Action<string>(s => mark.Text = s), sb.ToString());
        }

        /// <summary>
        /// Created lazily by InitQuotationTimer the first time a matching quote arrives.
        /// </summary>
        private System.Timers.Timer refleshQuotationTimer;
        private bool IsQuotationTimerInited = false;
        /// <summary>
        /// refleshQuotationInfo holds the latest quote received for the selected contract.
        /// nowRefleshQuotation holds the one last pushed to the buttons by the timer.
        /// </summary>
        private QuotationInfo refleshQuotationInfo;
        private QuotationInfo nowRefleshQuotation;

        /// <summary>
        /// Only quotes for the current exchange and contract are stored, and only while a price
        /// preset is selected. With a typed price, quotes do not touch the stored quote or the
        /// buttons.
        /// </summary>
        private void QuotaionItems_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            if (e.Data == null) return;
            if (_exchange != null && _contract != null && _exchange.ExchangeId.Equals(e.Data.ExchangeId) && _contract.ContractId.Equals(e.Data.ContractId) && _price != null)
            {
                refleshQuotationInfo = e.Data;
                if (!IsQuotationTimerInited) InitQuotationTimer();
            }
        }

        /// <summary>
        /// Compares the depth levels pairwise on their first two entries. It expects l2 to have at
        /// least as many levels as l1; the QuotationInfo overload below checks the lengths first.
        /// </summary>
        private static bool Equals(long[][] l1, long[][] l2)
        {
            for (int i = 0; i < l1.Length; i++)
            {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1]) return false;
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal, and one null against a non-null is unequal. Otherwise the scalar
        /// fields and depth lengths are compared first, and the depth arrays are walked only if
        /// those all match.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            bool result = false;
            if (q1 == null && q2 != null) result = false;
            else if (q1 != null && q2 == null) result = false;
            else if (q1 == null && q2 == null) result = true;
            else
            {
                result = q1.ExchangeId.Equals(q2.ExchangeId)
                    && q1.ContractId.Equals(q2.ContractId)
                    && q1.Buy.Length == q2.Buy.Length
                    && q1.Sell.Length == q2.Sell.Length
                    && q1.New == q2.New
                    && q1.Qtt == q2.Qtt
                    && q1.Volume == q2.Volume
                    && q1.Position == q2.Position;
                if (result) result = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            }
            return result;
        }

        /// <summary>
        /// Any earlier timer is disposed first, so only one timer fires at a time. Its Elapsed
        /// event runs on a thread-pool thread, which is why the handler posts to the UI thread.
        /// </summary>
        private void InitQuotationTimer()
        {
            DisposeQuotationTimer();
            refleshQuotationTimer = new System.Timers.Timer();
            refleshQuotationTimer.Interval = 200;
            refleshQuotationTimer.Elapsed += refleshQuotationTimer_Elapsed;
            refleshQuotationTimer.Start();
            IsQuotationTimerInited = true;
        }

        /// <summary>
        /// Resets IsQuotationTimerInited so the next matching quote starts a fresh timer.
        /// </summary>
        private void DisposeQuotationTimer()
        {
            if (refleshQuotationTimer != null)
            {
                refleshQuotationTimer.Elapsed -= refleshQuotationTimer_Elapsed;
                refleshQuotationTimer.Stop();
                refleshQuotationTimer.Dispose();
                IsQuotationTimerInited = false;
            }
        }

        /// <summary>
        /// Needs a created handle because BeginInvoke needs one. object.Equals is called here
        /// rather than the static Equals(QuotationInfo, QuotationInfo) above, so the push depends
        /// on QuotationInfo's own Equals.
        /// </summary>
        private void refleshQuotationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (refleshQuotationInfo != null && this.IsHandleCreated)
            {
                if (!object.Equals(refleshQuotationInfo, nowRefleshQuotation))
                {
                    nowRefleshQuotation = refleshQuotationInfo;
                    if (nowRefleshQuotation != null)
                    {
                        // The quote is passed as an argument, so the UI-thread code uses the quote
                        // captured at this tick even if a newer one arrives before it runs.
                        this.BeginInvoke(new Action<QuotationInfo>(q =>
                            {
                                if (_price != null)
                                {
                                    // OppPrice shows the best sell on the buy button and the best
                                    // buy on the sell button; ThisPrice does the reverse. A zero
                                    // level becomes null, which blanks the button and makes
                                    // DoOrderClicked answer "无价格". For example, with ThisPrice,
                                    // Buy[0][0]=0 and Sell[0][0]=12345, the buy button gets null
                                    // and the sell button gets 12345.
                                    switch (_price.Value)
                                    {
                                        case PriceType.OppPrice: buyButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null; sellButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null; break;
                                        case PriceType.ThisPrice: buyButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null; sellButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null; break;
                                        // HighPrice and LowPrice put the same fuse limit on both
                                        // buttons. The default case, which covers NowPrice, uses
                                        // the last price, or null when the last price is 0.
                                        case PriceType.HighPrice: sellButton.Value = buyButton.Value = q.FuseUpLimit; break;
                                        case PriceType.LowPrice: sellButton.Value = buyButton.Value = q.FuseDownLimit; break;
                                        default: sellButton.Value = buyButton.Value = q.New != 0 ? q.New : (long?)null; break;
                                    }
                                }
                            }), nowRefleshQuotation);
                    }
                }
            }
        }

        /// <summary>
        /// A synchronous version of the timer's mapping, for immediate use on the UI thread after a
        /// preset changes. It requires that the timer has pushed at least one quote, then reads the
        /// latest stored quote.
        /// </summary>
        private void RefleshOrderButtonPrice()
        {
            if(_price !=null && nowRefleshQuotation != null)
            {
                QuotationInfo q = refleshQuotationInfo;
                switch (_price.Value)
                {
                    case PriceType.OppPrice: buyButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null; sellButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null; break;
                    case PriceType.ThisPrice: buyButton.Value = q.Buy[0][0] != 0 ? q.Buy[0][0] : (long?)null; sellButton.Value = q.Sell[0][0] != 0 ? q.Sell[0][0] : (long?)null; break;
                    case PriceType.HighPrice: sellButton.Value = buyButton.Value = q.FuseUpLimit; break;
                    case PriceType.LowPrice: sellButton.Value = buyButton.Value = q.FuseDownLimit; break;
                    default: sellButton.Value = buyButton.Value = q.New != 0 ? q.New : (long?)null; break;
                }
            }
        }

        /// <summary>
        /// Follows a clicked quotation row only while the contract lock is off. Setting the goods
        /// first makes cmbGoodsId_SelectedIndexChanged reload the contract list, so the contract
        /// can then be found in it.
        /// </summary>
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            if (!contractLock.Checked)
            {
                if (e.Data == null)
                {
                    // A null row resets both boxes to their placeholder entries at index 0.
                    cmbGoodsId.SelectedIndex = 0;
                    cmbContractId.SelectedIndex = 0;
                }
                else
                {
                    cmbGoodsId.SelectedItem = Datas.GoodsItems[e.Data.GoodsId];
                    cmbContractId.SelectedItem = e.Data;
                }
            }
        }

        private void OnPositionRowClicked(object sender, PositionClickEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the client, goods and delivery-place lists, each through BeginInvoke on the UI
        /// thread. The dictionaries are cleared right away, while the goods lambda refills dicGoods
        /// later, when it runs.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The client box holds at most the single id from the new parameters; a null id leaves
            // it empty.
            cmbClientId.BeginInvoke(new Action<string>(id =>
            {
                cmbClientId.Items.Clear();
                if (id != null)
                {
                    cmbClientId.Items.Add(id);
                    cmbClientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            dicContracts.Clear();
            dicGoods.Clear(); //防止重复添加
            List<string> lst = new List<string>(UserContractData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            // The array is wrapped in object[] so BeginInvoke passes it as one argument instead of
            // spreading its elements as separate arguments.
            cmbGoodsId.BeginInvoke(new Action<ContractInfo[]>(o =>
            {
                cmbGoodsId.Items.Clear();
                cmbGoodsId.Items.Add("请选择品种");
                if (o != null)
                {
                    foreach (var contract in o)
                    {
                        var goods = Datas.GoodsItems[contract.GoodsId];
                        if (goods != null && !dicGoods.ContainsKey(goods.GoodsId))
                        {
                            // Goods listed in TradeConfig.GoodsHide are skipped, unless the
                            // member's bank is BANK_PF.
                            if (Datas.MemberInfo.BankId != DORVITEC.Trade.Datas.BANK_PF && DORVITEC.Trade.Datas.TradeConfig.GoodsHide.Contains(goods.GoodsId))
                            {
                                continue;
                            }
                            dicGoods[goods.GoodsId] = goods;
                            cmbGoodsId.Items.Add(goods);
                        }
                    }
                }
                // The goods chosen before is reselected if it is still offered; otherwise the
                // placeholder at index 0 is selected. Either way, the goods handler runs and
                // reloads the contracts.
                if (_goods == null) cmbGoodsId.SelectedIndex = 0;
                else
                {
                    GoodsInfo goods;
                    if (dicGoods.TryGetValue(_goods.GoodsId, out goods)) cmbGoodsId.SelectedItem = goods;
                    else { cmbGoodsId.SelectedIndex = 0; }
                }
            }), new object[] { e.Data.Contracts });
            cmbDeliveryPlace.BeginInvoke(new Action<List<string>>(ids =>
            {
                cmbDeliveryPlace.Items.Clear();
                cmbDeliveryPlace.Items.Add("请选择意向交割地");
                cmbDeliveryPlace.Items.AddRange(ids.ToArray());
                // Without a remembered place, index 1 is chosen, which is the first real place
                // after the placeholder.
                if (!string.IsNullOrEmpty(_deliveryPlace)) cmbDeliveryPlace.SelectedItem = _deliveryPlace;
                else cmbDeliveryPlace.SelectedIndex = 1;
            }), DataUtils.DeliveryPlace);
        }

        /// <summary>
        /// When the user's contract list changes, the contracts for the current goods are reloaded
        /// so the filter in LoadGoodsContracts picks up the new list.
        /// </summary>
        private void OnUserContractChanged(object sender, DataEventArgs<string[]> e)
        {
            LoadGoodsContracts(_goods);
        }

        /// <summary>
        /// Holds the hint set up by the last focused input, the price range or the quantity limits.
        /// AutoMark reposts it whenever the contract changes.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent;

        /// <summary>
        /// Holds the index of the last contract that passed the risk statement, and is used to undo
        /// a rejected selection.
        /// </summary>
        private int _lastContractIndex = 0;
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            ContractInfo info = cmbContractId.SelectedItem as ContractInfo;
            // The placeholder, where info is null, is always accepted. A real contract must pass
            // RiskStatement against Datas.RiskStatemenetChecker.
            if (info == null || info.RiskStatement(Datas.RiskStatemenetChecker))
            {
                _lastContractIndex = cmbContractId.SelectedIndex;
                AutoMark();
                AutoFireGoodsContract();
            }
            else if (cmbContractId.Items.Count > _lastContractIndex)
            {
                // Reverting raises this handler again with the earlier item. The bounds check
                // guards against a list that has shrunk since that index was stored.
                cmbContractId.SelectedIndex = _lastContractIndex;
            }
        }

        /// <summary>
        /// Records the chosen contract and, when data is loaded, its exchange and price decimals.
        /// It feeds the current quote through the quotation handler so the buttons and the timer
        /// start tracking it. The lock can only be used with a real contract, and ContractSelected
        /// fires even for the placeholder.
        /// </summary>
        private void AutoMark()
        {
            ContractInfo info = cmbContractId.SelectedItem as ContractInfo;
            _contract = info;
            if (Datas != null)
            {
                if (info != null)
                {
                    contractLock.Enabled = true;
                    _exchange = Datas.ExchangeItems[info.ExchangeId];
                    buyButton.ContractPriceDecimalPlaces = sellButton.ContractPriceDecimalPlaces = info.PriceDecimalPlaces;
                    // Reuses the quotation event path, so the quote is stored and the timer
                    // started exactly as for a live update. This happens only when a preset is
                    // selected.
                    QuotaionItems_QuotationChanged(this, new DataEventArgs<QuotationInfo>(Datas.QuotaionItems[info.ExchangeId, info.ContractId]));
                }
                else contractLock.Enabled = false;
                ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(info));
            }
            // Runs whichever focus hint was set up last (price range or quantity) for the new
            // contract. It is posted to the UI thread and runs asynchronously.
            if (contractChangeEvent != null)
                this.BeginInvoke(contractChangeEvent, info);
        }

        /// <summary>
        /// Raised after both goods and contract changes, with the current _goods and _contract.
        /// </summary>
        private void AutoFireGoodsContract()
        {
            if (ControlEvents != null)
            {
                ControlEvents.FireGoodsContractSelected(this, new DataEventArgs<GoodsInfo, ContractInfo>(_goods, _contract));
            }
        }

        /// <summary>
        /// Applies only when no preset is selected, so the typed text is the order price. A
        /// parsable value is converted to storage units and set on both buttons. Text that does not
        /// parse, such as "" or "-", leaves the button prices unchanged.
        /// </summary>
        private void OrderPrice_TextChanged(object sender, EventArgs e)
        {
            if (orderPrice.SelectedItem as ComboBoxValue<PriceType> == null)
            {
                // Clearing _price stops quote updates from overwriting the typed price on the
                // buttons.
                _price = null;
                orderPrice.DroppedDown = false;
                double value;
                if (double.TryParse(orderPrice.Text, out value))
                {
                    sellButton.Value = buyButton.Value = StringUtils.DisplayToStorage(value);
                }
            }
        }

        /// <summary>
        /// Picking a preset reruns the contract path (AutoMark), which re-feeds the current quote.
        /// It then sets the buttons at once instead of waiting for the next timer tick.
        /// </summary>
        private void orderPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            _price = orderPrice.SelectedItem as ComboBoxValue<PriceType>;
            contractId_SelectedIndexChanged(sender, e);
            RefleshOrderButtonPrice();
        }

        /// <summary>
        /// Opens the preset drop-down on click only when the user setting IsShowFastPriceBox is on.
        /// </summary>
        private void OrderPrice_MouseClick(object sender, EventArgs e)
        {
            UserSet us = UserSetData.GetUserSet(Datas.UserId);
            if (us.IsShowFastPriceBox) orderPrice.DroppedDown = true;
        }

        /// <summary>
        /// While the price box has focus, the contract-change hint shows the fuse price range and
        /// the minimum price step in the mark box. With no contract, the price box is widened to
        /// the long range with 3 decimals. The hint runs once now and again on every later contract
        /// change.
        /// </summary>
        private void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = new Action<ContractInfo>(info =>
            {
                if (info == null)
                {
                    orderPrice.Decimals = 3;
                    orderPrice.MinValue = long.MinValue;
                    orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    double minDiffPrice = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    QuotationInfo quotation = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    
                    StringBuilder sb = new StringBuilder("价格范围：");
                    sb.Append(StringUtils.StorageToDisplay(quotation.FuseDownLimit));
                    sb.Append(" - ");
                    sb.Append(StringUtils.StorageToDisplay(quotation.FuseUpLimit));
                    sb.Append("\r\n最小变动价格：");
                    sb.Append(minDiffPrice);
                    mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(contractChangeEvent, cmbContractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Sets the quantity hint: the quantity the available fund can cover at the typed price,
        /// plus the contract's maximum and minimum order quantity. No hint is shown until the price
        /// box holds a parsable number.
        /// </summary>
        private void orderQtt_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = new Action<ContractInfo>(info =>
            {
                double dPrice;
                if (info != null && double.TryParse(orderPrice.Text, out dPrice))
                {
                    StringBuilder sb = new StringBuilder();
                    AccountInfo accountInfo = Datas.AccountItems[info.ExchangeInfo.CurId];
                    long price = StringUtils.DisplayToStorage(dPrice);
                    // The affordable lot count is found by dividing the available fund by the
                    // deposit for one MinQtt lot, then scaling back up by MinQtt. The result is
                    // stored in a long, so the division is whole-number. For example, a fund of
                    // 100000, a deposit of 3000 per lot and MinQtt 10 give 33 lots, or 330.
                    long maxQtt = accountInfo.AvlbFund / TradingUtils.Deposit(price, info.MinQtt, info.DepositRate.Buy, info.DepositRate.BuyRatio, info.ExchangeRate) * info.MinQtt;
                    sb.Append("可订立数量：");
                    sb.Append(maxQtt);
                    sb.Append("\r\n最大挂单数量：");
                    sb.Append(info.MaxQtt);
                    sb.Append("\r\n最小挂单数量：");
                    sb.Append(info.MinQtt);
                    mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(contractChangeEvent, cmbContractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Compares the typed price, converted to storage units, against the quote's UpLimit and
        /// DownLimit. Text that does not parse counts as valid here.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            QuotationInfo quotation = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            double price;
            if (double.TryParse(orderPrice.Text, out price))
            {
                long lPrice = StringUtils.DisplayToStorage(price);
                if (lPrice > quotation.UpLimit || lPrice < quotation.DownLimit)return false ;
            }
            return true;
        }

        /// <summary>
        /// Leaving the price box with an out-of-range price puts focus back, clears the text and
        /// appends a warning to the hint already shown.
        /// </summary>
        private void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            var contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract != null)
            {
                if(!CheckPriceValid(contract))
                {
                    orderPrice.Focus();
                    orderPrice.Text = string.Empty;
                    mark.AppendText("\r\n价格超出范围");
                }
            }
        }

        //行情选中合约
        private void OnContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            // Acts only when the user setting IsQotationLinkage is on. The contract is looked up
            // in the local exchange by the clicked id.
            UserSet us = UserSetData.GetUserSet(Datas.UserId);
            if (!us.IsQotationLinkage) return;
            try
            {
                ContractInfo info = Datas.ContractItems[Datas.LocalExchange.ExchangeId, e.ContractId];
                if (info != null)
                {
                    this.BeginInvoke(new Action<ContractInfo>(c =>
                        {
                            try
                            {
                                // With the lock on, the contract stays as it is, but the clicked
                                // price or quantity is still copied into the inputs.
                                if (!contractLock.Checked) cmbContractId.SelectedItem = c;
                                switch (e.TypeCode)
                                {
                                    // These type codes copy the clicked value into the price box
                                    // as a typed price. The preset is cleared first, so the text
                                    // counts as a typed price.
                                    case 0x100001:
                                    case 0x100004:
                                    case 0x100008:
                                    case 0x100010:
                                    case 0x100020:
                                    case 0x100040:
                                    case 0x100080:
                                    case 0x100100:
                                        {
                                            _price = null;
                                            orderPrice.SelectedItem = null;
                                            orderPrice.Text = StringUtils.AsPrice(e.Value, c.PriceDecimalPlaces);
                                        }; break;
                                    // These type codes copy the clicked value into the quantity
                                    // box.
                                    case 0x200001:
                                    case 0x200004:
                                    case 0x200008: orderQtt.Text = e.Value.ToString(); break;
                                    default: break;
                                }
                            }
                            catch (Exception) { }

                        }), info);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Checking the lock disables the contract box only when a real contract is selected.
        /// Unchecking it re-enables the box.
        /// </summary>
        private void contractLock_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbContractId.SelectedItem as ContractInfo != null) cmbContractId.Enabled = !(sender as CheckBox).Checked;
        }

 
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Steps the quantity by the contract's MinQtt, or by 1 with no contract, then clamps it to
        /// 0 and to the contract's range. For example, with MinQtt 10 and MaxQtt 100, stepping up
        /// from 95 gives 100, and stepping down from an empty box gives 10, because -10 becomes 0
        /// and is then raised to MinQtt.
        /// </summary>
        private void OnQttUpDown(bool up)
        {
            var contractInfo = cmbContractId.SelectedItem as ContractInfo;
            long basis = contractInfo == null ? 1L : contractInfo.MinQtt;
            long qtt;
            // Text that does not parse leaves qtt at 0, so stepping starts from zero.
            long.TryParse(orderQtt.Text, out qtt);
            if (up) qtt += basis;
            else qtt -= basis;
            if (qtt < 0L) qtt = 0L;
            if (contractInfo != null)
            {
                if (qtt > contractInfo.MaxQtt) qtt = contractInfo.MaxQtt;
                if (qtt < contractInfo.MinQtt) qtt = contractInfo.MinQtt;
            }
            // Zero is shown as an empty box, not as "0".
            orderQtt.Text = qtt == 0L ? string.Empty : qtt.ToString();
        }

        /// <summary>
        /// pictureBox3 and pictureBox4 are the quantity up and down arrows; pictureBox1 and
        /// pictureBox2 below step the price.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            OnQttUpDown(true);
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            OnQttUpDown(false);
        }

        /// <summary>
        /// The Up and Down keys step the quantity the same way the arrows do.
        /// </summary>
        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: pictureBox3_Click(sender, e); break;
                case Keys.Down: pictureBox4_Click(sender, e); break;
                default: break;
            }
        }

        private void OrderQtt_MouseWheel(object sender, MouseEventArgs e)
        {
            OnQttUpDown(e.Delta > 0);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(true);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            OnPriceUpDown(false);
        }

        /// <summary>
        /// Works out a base price and moves it one step, MinDiffPrice for a contract or 1 without
        /// one. The result becomes the typed price on the box and on both buttons, and any preset
        /// is dropped.
        /// </summary>
        private void OnPriceUpDown(bool up)
        {
            var contractInfo = cmbContractId.SelectedItem as ContractInfo;
            long basis = contractInfo == null ? 1L : contractInfo.MinDiffPrice;
            QuotationInfo quotation = contractInfo == null ? null : Datas.QuotaionItems[contractInfo.ExchangeId, contractInfo.ContractId];
            long basePrice;
            double price;
            // With no preset, the typed price is used. If nothing parses, the base is the last
            // price, or BasePrice when the last price is 0. Without a contract there is nothing to
            // fall back on, so the method returns.
            if (_price == null)
            {
                if (double.TryParse(orderPrice.Text, out price)) basePrice = StringUtils.DisplayToStorage(price);
                else
                {
                    if (contractInfo == null) return;
                    basePrice = quotation.New;
                    if (basePrice == 0) basePrice = quotation.BasePrice;
                }
            }
            else
            {
                if (contractInfo == null) return;
                // HighPrice and LowPrice start from the fuse limits. Every other preset starts
                // from the last price, falling back to BasePrice when the last price is 0.
                switch (_price.Value)
                {
                    case PriceType.HighPrice: basePrice = quotation.FuseUpLimit; break;
                    case PriceType.LowPrice: basePrice = quotation.FuseDownLimit; break;
                    case PriceType.NowPrice:
                        basePrice = quotation.New;
                        if (basePrice == 0) basePrice = quotation.BasePrice;
                        break;
                    case PriceType.OppPrice:
                    case PriceType.ThisPrice:
                        basePrice = quotation.New;
                        if (basePrice == 0) basePrice = quotation.BasePrice;
                        break;
                    default:
                        basePrice = quotation.New;
                        if (basePrice == 0) basePrice = quotation.BasePrice;
                        break;
                }
            }
            // Snaps the base price to the contract's price grid, defined by InitPrice and
            // MinDiffPrice, before stepping, so the result stays on a valid tick.
            if (contractInfo != null) basePrice = TradingUtils.RoundBy(basePrice, contractInfo.InitPrice, contractInfo.MinDiffPrice);
            if (up) basePrice += basis;
            else basePrice -= basis;
            _price = null;
            // The preset is cleared before the text is set, so OrderPrice_TextChanged treats the
            // new text as a typed price.
            orderPrice.SelectedItem = null;
            if (contractInfo == null) orderPrice.Text = StringUtils.AsMoney(basePrice);
            else
            {
                // With a contract, the stepped price is clamped to the fuse limits.
                if (basePrice > quotation.FuseUpLimit) basePrice = quotation.FuseUpLimit;
                if (basePrice < quotation.FuseDownLimit) basePrice = quotation.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(basePrice, contractInfo.PriceDecimalPlaces);
            }
            // The exact storage value is written to the buttons last, after the TextChanged
            // handler has set them from the formatted text.
            sellButton.Value = buyButton.Value = basePrice;
        }

        /// <summary>
        /// The Up and Down keys step the price one tick; this matches the custom combo box, which
        /// marks those keys handled.
        /// </summary>
        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: OnPriceUpDown(true); break;
                case Keys.Down: OnPriceUpDown(false); break;
                default: break;
            }
        }

        private void orderPrice_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void OrderPrice_MouseWheel(object sender, MouseEventArgs e)
        {
            OnPriceUpDown(e.Delta > 0);
        }

        /// <summary>
        /// A quantity is valid when it is within MinQtt..MaxQtt and is a multiple of MinQtt. For
        /// example, with MinQtt 10, 25 fails and 30 passes. Text that does not parse returns true,
        /// so callers check parsing separately.
        /// </summary>
        private bool CheckQttValid(ContractInfo info)
        {
            long qtt;
            if (long.TryParse(orderQtt.Text, out qtt))
            {
                if (qtt > info.MaxQtt || qtt < info.MinQtt || qtt % info.MinQtt != 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same throttle and selection checks as the start of DoOrderClicked and returns
        /// the goods and contract through ref. It shares lastOrderTime, so calling it uses up the
        /// throttle window.
        /// </summary>
        private bool OrderPrepare(ref GoodsInfo goods, ref ContractInfo contract)
        {
            long tick = DateTime.Now.Ticks;
            if (tick - lastOrderTime < MinOrderDelim) return false;
            lastOrderTime = tick;
            goods = cmbGoodsId.SelectedItem as GoodsInfo;
            if (goods == null)
            {
                cmbGoodsId.DroppedDown = true;
                mark.Text = "请选择品种！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return false;
            }
            contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                cmbContractId.DroppedDown = true;
                mark.Text = "请选择购销计划！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return false;
            }
            if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                mark.Text = "挂单数量超出范围！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ticks of the last accepted order click, compared with MinOrderDelim.
        /// </summary>
        private long lastOrderTime = 0L; //上次挂单的时间
        /// <summary>
        /// Handles both order buttons. buyButton sends a buy-direction OFFSET order of type CHANGE,
        /// and sellButton sends a sell OPEN order of type NORMAL. The first failed check writes its
        /// reason to the mark box and stops.
        /// </summary>
        private void DoOrderClicked(object sender, EventArgs e)
        {
            long tick = DateTime.Now.Ticks;
            if (tick - lastOrderTime < MinOrderDelim) return;
            lastOrderTime = tick;

            GoodsInfo goods = cmbGoodsId.SelectedItem as GoodsInfo;
            if (goods == null)
            {
                cmbGoodsId.DroppedDown = true;
                mark.Text = "请选择品种！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            ContractInfo contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                cmbContractId.DroppedDown = true;
                mark.Text = "请选择购销计划！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                mark.Text = "挂单数量超出范围！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            // The button's Value is the order price. It is null when the quote had no price for
            // the chosen preset.
            if (!(sender as Button).Value.HasValue)
            {
                mark.Text = "无价格！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            string deliveryPlace = string.Empty;
            // Index 0 is the placeholder entry, so a real place must be picked.
            if (cmbDeliveryPlace.SelectedIndex <= 0 || string.IsNullOrEmpty(deliveryPlace = cmbDeliveryPlace.SelectedItem as string))
            {
                cmbDeliveryPlace.DroppedDown = true;
                mark.Text = "请选择意向交割地！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            long price = (sender as Button).Value.Value;
            long qtt = long.Parse(orderQtt.Text);

            // The trade code for this contract's exchange keys both the position and the order
            // lookups.
            string tradeCode = Datas.MemberInfo[contract.ExchangeId];

            //方向可变更数量验证
            if (sender == buyButton)
            {
                // A change order needs enough sell-side spot quantity in the position for the
                // chosen guarantee type, deposit or receipt. With no position, the order is
                // refused and 0 is shown as the quantity that can be changed.
                var pos = Datas.PositionItems[tradeCode, contract.ExchangeId, contract.ContractId];
                if (pos == null || depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT && pos.SellSpotAvlbQttDpst < qtt ||
                    depositReceipt.SelectedItem == DepositReceiptType.RECEIPT && pos.SellSpotAvlbQttRcpt < qtt)
                {
                    mark.Text = "约定单可变更数量不足, 可变更数量: " + (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT ? pos == null ? 0 : pos.SellSpotAvlbQttDpst : pos == null ? 0 : pos.SellSpotAvlbQttRcpt);
                    return;
                }
            }

            if (sender == buyButton)
            {
                // When the member has no automatic spot setting, three checks follow. A pending
                // opposite-direction order for the contract blocks the order. Opposite net
                // quantity above what is available after T+5 also blocks it. Finally, the price
                // may not cross the best opposite quote.
                if (!Datas.MemberInfo.IsAutoSpot) //不自动配
                {
                    bool flag = true;
                    // Look walks the orders for this trade code, and the callback clears flag on
                    // the first pending sell order for the same contract.
                    Datas.OrderItems.Look(tradeCode, infos =>
                        {
                            foreach (var item in infos)
                            {
                                if ((item.State == OrderState.WAITING_REPORT || item.State == OrderState.REQUEST_SENDED)
                                    && item.ExchangeId == contract.ExchangeId
                                    && item.ContractId == contract.ContractId
                                    && item.BuyDirection == false)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        });
                    if (!flag)
                    {
                        mark.Text = "有T+5日内反方向挂单，不能买入挂单！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    var pos = Datas.PositionItems[tradeCode, contract.ExchangeId, contract.ContractId];
                    if (pos != null)
                    {
                        if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        {
                            if (pos.SellNetQttDpst > pos.SellAvlbQttT5Dpst) flag = false;
                        }
                        else
                        {
                            if (pos.SellNetQttRcpt > pos.SellAvlbQttT5Rcpt) flag = false;
                        }
                    }
                    if (!flag)
                    {
                        mark.Text = "有T+5日内反方向提单，不能买入挂单！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    // A buy-direction price must stay below the best sell when one exists. For
                    // example, with a best sell of 1000, a price of 1000 is refused and 999
                    // passes; a best sell of 0 skips the check.
                    if (Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0] != 0
                        && price >= Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0]) //'检查买入价格大于等于最新售卖价
                    {
                        mark.Text = "采购价格超出范围！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }
            if (sender == sellButton)
            {
                if (!Datas.MemberInfo.IsAutoSpot) //不自动配
                {
                    bool flag = true;
                    // Same scan as above, for pending buy-direction orders.
                    Datas.OrderItems.Look(tradeCode, infos =>
                    {
                        foreach (var item in infos)
                        {
                            if ((item.State == OrderState.WAITING_REPORT || item.State == OrderState.REQUEST_SENDED)
                                && item.ExchangeId == contract.ExchangeId
                                && item.ContractId == contract.ContractId
                                && item.BuyDirection == true)
                            {
                                flag = false;
                                break;
                            }
                        }
                    });
                    if (!flag)
                    {
                        mark.Text = "有T+5日内反方向挂单，不能卖出挂单！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    var pos = Datas.PositionItems[tradeCode, contract.ExchangeId, contract.ContractId];
                    if (pos != null)
                    {
                        // Unlike the buy side, the sell side compares one net quantity with no
                        // split into deposit and receipt.
                        if (pos.BuyNetQtt > pos.BuyAvlbQttT5) flag = false;
                    }
                    if (!flag)
                    {
                        mark.Text = "有T+5日内反方向提单，不能卖出挂单！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    // A sell price must stay above the best buy when there is one. For example,
                    // with a best buy of 1000, a price of 1000 is refused and 1001 passes.
                    if (price <= Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0]
                        && Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0] != 0) //'检查卖出价格小于等于最新购买价
                    {
                        mark.Text = "销售价格超出范围！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }
            // At most one request is built. The guarantee type picks the boolean argument: true
            // for DEPOSIT, false for RECEIPT.
            var orderRequestList = new List<OrderInfo>();
            #region 整票订立
            if (qtt > 0L)
            {
                if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                {
                    orderRequestList.Add(Sender.CreateOrderRequest(contract, tradeCode, sender == buyButton ? true : false, sender == buyButton ? OffsetFlag.OFFSET : OffsetFlag.OPEN, sender == buyButton ? OrderType.CHANGE : OrderType.NORMAL, true, price, qtt, deliveryPlace));
                }
                else
                {
                    orderRequestList.Add(Sender.CreateOrderRequest(contract, tradeCode, sender == buyButton ? true : false, sender == buyButton ? OffsetFlag.OFFSET : OffsetFlag.OPEN, sender == buyButton ? OrderType.CHANGE : OrderType.NORMAL, false, price, qtt, deliveryPlace));
                }
            }
            #endregion

            if (orderRequestList.Count == 0) return;

            bool flag1 = true;
            UserSet us = UserSetData.GetUserSet(Datas.UserId);
            // With IsCheckOnOrder on, a summary is shown for confirmation. Answer 1, the second
            // button "取消", cancels the send.
            if (us.IsCheckOnOrder)
            {
                StringBuilder sb = new StringBuilder(string.Format("品种{0}采购计划{1}: 以价格{2}{3}", goods.GoodsName, contract.DeliveryMonth, StringUtils.AsPrice(orderRequestList[0].OrderPrice, contract.PriceDecimalPlaces), contract.PriceUnitName));
                string format = " {0}{1} {2}";

                bool isFirst = true;
                foreach (OrderInfo req in orderRequestList)
                {
                    if (isFirst) isFirst = false;
                    else sb.Append("、");
                    sb.Append(string.Format(format, BuyOrSell.ToString(req.BuyDirection, req.OffsetFlag), "", req.OrderQtt));
                }
                if (DORVITEC.Controls.MessageBox.Show(this.FindForm(), sb.ToString(), "询问", MessageBoxIcon.Question, new string[] { "确认", "取消" }, 1) == 1) flag1 = false;
            }
            if (flag1)
            {
                mark.Text = "挂单发送中...";
                // Sender.Order returns a result code per request, with 0 meaning the send
                // succeeded. The codes are listed afterwards as numbered lines.
                List<int> results = new List<int>();
                foreach (var orderRequest in orderRequestList)
                {
                    results.Add(Sender.Order(orderRequest, null, null));
                }

                // The quantity box is cleared after sending unless IsKeepOrderQtt is set.
                if (!us.IsKeepOrderQtt) orderQtt.Text = string.Empty;
                mark.Text = string.Empty;
                int count = 0;
                foreach (var result in results)
                {
                    if (result != 0)
                    {
                        mark.AppendText(++count + ". " + Resources.GetResultCode(result) + "\r\n");
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                    }
                    else
                    {
                        mark.AppendText(++count + ". 挂单发送成功" + "\r\n");
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the contract list for the given goods from the local exchange's contracts. When
        /// the user's contract list is not empty, only its ids are offered. A null goods leaves
        /// just the placeholder. The previous contract is reselected if it is still present.
        /// </summary>
        private void LoadGoodsContracts(GoodsInfo goodsInfo)
        {
            List<string> contractIds = new List<string>(UserContractData.Load(Datas.UserId, Datas.LocalExchange.ExchangeId));
            // The list is cleared and the placeholder added on the calling thread, and the
            // contracts are then added through Invoke, which waits until the UI thread has added
            // them.
            cmbContractId.Items.Clear();
            cmbContractId.Items.Add("请选择购销计划");
            int index = 0;
            cmbContractId.Invoke(new Action<ContractInfo[]>(o =>
            {
                if (o != null)
                {
                    foreach (var contract in o)
                    {
                        contract.GoodsName = string.Empty;
                        if (goodsInfo == null || goodsInfo.GoodsId != contract.GoodsId) continue;
                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(contract.ContractId))
                            {
                                int idx = cmbContractId.Items.Add(contract);
                                if (_contract != null
                                    && _contract.ExchangeId == contract.ExchangeId
                                    && _contract.ContractId == contract.ContractId)
                                    index = idx;
                            }
                        }
                        else
                        {
                            int idx = cmbContractId.Items.Add(contract);
                            if (_contract != null
                                && _contract.ExchangeId == contract.ExchangeId
                                && _contract.ContractId == contract.ContractId)
                                index = idx;
                        }
                    }
                    // When the previous contract is gone, the placeholder is selected and the lock
                    // is released so the user can choose again.
                    if (index == 0)
                    {
                        contractLock.Checked = false;
                        cmbContractId.Enabled = true;
                    }
                    // Setting the index raises contractId_SelectedIndexChanged, which runs the
                    // risk check and AutoMark for the reselected contract.
                    cmbContractId.SelectedIndex = index;
                }
            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }

        /// <summary>
        /// Remembers the goods so OnLocalChanged and OnUserContractChanged can restore it, reloads
        /// its contracts, then raises GoodsContractSelected.
        /// </summary>
        private void cmbGoodsId_SelectedIndexChanged(object sender, EventArgs e)
        {
            GoodsInfo goodsInfo = cmbGoodsId.SelectedItem as GoodsInfo;
            _goods = goodsInfo;
            LoadGoodsContracts(_goods);
            AutoFireGoodsContract();
        }

        private void cmbDeliveryPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder entry is also a string, so selecting it is remembered too.
            _deliveryPlace = cmbDeliveryPlace.SelectedItem as string;
        }

        private void OrderPrice_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Chooses how button prices follow the quote. Only ThisPrice and NowPrice are offered as
        /// presets; the others are handled in the price switches.
        /// </summary>
        private enum PriceType
        {
            OppPrice = 0,
            ThisPrice = 1,
            HighPrice = 2,
            LowPrice = 3,
            NowPrice = 4,
        }
    }
}
