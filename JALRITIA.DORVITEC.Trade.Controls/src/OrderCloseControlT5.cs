/*
 * A WinForms control for entering offset orders flagged STransfer, in either direction, from a
 * client, goods, contract, delivery place, price, quantity and a deposit or receipt mode. OnActive
 * subscribes to data and UI events and OnInactive detaches the same handlers. OnLocalChanged
 * refills the client, goods and delivery-place lists, and each goods selection rebuilds the
 * contract list through LoadGoodsContracts. Focusing the price or quantity box installs a hint
 * renderer in contractChangeEvent, which AutoMark reruns on every contract change. OrderClose
 * validates the fields in a fixed order, may ask for confirmation, and sends through Sender, and
 * order and cancel responses later overwrite the same hint box.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;
using System.Drawing;
using System.Text;
using System.ComponentModel;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class OrderCloseControlT5 : TradeControl
    {
        /// <summary>
        /// Builds the child controls, then fills the deposit/receipt list and colours the two order
        /// buttons.
        /// </summary>
        public OrderCloseControlT5()
        {
            // Assigned explicitly because the DefaultValue attribute only informs the designer and
            // serialization and never sets the property.
            MinOrderDelim = 1000000L;

            this.InitializeComponent();

            // The list can be filled only after InitializeComponent has created the combo box.
            // Selecting index 0 (DEPOSIT) raises depositReceipt_SelectedIndexChanged, which leaves
            // the sell button enabled.
            this.depositReceipt.Items.AddRange(new DepositReceiptType[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            this.depositReceipt.SelectedIndex = 0;
            this.btnOrderCloseBuy.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.btnOrderCloseSell.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
        }

        /// <summary>
        /// Measured in DateTime ticks of 100 ns, so the default of 1,000,000 ticks is the 0.1 s
        /// minimum spacing that OrderClose enforces between accepted orders.
        /// </summary>
        [DefaultValue(1000000L), Description("Unit Ticks")]
        public long MinOrderDelim { get; set; }

        /// <summary>
        /// Last selected contract, or null for the placeholder. LoadGoodsContracts uses it to
        /// reselect the same contract after rebuilding the list.
        /// </summary>
        private ContractInfo _contract;
        /// <summary>
        /// Last selected goods. OnLocalChanged reselects it by GoodsId, and OnUserContractChanged
        /// reloads its contracts.
        /// </summary>
        private JALRITIA.DORVITEC.Trade.Data.GoodsInfo _goods;
        /// <summary>
        /// Last selected delivery-place text. After a refill it is reselected, and when it is null
        /// or empty the first real place at index 1 is chosen.
        /// </summary>
        private string _deliveryPlace;
        /// <summary>
        /// Hint renderer installed by the most recent focus of the price or quantity box. It stays
        /// null until either box has been focused, and AutoMark skips it while null.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent = null;
        /// <summary>
        /// Tick count of the last order that passed the early checks in OrderClose. It starts at 0,
        /// so the first order is never throttled.
        /// </summary>
        private long lastOrderTime;

        /// <summary>
        /// Goods keyed by GoodsId. Many contracts share one goods, so this dictionary keeps the
        /// goods list free of duplicates and allows reselection by id.
        /// </summary>
        private Dictionary<string, JALRITIA.DORVITEC.Trade.Data.GoodsInfo> dicGoods = new Dictionary<string, GoodsInfo>();
        /// <summary>
        /// Attaches every data and UI handler this control needs. OnInactive removes the same
        /// seven, so the two calls must stay paired, or handlers would run twice or keep firing
        /// after deactivation.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            UserSet userset = UserSetData.GetUserSet(Datas.UserId);

            Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            Datas.OrderItems.OrderResponsed += new EventHandler<DataEventArgs<OrderResponse[]>>(OnOrderResponsed);
            Datas.OrderItems.CancelResponsed += OnCancelResponsed;
            ControlEvents.ContractQuotationItemClicked += ContractQuotationItemClicked;
            ControlEvents.PositionRowClicked += OnPositionRowClicked;
            UserContractData.UserContractChanged += new EventHandler<DataEventArgs<string[]>>(OnUserContractChanged);
            ControlEvents.QuotationRowClicked += ControlEvents_QuotationRowClicked;
        }
        /// <summary>
        /// Detaches, in reverse order, exactly the handlers attached in OnActive.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            ControlEvents.QuotationRowClicked -= ControlEvents_QuotationRowClicked;
            UserContractData.UserContractChanged -= OnUserContractChanged;
            ControlEvents.PositionRowClicked -= OnPositionRowClicked;
            ControlEvents.ContractQuotationItemClicked -= ContractQuotationItemClicked;
            Datas.OrderItems.CancelResponsed -= OnCancelResponsed;
            Datas.OrderItems.OrderResponsed -= OnOrderResponsed;
            Datas.LocalChanged -= OnLocalChanged;
        }

        /// <summary>
        /// Prefills the form from a clicked position row, but only when PriceOrQtt is false. A buy
        /// row takes BuyAvlbQtt, a sell row in deposit mode takes SellAvlbQttDpst and any other
        /// sell row takes SellAvlbQttRcpt, with the Today variants used when IsToday is set. If the
        /// chosen quantity is not positive, nothing changes. For example, with IsToday true and
        /// BuyAvlbQttToday at 0, the form stays untouched even if BuyAvlbQtt is 5.
        /// </summary>
        void OnPositionRowClicked(object sender, PositionClickEventArgs e)
        {
            ContractInfo info = Datas.ContractItems[e.Position.ExchangeId, e.Position.ContractId];

            if (e.IsBuyDirection)
            {
                if (!e.PriceOrQtt)
                {
                    long q = e.Position.BuyAvlbQtt;
                    if (e.IsToday) q = e.Position.BuyAvlbQttToday;
                    if (q > 0)
                    {
                        // Goods must be selected before the contract. Its change handler clears
                        // and rebuilds the contract list through a synchronous Invoke, so the
                        // contract can only be found after that.
                        this.cmbGoodsId.SelectedItem = Datas.GoodsItems[info.GoodsId];
                        this.cmbContractId.SelectedItem = info;
                        this.orderQtt.Text = q.ToString();
                        // DEPOSIT keeps the sell button enabled through
                        // depositReceipt_SelectedIndexChanged.
                        this.depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                    }
                }
            }
            else
            {
                if (e.IsDepositWay)
                {
                    if (!e.PriceOrQtt)
                    {
                        long q = e.Position.SellAvlbQttDpst;
                        if (e.IsToday) q = e.Position.SellAvlbQttDpstToday;
                        if (q > 0)
                        {
                            this.cmbGoodsId.SelectedItem = Datas.GoodsItems[info.GoodsId];
                            this.cmbContractId.SelectedItem = info;
                            this.orderQtt.Text = q.ToString();
                            this.depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                        }
                    }
                }
                else
                {
                    if (!e.PriceOrQtt)
                    {
                        long q = e.Position.SellAvlbQttRcpt;
                        if (e.IsToday) q = e.Position.SellAvlbQttRcptToday;
                        if (q > 0)
                        {
                            this.cmbGoodsId.SelectedItem = Datas.GoodsItems[info.GoodsId];
                            this.cmbContractId.SelectedItem = info;
                            this.orderQtt.Text = q.ToString();
                            // RECEIPT disables the sell button through
                            // depositReceipt_SelectedIndexChanged.
                            this.depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With no contract, both lists go back to their index-0 placeholders. The goods
        /// placeholder then reloads contracts with null goods, which leaves only the contract
        /// placeholder.
        /// </summary>
        void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            if (e.Data == null)
            {
                this.cmbGoodsId.SelectedIndex = 0;
                this.cmbContractId.SelectedIndex = 0;
            }
            else
            {
                this.cmbGoodsId.SelectedItem = Datas.GoodsItems[e.Data.GoodsId];
                this.cmbContractId.SelectedItem = e.Data;
            }
        }

        /// <summary>
        /// Each list update is posted with BeginInvoke to the owning control's thread, so this
        /// handler can be raised from any thread. The three updates are queued and run later, in
        /// the order posted.
        /// </summary>
        void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The client list holds at most one entry, the current ClientId. A null id leaves it
            // empty.
            this.cmbClientId.BeginInvoke(new Action<string>((string id) =>
            {
                this.cmbClientId.Items.Clear();
                if (id != null)
                {
                    this.cmbClientId.Items.Add(id);
                    this.cmbClientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // Rebuilds the goods list with a placeholder string at index 0, followed by one entry
            // per distinct GoodsId among the contracts. The array is wrapped in object[] so
            // BeginInvoke passes it as a single argument and does not spread it as the parameter
            // list.
            this.cmbGoodsId.BeginInvoke(new Action<ContractInfo[]>((ContractInfo[] o) =>
            {
                this.cmbGoodsId.Items.Clear();
                dicGoods.Clear();
                this.cmbGoodsId.Items.Add("请选择品种");
                if (o != null)
                {
                    foreach (ContractInfo c in o)
                    {
                        JALRITIA.DORVITEC.Trade.Data.GoodsInfo g = Datas.GoodsItems[c.GoodsId];
                        if (g != null)
                        {
                            if (!dicGoods.ContainsKey(g.GoodsId))
                            {
                                // Goods listed in TradeConfig.GoodsHide are skipped unless the
                                // member's BankId equals BANK_PF. Skipped goods never enter
                                // dicGoods, so each later contract of the same goods is tested
                                // again.
                                if (Datas.MemberInfo.BankId != JALRITIA.DORVITEC.Trade.Datas.BANK_PF && JALRITIA.DORVITEC.Trade.Datas.TradeConfig.GoodsHide.Contains(g.GoodsId)) continue;

                                dicGoods[g.GoodsId] = g;
                                this.cmbGoodsId.Items.Add(g);
                            }
                        }
                    }
                }
                // The previous goods is matched by GoodsId in the new dictionary, not by
                // reference, and if it is absent the placeholder is used. Either selection raises
                // cmbGoodsId_SelectedIndexChanged and reloads the contracts.
                if (_goods == null) cmbGoodsId.SelectedIndex = 0;
                else
                {
                    JALRITIA.DORVITEC.Trade.Data.GoodsInfo goods;
                    if (dicGoods.TryGetValue(_goods.GoodsId, out goods))
                        this.cmbGoodsId.SelectedItem = goods;
                    else
                    {
                        cmbGoodsId.SelectedIndex = 0;
                    }
                }
            }), new object[] { e.Data.Contracts });

            // Rebuilds the delivery places as a placeholder followed by DataUtils.DeliveryPlace,
            // then restores the remembered place or falls back to index 1.
            this.cmbDeliveryPlace.BeginInvoke(new Action<List<string>>((List<string> ids) =>
            {
                this.cmbDeliveryPlace.Items.Clear();
                this.cmbDeliveryPlace.Items.Add("请选择意向交割地");
                this.cmbDeliveryPlace.Items.AddRange(ids.ToArray());
                if (!string.IsNullOrEmpty(_deliveryPlace))
                    this.cmbDeliveryPlace.SelectedItem = _deliveryPlace;
                else
                    cmbDeliveryPlace.SelectedIndex = 1;
            }), DataUtils.DeliveryPlace);

        }

        /// <summary>
        /// Rebuilds the contract list for the current goods, so a changed user contract filter from
        /// UserContractData takes effect at once.
        /// </summary>
        void OnUserContractChanged(object sender, DataEventArgs<string[]> e)
        {
            LoadGoodsContracts(this._goods);
        }
        /// <summary>
        /// Counts digits after the decimal point from the string form of the fractional part. For
        /// 12.25 the fraction 0.25 gives "0.25", length 4, so 2. A whole number gives "0", length
        /// 1, so 0.
        /// </summary>
        private int GetDecimals(double d)
        {
            double n = Math.Floor(d);
            d -= n;
            int len = d.ToString().Length;
            return len < 2 ? 0 : len - 2;
        }
        /// <summary>
        /// Installs a renderer that shows the fuse price range and the minimum price step for a
        /// contract, or resets the price box's decimals and bounds when there is none. It runs once
        /// now and again on each contract change until the quantity box replaces it.
        /// </summary>
        void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            this.contractChangeEvent = new Action<ContractInfo>((ContractInfo info) =>
            {
                if (info is null)
                {
                    this.orderPrice.Decimals = 3;
                    this.orderPrice.MinValue = long.MinValue;
                    this.orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    // Prices are stored as longs in storage units, and StorageToDisplay turns them
                    // into the shown double.
                    double MinDiffPrice = StringUtils.StorageToDisplay(info.MinDiffPrice);

                    QuotationInfo quotation = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    StringBuilder sb = new StringBuilder("价格范围：");
                    sb.Append(StringUtils.StorageToDisplay(quotation.FuseDownLimit));
                    sb.Append(" - ");
                    sb.Append(StringUtils.StorageToDisplay(quotation.FuseUpLimit));
                    sb.Append("\r\n最小变动价格：");
                    sb.Append(MinDiffPrice);
                    mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(this.contractChangeEvent, this.cmbContractId.SelectedItem as ContractInfo);
        }
        /// <summary>
        /// Converts the typed price to storage units and rejects it outside the quotation's
        /// UpLimit..DownLimit band. Text that does not parse returns true, so OrderClose checks
        /// parsing separately.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            QuotationInfo quotation = Datas.QuotaionItems[info.ExchangeId, info.ContractId];

            double dPrice;
            if (double.TryParse(orderPrice.Text, out dPrice))
            {
                long sPrice = StringUtils.DisplayToStorage(dPrice);
                if (sPrice > quotation.UpLimit || sPrice < quotation.DownLimit) return false;
            }
            return true;
        }
        /// <summary>
        /// When the price box loses focus with a contract selected, an out-of-range price is
        /// cleared, focus is pulled back and a message is appended to the hint.
        /// </summary>
        void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            ContractInfo info = this.cmbContractId.SelectedItem as ContractInfo;
            if (info != null)
            {
                if (!CheckPriceValid(info))
                {
                    this.orderPrice.Focus();
                    this.orderPrice.Text = string.Empty;
                    this.mark.AppendText("\r\n价格超出范围");
                }
            }
        }

        /// <summary>
        /// Installs a renderer showing MaxQtt, MinQtt and the available quantities from the
        /// member's position for the selected contract. Deposit mode shows two pairs,
        /// SellAvlbQttDpst/SellAvlbQttT5Dpst and BuyAvlbQtt/BuyAvlbQttT5, and receipt mode shows
        /// SellAvlbQttRcpt/SellAvlbQttRcptToday. A missing position prints zeros, and a null
        /// contract leaves the hint as it is.
        /// </summary>
        void OrderQtt_GotFocus(object sender, EventArgs e)
        {
            this.contractChangeEvent = new Action<ContractInfo>((ContractInfo info) =>
            {
                if (info != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("最大转让数量：");
                    sb.Append(info.MaxQtt);
                    sb.Append("\r\n最小转让数量：");
                    sb.Append(info.MinQtt);

                    Position pos = Datas.PositionItems[Datas.MemberInfo[info.ExchangeId], info.ExchangeId, info.ContractId];
                    DepositReceiptType drType = this.depositReceipt.SelectedItem as DepositReceiptType;
                    if (drType == DepositReceiptType.DEPOSIT)
                    {
                        sb.Append("\r\n买可转让数量：0≤");
                        if (pos == null) sb.Append(0); else sb.Append(pos.SellAvlbQttDpst);
                        sb.Append("/");
                        if (pos == null) sb.Append(0); else sb.Append(pos.SellAvlbQttT5Dpst);

                        sb.Append("\r\n卖可转让数量：0≤");
                        if (pos == null) sb.Append(0); else sb.Append(pos.BuyAvlbQtt);
                        sb.Append("/");
                        if (pos == null) sb.Append(0); else sb.Append(pos.BuyAvlbQttT5);
                    }
                    else
                    {
                        sb.Append("\r\n可转让数量：0≤");
                        if (pos == null) sb.Append(0);else sb.Append(pos.SellAvlbQttRcpt);
                        sb.Append("/");
                        if (pos == null) sb.Append(0); else sb.Append(pos.SellAvlbQttRcptToday);
                    }

                    mark.Text = sb.ToString();
                }
            });
            this.BeginInvoke(this.contractChangeEvent, this.cmbContractId.SelectedItem as ContractInfo);
        }
        /// <summary>
        /// Accepts only quantities within MinQtt..MaxQtt that are multiples of MinQtt. With MinQtt
        /// 5 and MaxQtt 100, 15 passes, 12 fails because 12 % 5 is 2, and 105 fails. Unparseable
        /// text returns true.
        /// </summary>
        private bool CheckQttValid(ContractInfo info)
        {
            long lQtt;
            if (long.TryParse(orderQtt.Text, out lQtt))
            {
                if (lQtt > info.MaxQtt || lQtt < info.MinQtt ||
                    (lQtt % info.MinQtt) != 0) return false;
            }
            return true;
        }
        /// <summary>
        /// Works like OrderPrice_LostFocus, using the quantity rules of CheckQttValid.
        /// </summary>
        void OrderQtt_LostFocus(object sender, EventArgs e)
        {
            ContractInfo info = this.cmbContractId.SelectedItem as ContractInfo;
            if (info != null)
            {
                if (!CheckQttValid(info))
                {
                    this.orderQtt.Focus();
                    this.orderQtt.Text = string.Empty;
                    this.mark.AppendText("\r\n转让量超出范围");
                }
            }
        }

        /// <summary>
        /// The index-0 placeholder is a string, so choosing it stores null here.
        /// </summary>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            _contract = this.cmbContractId.SelectedItem as ContractInfo;
            AutoMark();
        }
        /// <summary>
        /// Broadcasts the selection, which may be null, to other controls, then reposts the active
        /// hint renderer so the hint matches the new contract.
        /// </summary>
        private void AutoMark()
        {
            ContractInfo info = this.cmbContractId.SelectedItem as ContractInfo;
            if (ControlEvents != null) ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(info));

            if (contractChangeEvent != null) this.BeginInvoke(this.contractChangeEvent, info);
        }

        private void btnOrderCloseBuy_Click(object sender, EventArgs e)
        {
            OrderClose(true);
        }
        private void btnOrderCloseSell_Click(object sender, EventArgs e)
        {
            OrderClose(false);
        }
        /// <summary>
        /// Checks run in a fixed order: throttle, goods, contract, delivery place, selling in
        /// receipt mode, price and quantity. Each failure plays the fail sound and returns. Because
        /// lastOrderTime is recorded before the price and quantity checks, a rejected price or
        /// quantity still starts a new throttle window.
        /// </summary>
        private void OrderClose(bool buyDirection)
        {
            UserSet userset;
            long curTicks = DateTime.Now.Ticks;
            // With the default 1,000,000 ticks, a second click 50 ms (500,000 ticks) after an
            // accepted one is rejected with only the fail sound.
            if ((curTicks - this.lastOrderTime) < this.MinOrderDelim)
            {
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            JALRITIA.DORVITEC.Trade.Data.GoodsInfo goods = this.cmbGoodsId.SelectedItem as JALRITIA.DORVITEC.Trade.Data.GoodsInfo;
            if (goods == null)
            {
                this.cmbGoodsId.Focus();
                this.cmbGoodsId.DroppedDown = true;
                this.mark.Text = "请选择品种！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            ContractInfo contract = this.cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                this.cmbContractId.Focus();
                this.cmbContractId.DroppedDown = true;
                this.mark.Text = "请选择交割期！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }
            string dp = string.Empty;
            // An index below 1 rejects both the placeholder at 0 and no selection at -1. The
            // assignment inside the condition captures the chosen place text.
            if (cmbDeliveryPlace.SelectedIndex < 1 || string.IsNullOrEmpty(dp = (cmbDeliveryPlace.SelectedItem as string)))
            {
                this.cmbDeliveryPlace.Focus();
                this.cmbDeliveryPlace.DroppedDown = true;
                this.mark.Text = "请选择意向交割地！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }
            // Repeats the rule that depositReceipt_SelectedIndexChanged applies by disabling the
            // sell button in receipt mode.
            if (!buyDirection && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT)
            {
                this.mark.Text = "不能卖转让仓单";
                this.depositReceipt.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }


            this.lastOrderTime = curTicks;


            // The price must be non-empty, parse as a double and pass CheckPriceValid. SelectAll
            // leaves it ready to be retyped.
            if (this.orderPrice.Text.Length == 0 || !double.TryParse(this.orderPrice.Text, out _) || !CheckPriceValid(contract))
            {
                this.orderPrice.Focus();
                this.orderPrice.SelectAll();
                this.mark.AppendText("\r\n转让价格超出范围");
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }
            if (this.orderQtt.Text.Length == 0 || !long.TryParse(this.orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                this.orderQtt.Focus();
                this.mark.AppendText("\r\n转让数量超出范围");
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            // Every order from this control uses the STransfer offset flag and the NORMAL order
            // type, and the price is converted to storage units.
            OffsetFlag OffsetFlag = OffsetFlag.STransfer;
            OrderType OrderType = OrderType.NORMAL;
            long price = StringUtils.DisplayToStorage(double.Parse(this.orderPrice.Text));
            bool confirmed = true;


            // When IsCheckOnOrder is set, the dialog returns the index of the pressed button, and
            // 1, the second button, clears confirmed. With the setting off, the order is sent
            // without asking.
            userset = UserSetData.GetUserSet(Datas.UserId);
            if (userset.IsCheckOnOrder && JALRITIA.DORVITEC.Controls.MessageBox.Show(this.FindForm(), string.Format("品种{0}交割期{1}: 以价格{2}{3} {4} {5}手？", goods.GoodsName,
                contract.DeliveryMonth, StringUtils.AsPrice(price, contract.PriceDecimalPlaces), contract.PriceUnitName, buyDirection ? "买入" : "卖出", this.orderQtt.Text),
                "询问", MessageBoxIcon.Question, new string[] { "确认", "取消" }, 1) == 1)
            {
                confirmed = false;
            }

            if (confirmed)
            {
                this.mark.Text = "转让发送中...";
                // The callback marshals back to the UI thread to show the sent message, and it
                // clears the price and quantity unless the user settings keep them. A non-NO_ERROR
                // immediate result replaces the hint with its text. Final outcomes arrive later
                // through OnOrderResponsed.
                int result = Sender.Order(Sender.CreateOrderRequest(contract,
                    Datas.MemberInfo[contract.ExchangeId], buyDirection, OffsetFlag, OrderType, (depositReceipt.SelectedItem as DepositReceiptType).IsDeposit, price, long.Parse(this.orderQtt.Text), string.Empty),
                    (ia) =>
                    {
                        BeginInvoke(new MethodInvoker(() =>
                        {
                            mark.Text = "转让已经发送";
                            if (!userset.IsKeepOrderPrice) orderPrice.Text = string.Empty;
                            if (!userset.IsKeepOrderQtt) orderQtt.Text = string.Empty;
                        }));


                    }, null);
                if (result != (int)ResultCode.NO_ERROR)
                {
                    mark.Text = Resources.GetResultCode(result);
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
            }
        }

        /// <summary>
        /// Writes one numbered line per response and plays a success or fail sound for each, then
        /// posts the whole text to the hint box, replacing its contents. For two responses, the
        /// first succeeding and the second failing, the lines read "1. …[orderId]" and "2. …" with
        /// the error text.
        /// </summary>
        void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                OrderResponse o = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (o.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    sb.Append("转让成功.[" + o.OrderId + "]");
                    SoundData.Get(Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    sb.Append("转让失败：" + Resources.GetResultCode(o.ResultCode));
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
                sb.AppendLine();
            }
            this.mark.BeginInvoke(new Action<string>((string s) => { this.mark.Text = s; }), sb.ToString());
        }

        /// <summary>
        /// Same numbered layout as OnOrderResponsed, but it plays no sounds.
        /// </summary>
        void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                CancelOrderResponse o = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (o.ResultCode == (int)ResultCode.NO_ERROR)
                    sb.Append("撤销指令发送成功.[" + o.OrderId + "]");
                else
                    sb.Append("转让失败：" + Resources.GetResultCode(o.ResultCode));
                sb.AppendLine();
            }
            this.mark.BeginInvoke(new Action<string>((string s) => { this.mark.Text = s; }), sb.ToString());
        }

        /// <summary>
        /// Enter moves to the quantity box, and Up/Down step the price just like the arrow images
        /// do.
        /// </summary>
        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    orderQtt.Focus();
                    break;
                case Keys.Up:
                    OnOrderPriceUpClicked(sender, e);
                    break;
                case Keys.Down:
                    OnOrderPriceDownClicked(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Enter moves on to the mode list, whose own Enter moves to the buy button, completing the
        /// keyboard path price → quantity → mode → buy.
        /// </summary>
        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    depositReceipt.Focus();
                    break;
                case Keys.Up:
                    OnOrderQttUpClicked(sender, e);
                    break;
                case Keys.Down:
                    OnOrderQttDownClicked(sender, e);
                    break;
            }
        }

        private void depositReceipt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) btnOrderCloseBuy.Focus();
        }

        /// <summary>
        /// Receipt mode disables the sell button, and any other mode enables it.
        /// </summary>
        private void depositReceipt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (depositReceipt.SelectedItem == DepositReceiptType.RECEIPT)
                btnOrderCloseSell.Enabled = false;
            else
                btnOrderCloseSell.Enabled = true;
        }

        /// <summary>
        /// Runs only when the user has quotation linkage on. It looks up the clicked contract in
        /// the local exchange, selects it and copies the clicked value into the price or the
        /// quantity according to TypeCode. Other type codes only change the contract. Exceptions
        /// from the lookup or the UI update are discarded.
        /// </summary>
        private void ContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            UserSet us = UserSetData.GetUserSet(Datas.UserId);
            if (!us.IsQotationLinkage) return;
            try
            {
                ContractInfo ci = Datas.ContractItems[Datas.LocalExchange.ExchangeId, e.ContractId];
                if (ci != null)
                {
                    BeginInvoke(new Action<ContractInfo>((ContractInfo c) =>
                    {
                        try
                        {
                            cmbContractId.SelectedItem = c;
                            switch (e.TypeCode)
                            {
                                case (int)RealTimeDataType.PRICE_ORDERBUY:
                                case (int)RealTimeDataType.PRICE_ORDERBUY_T5:
                                case (int)RealTimeDataType.PRICE_ORDERBUY_SELL_T5:
                                case (int)RealTimeDataType.PRICE_ORDERSELL_BUY_T5:
                                case (int)RealTimeDataType.PRICE_ORDERSELL:
                                case (int)RealTimeDataType.PRICE_ORDERSELL_T5:
                                case (int)RealTimeDataType.PRICE_CLOSEBUY:
                                case (int)RealTimeDataType.PRICE_CLOSESELL:
                                    // Price values arrive in storage units and are formatted with
                                    // the contract's decimal places.
                                    this.orderPrice.Text = StringUtils.AsPrice(e.Value, c.PriceDecimalPlaces);
                                    break;
                                case (int)RealTimeDataType.QUTT_ORDERBUY:
                                case (int)RealTimeDataType.QUTT_ORDERSELL:
                                case (int)RealTimeDataType.QUTT_ORDERSELL_T5:
                                    this.orderQtt.Text = e.Value.ToString();
                                    break;
                            }
                        }
                        catch (Exception) { }
                    }), ci);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Parses the current price, or falls back to the quotation's BasePrice when the text does
        /// not parse. The price is snapped with RoundBy to the grid from InitPrice, moved one
        /// MinDiffPrice, clamped to the fuse limits and formatted. Without a contract, it steps 1
        /// storage unit, never clamps and formats with AsMoney, and an empty box does nothing.
        /// </summary>
        private void OnPriceUpDown(bool up)
        {
            ContractInfo ct = this.cmbContractId.SelectedItem as ContractInfo;

            long minDiff = (ct == null) ? 1L : ct.MinDiffPrice;
            QuotationInfo qi = (ct == null) ? null : Datas.QuotaionItems[ct.ExchangeId, ct.ContractId];

            long v;
            double d;
            if (double.TryParse(this.orderPrice.Text, out d))
                v = StringUtils.DisplayToStorage(d);
            else
            {
                if (ct == null) return;
                v = qi.BasePrice;
            }

            if (ct != null)
                v = TradingUtils.RoundBy(v, ct.InitPrice, ct.MinDiffPrice);
            if (up) v += minDiff; else v -= minDiff;

            if (ct == null)
                this.orderPrice.Text = StringUtils.AsMoney(v);
            else
            {
                // Clamping holds the price at the limit. If v already equals FuseUpLimit, stepping
                // up gives FuseUpLimit + minDiff, which is cut back to FuseUpLimit.
                if (v > qi.FuseUpLimit) v = qi.FuseUpLimit;
                if (v < qi.FuseDownLimit) v = qi.FuseDownLimit;

                this.orderPrice.Text = StringUtils.AsPrice(v, ct.PriceDecimalPlaces);
            }
        }
        private void OnOrderPriceUpClicked(object sender, EventArgs e)
        {
            OnPriceUpDown(true);
        }
        private void OnOrderPriceDownClicked(object sender, EventArgs e)
        {
            OnPriceUpDown(false);
        }


        /// <summary>
        /// Text that fails to parse counts as 0, because TryParse writes 0 on failure. The value
        /// steps by MinQtt (or 1 without a contract) with no snapping, has a floor of 0, is clamped
        /// to MinQtt..MaxQtt and is shown empty when 0. With MinQtt 5 and MaxQtt 100: empty goes up
        /// to 5, 12 goes up to 17, 100 stays 100 going up, and 5 going down becomes 0, then 5.
        /// </summary>
        private void OnQttUpDown(bool up)
        {
            ContractInfo ct = this.cmbContractId.SelectedItem as ContractInfo;
            long minDiff = (ct == null) ? 1 : ct.MinQtt;

            long v;
            long.TryParse(this.orderQtt.Text, out v);
            if (up) v += minDiff; else v -= minDiff;
            if (v < 0) v = 0;

            if (ct != null)
            {
                if (v > ct.MaxQtt) v = ct.MaxQtt;
                if (v < ct.MinQtt) v = ct.MinQtt;
            }
            this.orderQtt.Text = (v == 0 ? string.Empty : v.ToString());
        }
        private void OnOrderQttUpClicked(object sender, EventArgs e)
        {
            OnQttUpDown(true);
        }
        private void OnOrderQttDownClicked(object sender, EventArgs e)
        {
            OnQttUpDown(false);
        }

        /// <summary>
        /// Rebuilds the contract list with a placeholder at 0 and the local exchange's contracts of
        /// the given goods. When the user's saved contract list is non-empty, only those ids are
        /// added. The previous _contract is reselected by exchange and contract id, otherwise index
        /// 0. Choosing index 0 makes contractId_SelectedIndexChanged clear _contract. The Invoke is
        /// synchronous, so the list is complete when this returns.
        /// </summary>
        private void LoadGoodsContracts(JALRITIA.DORVITEC.Trade.Data.GoodsInfo goodsInfo)
        {
            List<string> contractIds = new List<string>(UserContractData.Load(Datas.UserId, Datas.LocalExchange.ExchangeId));
            this.cmbContractId.Items.Clear();
            this.cmbContractId.Items.Add("请选择交割期");
            int index = 0;
            // Null goods adds no contracts, and a null contract array leaves the selection unset.
            this.cmbContractId.Invoke(new Action<ContractInfo[]>((ContractInfo[] o) =>
            {
                if (o != null)
                {
                    for (int i = 0; i < o.Length; i++)
                    {
                        ContractInfo c = o[i];
                        if (goodsInfo != null && goodsInfo.GoodsId == c.GoodsId)
                        {
                            if (contractIds.Count > 0)
                            {
                                if (contractIds.Contains(c.ContractId))
                                {
                                    int n = this.cmbContractId.Items.Add(c);
                                    if (_contract != null && _contract.ExchangeId == c.ExchangeId && _contract.ContractId == c.ContractId)
                                        index = n;
                                }
                            }
                            else
                            {
                                int n = this.cmbContractId.Items.Add(c);
                                if (_contract != null && _contract.ExchangeId == c.ExchangeId && _contract.ContractId == c.ContractId)
                                    index = n;
                            }
                        }
                    }
                    this.cmbContractId.SelectedIndex = index;
                }
            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }

        /// <summary>
        /// Choosing the goods placeholder stores null, which leaves only the contract placeholder.
        /// </summary>
        private void cmbGoodsId_SelectedIndexChanged(object sender, EventArgs e)
        {
            JALRITIA.DORVITEC.Trade.Data.GoodsInfo goods = this.cmbGoodsId.SelectedItem as JALRITIA.DORVITEC.Trade.Data.GoodsInfo;
            _goods = goods;
            LoadGoodsContracts(_goods);
        }

        /// <summary>
        /// The placeholder at index 0 is also a string, so choosing it stores its text, and a later
        /// refill reselects the placeholder.
        /// </summary>
        private void cmbDeliveryPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            _deliveryPlace = cmbDeliveryPlace.SelectedItem as string;
        }
    }

}
