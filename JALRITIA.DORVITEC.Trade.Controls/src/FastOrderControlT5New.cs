/*
 * Implements a quick order-entry panel: the user picks client, goods, delivery-month contract,
 * delivery place, deposit or receipt, a price and a quantity, then clicks buy or sell. OnActive
 * subscribes to data and control events, and OnInactive removes the same handlers. While a price
 * mode is chosen, quotes for the selected contract are stored, and a 200 ms timer posts the newest
 * one to the UI, where the mode decides each button's price. DoOrderClicked validates the inputs,
 * checks for opposite-direction orders and positions, splits the quantity into spot and future
 * requests, optionally asks for confirmation, and sends them. Focus on the price or quantity box
 * installs a hint builder in contractChangeEvent, which reruns whenever the contract changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 快速T+5挂牌输入框
    /// </summary>
    public partial class FastOrderControlT5New : TradeControl
    {
        /// <summary>
        /// 获取或设置两次下单的最小间隔
        /// </summary>
        [DefaultValue(500000L)]
        [Description("Unit Ticks")]
        public long MinOrderDelim { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FastOrderControlT5New()
        {
            // The value is in DateTime ticks of 100 ns, so 500000 ticks is 50 ms between accepted
            // order clicks.
            MinOrderDelim = 500000L;

            this.InitializeComponent();

            // The deposit/receipt box holds the two DepositReceiptType values, and index 0
            // preselects DEPOSIT.
            this.depositReceipt.Items.AddRange(
                new DepositReceiptType[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            this.depositReceipt.SelectedIndex = 0;

            //挂牌价格下拉框
            this.orderPrice.Items.AddRange(new ComboBoxValue<PriceType>[] {
                    new ComboBoxValue<PriceType>(PriceType.ThisPrice, "挂牌价"),
                    new ComboBoxValue<PriceType>(PriceType.NowPrice, "最新价"),});
            // NumberOnly is switched off while the first item is selected.
            this.orderPrice.NumberOnly = false;
            this.orderPrice.SelectedIndex = 0;
            this.orderPrice.NumberOnly = true;

            // Setting SelectedIndex during construction raises orderPrice_SelectedIndexChanged,
            // which runs AutoMark and AutoFireGoodsContract. Their null checks on Datas and
            // ControlEvents, plus the null check on the stored quote, skip the data work here.
            InitOrderPrice();
        }

        private void InitOrderPrice()
        {
            // Selecting −1 makes orderPrice_SelectedIndexChanged set _price to null, so the panel
            // starts with no quotation-driven price mode and the buttons follow typed prices only.
            this.orderPrice.SelectedIndex = -1;
        }

        private Dictionary<string, ContractInfo> dicContracts = new Dictionary<string, ContractInfo>();

        /// <summary>
        /// Maps goods id to GoodsInfo for the goods currently listed in cmbGoodsId. It lets each
        /// goods appear once and lets a previous goods selection be found again after a reload.
        /// </summary>
        private Dictionary<string, GoodsInfo> dicGoods = new Dictionary<string, GoodsInfo>();

        //交易所
        private ExchangeInfo _exchange;
        //合约信息报价
        private ContractInfo _contract;
        //挂牌价格
        private ComboBoxValue<PriceType> _price;
        //品种
        private GoodsInfo _goods;
        //意向交割地
        private string _deliveryPlace;

        /// <summary>
        /// Created on the first qualifying quote and replaced by InitQuotationTimer. Its Elapsed
        /// handler runs off the UI thread and posts to the control.
        /// </summary>
        private System.Timers.Timer refleshQuotationTimer;
        /// <summary>
        /// Newest quote for the selected contract, written by the QuotationChanged handler and read
        /// on each timer tick. Quotes arriving within one 200 ms interval collapse into the last
        /// one.
        /// </summary>
        private QuotationInfo refleshQuotationInfo;

        /// <summary>
        /// The quote most recently posted to the UI. A tick posts again only when
        /// refleshQuotationInfo differs from it.
        /// </summary>
        private QuotationInfo nowRefleshQuotation;

        /// <summary>
        /// 应用程序活动事件处理函数
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            UserSet userset = UserSetData.GetUserSet(this.Datas.UserId);

            // Each subscription here has a matching removal in OnInactive, so one
            // activate/inactivate pair leaves no handler attached. A new subscription added here
            // needs its removal there too.
            this.Datas.OrderItems.OrderResponsed += OnOrderResponsed;
            this.Datas.OrderItems.CancelResponsed += OnCancelResponsed;
            this.Datas.LocalChanged += OnLocalChanged;
            //行情选择
            this.ControlEvents.PositionRowClicked += OnPositionRowClicked;
            //唯一
            UserContractData.UserContractChanged += OnUserContractChanged;
            this.Datas.QuotaionItems.QuotationChanged += QuotaionItems_QuotationChanged;
            this.ControlEvents.ContractQuotationItemClicked += OnContractQuotationItemClicked;
            this.ControlEvents.QuotationRowClicked += ControlEvents_QuotationRowClicked;
        }

        /// <summary>
        /// 应用程序不活动事件处理函数。
        /// </summary>
        /// <param name="sender">事件源。</param>
        protected override void OnInactive(object sender)
        {
            // Handlers are removed in the reverse order of OnActive; the set removed must stay
            // identical to the set added.
            base.OnInactive(sender);

            this.ControlEvents.QuotationRowClicked -= ControlEvents_QuotationRowClicked;
            this.ControlEvents.ContractQuotationItemClicked -= OnContractQuotationItemClicked;
            this.Datas.QuotaionItems.QuotationChanged -= QuotaionItems_QuotationChanged;
            UserContractData.UserContractChanged -= OnUserContractChanged;
            //行情选择
            this.ControlEvents.PositionRowClicked -= OnPositionRowClicked;
            this.Datas.LocalChanged -= OnLocalChanged;
            this.Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
            this.Datas.OrderItems.CancelResponsed -= OnCancelResponsed;
        }

        /// <summary>
        /// 下单回应处理函数
        /// </summary>
        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            // One numbered line is built per response, such as "1. ..." followed by "2. ...", and
            // a success or failure sound plays for each response. The finished text replaces
            // mark's content through BeginInvoke on mark's UI thread.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; ++i)
            {
                OrderResponse response = e.Data[i];

                sb.Append(i + 1);
                sb.Append(". ");
                if (response.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    sb.Append("挂牌成功." + "[" + response.OrderId + "]");

                    SoundData.Get(this.Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    sb.Append("挂牌失败：" + Resources.GetResultCode(response.ResultCode));

                    SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                }
                sb.AppendLine();
            }
            this.mark.BeginInvoke((Action<string>)(s => { this.mark.Text = s; }), sb.ToString());
        }

        //撤单响应
        private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            // Follows the same numbered-line pattern as OnOrderResponsed, for cancel results, and
            // plays no sounds.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; ++i)
            {
                CancelOrderResponse response = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (response.ResultCode == (int)ResultCode.NO_ERROR)
                    sb.Append("撤销指令发送成功." + "[" + response.OrderId + "]");
                else
                    sb.Append("挂牌失败：" + Resources.GetResultCode(response.ResultCode));
                sb.AppendLine();
            }
            this.mark.BeginInvoke((Action<string>)(s => { this.mark.Text = s; }), sb.ToString());
        }

        //行情变动
        private void QuotaionItems_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            if (e.Data == null) return;

            //当前合约有变动
            if (this._exchange != null && this._contract != null
                && this._exchange.ExchangeId.Equals(e.Data.ExchangeId)
                && this._contract.ContractId.Equals(e.Data.ContractId)
                && this._price != null)
            {
                refleshQuotationInfo = e.Data;
                if (!IsQuotationTimerInited)
                    InitQuotationTimer();
            }
        }

        /// <summary>
        /// Compares the first two values of each row of l1 with the same row of l2. l2 must have at
        /// least as many rows as l1, which the QuotationInfo overload ensures by comparing lengths
        /// first.
        /// </summary>
        private static bool Equals(long[][] l1, long[][] l2)
        {
            for (int i = 0; i < l1.Length; ++i)
            {
                if (l1[i][0] != l2[i][0] || l1[i][1] != l2[i][1])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Two null quotes count as equal and a single null counts as different. Otherwise ids,
        /// depth lengths and the scalar fields are compared before the buy and sell rows, so the
        /// row comparison only runs on equal-length arrays.
        /// </summary>
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            bool rv = false;
            if (q1 == null && q2 != null)
                rv = false;
            else if (q1 != null && q2 == null)
                rv = false;
            else if (q1 == null && q2 == null)
                rv = true;
            else
            {
                rv = q1.ExchangeId.Equals(q2.ExchangeId)
                     && q1.ContractId.Equals(q2.ContractId)
                     && q1.Buy.Length == q2.Buy.Length
                     && q1.Sell.Length == q2.Sell.Length
                     && q1.New == q2.New
                     && q1.Qtt == q2.Qtt
                     && q1.Volume == q2.Volume
                     && q1.Position == q2.Position;
                if (rv)
                    rv = FastOrderControlT5New.Equals(q1.Buy, q2.Buy) && FastOrderControlT5New.Equals(q1.Sell, q2.Sell);
            }
            return rv;
        }

        /// <summary>
        /// True while a refresh timer exists. DisposeQuotationTimer clears it, and the
        /// QuotationChanged handler uses it to start the timer once.
        /// </summary>
        private bool IsQuotationTimerInited = false;

        /// <summary>
        /// 初始化刷新行情事件
        /// </summary>
        private void InitQuotationTimer()
        {
            // Any existing timer is torn down first, so only one Elapsed handler ever posts
            // updates.
            this.DisposeQuotationTimer();

            this.refleshQuotationTimer = new System.Timers.Timer();
            // 200 ms gives at most five button updates per second, however fast quotes arrive.
            this.refleshQuotationTimer.Interval = 200;
            this.refleshQuotationTimer.Elapsed += refleshQuotationTimer_Elapsed;
            this.refleshQuotationTimer.Start();

            IsQuotationTimerInited = true;
        }

        /// <summary>
        /// 清除刷新行情事件
        /// </summary>
        private void DisposeQuotationTimer()
        {
            // The handler is detached before Stop and Dispose, so a tick raised after this point
            // finds no handler.
            if (refleshQuotationTimer != null)
            {
                this.refleshQuotationTimer.Elapsed -= refleshQuotationTimer_Elapsed;
                this.refleshQuotationTimer.Stop();
                this.refleshQuotationTimer.Dispose();

                IsQuotationTimerInited = false;
            }
        }

        /// <summary>
        /// 按指定时间刷新行情
        /// </summary>
        private void refleshQuotationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // BeginInvoke needs a window handle, so ticks before the handle exists are skipped. A
            // quote equal to the one already posted is not applied again.
            if (refleshQuotationInfo != null && this.IsHandleCreated)
            {
                if (!object.Equals(refleshQuotationInfo, nowRefleshQuotation))
                {
                    nowRefleshQuotation = refleshQuotationInfo;

                    if (nowRefleshQuotation != null)
                    {
                        // The quote is passed as the delegate's argument, so the UI-thread code
                        // works on this snapshot even if refleshQuotationInfo is replaced before
                        // it runs. _price is checked again there because the mode may have been
                        // cleared in between.
                        this.BeginInvoke(new Action<QuotationInfo>((q) =>
                        {
                            if (this._price != null)
                            {
                                switch (this._price.Value)
                                {
                                    // OppPrice crosses the book: buy takes the first Sell level's
                                    // first value and sell takes the first Buy level's. A zero
                                    // becomes null, which leaves the button without a price, and
                                    // DoOrderClicked then refuses it with "无价格".
                                    case PriceType.OppPrice:
                                        this.buyButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                                        this.sellButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                                        break;
                                    case PriceType.ThisPrice:
                                        this.buyButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                                        this.sellButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                                        break;
                                    // The fuse limits are used as they are for both buttons, with
                                    // no zero check.
                                    case PriceType.HighPrice:
                                        long? price = (long?)q.FuseUpLimit;
                                        this.sellButton.Value = price;
                                        this.buyButton.Value = price;
                                        break;
                                    case PriceType.LowPrice:
                                        price = (long?)q.FuseDownLimit;
                                        this.sellButton.Value = price;
                                        this.buyButton.Value = price;
                                        break;
                                    // NowPrice and any other value use the latest price New for
                                    // both buttons, and a New of 0 clears both.
                                    default:
                                        long? price2 = null;
                                        if (q.New != 0) price2 = q.New;
                                        this.sellButton.Value = price2;
                                        this.buyButton.Value = price2;
                                        break;
                                }
                            }
                        }), nowRefleshQuotation);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新挂牌按钮价格
        /// </summary>
        private void RefleshOrderButtonPrice()
        {
            // Applies the same mode-to-button mapping as the timer, synchronously on the UI
            // thread. It runs right after the mode changes, using the stored quote, so the buttons
            // update without waiting for a tick.
            if (this._price != null && nowRefleshQuotation != null)
            {
                QuotationInfo q = refleshQuotationInfo;
                switch (this._price.Value)
                {
                    case PriceType.OppPrice:
                        this.buyButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                        this.sellButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                        break;
                    case PriceType.ThisPrice:
                        this.buyButton.Value = q.Buy[0][0] == 0 ? null : (long?)q.Buy[0][0];
                        this.sellButton.Value = q.Sell[0][0] == 0 ? null : (long?)q.Sell[0][0];
                        break;
                    case PriceType.HighPrice:
                        long? price = (long?)q.FuseUpLimit;
                        this.sellButton.Value = price;
                        this.buyButton.Value = price;
                        break;
                    case PriceType.LowPrice:
                        price = (long?)q.FuseDownLimit;
                        this.sellButton.Value = price;
                        this.buyButton.Value = price;
                        break;
                    default:
                        long? price2 = null;
                        if (q.New != 0) price2 = q.New;
                        this.sellButton.Value = price2;
                        this.buyButton.Value = price2;
                        break;
                }
            }
        }

        //首页界面选中后
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            // Row clicks are ignored while the contract is locked. A null row selects the
            // placeholder entries at index 0.
            if (!contractLock.Checked)
            {
                if (e.Data == null)
                {
                    this.cmbGoodsId.SelectedIndex = 0;
                    this.cmbContractId.SelectedIndex = 0;
                }
                else
                {
                    // Goods are set before the contract because changing goods reloads
                    // cmbContractId through LoadGoodsContracts; the contract can only be selected
                    // once it is in the reloaded list.
                    this.cmbGoodsId.SelectedItem = this.Datas.GoodsItems[e.Data.GoodsId];

                    this.cmbContractId.SelectedItem = e.Data;
                }
            }
        }

        //双击部位列表事件，适用于反大边
        private void OnPositionRowClicked(object sender, PositionClickEventArgs e)
        {
            Position p = e.Position;
            ContractInfo contract = this.Datas.ContractItems[p.ExchangeId, p.ContractId];
            // Each branch handles a click on an available-quantity cell only, not a price cell,
            // with a positive quantity. The buy side uses BuyAvlbQtt with DEPOSIT, the sell
            // deposit column uses SellAvlbQttDpst with DEPOSIT, and the sell receipt column uses
            // SellAvlbQttRcpt with RECEIPT.
            if (e.IsBuyDirection)
            {
                //点击Direction
                if (!e.PriceOrQtt)
                {
                    //点击反大边，只有像买的时候才执行此操作
                    long qtt = p.BuyAvlbQtt;
                    if (qtt > 0)
                    {
                        // With the lock on, the row is applied only if it is for the contract
                        // already selected.
                        if (!contractLock.Checked || this.cmbContractId.SelectedItem == contract)
                        {
                            this.cmbGoodsId.SelectedItem = this.Datas.GoodsItems[contract.GoodsId];
                            this.cmbContractId.SelectedItem = contract;
                            this.orderQtt.Text = qtt.ToString();
                            depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                        }
                    }
                }
            }
            else
            {
                if (e.IsDepositWay)
                {
                    if (!e.PriceOrQtt)
                    {
                        long qtt = p.SellAvlbQttDpst;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || this.cmbContractId.SelectedItem == contract)
                            {
                                this.cmbGoodsId.SelectedItem = this.Datas.GoodsItems[contract.GoodsId];
                                this.cmbContractId.SelectedItem = contract;
                                this.orderQtt.Text = qtt.ToString();
                                depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                            }
                        }
                    }
                }
                else
                {
                    //点击仓单列
                    if (!e.PriceOrQtt)
                    {
                        long qtt = p.SellAvlbQttRcpt;
                        if (qtt > 0)
                        {
                            if (!contractLock.Checked || this.cmbContractId.SelectedItem == contract)
                            {
                                this.cmbGoodsId.SelectedItem = this.Datas.GoodsItems[contract.GoodsId];
                                this.cmbContractId.SelectedItem = contract;
                                this.orderQtt.Text = qtt.ToString();
                                depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                            }
                        }
                    }
                }
            }
        }

        //当前上下文改变处理函数
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            //1. 加载客户端列表
            this.cmbClientId.BeginInvoke(new Action<string>((id) =>
            {
                // The client list is rebuilt with just the context's client id, and a null id
                // leaves it empty.
                this.cmbClientId.Items.Clear();
                if (id != null)
                {
                    this.cmbClientId.Items.Add(id);
                    this.cmbClientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // dicContracts is cleared on the calling thread; dicGoods is cleared and refilled inside
            // the posted goods update, so two updates posted back to back each list every goods.
            dicContracts.Clear();

            List<String> ucs = new List<string>(UserContractData.Load(this.Datas.UserId, e.Data.ExchangeInfo.ExchangeId));

            //2. 加载品种列表
            this.cmbGoodsId.BeginInvoke(new Action<ContractInfo[]>((o) =>
            {
                // The goods list has a placeholder at index 0, followed by each distinct goods
                // found among the context's contracts. Goods in GoodsHide are skipped unless the
                // member's BankId equals BANK_PF. The contracts array is wrapped in an object[]
                // when posted so BeginInvoke passes it as one argument instead of spreading it as
                // the argument list.
                this.cmbGoodsId.Items.Clear();
                dicGoods.Clear();
                this.cmbGoodsId.Items.Add("请选择品种");
                if (o != null)
                {
                    foreach (ContractInfo info in o)
                    {
                        GoodsInfo g = this.Datas.GoodsItems[info.GoodsId];
                        if (g != null && !dicGoods.ContainsKey(g.GoodsId))
                        {
                            //1. 某些银行交易商看不到某些指定品种
                            //2. 银行自己挂牌看到自己所有的品种
                            if (this.Datas.MemberInfo.BankId != JALRITIA.DORVITEC.Trade.Datas.BANK_PF && JALRITIA.DORVITEC.Trade.Datas.TradeConfig.GoodsHide.Contains(g.GoodsId))
                            {
                                continue;
                            }

                            dicGoods[g.GoodsId] = g;

                            this.cmbGoodsId.Items.Add(g);
                        }
                    }
                }

                // After Clear the selection is −1, so assigning any selection here raises
                // cmbGoodsId_SelectedIndexChanged and reloads the contracts. The previous goods is
                // reselected when it is still listed; otherwise the placeholder is selected.
                if (_goods == null)
                    this.cmbGoodsId.SelectedIndex = 0;
                else
                {
                    GoodsInfo gg;
                    if (dicGoods.TryGetValue(_goods.GoodsId, out gg))
                        this.cmbGoodsId.SelectedItem = gg;
                    else
                    {
                        this.cmbGoodsId.SelectedIndex = 0;
                    }
                }
            }), new object[] { e.Data.Contracts });

            //加载意向交割地列表
            this.cmbDeliveryPlace.BeginInvoke(new Action<List<String>>((ids) =>
            {
                // Delivery places get a placeholder at index 0. A remembered place is reselected;
                // otherwise index 1, the first real place, is chosen.
                this.cmbDeliveryPlace.Items.Clear();
                this.cmbDeliveryPlace.Items.Add("请选择意向交割地");
                this.cmbDeliveryPlace.Items.AddRange(ids.ToArray());
                if (!string.IsNullOrEmpty(_deliveryPlace))
                    this.cmbDeliveryPlace.SelectedItem = _deliveryPlace;
                else
                    this.cmbDeliveryPlace.SelectedIndex = 1;
            }), DataUtils.DeliveryPlace);
        }

        //唯一合约列表
        private void OnUserContractChanged(object sender, DataEventArgs<String[]> e)
        {
            // Reloads the contracts of the current goods so a changed user contract list takes
            // effect at once.
            LoadGoodsContracts(_goods);
        }

        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AutoMark updates the stored contract, the button decimals and the hints first, so
            // the goods-and-contract notice that follows carries the new _contract.
            this.AutoMark();

            this.AutoFireGoodsContract();
        }

        private void AutoMark()
        {
            ContractInfo contract = this.cmbContractId.SelectedItem as ContractInfo;

            // The placeholder entry is a string, so it yields a null contract here, which disables
            // the lock box.
            _contract = contract;

            if (this.Datas != null)
            {
                if (contract != null)
                {
                    this.contractLock.Enabled = true;
                    //计算挂牌数
                    _exchange = this.Datas.ExchangeItems[contract.ExchangeId];

                    this.buyButton.ContractPriceDecimalPlaces = this.sellButton.ContractPriceDecimalPlaces = contract.PriceDecimalPlaces;

                    // The contract's current quote is fed through the QuotationChanged handler so
                    // it is stored and the timer started. This only takes effect while _price is
                    // set.
                    QuotaionItems_QuotationChanged(this, new DataEventArgs<QuotationInfo>(this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId]));
                }
                else
                    this.contractLock.Enabled = false;

                // ContractSelected is raised even for a null contract, so listeners also learn
                // that the selection was cleared.
                this.ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(contract));
            }

            // contractChangeEvent is the hint builder installed by the last focus handler, and it
            // reruns for the new contract. Control BeginInvoke posts it to the UI thread, so it
            // runs after this method returns.
            if (this.contractChangeEvent != null)
                this.BeginInvoke(this.contractChangeEvent, contract);
        }

        /// <summary>
        /// Null until the price or quantity box first gets focus. After that it holds the hint
        /// builder of whichever box was focused last.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent = null;

        private void AutoFireGoodsContract()
        {
            if (this.ControlEvents != null)
                this.ControlEvents.FireGoodsContractSelected(this, new DataEventArgs<GoodsInfo, ContractInfo>(this._goods, this._contract));
        }

        private void OrderPrice_TextChanged(object sender, EventArgs e)
        {
            //不是通过下拉框选的，设置为空
            if (this.orderPrice.SelectedItem as ComboBoxValue<PriceType> == null)
            {
                // Text typed or written directly, with no list item selected, drops the price
                // mode, so the timer stops moving the buttons. Both buttons then take the parsed
                // price through DisplayToStorage, and unparsable text leaves them as they were.
                this._price = null;
                this.orderPrice.DroppedDown = false;
                double price;
                if (double.TryParse(orderPrice.Text, out price))
                    this.sellButton.Value = this.buyButton.Value = StringUtils.DisplayToStorage(price);
            }
        }

        private void orderPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _price is set before contract handling reruns, so AutoMark's quote call passes the
            // mode check and starts the timer. RefleshOrderButtonPrice then fills the buttons
            // right away.
            this._price = this.orderPrice.SelectedItem as ComboBoxValue<PriceType>;
            this.contractId_SelectedIndexChanged(sender, e);

            RefleshOrderButtonPrice();
        }

        private void OrderPrice_MouseClick(object sender, EventArgs e)
        {
            // The drop-down opens on click only when the user's IsShowFastPriceBox setting is on.
            UserSet userset = UserSetData.GetUserSet(this.Datas.UserId);
            //如果允许快速选择价格
            if (userset.IsShowFastPriceBox)
                this.orderPrice.DroppedDown = true;
        }

        private void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            // With no contract, the price box takes 3 decimals and the full long range. With a
            // contract, mark shows the fuse-limit range and the minimum price step converted to
            // display units. The builder is posted with BeginInvoke, so it runs after the focus
            // change completes.
            contractChangeEvent = new Action<ContractInfo>((ContractInfo info) =>
            {
                if (info == null)
                {
                    this.orderPrice.Decimals = 3;
                    this.orderPrice.MinValue = long.MinValue;
                    this.orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    double minDiffPrice = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    QuotationInfo q = this.Datas.QuotaionItems[info.ExchangeId, info.ContractId];

                    StringBuilder sb = new StringBuilder("价格范围：");
                    sb.Append(StringUtils.StorageToDisplay(q.FuseDownLimit));
                    sb.Append(" - ");
                    sb.Append(StringUtils.StorageToDisplay(q.FuseUpLimit));
                    sb.Append(Environment.NewLine);
                    sb.Append("最小变动价格：");
                    sb.Append(minDiffPrice);
                    this.mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(this.contractChangeEvent, this.cmbContractId.SelectedItem as ContractInfo);
        }

        private void orderQtt_GotFocus(object sender, EventArgs e)
        {
            // The quantity hint shows the affordable quantity, followed by the contract's maximum
            // and minimum order sizes. The price comes from the typed text when it parses;
            // otherwise, for example when it shows a mode caption, the buy button's Value is used.
            // With no price, the affordable line is left out.
            contractChangeEvent = new Action<ContractInfo>((ContractInfo info) =>
            {
                if (info != null)
                {
                    StringBuilder sb = new StringBuilder();
                    AccountInfo a = this.Datas.AccountItems[info.ExchangeInfo.CurId];
                    double dp;
                    long? price = double.TryParse(orderPrice.Text, out dp) ? StringUtils.DisplayToStorage(dp) : this.buyButton.Value;
                    if (price.HasValue)
                    {
                        // Available funds are divided by the deposit that TradingUtils.Deposit
                        // returns for MinQtt at that price, and the cast truncates: 10000 / 3000
                        // gives 3.
                        long qtt = (long)(a.AvlbFund / TradingUtils.Deposit(price.Value, info.MinQtt, (long)info.DepositRate.Buy, info.DepositRate.BuyRatio, info.ExchangeRate));
                        sb.Append("可订立数量：");
                        sb.Append(qtt);
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append("最大挂牌数量：");
                    sb.Append(info.MaxQtt);
                    sb.Append(Environment.NewLine);
                    sb.Append("最小挂牌数量：");
                    sb.Append(info.MinQtt);
                    this.mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(this.contractChangeEvent, this.cmbContractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// 检查挂牌价格是否有效
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            QuotationInfo q = this.Datas.QuotaionItems[info.ExchangeId, info.ContractId];

            double p;
            // Empty or unparsable text passes. A parsed price, converted to stored units, must lie
            // within DownLimit and UpLimit inclusive.
            if (double.TryParse(orderPrice.Text, out p))
            {
                long lp = StringUtils.DisplayToStorage(p);
                if (lp > q.UpLimit || lp < q.DownLimit)
                    return false;
            }

            return true;
        }

        //失去焦点查检价格是否有效
        private void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            ContractInfo info = cmbContractId.SelectedItem as ContractInfo;
            if (info != null)
            {
                if (!CheckPriceValid(info))
                {
                    // Focus is pulled back and the text cleared. Clearing raises TextChanged,
                    // which drops the price mode but leaves the button prices, since empty text
                    // does not parse. The range message is appended below the existing hint.
                    orderPrice.Focus();
                    orderPrice.Text = string.Empty;
                    mark.AppendText($"{Environment.NewLine}价格超出范围");
                }
            }
        }

        /// <summary>
        /// 接收其他界面向本界面传值
        /// </summary>
        private void OnContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            // Values from other views are taken only when the user's IsQotationLinkage setting is
            // on. The contract is looked up in the local exchange by the clicked contract id.
            UserSet userset = UserSetData.GetUserSet(this.Datas.UserId);
            //如果允许界面传值
            if (!userset.IsQotationLinkage)
                return;
            
            try
            {
                ContractInfo c = this.Datas.ContractItems[this.Datas.LocalExchange.ExchangeId, e.ContractId];
                if (c != null)
                {
                    // The update is posted to the UI thread. With the lock on, a click for a
                    // different contract is dropped.
                    this.BeginInvoke(new Action<ContractInfo>((info) =>
                        {
                            try
                            {
                                // With the lock on, the contract stays, and only its own price or
                                // quantity is applied.
                                if (!contractLock.Checked)
                                    this.cmbContractId.SelectedItem = info;
                                else if (this.cmbContractId.SelectedItem != info)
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
                                        // The mode and list selection are cleared before Text is
                                        // written, so the TextChanged handler treats the value as
                                        // a typed price and pushes it to both buttons.
                                        _price = null;
                                        this.orderPrice.SelectedItem = null;
                                        this.orderPrice.Text = StringUtils.AsPrice(e.Value, info.PriceDecimalPlaces);
                                        break;
                                    // Codes in this group write the value as the order quantity;
                                    // codes in neither group are ignored.
                                    case 0x200001:
                                    case 0x200004:
                                    case 0x200008:
                                        this.orderQtt.Text = e.Value.ToString();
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
            // The contract box is disabled while locked. When no real contract is selected, its
            // Enabled state is not touched.
            if (this.cmbContractId.SelectedItem is ContractInfo)
                this.cmbContractId.Enabled = !(sender as CheckBox).Checked;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void OnQttUpDown(bool up)
        {
            // The step is one MinQtt of the contract, or 1 without a contract; unparsable text
            // counts as 0. With MinQtt 5 and MaxQtt 100, "" up gives 5, 5 down gives 0 and is
            // lifted back to 5, and 98 up gives 103, capped to 100.
            ContractInfo c = this.cmbContractId.SelectedItem as ContractInfo;
            long step = c != null ? c.MinQtt : 1;
            long qtt;
            long.TryParse(orderQtt.Text, out qtt);
            if (up)
                qtt += step;
            else
                qtt -= step;
            if (qtt < 0)
                qtt = 0;
            if (c != null)
            {
                if (qtt > c.MaxQtt)
                    qtt = c.MaxQtt;
                if (qtt < c.MinQtt)
                    qtt = c.MinQtt;
            }
            // A zero result, possible only with no contract, shows as empty text.
            orderQtt.Text = qtt == 0 ? string.Empty : qtt.ToString();
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            OnQttUpDown(true);
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            OnQttUpDown(false);
        }

        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down step the quantity by reusing the arrow-image handlers: image 3 raises it
            // and image 4 lowers it.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    this.pictureBox3_Click(sender, e);
                    break;
                case Keys.Down:
                    pictureBox4_Click(sender, e);
                    break;
                default:
                    break;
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
            // The step is one MinDiffPrice, or 1 without a contract. With no contract and no
            // parsable text, nothing changes.
            ContractInfo c = this.cmbContractId.SelectedItem as ContractInfo;
            long step = c != null ? c.MinDiffPrice : 1;
            QuotationInfo q = c == null ? null : this.Datas.QuotaionItems[c.ExchangeId, c.ContractId];
            long price;
            double p;
            // Without a mode, the typed price is the base; otherwise New is used, or BasePrice
            // when New is 0. With a mode, HighPrice and LowPrice start from the fuse limits and
            // the others from New, falling back to BasePrice.
            if (_price == null)
            {
                if (double.TryParse(orderPrice.Text, out p))
                    price = StringUtils.DisplayToStorage(p);
                else if (c == null)
                    return;
                else
                {
                    price = q.New;
                    if (price == 0)
                        price = q.BasePrice;
                }
            }
            else
            {
                if (c == null)
                    return;
                switch (_price.Value)
                {
                    case PriceType.HighPrice:
                        price = q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice:
                        price = q.FuseDownLimit;
                        break;
                    case PriceType.NowPrice:
                        price = q.New;
                        if (price == 0)
                            price = q.BasePrice;
                        break;
                    default:
                        price = q.New;
                        if (price == 0)
                            price = q.BasePrice;
                        break;
                }
            }
            // The base is first rounded to the contract's price grid through RoundBy with
            // InitPrice and MinDiffPrice, then moved by one step.
            if (c != null)
                price = TradingUtils.RoundBy(price, c.InitPrice, c.MinDiffPrice);
            if (up)
                price += step;
            else
                price -= step;
            // Clearing the mode makes the stepped value a typed price that the timer no longer
            // overwrites.
            _price = null;
            orderPrice.SelectedItem = null;
            if (c == null)
                orderPrice.Text = StringUtils.AsMoney(price);
            else
            {
                // With a contract, the result is kept within the fuse limits: stepping 1000 up by
                // 5 with an upper limit of 1003 gives 1003.
                if (price > q.FuseUpLimit)
                    price = q.FuseUpLimit;
                if (price < q.FuseDownLimit)
                    price = q.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(price, c.PriceDecimalPlaces);
            }

            // The buttons get the stored price directly, so their value does not depend on
            // converting the formatted text back.
            this.sellButton.Value = this.buyButton.Value = price;
        }

        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down step the price. The price box's own OnKeyDown marks these keys handled,
            // so its list selection does not move.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    this.OnPriceUpDown(true);
                    break;
                case Keys.Down:
                    this.OnPriceUpDown(false);
                    break;
                default:
                    return;
            }
        }

        private void orderPrice_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 检查挂牌数量是否有效
        /// </summary>
        private bool CheckQttValid(ContractInfo info)
        {
            long qtt;
            // Unparsable text passes here, since DoOrderClicked checks parsing itself. A parsed
            // quantity must lie within MinQtt and MaxQtt and be a multiple of MinQtt: with MinQtt
            // 5, 15 passes and 12 fails.
            if (long.TryParse(orderQtt.Text, out qtt))
                if (qtt > info.MaxQtt || qtt < info.MinQtt || qtt % info.MinQtt != 0)
                    return false;

            return true;
        }

        /// <summary>
        /// Ticks of the last click that passed the interval check.
        /// </summary>
        private long lastOrderTime = 0;
        //买入或卖出
        private void DoOrderClicked(object sender, EventArgs e)
        {
            var currentTime = DateTime.Now.Ticks;
            // A click within MinOrderDelim ticks of the last accepted one is ignored. The time is
            // recorded before validation, so a click that fails validation still starts a new
            // window.
            if (currentTime - this.lastOrderTime < this.MinOrderDelim)
                return;
            this.lastOrderTime = currentTime;

            // Checks run in order: goods, contract, quantity, button price, then delivery place.
            // Each failure writes mark, plays the failure sound and, for the list fields, opens
            // the drop-down.
            GoodsInfo goods = this.cmbGoodsId.SelectedItem as GoodsInfo;
            if (goods == null)
            {
                this.cmbGoodsId.DroppedDown = true;
                this.mark.Text = "请选择品种！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            ContractInfo contract = this.cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                this.cmbContractId.DroppedDown = true;
                this.mark.Text = "请选择交割期！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            if (this.orderQtt.Text.Length == 0 || !long.TryParse(this.orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                this.mark.Text = "挂牌数量超出范围！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            // sender is the clicked buy or sell button, and its Value is null when the quote gave
            // no price.
            if (!(sender as FastOrderControlT5New.Button).Value.HasValue)
            {
                this.mark.Text = "无价格！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            string deliveryPlace = string.Empty;
            // Index 0 is the placeholder. The assignment inside the condition captures the chosen
            // place for the requests.
            if (this.cmbDeliveryPlace.SelectedIndex <= 0 || string.IsNullOrEmpty(deliveryPlace = this.cmbDeliveryPlace.SelectedItem as string))
            {
                this.cmbDeliveryPlace.DroppedDown = true;
                this.mark.Text = "请选择意向交割地！";
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }

            long price = (sender as FastOrderControlT5New.Button).Value.Value;
            long qtt = long.Parse(orderQtt.Text);
            // The member id is taken for the contract's exchange, and positions and orders are
            // looked up under it.
            string memberId = this.Datas.MemberInfo[contract.ExchangeId];

            #region 反方向检查
            // Opposite-direction checks apply only to members without auto-spot. A buy is refused
            // when the member has a Confirmed or Valid sell order on the contract, or when the
            // selected side's sell net quantity exceeds its T+5 available quantity. It is also
            // refused when the price would reach the best sell price.
            if (sender == buyButton)
            {
                //检查订单
                if (!this.Datas.MemberInfo.IsAutoSpot)
                {
                    bool flag = true;
                    this.Datas.OrderItems.Look(memberId, (infos) =>
                    {
                        foreach (OrderInfo oinfo in infos)
                        {
                            if ((oinfo.State == OrderState.Confirmed || oinfo.State == OrderState.Valid)
                                && oinfo.ExchangeId == contract.ExchangeId && oinfo.ContractId == contract.ContractId
                                && !oinfo.BuyDirection)
                            {
                                flag = false;
                                break;
                            }
                        }
                    });

                    if (!flag)
                    {
                        this.mark.Text = "有T+5日内反方向挂单，不能买入挂牌！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    #region 提单
                    //有反方向提单也不能执行
                    Position p = this.Datas.PositionItems[memberId, contract.ExchangeId, contract.ContractId];
                    // The receipt side is checked when anything other than DEPOSIT is selected.
                    if (p != null)
                    {
                        if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        {
                            if (p.SellNetQttDpst > p.SellAvlbQttT5Dpst)
                                flag = false;
                        }
                        else
                        {
                            if (p.SellNetQttRcpt > p.SellAvlbQttT5Rcpt)
                                flag = false;
                        }
                    }
                    if (!flag)
                    {
                        this.mark.Text = "有T+5日内反方向提单，不能买入挂牌！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    #endregion
                    //检查价格
                    if (this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0] != 0
                        && price >= this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0])
                    {
                        // Reached when the best sell price is nonzero and the buy price is at or
                        // above it: with a best sell of 1000, a buy at 1000 stops here and 995
                        // goes on.
                        this.mark.Text = "买入价格超出范围！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }

            if (sender == sellButton)
            {
                //检查订单
                if (!this.Datas.MemberInfo.IsAutoSpot)
                {
                    bool flag = true;
                    this.Datas.OrderItems.Look(memberId, (infos) =>
                    {
                        foreach (OrderInfo oinfo in infos)
                        {
                            if ((oinfo.State == OrderState.Confirmed || oinfo.State == OrderState.Valid)
                                && oinfo.ExchangeId == contract.ExchangeId && oinfo.ContractId == contract.ContractId
                                && oinfo.BuyDirection)
                            {
                                flag = false;
                                break;
                            }
                        }
                    });
                    if (!flag)
                    {
                        this.mark.Text = "有T+5日内反方向挂单，不能卖出挂牌！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    #region 提单
                    //有反方向提单也不能执行
                    Position p = this.Datas.PositionItems[memberId, contract.ExchangeId, contract.ContractId];
                    if (p != null)
                    {
                        if (p.BuyNetQtt > p.BuyAvlbQttT5)
                            flag = false;
                    }
                    if (!flag)
                    {
                        this.mark.Text = "有T+5日内反方向提单，不能卖出挂牌！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    #endregion
                    //检查价格
                    if (price <= this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0] && this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0] != 0)
                    {
                        this.mark.Text = "卖出价格超出范围！";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }
            #endregion
            // Holds every request to send for this click, spot part first, then future part.
            List<OrderInfo> plist = new List<OrderInfo>();

            //订现货
            if (this.Datas.MemberInfo.IsAutoSpot)
            {
                // For auto-spot members, the quantity is first covered by spot requests up to the
                // available spot quantity. For example, buying 10 by deposit with
                // SellSpotAvlbQttDpst 4 gives a spot request for 4, and the remaining 6 goes to
                // the future request below. A receipt sell gets no spot part.
                Position p = this.Datas.PositionItems[memberId, contract.ExchangeId, contract.ContractId];
                if (p != null)
                {
                    if (sender == buyButton)
                    {
                        //买入
                        if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        {
                            if (p.SellSpotAvlbQttDpst > 0 && qtt > 0)
                            {
                                long t = Math.Min(p.SellSpotAvlbQttDpst, qtt);
                                qtt -= t;
                                plist.Add(Sender.CreateOrderRequest(contract, memberId, true, OffsetFlag.SPOT, OrderType.DEPOSIT_RECEIPT,
                                    true, price, t, deliveryPlace));
                            }
                        }
                        else
                        {
                            if (p.SellSpotAvlbQttRcpt > 0 && qtt > 0)
                            {
                                long t = Math.Min(p.SellSpotAvlbQttRcpt, qtt);
                                qtt -= t;
                                plist.Add(Sender.CreateOrderRequest(contract, memberId, true, OffsetFlag.SPOT, OrderType.DEPOSIT_RECEIPT,
                                    false, price, t, deliveryPlace));
                            }
                        }
                    }
                    else
                    {
                        //卖出
                        if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        {
                            if (p.BuySpotAvlbQtt > 0 && qtt > 0)
                            {
                                long t = Math.Min(p.BuySpotAvlbQtt, qtt);
                                qtt -= t;
                                plist.Add(Sender.CreateOrderRequest(contract, memberId, false, OffsetFlag.SPOT, OrderType.DEPOSIT_RECEIPT,
                                    true, price, t, deliveryPlace));
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            //订货
            if (qtt > 0)
            {
                // The remainder becomes a FUTURE PAYMENT request. A receipt buy with any remainder
                // ends the click here, so nothing is sent, including a spot part already built.
                if (sender == buyButton)
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        plist.Add(Sender.CreateOrderRequest(contract, memberId, true, OffsetFlag.FUTURE, OrderType.PAYMENT,
                            true, price, qtt, deliveryPlace));
                    }
                    else
                    {
                        this.mark.Text = "仓单订货量不足,不能买仓单";
                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
                else
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                    {
                        plist.Add(Sender.CreateOrderRequest(contract, memberId, false, OffsetFlag.FUTURE, OrderType.PAYMENT,
                            true, price, qtt, deliveryPlace));
                    }
                    else
                    {
                        plist.Add(Sender.CreateOrderRequest(contract, memberId, false, OffsetFlag.FUTURE, OrderType.PAYMENT,
                            false, price, qtt, deliveryPlace));
                    }
                }
            }
            // When no request was built, the click ends without a message.
            if (plist.Count == 0)
                return;
            bool sendOrder = true;

            UserSet userset = UserSetData.GetUserSet(this.Datas.UserId);
            if (userset.IsCheckOnOrder)
            {
                // The confirmation text names the goods, delivery month, the first request's price
                // with its unit, and each request's direction and quantity, separated by "、".
                // Choosing button 1, "取消", cancels.
                StringBuilder order = new StringBuilder(string.Format("品种{0}交割期{1}: 以价格{2}{3}",
                    goods.GoodsName,
                    contract.DeliveryMonth, StringUtils.AsPrice(plist[0].OrderPrice, contract.PriceDecimalPlaces),
                    contract.PriceUnitName));
                string ot = " {0}{1} {2}手";
                bool isfirst = true;
                foreach (OrderInfo i in plist)
                {
                    if (isfirst)
                        isfirst = false;
                    else
                        order.Append("、");

                    order.Append(string.Format(ot, i.BuyDirection ? "买入" : "卖出",
                        string.Empty, i.OrderQtt));
                }
                if (JALRITIA.DORVITEC.Controls.MessageBox.Show(this.FindForm(), order.ToString(), "询问",
                    MessageBoxIcon.Question, new string[] { "确认", "取消" }, 1) == 1)
                    sendOrder = false;
            }
            if (sendOrder)
            {
                this.mark.Text = "挂牌发送中...";
                List<int> oi = new List<int>();
                foreach (OrderInfo i in plist)
                {
                    // Sender.Order returns a result code for each request, where 0 means sent. The
                    // codes are collected before any message is written.
                    oi.Add(Sender.Order(i, null, null));
                }
                // The quantity is cleared unless the user's IsKeepOrderQtt setting asks to keep
                // it.
                if (!userset.IsKeepOrderQtt)
                    this.orderQtt.Text = string.Empty;

                // The sending message is replaced by one numbered line per request, such as "1.
                // 挂牌发送成功". Each nonzero code also plays the failure sound.
                this.mark.Text = string.Empty;
                int j = 0;
                foreach (int r in oi)
                {
                    if (r != 0)
                    {
                        this.mark.AppendText(++j + ". " + Resources.GetResultCode(r) + "\r\n");

                        SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                    }
                    else
                        this.mark.AppendText(++j + ". " + "挂牌发送成功\r\n");
                }
            }
        }

        private void LoadGoodsContracts(GoodsInfo goodsInfo)
        {
            // The user's contract list for the local exchange; when it is empty, every contract of
            // the goods is listed.
            List<String> contractIds = new List<string>(UserContractData.Load(this.Datas.UserId, this.Datas.LocalExchange.ExchangeId));

            //2. 加载合约列表
            this.cmbContractId.Items.Clear();
            // The list is cleared and gets its placeholder on the calling thread; the contracts
            // are added inside Invoke.
            this.cmbContractId.Items.Add("请选择交割期");
            // Stays 0, the placeholder, unless the previously selected _contract is found again by
            // exchange and contract id.
            int index = 0;
            // Invoke runs the fill on the UI thread and waits for it. The contract array is
            // wrapped in an object[] so it arrives as the one argument.
            this.cmbContractId.Invoke((Action<ContractInfo[]>)(o =>
            {
                if (o != null)
                {
                    foreach (ContractInfo info in o)
                    {
                        // GoodsName is blanked on each contract passed in, before the goods
                        // filter.
                        info.GoodsName = string.Empty;
                        if (goodsInfo == null || goodsInfo.GoodsId != info.GoodsId)
                            continue;

                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(info.ContractId))
                            {
                                int i = this.cmbContractId.Items.Add(info);
                                if (_contract != null && _contract.ExchangeId == info.ExchangeId
                                    && _contract.ContractId == info.ContractId)
                                    index = i;
                            }
                        }
                        else
                        {
                            int i = this.cmbContractId.Items.Add(info);
                            if (_contract != null && _contract.ExchangeId == info.ExchangeId
                                && _contract.ContractId == info.ContractId)
                                index = i;
                        }
                    }

                    //切换完成若用锁定的情况下，锁定状态自动转为不锁定
                    if (index == 0)
                    {
                        // When the old contract is not in the new list, the lock is released and
                        // the contract box re-enabled.
                        contractLock.Checked = false;
                        cmbContractId.Enabled = true;
                    }

                    // After the clear the selection is −1, so this always raises
                    // contractId_SelectedIndexChanged, which stores the new contract and refreshes
                    // the hints.
                    this.cmbContractId.SelectedIndex = index;
                }
            }), new object[] { this.Datas.ContractItems[this.Datas.LocalExchange.ExchangeId] });
        }

        private void cmbGoodsId_SelectedIndexChanged(object sender, EventArgs e)
        {
            GoodsInfo goodsInfo = this.cmbGoodsId.SelectedItem as GoodsInfo;

            _goods = goodsInfo;

            // Reloading selects a contract, which runs AutoMark, so the notice that follows
            // already carries the matching _contract.
            LoadGoodsContracts(_goods);

            //通知其它界面
            this.AutoFireGoodsContract();
        }

        private void cmbDeliveryPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected text is remembered so OnLocalChanged can reselect it after rebuilding
            // the list.
            _deliveryPlace = this.cmbDeliveryPlace.SelectedItem as string;
        }

        private void OrderPrice_MouseClick(object sender, MouseEventArgs e)
        {
        }
    }
}
