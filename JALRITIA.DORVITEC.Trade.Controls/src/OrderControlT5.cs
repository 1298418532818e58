/*
 * Provides an order-entry panel where the user picks a contract, buy or sell, open (订立) or close
 * (转让), and deposit or receipt guarantee, enters price and quantity, and then sends the order at
 * once or stores it as an advance order. OnActive subscribes to data-layer and panel events and
 * OnInactive removes them. Those handlers rebuild the contract list, fill the fields from
 * quotation and position clicks, and write order and cancel results to the mark box, posting UI
 * work with BeginInvoke. Focusing the price or quantity box stores a hint delegate in
 * contractChangeEvent, and AutoMark reruns it whenever the contract or the radio and combo state
 * changes. Two combinations are rejected: buy+open+receipt and sell+close+receipt. The
 * CheckedChanged and combo handlers warn on them, and the send and save buttons check them again
 * while sharing one lastOrderTime throttle.
 */
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls {
    /// <summary>
    /// T5
    /// </summary>
    public class OrderControlT5 : TradeControl {
        /// <summary>
        /// 最小下单间隔，单位：Ticks
        /// </summary>
        [System.ComponentModel.DefaultValue(1000000L), System.ComponentModel.Description("Unit Ticks")]
        public long MinOrderDelim { get; set; }
        /// <summary>
        /// Last contract chosen in contractId, or null while the placeholder is selected. It is
        /// written only by contractId_SelectedIndexChanged and read back by OnLocalChanged after
        /// the list is rebuilt.
        /// </summary>
        private ContractInfo contract;

        /// <summary>
        /// Hint builder installed by OrderPrice_GotFocus or OrderQtt_GotFocus. It stays null until
        /// one of those boxes is first focused, and AutoMark skips the refresh while it is null.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent;
        /// <summary>
        /// Time of the last accepted send or save, in DateTime ticks. It starts at 0, so the first
        /// click always passes the interval test.
        /// </summary>
        private long lastOrderTime;

        #region Component

        /// <summary>
        /// Owns the tooltip created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public OrderControlT5() {
            // The DefaultValue attribute is designer metadata only. The actual default is assigned
            // here.
            MinOrderDelim = 1000000L;
            // Must run before the lines below, because it creates depositReceipt and the radio
            // buttons and checks buy and open.
            InitializeComponent();
            // Deposit mode and buy are the initial state, so the receipt guards start satisfied.
            depositReceipt.Items.AddRange(new Object[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            // Selecting index 0 raises depositReceipt_SelectedIndexChanged. With DEPOSIT chosen,
            // that handler goes straight to AutoMark, which does nothing further while
            // ControlEvents and contractChangeEvent are null.
            depositReceipt.SelectedIndex = 0;
            // buy is already checked by InitializeComponent, so this only restates the starting
            // direction.
            buy.Checked = true;
        }

        #region  事件

        #region 控件加载和释放时进行注册和取消

        /// <summary>
        /// Every handler added here has a matching removal in OnInactive. Activating twice without
        /// deactivating would subscribe each handler twice.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events) {
            base.OnActive(sender, messageSender, datas, events);
            UserSetData.GetUserSet(Datas.UserId);

            // The order, cancel and local-change handlers post their UI updates through
            // BeginInvoke, so these events can be raised from a non-UI thread.
            Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            Datas.OrderItems.OrderResponsed += new EventHandler<DataEventArgs<OrderResponse[]>>(OnOrderResponsed);
            Datas.OrderItems.CancelResponsed += new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OnCancelResponsed);

            // These come from other panels: quotation cells, position rows, quotation rows and
            // changes to the user's contract list.
            ControlEvents.ContractQuotationItemClicked += new EventHandler<ContractQuotationEventArgs>(ContractQuotationItemClicked);
            ControlEvents.PositionRowClicked += new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
            UserContractData.UserContractChanged += new EventHandler<DataEventArgs<String[]>>(OnUserContractChanged);
            ControlEvents.QuotationRowClicked += new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
        }

        /// <summary>
        /// Removes the handlers in the reverse order of OnActive.
        /// </summary>
        protected override void OnInactive(object sender) {
            base.OnInactive(sender);
            // The handlers removed here must match the ones OnActive adds. A new delegate for the
            // same instance and method compares equal, so the removal works.
            ControlEvents.QuotationRowClicked -= new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
            UserContractData.UserContractChanged -= new EventHandler<DataEventArgs<String[]>>(OnUserContractChanged);
            ControlEvents.PositionRowClicked -= new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
            ControlEvents.ContractQuotationItemClicked -= new EventHandler<ContractQuotationEventArgs>(ContractQuotationItemClicked);

            Datas.OrderItems.CancelResponsed -= new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OnCancelResponsed);
            Datas.OrderItems.OrderResponsed -= new EventHandler<DataEventArgs<OrderResponse[]>>(OnOrderResponsed);
            Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
        }
        // 双击持仓可平仓
        private void OnPositionRowClicked(Object sender, PositionClickEventArgs e) {
            // Closing is always opposite to the held side. Buy-side positions are closed by
            // selling in deposit mode. Sell-side positions are closed by buying, using the deposit
            // or receipt quantity the row refers to. IsToday switches to today's available
            // quantity, and nothing is filled when that quantity is 0.
            if(e.IsBuyDirection) {
                // In all three branches, a click with PriceOrQtt set changes nothing. Only the
                // other kind of click fills the panel.
                if(!e.PriceOrQtt) {
                    Position p = e.Position;
                    long qtt = p.BuyAvlbQtt;
                    if(e.IsToday) qtt = p.BuyAvlbQttToday;
                    if(qtt > 0) {
                        // Selecting the contract raises contractId_SelectedIndexChanged, which
                        // caches it and runs AutoMark before quantity and mode are set.
                        contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                        // The quantity is filled with the whole available amount, either the total
                        // or today's amount as chosen above.
                        orderQtt.Text = qtt.ToString();
                        // In the two deposit branches, DEPOSIT is selected before the radio
                        // buttons change. That way the receipt guards in the CheckedChanged
                        // handlers cannot fire while the direction flips.
                        depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                        close.Checked = true;
                        sell.Checked = true;
                    }
                }
            } else {
                // Sell-side positions keep separate deposit and receipt quantities, and
                // IsDepositWay picks which one the row refers to.
                if(e.IsDepositWay) {
                    if(!e.PriceOrQtt) {
                        Position p = e.Position;
                        long qtt = p.SellAvlbQttDpst;
                        if(e.IsToday) qtt = p.SellAvlbQttDpstToday;
                        if(qtt > 0) {
                            contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                            orderQtt.Text = qtt.ToString();
                            depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                            close.Checked = true;
                            buy.Checked = true;
                        }
                    }
                } else {
                    if(!e.PriceOrQtt) {
                        Position p = e.Position;
                        long qtt = p.SellAvlbQttRcpt;
                        if(e.IsToday) qtt = p.SellAvlbQttRcptToday;
                        if(qtt > 0) {
                            contractId.SelectedItem = Datas.ContractItems[p.ExchangeId, p.ContractId];
                            orderQtt.Text = qtt.ToString();
                            buy.Checked = true;
                            close.Checked = true;
                            // RECEIPT is selected only after buy and close are checked. The
                            // current state is then buy+close, which
                            // depositReceipt_SelectedIndexChanged accepts. Selecting it first
                            // while buy+open is still checked would be rejected by that handler.
                            depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the clicked contract directly, without the linkage setting that
        /// ContractQuotationItemClicked checks.
        /// </summary>
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e) {
            // Null data selects the placeholder, clearing the contract.
            if(e.Data == null) contractId.SelectedIndex = 0; else contractId.SelectedItem = e.Data;
        }


        #endregion

        #region 本地交易所发生改变

        /// <summary>
        /// Runs when the local exchange parameters change. It rebuilds the client combo and the
        /// contract combo, and each rebuild is posted to its own control's thread.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e) {
            // clientId holds at most one entry, the current ClientId. A null id leaves the combo
            // empty.
            clientId.BeginInvoke(new Action<String>((string id) => {
                clientId.Items.Clear();
                if(id != null) {
                    clientId.Items.Add(id);
                    clientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // The user contract list is loaded before posting. Only the item rebuild runs through
            // BeginInvoke on the combo box's thread.
            List<String> contractIds = new List<string>(UserContractData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            // The array is wrapped in object[] because BeginInvoke takes params object[]. A bare
            // ContractInfo[] would be taken as the argument array itself and spread into separate
            // arguments.
            contractId.BeginInvoke(new Action<ContractInfo[]>((ContractInfo[] o) => {
                contractId.Items.Clear();
                // Index 0 is a placeholder string. "as ContractInfo" turns it into null, so
                // selecting index 0 means no contract everywhere in this control.
                contractId.Items.Add("请选择合同");
                // A null contract array leaves only the placeholder in the list.
                if(o != null) {
                    foreach(ContractInfo c in o) {
                        // An empty user contract list means every contract of the exchange is
                        // listed.
                        if(contractIds.Count > 0) {
                            if(contractIds.Contains(c.ContractId)) contractId.Items.Add(c);
                        } else contractId.Items.Add(c);
                    }
                }
                // contract is the last selection saved by contractId_SelectedIndexChanged. It
                // restores the choice after the list is rebuilt.
                if(contract == null) contractId.SelectedIndex = 0; else contractId.SelectedItem = contract;
            }), new object[] { e.Data.Contracts });
        }

        /// <summary>
        /// Runs when the user's contract list is edited. It rebuilds the combo from all contracts
        /// of the local exchange, filtered by the new id list.
        /// </summary>
        private void OnUserContractChanged(object sender, DataEventArgs<String[]> e) {
            List<String> contractIds = new List<string>(e.Data);
            contractId.BeginInvoke(new Action<ContractInfo[]>((ContractInfo[] o) => {
                // The selection is read before Clear, so it can be compared with each contract
                // while the list is refilled.
                ContractInfo c = contractId.SelectedItem as ContractInfo;
                contractId.Items.Clear();
                contractId.Items.Add("请选择合同");
                if(o != null) {
                    foreach(ContractInfo ci in o) {
                        if(contractIds.Count > 0) {
                            // If the previously selected contract is no longer in the user list,
                            // the selection falls back to the placeholder.
                            if(contractIds.Contains(ci.ContractId)) contractId.Items.Add(ci); else if(c == ci) contractId.SelectedIndex = 0;
                        } else contractId.Items.Add(ci);
                    }
                }
            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }
        #endregion

        #region 挂牌价格列

        #region 挂牌价格列获得焦点时和合同改变进行异步信息自动完成
        /// <summary>
        /// Number of decimals in d, taken from the fractional part's string minus the leading "0.".
        /// For 12.25 the text is "0.25", so 2. For 12 the text is "0", so 0.
        /// </summary>
        private int GetDecimals(double d) {
            // Math.Floor keeps the fractional part non-negative for negative input. For -1.5 the
            // floor is -2, leaving 0.5.
            double v = Math.Floor(d);
            d = d - v;
            int len = d.ToString().Length;
            return len < 2 ? 0 : len - 2;
        }

        /// <summary>
        /// Installs the price hint as the current contractChangeEvent and shows it right away for
        /// the selected contract.
        /// </summary>
        private void OrderPrice_GotFocus(object sender, EventArgs e) {
            // Each focus replaces the stored delegate. Whichever of price or quantity was focused
            // last decides what AutoMark refreshes on later contract or direction changes.
            contractChangeEvent = new Action<ContractInfo>((ContractInfo info) => {
                if(info == null) {
                    // Without a contract the price box takes 3 decimals and no range.
                    orderPrice.Decimals = 3;
                    orderPrice.MinValue = long.MinValue;
                    orderPrice.MaxValue = long.MaxValue;
                } else {
                    // MinDiffPrice is stored in storage units and converted for display.
                    double min_diff_price = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    // The hint shows the quotation's fuse range and the tick size, and it replaces
                    // any earlier text in mark.
                    QuotationInfo q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    StringBuilder mb = new StringBuilder("价格范围：");
                    mb.Append(StringUtils.StorageToDisplay(q.FuseDownLimit)); mb.Append(" - "); mb.Append(StringUtils.StorageToDisplay(q.FuseUpLimit));
                    mb.Append("\r\n最小变动价格：");
                    mb.Append(min_diff_price);
                    mark.Text = mb.ToString();
                }
            });
            // The control's BeginInvoke posts it to the UI thread. The hint is computed after the
            // current event for the current selection, which is null while the placeholder is
            // selected.
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Converts the typed display price to storage units before comparing it with the quotation
        /// limits, which are in storage units.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info) {
            QuotationInfo qi = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            double val;
            // Empty text passes, other unparseable text fails. The bounds here are UpLimit/DownLimit, while the hint and
            // the up/down stepper use FuseUpLimit/FuseDownLimit.
            if(double.TryParse(orderPrice.Text, out val)) {
                long lv = StringUtils.DisplayToStorage(val);
                if(lv > qi.UpLimit || lv < qi.DownLimit) return false;
            } else if(orderPrice.Text.Length > 0) return false;
            return true;
        }
        #endregion

        #region 挂牌价格列失去焦点文本检查
        /// <summary>
        /// With no contract selected, the price is not checked at all.
        /// </summary>
        private void OrderPrice_LostFocus(object sender, EventArgs e) {
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            if(c != null) {
                if(!CheckPriceValid(c)) {
                    // The out-of-range text is cleared and focus kept on the field, so the user
                    // must re-enter a value.
                    orderPrice.Focus(); orderPrice.Text = string.Empty;
                    // The warning is appended, so the hint above it stays visible.
                    mark.AppendText("\r\n价格超出范围");
                }
            }
        }
        #endregion

        #endregion

        #region 挂牌数量列

        #region 挂牌数量列获得焦点时响应合同改变进行异步信息自动完成
        /// <summary>
        /// Installs the quantity hint. It shows the contract's max and min quantity and, when that
        /// can be worked out, the range that can be listed for the current open/close and
        /// deposit/receipt choice.
        /// </summary>
        private void OrderQtt_GotFocus(object sender, EventArgs e) {
            contractChangeEvent = new Action<ContractInfo>((ContractInfo info) => {
                if(info != null) {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("最大挂牌数量：");
                    sb.Append(info.MaxQtt);
                    sb.Append("\r\n最小挂牌数量：");
                    sb.Append(info.MinQtt);
                    if(open.Checked) {
                        // The as cast gives null when nothing is selected. Both null and RECEIPT
                        // take the else branch, which shows the receipt's available quantity.
                        DepositReceiptType type = depositReceipt.SelectedItem as DepositReceiptType;
                        if(type == DepositReceiptType.DEPOSIT) {
                            // Without a price the fundable quantity cannot be computed, so that
                            // line is left out.
                            if(orderPrice.Text.Length > 0) {
                                // The account is looked up by the currency of the contract's
                                // exchange.
                                AccountInfo ai = Datas.AccountItems[info.ExchangeInfo.CurId];
                                long price = StringUtils.DisplayToStorage(double.Parse(orderPrice.Text));

                                // Largest fundable quantity, counted in whole blocks of MinQtt.
                                // The integer division drops any part-block remainder, then the
                                // block count is scaled back to lots and capped at MaxQtt. With
                                // AvlbFund 10000, a Deposit result of 3000 for MinQtt 5 lots and
                                // MaxQtt 100, this gives 3 blocks, so 15 lots.
                                long max = ai.AvlbFund / TradingUtils.Deposit(price, info.MinQtt, buy.Checked ? info.DepositRate.Buy : info.DepositRate.Sell, buy.Checked ? info.DepositRate.BuyRatio : info.DepositRate.SellRatio, info.ExchangeRate);
                                max *= info.MinQtt;
                                max = max > info.MaxQtt ? info.MaxQtt : max;
                                sb.Append("\r\n可挂牌数量：0≤");
                                // When AvlbFund is not positive, 0 is shown instead of the
                                // computed maximum.
                                sb.Append(ai.AvlbFund > 0 ? max : 0);
                            }
                        } else { // 订立仓单只能卖出
                            sb.Append("\r\n可挂牌数量：0≤");
                            // Receipt availability is keyed by the contract's GoodsId. With no
                            // receipt record, the text shows 0.
                            ReceiptInfo rcpt = Datas.ReceiptItems[info.GoodsId];
                            if(rcpt == null) sb.Append(0); else sb.Append(rcpt.AvlbQtt);
                        }
                    } else {
                        // The position is found by the member id for the exchange, then by
                        // exchange and contract.
                        Position p = Datas.PositionItems[Datas.MemberInfo[info.ExchangeId], info.ExchangeId, info.ContractId];
                        DepositReceiptType type = depositReceipt.SelectedItem as DepositReceiptType;
                        if(type == DepositReceiptType.DEPOSIT) {
                            sb.Append("\r\n可挂牌数量：0≤");
                            // For closing, buying uses sell-side deposit positions and selling
                            // uses buy-side positions. The text shows total and today's available
                            // quantity, and 0 when there is no position.
                            if(p == null) sb.Append(0); else sb.Append(buy.Checked ? p.SellAvlbQttDpst : p.BuyAvlbQtt);
                            sb.Append("/"); // 当日持仓量
                            if(p == null) sb.Append(0); else sb.Append(buy.Checked ? p.SellAvlbQttDpstToday : p.BuyAvlbQttToday);
                        } else {
                            sb.Append("\r\n可挂牌数量：0≤");
                            if(p == null) sb.Append(0); else sb.Append(p.SellAvlbQttRcpt);
                            sb.Append("/"); // 当日仓单持仓量
                            if(p == null) sb.Append(0); else sb.Append(p.SellAvlbQttRcptToday);
                        }
                    }
                    // Nothing is written when no contract is selected, so the previous text stays.
                    mark.Text = sb.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, contractId.SelectedItem as ContractInfo);
        }
        #endregion

        #region 检查挂牌数量是否合法
        /// <summary>
        /// Called on lost focus and again by both buttons before an order is built.
        /// </summary>
        private bool CheckQttValid(ContractInfo info) {
            long qty;
            if(long.TryParse(orderQtt.Text, out qty)) {
                // Quantity must lie in [MinQtt, MaxQtt] and be a multiple of MinQtt. With MinQtt 5
                // and MaxQtt 100, 15 passes and 12 fails. Text that does not parse returns true
                // here, so callers test for empty text themselves.
                if(qty > info.MaxQtt || qty < info.MinQtt || (qty % info.MinQtt != 0)) return false;
            }
            return true;
        }
        #endregion

        #region 挂牌数量列失去焦点文本检查
        /// <summary>
        /// Works like OrderPrice_LostFocus: with no contract nothing is checked, and a failing
        /// value is cleared with focus kept on the box.
        /// </summary>
        private void OrderQtt_LostFocus(object sender, EventArgs e) {
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            if(c != null) {
                if(!CheckQttValid(c)) {
                    orderQtt.Focus(); orderQtt.Text = string.Empty;
                    mark.AppendText("\r\n挂牌量超出范围");
                }
            }
        }
        #endregion

        #endregion

        #region 合同编码列

        #region 合同编码列值改变，通知组件
        /// <summary>
        /// Runs for user picks and for programmatic selection, including the placeholder set during
        /// list rebuilds.
        /// </summary>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e) {
            // Cached so OnLocalChanged can restore the selection after rebuilding the list.
            contract = contractId.SelectedItem as ContractInfo;
            AutoMark();
        }

        /// <summary>
        /// Shared by the contract combo, the four radio handlers and the guarantee combo. It
        /// broadcasts the selection to other panels and reruns the active hint.
        /// </summary>
        private void AutoMark() {
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            // Broadcasts the selection to other panels, with null when the placeholder is chosen.
            if(ControlEvents != null) ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(c));

            // The refresh is posted rather than called directly, so it reads the radio and combo
            // state after the current event has finished.
            if(contractChangeEvent != null) BeginInvoke(contractChangeEvent, c);
        }
        #endregion

        #endregion

        #region 挂牌成功后 即时挂牌
        /// <summary>
        /// Checks run in this order: interval, the two rejected receipt combinations, contract,
        /// price, then quantity. An optional confirmation follows, and then the order is sent.
        /// </summary>
        private void orderButton_Click(object sender, EventArgs e) {
            long ticks = DateTime.Now.Ticks;
            // MinOrderDelim is in DateTime ticks of 100 ns, so the default 1000000 is 0.1 s.
            // lastOrderTime is stamped before the contract, price and quantity checks, so a click
            // that later fails validation still starts a new interval. saveButton_Click shares the
            // same stamp, so sending and saving throttle each other.
            if(ticks - lastOrderTime < MinOrderDelim) { // 下单间隔太短
                // A click that comes too soon only plays the failure sound, with no text and no
                // change to the stamp.
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            } else if(buy.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能买订立仓单";
                // Opening the guarantee drop-down prompts the user to switch it back to deposit.
                depositReceipt.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            } else if(sell.Checked && close.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能卖转让仓单";
                depositReceipt.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            } else {
                // The stamp is taken only after both receipt combinations pass.
                lastOrderTime = ticks;
            }
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            if(c == null) {
                // With no contract selected, the contract list is opened for the user to choose
                // one.
                contractId.Focus(); contractId.DroppedDown = true;
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            } else if(orderPrice.Text.Length == 0 || !CheckPriceValid(c)) {
                // The Length test is needed because CheckPriceValid accepts empty text.
                orderPrice.Focus(); orderPrice.SelectAll();
                mark.AppendText("\r\n挂牌价格超出范围");
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            } else if(orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(c)) {
                // The TryParse test here also ensures the later long.Parse of the quantity cannot
                // throw.
                orderQtt.Focus();
                mark.AppendText("\r\n挂牌数量超出范围");
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            // Both accepted branches use a LIMIT order and differ only in the offset flag.
            OffsetFlag offset;
            OrderType otype;
            if(open.Checked) {
                offset = OffsetFlag.OPEN;
                otype = OrderType.LIMIT;
            } else if(close.Checked) {
                offset = OffsetFlag.CLOSE;
                otype = OrderType.LIMIT;
            } else {
                // Reached only when neither open nor close is checked; nothing is sent.
                return;
            }

            // The checks above have already shown the price text parses, so double.Parse succeeds
            // here.
            long price = StringUtils.DisplayToStorage(double.Parse(orderPrice.Text));
            bool submit = true;
            // Settings are read at each click, so the confirmation and keep-field options take
            // effect without reactivating the panel.
            UserSet userset = UserSetData.GetUserSet(Datas.UserId);
            if(userset.IsCheckOnOrder) {
                // The dialog returns the button index, and 1 is the cancel button, so only that
                // choice suppresses sending.
                if(JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), string.Format("合同{0}: 以价格{1}{2} {3}{4} {5}手？", c.ContractId, StringUtils.AsPrice(price, c.PriceDecimalPlaces), c.PriceUnitName
                                        , (buy.Checked ? "买入" : "卖出"), new OrderTypesT5(offset, otype).Text, orderQtt.Text)
                                        , "询问", MessageBoxIcon.Question, new String[] { "确认", "取消" }, 1) == 1) submit = false;
            }
            if(submit) {
                // This text is replaced either by the send callback or by the result-code message
                // below.
                mark.Text = "挂牌发送中...";
                // A nonzero return is an immediate send failure shown from the result code. The
                // callback only confirms sending and clears price and quantity unless the user
                // settings keep them. The exchange result arrives later through OnOrderResponsed.
                int iret = Sender.Order(Sender.CreateOrderRequest(c, Datas.MemberInfo[c.ExchangeId]
                                             , this.buy.Checked, offset, otype, (depositReceipt.SelectedItem as DepositReceiptType).IsDeposit, price, long.Parse(orderQtt.Text), String.Empty), (System.IAsyncResult ia) => {
                                                 // The callback may run off the UI thread, so its
                                                 // field updates are posted to mark.
                                                 mark.BeginInvoke((MethodInvoker)delegate {
                                                     mark.Text = "挂牌已经发送";
                                                     if(!userset.IsKeepOrderPrice) orderPrice.Text = String.Empty;
                                                     if(!userset.IsKeepOrderQtt) orderQtt.Text = String.Empty;
                                                 });
                                             }, null);
                // Any other value is turned into readable text through Resources.GetResultCode.
                if(iret != (int)ResultCode.NO_ERROR) {
                    mark.Text = Resources.GetResultCode(iret);
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
            }
        }

        /// <summary>
        /// An empty response array produces empty text, which clears mark.
        /// </summary>
        private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e) {
            StringBuilder sb = new StringBuilder();
            // One numbered line per response, starting at 1. Each line plays its own success or
            // failure sound.
            for(int i = 0; i < e.Data.Length; i++) {
                OrderResponse resp = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if(resp.ResultCode == (int)ResultCode.NO_ERROR) {
                    sb.Append("挂牌成功." + "[" + resp.OrderId + "]");
                    SoundData.Get(Datas.UserId).OrderSuccessSound.Play();
                } else {
                    sb.Append("挂牌失败：" + Resources.GetResultCode(resp.ResultCode));
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
                sb.AppendLine();
            }
            // The text is built on the raising thread and only the assignment is posted.
            mark.BeginInvoke(new Action<string>((string s) => {
                mark.Text = s;
            }), sb.ToString());
        }

        /// <summary>
        /// Same layout as OnOrderResponsed, but no sound is played for cancel results.
        /// </summary>
        private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e) {
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < e.Data.Length; i++) {
                CancelOrderResponse resp = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if(resp.ResultCode == (int)ResultCode.NO_ERROR) {
                    sb.Append("撤销指令发送成功." + "[" + resp.OrderId + "]");
                } else {
                    sb.Append("挂牌失败：" + Resources.GetResultCode(resp.ResultCode));
                }
                sb.AppendLine();
            }
            mark.BeginInvoke(new Action<string>((string s) => {
                mark.Text = s;
            }), sb.ToString());
        }
        #endregion

        #region 监听回车键、上下方向键

        /// <summary>
        /// Enter walks the fields in order: price, quantity, mode, then the order button.
        /// </summary>
        private void orderPrice_KeyDown(object sender, KeyEventArgs e) {
            // Keys other than these three fall through unhandled.
            switch(e.KeyCode) {
                case Keys.Enter: orderQtt.Focus(); break;
                case Keys.Up: OnOrderPriceUpClicked(sender, e); break;
                case Keys.Down: OnOrderPriceDownClicked(sender, e); break;
            }
        }

        /// <summary>
        /// Enter moves to the guarantee combo, and Up and Down step the quantity by MinQtt.
        /// </summary>
        private void orderQtt_KeyDown(object sender, KeyEventArgs e) {
            switch(e.KeyCode) {
                case Keys.Enter: depositReceipt.Focus(); break;
                case Keys.Up: OnOrderQttUpClicked(sender, e); break;
                case Keys.Down: OnOrderQttDownClicked(sender, e); break;
            }
        }

        /// <summary>
        /// From the guarantee combo, Enter moves focus to the send button.
        /// </summary>
        private void depositReceipt_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Enter) orderButton.Focus();
        }
        #endregion

        #region  买卖、开平、仓单选择事件

        /// <summary>
        /// The guard fires when buy becomes unchecked, meaning the user switched to sell while
        /// close and receipt are selected. That is the sell+close+receipt case.
        /// </summary>
        private void buy_CheckedChanged(object sender, EventArgs e) {
            // Switching a radio button raises CheckedChanged on both buttons of the pair. Each
            // handler guards only one rejected combination, and an early return skips the colour
            // change and AutoMark.
            if(!buy.Checked && close.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能卖转让仓单";
                depositReceipt.DroppedDown = true;
                return;
            }

            // Buy is shown in red and sell in green.
            if(buy.Checked) ForeColor = RedColor;
            else ForeColor = GreenColor;

            AutoMark();
        }

        /// <summary>
        /// Mirror of buy_CheckedChanged. Its guard fires when sell becomes unchecked, meaning the
        /// switch to buy happens while open and receipt are selected.
        /// </summary>
        private void sell_CheckedChanged(object sender, EventArgs e) {
            if(!sell.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能买订立仓单";
                depositReceipt.DroppedDown = true;
                return;
            }

            // The colour mirrors buy_CheckedChanged, so whichever of the pair runs last leaves the
            // same colour.
            if(sell.Checked) ForeColor = GreenColor;
            else ForeColor = RedColor;

            AutoMark();
        }

        /// <summary>
        /// The guard fires when open becomes unchecked, meaning the switch to close happens while
        /// sell and receipt are selected.
        /// </summary>
        private void open_CheckedChanged(object sender, EventArgs e) {
            if(!open.Checked && sell.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能卖转让仓单";
                depositReceipt.DroppedDown = true;
                return;
            }

            AutoMark();
        }

        private void close_CheckedChanged(object sender, EventArgs e) {
            // This guard also requires buy, because sell+open is a valid receipt combination.
            if(!close.Checked && open.Checked && buy.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能买订立仓单";
                depositReceipt.DroppedDown = true;
                return;
            }

            AutoMark();
        }

        /// <summary>
        /// Choosing DEPOSIT is always accepted. RECEIPT is refused for buy+open and for sell+close.
        /// </summary>
        private void depositReceipt_SelectedIndexChanged(object sender, EventArgs e) {
            if(depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                if(buy.Checked && open.Checked) {
                    mark.Text = "不能买订立仓单";
                    depositReceipt.DroppedDown = true;
                    return;
                } else if(sell.Checked && close.Checked) {
                    mark.Text = "不能卖转让仓单";
                    depositReceipt.DroppedDown = true;
                    return;
                }
            }
            AutoMark();
        }
        #endregion

        #region Event

        #region 双击行情 >> 赋值挂牌界面
        /// <summary>
        /// Fills contract, direction and price or quantity from a clicked quotation cell.
        /// </summary>
        private void ContractQuotationItemClicked(object sender, ContractQuotationEventArgs e) {
            // Quotation clicks fill the panel only when the user has linkage enabled.
            if(!UserSetData.GetUserSet(Datas.UserId).IsQotationLinkage) return;

            try {
                // The contract is looked up only on the local exchange. An unknown id gives no
                // update.
                ContractInfo c = Datas.ContractItems[Datas.LocalExchange.ExchangeId, e.ContractId];
                if(c != null) {
                    // The event args are captured by the posted lambda, so their values are read
                    // later on the UI thread.
                    BeginInvoke(new Action<ContractInfo>((ContractInfo info) => {
                        // Exceptions while filling the fields are swallowed by this inner catch,
                        // and lookup errors by the outer one.
                        try {
                            contractId.SelectedItem = info;
                            int iType = e.TypeCode;
                            long iValue = e.Value;

                            // A click on a buy-side row selects sell, and a click on a sell-side
                            // row selects buy. Rows with neither flag leave the direction
                            // unchanged.
                            if(ContractQuotationEventArgs.Has(iType, ContractQuotationEventArgs.RowType.BUY)) sell.Checked = true;
                            else if(ContractQuotationEventArgs.Has(iType, ContractQuotationEventArgs.RowType.SELL)) buy.Checked = true;

                            // Price rows write the raw value formatted with the contract's
                            // decimals, and quantity rows write it as a lot count. Any other type
                            // code only changes the contract and direction.
                            switch(iType) {
                                // iType must equal one of these table-and-row combinations exactly
                                // for a field to be written.
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.SELLS1:  // 卖出价格1
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.BUYS1:  // 买入价格1
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.CLOSE:  // 最新价
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.HIGH:   // 最高
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.LOW:    // 最低
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.PRE_SETTLEMENT:// 昨结算
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.OPEN: // 开盘
                                case (int)ContractQuotationEventArgs.TableType.Near | (int)ContractQuotationEventArgs.RowType.SETTLEMENT: // 结算价
                                    // The value is a storage-unit price, formatted with the
                                    // contract's price decimals.
                                    orderPrice.Text = StringUtils.AsPrice(iValue, info.PriceDecimalPlaces); break;
                                case (int)ContractQuotationEventArgs.TableType.Position | (int)ContractQuotationEventArgs.RowType.POSI_QTT: // 持仓量(手)
                                case (int)ContractQuotationEventArgs.TableType.Position | (int)ContractQuotationEventArgs.RowType.SELL1: // 卖出量1
                                case (int)ContractQuotationEventArgs.TableType.Position | (int)ContractQuotationEventArgs.RowType.BUY1: // 买入量1
                                    // Quantity rows write the raw value, with no rounding to
                                    // MinQtt.
                                    orderQtt.Text = iValue.ToString(); break;
                            }
                        } catch(Exception) {
                        }
                    }), c);
                }
            } catch(Exception) { }
        }
        #endregion

        /// <summary>
        /// 价格上调下调
        /// </summary>
        /// <param name="up">true上调</param>
        private void OnPriceUpDown(bool up) {
            // Shared by the price arrows and the Up/Down keys in orderPrice_KeyDown.
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            // Without a contract the step is 1 storage unit and no clamp applies. Without a
            // contract and with unparseable text, nothing changes.
            long min_diff_price = (c == null ? 1 : c.MinDiffPrice);
            // quot is used only when a contract is selected.
            QuotationInfo quot = (c == null ? null : Datas.QuotaionItems[c.ExchangeId, c.ContractId]);
            long val;
            double os;
            if(double.TryParse(orderPrice.Text, out os))
                val = StringUtils.DisplayToStorage(os);
            else {
                if(c == null) return;
                // Empty or unparseable price text starts stepping from the quotation's BasePrice.
                val = quot.BasePrice;
            }
            // With a contract, the value is first aligned through RoundBy on InitPrice and
            // MinDiffPrice, then stepped once. It is then clamped to the fuse limits. With
            // MinDiffPrice 50, an up step from 1000 gives 1050, or FuseUpLimit if that is lower.
            if(c != null) val = TradingUtils.RoundBy(val, c.InitPrice, c.MinDiffPrice);
            if(up) val += min_diff_price;
            else val -= min_diff_price;
            // Without a contract there are no decimals to apply, so the value is formatted with
            // AsMoney.
            if(c == null) orderPrice.Text = StringUtils.AsMoney(val);
            else {
                // These clamps use the fuse limits, the same range the price hint shows.
                if(val > quot.FuseUpLimit) val = quot.FuseUpLimit;
                if(val < quot.FuseDownLimit) val = quot.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(val, c.PriceDecimalPlaces);
            }
        }

        private void OnOrderPriceUpClicked(object sender, EventArgs e) {
            OnPriceUpDown(true);
        }

        private void OnOrderPriceDownClicked(object sender, EventArgs e) {
            OnPriceUpDown(false);
        }

        /// <summary>
        /// 数量上调下调
        /// </summary>
        /// <param name="up">true上调</param>
        private void OnQttUpDown(bool up) {
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            // Without a contract the quantity steps by 1.
            long qutd = (c == null ? 1 : c.MinQtt);
            long val;
            // A failed parse leaves val at 0, so empty text steps from zero.
            long.TryParse(orderQtt.Text, out val);
            if(up) val += qutd;
            else val -= qutd;
            // Without a contract, stepping down from 1 gives 0, which shows as empty text. With a
            // contract the result is clamped to [MinQtt, MaxQtt]. So with MinQtt 5, stepping down
            // from 5 stays at 5, and stepping up from empty gives 5.
            if(val < 0) val = 0;
            if(c != null) {
                if(val > c.MaxQtt) val = c.MaxQtt;
                if(val < c.MinQtt) val = c.MinQtt;
            }
            // Shows 0 as empty text, so stepping down to zero clears the box.
            orderQtt.Text = val == 0 ? string.Empty : val.ToString();
        }

        private void OnOrderQttUpClicked(object sender, EventArgs e) {
            OnQttUpDown(true);
        }

        private void OnOrderQttDownClicked(object sender, EventArgs e) {
            OnQttUpDown(false);
        }

        #region 预埋挂牌
        /// <summary>
        /// Follows the same checks as orderButton_Click. Instead of sending, it stores an
        /// AdvanceOrder for the user. There are no sounds and no confirmation dialog.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e) {
            long ticks = DateTime.Now.Ticks;
            // Saving is throttled silently, with no failure sound, unlike orderButton_Click.
            if(ticks - lastOrderTime < MinOrderDelim) return;

            if(buy.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能买订立仓单";
                depositReceipt.DroppedDown = true;
                return;
            } else if(sell.Checked && close.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                mark.Text = "不能卖转让仓单";
                depositReceipt.DroppedDown = true;
                return;
            } else {
                // The shared stamp means a save also delays the next send by MinOrderDelim.
                lastOrderTime = ticks;
            }
            // The same contract, price and quantity checks as sending, so the Parse calls below
            // succeed.
            ContractInfo c = contractId.SelectedItem as ContractInfo;
            if(c == null) {
                contractId.Focus(); contractId.DroppedDown = true;
                return;
            } else if(orderPrice.Text.Length == 0 || !CheckPriceValid(c)) {
                orderPrice.Focus(); orderPrice.SelectAll();
                mark.AppendText("\r\n挂牌价格超出范围");
                return;
            } else if(orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(c)) {
                orderQtt.Focus();
                mark.AppendText("\r\n挂牌数量超出范围");
                return;
            }

            OffsetFlag offset;
            OrderType otype;
            if(open.Checked) {
                offset = OffsetFlag.OPEN;
                otype = OrderType.LIMIT;
            } else if(close.Checked) {
                offset = OffsetFlag.CLOSE;
                otype = OrderType.LIMIT;
            } else {
                return;
            }
            // Append returns false once the saved-order limit is reached. Nothing else reports
            // success or failure here.
            if(!AdvanceOrderData.Append(Datas.UserId, new AdvanceOrder(c.ExchangeId, c.ContractId, Datas.MemberInfo[c.ExchangeId]
                                    , this.buy.Checked, offset, otype, (depositReceipt.SelectedItem as DepositReceiptType).IsDeposit
                                    , StringUtils.DisplayToStorage(double.Parse(orderPrice.Text)), long.Parse(orderQtt.Text)
                                    , DateTime.Now)))
                JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), "预挂牌数量超限，最大保存数量:" + AdvanceOrderData.MAX_COUNT, "警告", MessageBoxIcon.Warning, new String[] { "确定" }, 0);
            
        }
        #endregion
        #endregion

        #region 资源 desinger
        /// <summary>
        /// Disposes the designer container before the base class releases the control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Foreground colours for the buy and sell states, set by the direction handlers.
        /// </summary>
        private static readonly Color RedColor = Color.FromArgb(255, 0, 0);
        private static readonly Color GreenColor = Color.FromArgb(0, 128, 0);

        private ComboBox clientId;
        private ComboBox contractId;
        private RadioButton sell;
        private RadioButton buy;
        private RadioButton close;
        private RadioButton open;
        private ComboBox depositReceipt;
        private Button orderButton;
        private Button saveButton;
        /// <summary>
        /// Read-only box shared by the hints, validation warnings and order results. Some writers
        /// replace its text and others append to it.
        /// </summary>
        private FlashTextBox mark;
        /// <summary>
        /// Both number boxes reject negatives, and the quantity box also rejects decimals.
        /// </summary>
        private NumberTextBox orderPrice;
        private NumberTextBox orderQtt;
        private ToolTip toolTip;
        /// <summary>
        /// Builds the layout and wires every handler. pictureBox1 and pictureBox2 step the price up
        /// and down, and pictureBox3 and pictureBox4 step the quantity. buy and open start checked.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderControlT5));
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.PictureBox pictureBox4;
            System.Windows.Forms.PictureBox pictureBox3;
            System.Windows.Forms.PictureBox pictureBox2;
            System.Windows.Forms.PictureBox pictureBox1;
            this.close = new System.Windows.Forms.RadioButton();
            this.open = new System.Windows.Forms.RadioButton();
            this.sell = new System.Windows.Forms.RadioButton();
            this.buy = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.orderQtt = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.orderPrice = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.mark = new JALRITIA.DORVITEC.Controls.FlashTextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.orderButton = new System.Windows.Forms.Button();
            this.depositReceipt = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.clientId = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 25);
            label1.TabIndex = 0;
            label1.Text = "客户编码";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(0, 25);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(56, 25);
            label2.TabIndex = 2;
            label2.Text = "合同编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(this.sell);
            groupBox1.Controls.Add(this.buy);
            groupBox1.Location = new System.Drawing.Point(2, 50);
            groupBox1.Margin = new System.Windows.Forms.Padding(0);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(0);
            groupBox1.Size = new System.Drawing.Size(188, 42);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            // 
            // sell
            // 
            this.sell.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.sell.AutoSize = true;
            this.sell.Location = new System.Drawing.Point(114, 16);
            this.sell.Margin = new System.Windows.Forms.Padding(0);
            this.sell.Name = "sell";
            this.sell.Size = new System.Drawing.Size(50, 21);
            this.sell.TabIndex = 0;
            this.sell.Text = "卖出";
            this.sell.UseVisualStyleBackColor = true;
            this.sell.CheckedChanged += new System.EventHandler(this.sell_CheckedChanged);
            // 
            // buy
            // 
            this.buy.AutoSize = true;
            this.buy.Checked = true;
            this.buy.Location = new System.Drawing.Point(31, 16);
            this.buy.Margin = new System.Windows.Forms.Padding(0);
            this.buy.Name = "buy";
            this.buy.Size = new System.Drawing.Size(50, 21);
            this.buy.TabIndex = 0;
            this.buy.TabStop = true;
            this.buy.Text = "买入";
            this.buy.UseVisualStyleBackColor = true;
            this.buy.CheckedChanged += new System.EventHandler(this.buy_CheckedChanged);
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(0, 136);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 23);
            label3.TabIndex = 0;
            label3.Text = "挂牌价格";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 159);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(56, 23);
            label4.TabIndex = 7;
            label4.Text = "数量(手)";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(this.close);
            groupBox2.Controls.Add(this.open);
            groupBox2.Location = new System.Drawing.Point(2, 92);
            groupBox2.Margin = new System.Windows.Forms.Padding(0);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(0);
            groupBox2.Size = new System.Drawing.Size(188, 42);
            groupBox2.TabIndex = 5;
            groupBox2.TabStop = false;
            // 
            // close
            // 
            this.close.AutoSize = true;
            this.close.Location = new System.Drawing.Point(114, 16);
            this.close.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(50, 21);
            this.close.TabIndex = 0;
            this.close.Text = "转让";
            this.close.UseVisualStyleBackColor = true;
            this.close.CheckedChanged += new System.EventHandler(this.close_CheckedChanged);
            // 
            // open
            // 
            this.open.AutoSize = true;
            this.open.Checked = true;
            this.open.Location = new System.Drawing.Point(31, 16);
            this.open.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.open.Name = "open";
            this.open.Size = new System.Drawing.Size(50, 21);
            this.open.TabIndex = 0;
            this.open.TabStop = true;
            this.open.Text = "订立";
            this.open.UseVisualStyleBackColor = true;
            this.open.CheckedChanged += new System.EventHandler(this.open_CheckedChanged);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(0, 182);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(56, 25);
            label5.TabIndex = 9;
            label5.Text = "担保方式";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // orderQtt
            // 
            this.orderQtt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderQtt.DecimalEnabled = false;
            this.orderQtt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderQtt.Location = new System.Drawing.Point(56, 159);
            this.orderQtt.Margin = new System.Windows.Forms.Padding(0);
            this.orderQtt.MaxLength = 15;
            this.orderQtt.Name = "orderQtt";
            this.orderQtt.NegativeEnabled = false;
            this.orderQtt.Size = new System.Drawing.Size(136, 23);
            this.orderQtt.TabIndex = 1;
            this.orderQtt.GotFocus += new System.EventHandler(this.OrderQtt_GotFocus);
            this.orderQtt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderQtt_KeyDown);
            this.orderQtt.LostFocus += new System.EventHandler(this.OrderQtt_LostFocus);
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox4.ErrorImage = null;
            pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            pictureBox4.InitialImage = null;
            pictureBox4.Location = new System.Drawing.Point(180, 170);
            pictureBox4.Margin = new System.Windows.Forms.Padding(0);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(10, 10);
            pictureBox4.TabIndex = 15;
            pictureBox4.TabStop = false;
            pictureBox4.Click += new System.EventHandler(this.OnOrderQttDownClicked);
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox3.ErrorImage = null;
            pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            pictureBox3.InitialImage = null;
            pictureBox3.Location = new System.Drawing.Point(180, 160);
            pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(10, 10);
            pictureBox3.TabIndex = 14;
            pictureBox3.TabStop = false;
            pictureBox3.Click += new System.EventHandler(this.OnOrderQttUpClicked);
            // 
            // orderPrice
            // 
            this.orderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderPrice.Location = new System.Drawing.Point(56, 136);
            this.orderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.orderPrice.MaxLength = 15;
            this.orderPrice.Name = "orderPrice";
            this.orderPrice.NegativeEnabled = false;
            this.orderPrice.Size = new System.Drawing.Size(136, 23);
            this.orderPrice.TabIndex = 0;
            this.orderPrice.GotFocus += new System.EventHandler(this.OrderPrice_GotFocus);
            this.orderPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderPrice_KeyDown);
            this.orderPrice.LostFocus += new System.EventHandler(this.OrderPrice_LostFocus);
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox2.ErrorImage = null;
            pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            pictureBox2.InitialImage = null;
            pictureBox2.Location = new System.Drawing.Point(180, 148);
            pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(10, 10);
            pictureBox2.TabIndex = 15;
            pictureBox2.TabStop = false;
            pictureBox2.Click += new System.EventHandler(this.OnOrderPriceDownClicked);
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox1.ErrorImage = null;
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new System.Drawing.Point(180, 138);
            pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(10, 10);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new System.EventHandler(this.OnOrderPriceUpClicked);
            // 
            // mark
            // 
            this.mark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mark.Location = new System.Drawing.Point(0, 240);
            this.mark.Margin = new System.Windows.Forms.Padding(0);
            this.mark.Multiline = true;
            this.mark.Name = "mark";
            this.mark.ReadOnly = true;
            this.mark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.mark.ShortcutsEnabled = false;
            this.mark.Size = new System.Drawing.Size(192, 60);
            this.mark.TabIndex = 13;
            this.mark.TabStop = false;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(102, 210);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(80, 28);
            this.saveButton.TabIndex = 12;
            this.saveButton.TabStop = false;
            this.saveButton.Text = "预埋挂牌";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // orderButton
            // 
            this.orderButton.Location = new System.Drawing.Point(12, 210);
            this.orderButton.Margin = new System.Windows.Forms.Padding(0);
            this.orderButton.Name = "orderButton";
            this.orderButton.Size = new System.Drawing.Size(80, 28);
            this.orderButton.TabIndex = 2;
            this.orderButton.Text = "即时挂牌";
            this.orderButton.UseVisualStyleBackColor = true;
            this.orderButton.Click += new System.EventHandler(this.orderButton_Click);
            // 
            // depositReceipt
            // 
            this.depositReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.depositReceipt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.depositReceipt.FormattingEnabled = true;
            this.depositReceipt.Location = new System.Drawing.Point(56, 182);
            this.depositReceipt.Margin = new System.Windows.Forms.Padding(0);
            this.depositReceipt.Name = "depositReceipt";
            this.depositReceipt.Size = new System.Drawing.Size(136, 25);
            this.depositReceipt.TabIndex = 10;
            this.depositReceipt.TabStop = false;
            this.depositReceipt.SelectedIndexChanged += new System.EventHandler(this.depositReceipt_SelectedIndexChanged);
            this.depositReceipt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.depositReceipt_KeyDown);
            // 
            // contractId
            // 
            this.contractId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(56, 25);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(136, 25);
            this.contractId.TabIndex = 3;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // clientId
            // 
            this.clientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(56, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(136, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            // 
            // OrderControlT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(pictureBox4);
            this.Controls.Add(pictureBox3);
            this.Controls.Add(pictureBox2);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.orderQtt);
            this.Controls.Add(this.orderPrice);
            this.Controls.Add(this.mark);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.orderButton);
            this.Controls.Add(this.depositReceipt);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.contractId);
            this.Controls.Add(label2);
            this.Controls.Add(this.clientId);
            this.Controls.Add(label3);
            this.Controls.Add(label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OrderControlT5";
            this.Size = new System.Drawing.Size(192, 300);
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #endregion
    }
}
#endregion
