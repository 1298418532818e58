/*
 * Order-entry panel: the user picks a contract, buy or sell, open/close/close-today, a price, a
 * quantity and deposit or receipt, then either sends the order at once or stores it as an advance
 * order. OnActive subscribes to data and control events and OnInactive removes the same handlers;
 * those events refill the client and contract lists, prefill the form from clicked rows, and write
 * response text into the mark box, each marshalled to the UI thread with BeginInvoke. Focusing the
 * price or quantity box installs a hint builder in contractChangeEvent, and AutoMark replays it
 * whenever the contract, direction, offset or deposit mode changes. Both buttons share
 * lastOrderTime, so one MinOrderDelim interval throttles sending and saving together.
 */
namespace JALRITIA.DORVITEC.Trade.Controls {
	using System;
	using System.Text;
	using System.Drawing;
	using System.Reflection;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using IUserData = JALRITIA.DORVITEC.Trade.IUserData;
	using CancelOrderResponse = JALRITIA.DORVITEC.Trade.CancelOrderResponse;

	/// <summary>
	/// 挂牌控件
	/// </summary>
	public partial class OrderControl : TradeControl {
		/// <summary>
		/// 红色
		/// </summary>
		private static readonly Color RedColor = Color.FromArgb(0xFF, 0x00, 0x00);
		/// <summary>
		/// 绿色
		/// </summary>
		private static readonly Color GreenColor = Color.FromArgb(0x00, 0x80, 0x00);

		/// <summary>
		/// 当前挂牌的合同
		/// </summary>
		private ContractInfo contract;

		/// <summary>
		/// Hint builder installed by the most recent price or quantity focus; AutoMark replays it
		/// with the selected contract. It stays null until one of those boxes first gains focus,
		/// and until then AutoMark only fires ContractSelected.
		/// </summary>
		private Action<ContractInfo> contractChangeEvent;
		/// <summary>
		/// 上次挂牌时间(tick)
		/// </summary>
		private long lastOrderTime;

		/// <summary>
		/// 挂牌间隔(Ticks)
		/// <para>默认0.1秒(1000000)</para>
		/// </summary>
		[System.ComponentModel.DefaultValue(1000000L)]
		[System.ComponentModel.Description("Unit Ticks")]
		public long MinOrderDelim { get; set; }
		
		/// <summary>
		/// 初始化
		/// </summary>
		public OrderControl() {
			// DefaultValue only tells the designer what the default is and does not assign it, so
			// the constructor sets the same value itself.
			this.MinOrderDelim = 1000000L;
			InitializeComponent();
			// The items are the DepositReceiptType instances themselves, so later code can compare
			// SelectedItem directly with DEPOSIT or RECEIPT using ==.
			this.depositReceipt.Items.AddRange(new DepositReceiptType[]{ DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
			// Selecting index 0 makes DEPOSIT the starting mode. It also raises
			// depositReceipt_SelectedIndexChanged and so AutoMark, where ControlEvents may still
			// be null and contractChangeEvent is still null.
			this.depositReceipt.SelectedIndex = 0;
			this.buy.Checked = true;
		}
		/// <summary>
		/// 激活
		/// </summary>
		/// <param name="sender">发送对象</param>
		/// <param name="messageSender">消息发送对象</param>
		/// <param name="datas">相关数据</param>
		/// <param name="events">相关事件</param>
		protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events) {
			// Called before the subscriptions below, which all reach their sources through
			// this.Datas and this.ControlEvents.
			base.OnActive(sender, messageSender, datas, events);
			// 加载相应数据
			UserSetData.GetUserSet(this.Datas.UserId);
			this.Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
			this.Datas.OrderItems.OrderResponsed += new EventHandler<DataEventArgs<OrderResponse[]>>(OnOrderResponsed);
			this.Datas.OrderItems.CancelResponsed += new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OnCancelResponsed);
			this.ControlEvents.ContractQuotationItemClicked += new EventHandler<ContractQuotationEventArgs>(ContractQuotationItemClicked);
			this.ControlEvents.PositionRowClicked += new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
			// This event is reached through UserContractData rather than this.Datas or
			// this.ControlEvents, and OnInactive must remove it as well.
			UserContractData.UserContractChanged += new EventHandler<DataEventArgs<string[]>>(OnUserContractChanged);
			this.ControlEvents.QuotationRowClicked += new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
		}
		/// <summary>
		/// 失效
		/// </summary>
		/// <param name="sender">发送对象</param>
		protected override void OnInactive(object sender) {
			base.OnInactive(sender);
			// Handlers are removed in reverse order of subscription. A freshly built delegate
			// compares equal to the one added because delegate equality depends on the target and
			// method, so each -= removes the earlier subscription.
			this.ControlEvents.QuotationRowClicked -= new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
			UserContractData.UserContractChanged -= new EventHandler<DataEventArgs<string[]>>(OnUserContractChanged);
			this.ControlEvents.PositionRowClicked -= new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
			this.ControlEvents.ContractQuotationItemClicked -= new EventHandler<ContractQuotationEventArgs>(ContractQuotationItemClicked);
			this.Datas.OrderItems.CancelResponsed -= new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OnCancelResponsed);
			this.Datas.OrderItems.OrderResponsed -= new EventHandler<DataEventArgs<OrderResponse[]>>(OnOrderResponsed);
			this.Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
		}
		/// <summary>
		/// 选中持仓数据
		/// </summary>
		private void OnPositionRowClicked(object sender, PositionClickEventArgs e) {
            // A clicked buy position is prefilled as a sell close. Nothing changes when the click
            // targets the price or quantity cell (PriceOrQtt) or when the available quantity,
            // total or today's, is 0.
            if (e.IsBuyDirection) {
                if (!e.PriceOrQtt) {
                    var position = e.Position;
                    var qtt = position.BuyAvlbQtt;
                    if (e.IsToday) qtt = position.BuyAvlbQttToday;
                    if (qtt > 0) {
                        this.contractId.SelectedItem = this.Datas.ContractItems[position.ExchangeId, position.ContractId];
                        this.orderQtt.Text = qtt.ToString();
                        // DEPOSIT is selected before close and sell are checked. Otherwise, with
                        // RECEIPT still selected, the sell and close handlers would show the
                        // "cannot sell-close" warning.
                        this.depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                        if (e.IsToday)
                            this.closeToday.Checked = true;
                        else
                            this.close.Checked = true;
                        this.sell.Checked = true;
                    }
                }
            } else {
                // A sell position is closed by buying. The quantity source depends on whether the
                // clicked row is the deposit or the receipt side.
                if (e.IsDepositWay) {
                    if (!e.PriceOrQtt) {
                        var position = e.Position;
                        var qtt = position.SellAvlbQttDpst;
                        if (e.IsToday) qtt = position.SellAvlbQttDpstToday;
                        if (qtt > 0) {
                            this.contractId.SelectedItem = this.Datas.ContractItems[position.ExchangeId, position.ContractId];
                            this.orderQtt.Text = qtt.ToString();
                            this.depositReceipt.SelectedItem = DepositReceiptType.DEPOSIT;
                            if (e.IsToday)
                                this.closeToday.Checked = true;
                            else
                                this.close.Checked = true;
                            this.buy.Checked = true;
                        }
                    }
                } else {
                    if (!e.PriceOrQtt) {
                        var position = e.Position;
                        var qtt = position.SellAvlbQttRcpt;
                        if (e.IsToday) qtt = position.SellAvlbQttRcptToday;
                        if (qtt > 0) {
                            this.contractId.SelectedItem = this.Datas.ContractItems[position.ExchangeId, position.ContractId];
                            this.orderQtt.Text = qtt.ToString();
                            // Order matters here: buy and close are set first, then RECEIPT. With
                            // buy checked and open unchecked, depositReceipt_SelectedIndexChanged
                            // finds neither forbidden combination, whereas RECEIPT selected while
                            // sell and close were still checked would raise a warning.
                            this.buy.Checked = true;
                            if (e.IsToday)
                                this.closeToday.Checked = true;
                            else
                                this.close.Checked = true;
                            this.depositReceipt.SelectedItem = DepositReceiptType.RECEIPT;
                        }
                    }
                }
            }
		}
		/// <summary>
		/// 选中合同数据
		/// </summary>
		private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e) {
			// Index 0 is the placeholder string added in OnLocalChanged, so after a null click
			// SelectedItem as ContractInfo yields null everywhere else.
			if(e.Data != null) contractId.SelectedItem = e.Data;
            else this.contractId.SelectedIndex = 0;
		}
		/// <summary>
		/// 本地参数改变
		/// </summary>
		private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e) {
			// 客户代码必须为当前用户所拥有的
			this.clientId.BeginInvoke(new Action<String>(id => {
				// Runs on the UI thread through BeginInvoke. The id is captured when the event
				// fires, and the list is rebuilt to hold only that one client, or nothing when it
				// is null.
				this.clientId.Items.Clear();
                if (id != null) {
                    this.clientId.Items.Add(id);
                    this.clientId.SelectedItem = id;
				}
			}), new object[] { e.Data.ClientId });
			// 相关的合同集合
			List<String> contractIds = new List<string>(UserContractData.Load(this.Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            
			this.contractId.BeginInvoke(new Action<ContractInfo[]>(o => {
				this.contractId.Items.Clear();
                // The placeholder string keeps index 0 meaning "no contract". The `as
                // ContractInfo` casts throughout the control turn it into null.
                this.contractId.Items.Add("请选择合同");
				if(o != null) {
					foreach(var i in o) {
						// 只加入当前用户所拥有的合同
						if(contractIds.Count > 0) {
							if(contractIds.Contains(i.ContractId))
								this.contractId.Items.Add(i);
						} else this.contractId.Items.Add(i);
					}
                }
                // 第一次生效的合同代码
                if (this.contract == null)
                    this.contractId.SelectedIndex = 0;
                else this.contractId.SelectedItem = this.contract;
			}), new object[] { e.Data.Contracts });
		}
		/// <summary>
		/// 系统用户合同改变
		/// </summary>
		private void OnUserContractChanged(object sender, DataEventArgs<string[]> e) {
			// 相关的合同集合			
			List<String> contractIds = new List<string>(e.Data);
			// 合同列表改变
			this.contractId.BeginInvoke(new Action<ContractInfo[]>(o => {
				// Taken before Clear, because clearing drops the current selection.
				var contract = this.contractId.SelectedItem as ContractInfo;
				this.contractId.Items.Clear();
				this.contractId.Items.Add("请选择合同");
				if(o != null) {
					foreach(var i in o) {
						// 只加入当前用户所拥有的合同
						if(contractIds.Count > 0) {
							// A contract absent from the new list is left out. If it was the one
							// selected, the placeholder is chosen so that no ContractInfo is
							// selected.
							if(contractIds.Contains(i.ContractId)) {
								this.contractId.Items.Add(i);
							} else if(contract == i) {
								this.contractId.SelectedIndex = 0;
							}
						} else this.contractId.Items.Add(i);
					}
				}
			}), new object[] { 
				this.Datas.ContractItems[this.Datas.LocalExchange.ExchangeId]}
			);
		}
		/// <summary>
		/// 获取数字小数点时的位数
		/// </summary>
		/// <param name="d">数字</param>
		/// <returns>小数位数</returns>
		private int GetDecimals(double d) {
			// The fractional part's text length minus the leading zero and separator gives the
			// digit count. For 3.25 the fraction 0.25 prints as "0.25", length 4, giving 2. For
			// 5.0 the fraction prints as "0", length 1, giving 0.
			double i = Math.Floor(d);
			d -= i;
			int x =  d.ToString().Length;
			return x < 2 ? 0 : x - 2;
		}
		/// <summary>
		/// 挂牌价格获得焦点
		/// </summary>
		private void OrderPrice_GotFocus(object sender, EventArgs e) {
			// Replaces any quantity hint builder. It is invoked now for the current contract and
			// later by AutoMark. With no contract it resets the box to 3 decimals and an unbounded
			// range; with a contract it writes the fuse range and minimum tick, converted from
			// storage units.
			this.contractChangeEvent = new Action<ContractInfo>(info => {
				if(info == null) {
					this.orderPrice.Decimals = 3;
					this.orderPrice.MinValue = long.MinValue;
					this.orderPrice.MaxValue = long.MaxValue;
				} else {
					double minDiff = StringUtils.StorageToDisplay(info.MinDiffPrice);
					var qi = this.Datas.QuotaionItems[info.ExchangeId, info.ContractId];
					StringBuilder sb = new StringBuilder("价格范围：");
					sb.Append(StringUtils.StorageToDisplay(qi.FuseDownLimit)).Append(" - ").Append(StringUtils.StorageToDisplay(qi.FuseUpLimit));
					sb.Append("\r\n最小变动价格：").Append(minDiff);
					this.mark.Text = sb.ToString();
				}
			});
			// Queued on the control's message loop rather than run inline inside the focus event.
			this.BeginInvoke(this.contractChangeEvent, new object[] { this.contractId.SelectedItem as ContractInfo });
		}
		/// <summary>
		/// 判断价格是否在范围内
		/// </summary>
		/// <param name="info">合同信息</param>
		/// <returns>在返回true,不在返回false</returns>
		private bool CheckPriceValid(ContractInfo info) {
			var qi = this.Datas.QuotaionItems[info.ExchangeId, info.ContractId];
			double price;
			// Empty text counts as valid here, other unparsable text does not. The comparison is
			// made in storage units against UpLimit and DownLimit.
			if(double.TryParse(this.orderPrice.Text, out price)) {
				// These bounds are UpLimit and DownLimit, while the hints and OnPriceUpDown use
				// FuseUpLimit and FuseDownLimit.
				var p = StringUtils.DisplayToStorage(price);
				if(p > qi.UpLimit || p < qi.DownLimit) {
					return false;
				}
			} else if(this.orderPrice.Text.Length > 0) return false;
			return true;
		}
		/// <summary>
		/// 挂牌价格失去焦点
		/// </summary>
		private void OrderPrice_LostFocus(object sender, EventArgs e) {
			var info = this.contractId.SelectedItem as ContractInfo;
			if(info != null) {
				// Only checked when a real contract is selected; with the placeholder any text is
				// kept. On failure focus returns to the box, the text is cleared and a note is
				// appended below the hint.
				if(!this.CheckPriceValid(info)) {
					this.orderPrice.Focus();
					this.orderPrice.Text = String.Empty;
					this.mark.AppendText("\r\n价格超出范围");
				}
			}
		}
		/// <summary>
		/// 挂牌量获得焦点
		/// </summary>
		private void OrderQtt_GotFocus(object sender, EventArgs e) {
			// Replaces the price hint builder. When no contract is selected the mark text is left
			// untouched. Open orders show what can be afforded or what receipts exist; close
			// orders show the position's closable quantity as total/today.
			this.contractChangeEvent = new Action<ContractInfo>(info => {
				StringBuilder sb = new StringBuilder();
				if(info != null) {
                    sb.Append("最大挂牌数量：").Append(info.MaxQtt);
                    sb.Append("\r\n最小挂牌数量：").Append(info.MinQtt);
                    if (this.open.Checked) {
                        var depositReceipt = this.depositReceipt.SelectedItem as DepositReceiptType;
                        if (depositReceipt == DepositReceiptType.DEPOSIT) {
                            // The affordable quantity needs a price, so the line is omitted until
                            // the price box has text.
                            if (this.orderPrice.Text.Length > 0) {
                                AccountInfo accountInfo = this.Datas.AccountItems[info.ExchangeInfo.CurId];
                                long price = StringUtils.DisplayToStorage(Double.Parse(this.orderPrice.Text));
                                // Funds divided by the deposit for one MinQtt lot gives the number
                                // of whole lots, which is then scaled to units and capped.
                                // Example: AvlbFund 10000, deposit per lot 3000, MinQtt 5 gives
                                // 10000/3000 = 3 lots, so 15, limited by MaxQtt. The figure shows
                                // 0 when funds are not positive.
                                long v = accountInfo.AvlbFund / TradingUtils.Deposit(price, info.MinQtt, this.buy.Checked
                                    ? info.DepositRate.Buy : info.DepositRate.Sell, this.buy.Checked
                                    ? info.DepositRate.BuyRatio : info.DepositRate.SellRatio, info.ExchangeRate);
                                v *= info.MinQtt;
                                v = v > info.MaxQtt ? info.MaxQtt : v;
                                sb.Append("\r\n可挂牌数量：0≤").Append(accountInfo.AvlbFund > 0 ? v : 0);
                            }
                        } else {
                            sb.Append("\r\n可挂牌数量：0≤");
                            var receipt = this.Datas.ReceiptItems[info.GoodsId];
                            if (receipt == null) sb.Append(0);
                            else sb.Append(receipt.AvlbQtt);
                        }
                    } else {
                        // The position is looked up by this exchange's member, exchange and
                        // contract. A missing position prints 0/0.
                        var position = this.Datas.PositionItems[this.Datas.MemberInfo[info.ExchangeId], info.ExchangeId, info.ContractId];
                        var deposit = this.depositReceipt.SelectedItem as DepositReceiptType;
                        if (deposit == DepositReceiptType.DEPOSIT) {
                            sb.Append("\r\n可挂牌数量：0≤");
                            if (position == null) sb.Append(0);
                            else sb.Append(this.buy.Checked ? position.SellAvlbQttDpst : position.BuyAvlbQtt);
                            sb.Append("/");
                            if (position == null) sb.Append(0);
                            else sb.Append(this.buy.Checked ? position.SellAvlbQttDpstToday : position.BuyAvlbQttToday);
                        } else {
                            sb.Append("\r\n可挂牌数量：0≤");
                            if (position == null) sb.Append(0);
                            else sb.Append(position.SellAvlbQttRcpt);
                            sb.Append("/");
                            if (position == null) sb.Append(0);
                            else sb.Append(position.SellAvlbQttRcptToday);
                        }
                    }
                    this.mark.Text = sb.ToString();
				}
			});
			this.BeginInvoke(this.contractChangeEvent, new object[] { this.contractId.SelectedItem as ContractInfo });
		}
		/// <summary>
		/// 判断挂牌量是否在范围内
		/// </summary>
		/// <param name="info">合同信息</param>
		/// <returns>在返回true,不在返回false</returns>
		private bool CheckQttValid(ContractInfo info) {
			long qtt;
			// Text that does not parse passes here; orderButton_Click and saveButton_Click test
			// TryParse separately. A value must lie in [MinQtt, MaxQtt] and be a multiple of
			// MinQtt. With MinQtt 5 and MaxQtt 100, 15 passes, 12 fails (12 % 5 = 2) and 105
			// fails.
			if(long.TryParse(this.orderQtt.Text, out qtt)) {
				if(!(qtt <= info.MaxQtt && qtt >= info.MinQtt) || qtt % info.MinQtt != 0) {
					return false;
				}
			}
			return true;		
		}
		/// <summary>
		/// 挂牌量失去焦点
		/// </summary>
		private void OrderQtt_LostFocus(object sender, EventArgs e) {
			var info = this.contractId.SelectedItem as ContractInfo;
			if(info != null) {
				// Same recovery as for the price: refocus, clear the text and append a note.
				if(!this.CheckQttValid(info)) {
					this.orderQtt.Focus();
					this.orderQtt.Text = String.Empty;
					this.mark.AppendText("\r\n挂牌量超出范围");
				}
			}
		}
		/// <summary>
		/// 选中合同代码
		/// </summary>
		private void contractId_SelectedIndexChanged(object sender, EventArgs e) {
			// Stored so that OnLocalChanged can reselect the same contract after rebuilding the
			// list. It is null when the placeholder is chosen.
			this.contract = this.contractId.SelectedItem as ContractInfo;
			this.AutoMark();
		}
		/// <summary>
		/// 根据合同价格等调整默认挂牌价格和数量
		/// </summary>
		private void AutoMark() {
			ContractInfo info = this.contractId.SelectedItem as ContractInfo;
			// 当前选择的合同
			if(this.ControlEvents != null) this.ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(info));
			// Refreshes whichever hint (price or quantity) was last installed, using the new
			// selection.
			if(this.contractChangeEvent != null) this.BeginInvoke(this.contractChangeEvent, new object[] { info });
		}
		/// <summary>
		/// 点击挂牌按钮
		/// </summary>
		private void orderButton_Click(object sender, EventArgs e) {
            // Throttle: with the default of 1,000,000 ticks (100 ns each, so 0.1 s), a click 50 ms
            // after the last accepted one (500,000 ticks) only plays the failure sound.
            long curTicks = DateTime.Now.Ticks;
            if (curTicks - this.lastOrderTime < this.MinOrderDelim) {
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            // Buy-open with receipt and sell-close with receipt are refused before the throttle
            // time is updated. The deposit list is dropped down so the user can change it.
            if (buy.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能买开仓单";
                this.depositReceipt.DroppedDown = true;
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            if (sell.Checked && (close.Checked || closeToday.Checked) && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能卖平仓单";
                this.depositReceipt.DroppedDown = true;
                SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
                return;
            }
            // Updated before the field checks, so a click rejected for a missing contract, price
            // or quantity still starts a new interval.
            this.lastOrderTime = curTicks;
            // 挂牌合同
			var info = this.contractId.SelectedItem as ContractInfo;
			if(info == null) {
				this.contractId.Focus();
				this.contractId.DroppedDown = true;
				SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
            } else if(this.orderPrice.Text.Length == 0 || !this.CheckPriceValid(info)) {
				this.orderPrice.Focus();
				this.orderPrice.SelectAll();
				this.mark.AppendText("\r\n挂牌价格超出范围");
				SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
			} else if(this.orderQtt.Text.Length == 0 || !long.TryParse(this.orderQtt.Text, out _) || !this.CheckQttValid(info)) {
				this.orderQtt.Focus();
				this.mark.AppendText("\r\n挂牌数量超出范围");
				SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
			} else {
				// 开平
				OffsetFlag offsetFlag;
				OrderType orderType;
				// Close and close-today both send CLOSE and differ only in order type. If no
				// offset is checked the click ends silently.
				if(this.open.Checked) {
					offsetFlag = OffsetFlag.OPEN;
					orderType = OrderType.CommonOrder;
				} else if(this.close.Checked) {
					offsetFlag = OffsetFlag.CLOSE;
					orderType = OrderType.CommonOrder;
				} else if(this.closeToday.Checked) {
					offsetFlag = OffsetFlag.CLOSE;
					orderType = OrderType.CloseTodayOrder;
                } else return;

                // 挂牌价格
				long price = StringUtils.DisplayToStorage(Double.Parse(this.orderPrice.Text));
				// 是否挂牌
                bool isOrder = true;
                var userSet = UserSetData.GetUserSet(this.Datas.UserId);
                if (userSet.IsCheckOnOrder) {
                    var tip = String.Format("合同{0}: 以价格{1}{2} {3}{4} {5}手？", info.ContractId, 
                        StringUtils.AsPrice(price, info.PriceDecimalPlaces), info.PriceUnitName, this.buy.Checked
                        ? "买入" : "卖出", new OrderTypes(offsetFlag, orderType).Text, this.orderQtt.Text);
                    // The returned value is the index of the pressed button, so 1 means "取消" and
                    // the order is not sent.
                    if (DORVITEC.Controls.MessageBox.Show(this.FindForm(), tip, "询问", MessageBoxIcon.Question, new string[] { "确认", "取消" }, 1) == 1)
					    isOrder = false;
				}
				if(isOrder) {
					this.mark.Text = "挂牌发送中...";					
					// 提交挂牌
					AsyncCallback ac = new AsyncCallback(ia => {
						this.mark.BeginInvoke(new MethodInvoker(() => {
							this.mark.Text = "挂牌已经发送";
							if(!userSet.IsKeepOrderPrice) this.orderPrice.Text = String.Empty;
							if(!userSet.IsKeepOrderQtt) this.orderQtt.Text = String.Empty;
						}));
					});
					// The returned code only covers submission. The exchange's answer arrives
					// later through OnOrderResponsed, which overwrites the mark text.
					var code = Sender.Order(Sender.CreateOrderRequest(info, this.Datas.MemberInfo[info.ExchangeId], this.buy.Checked,
						offsetFlag, orderType, (this.depositReceipt.SelectedItem as DepositReceiptType).IsDeposit, price,
						Int64.Parse(this.orderQtt.Text), String.Empty), ac, null);
					if(code != (int)ResultCode.NO_ERROR) {
						this.mark.Text = Resources.GetResultCode(code);
						SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
					}
				}
			}
		}
		/// <summary>
		/// 挂牌响应
		/// </summary>
		private void OnOrderResponsed(object sender, DataEventArgs<OrderResponse[]> e) {
			// Each response becomes a numbered line such as "1. ..." and plays its own success or
			// failure sound, so a batch of three plays three sounds. An empty array leaves the
			// mark empty.
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < e.Data.Length; i++) {
				var resp = e.Data[i];
				sb.Append(i + 1);
				sb.Append(". ");
				if(resp.ResultCode == (int)ResultCode.NO_ERROR) {
					sb.Append("挂牌成功." + "[" + resp.OrderId + "]");
					SoundData.Get(this.Datas.UserId).OrderSuccessSound.Play();
				} else {
					sb.Append("挂牌失败：" + Resources.GetResultCode(resp.ResultCode));
					SoundData.Get(this.Datas.UserId).OrderFailSound.Play();
				}
				sb.AppendLine();
			}
			// The event may be raised off the UI thread, hence BeginInvoke for the text update.
			this.mark.BeginInvoke(new Action<string>((s) => { this.mark.Text = s; }), sb.ToString());
		}
		/// <summary>
		/// 收到撤销挂牌响应
		/// </summary>
		private void OnCancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e) {
			// Same numbered format as order responses but without sounds; failures use the same
			// failure prefix as order responses.
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < e.Data.Length; i++) {
				var resp = e.Data[i];
				sb.Append(i + 1);
				sb.Append(". ");
				if(resp.ResultCode == (int)ResultCode.NO_ERROR)
					sb.Append("撤销指令发送成功." + "[" + resp.OrderId + "]");
				else
					sb.Append("挂牌失败：" + Resources.GetResultCode(resp.ResultCode));
				sb.AppendLine();
			}
			this.mark.BeginInvoke(new Action<string>((s) => { this.mark.Text = s; }), sb.ToString());
		}
		/// <summary>
		/// 焦点位置在价格文本框时的键盘事件响应
		/// </summary>
		private void orderPrice_KeyDown(object sender, KeyEventArgs e) {
			// Return moves along price, quantity, deposit mode and then the order button. Up and
			// Down step the price exactly as the arrow images do.
			switch(e.KeyCode) {
				case Keys.Return: // 进入tab索引的下一个控件
					this.orderQtt.Focus();
					break;
				case Keys.Up:
					this.OnOrderPriceUpClicked(sender, e);
					break;
				case Keys.Down:
					this.OnOrderPriceDownClicked(sender, e);
					break;
			}
		}
		/// <summary>
		/// 焦点位置在挂牌量文本框时的键盘事件响应
		/// </summary>
		private void orderQtt_KeyDown(object sender, KeyEventArgs e) {
			// Up and Down step the quantity in MinQtt units through OnQttUpDown.
			switch(e.KeyCode) {
				case Keys.Return: // 进入tab索引的下一个控件
					this.depositReceipt.Focus();
					break;
				case Keys.Up:
					this.OnOrderQttUpClicked(sender, e);
					break;
				case Keys.Down:
					this.OnOrderQttDownClicked(sender, e);
					break;
			}
		}
		/// <summary>
		/// 焦点位置在是否保证金文本框时的键盘事件响应
		/// </summary>
		private void depositReceipt_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Return) {
				this.orderButton.Focus();
			}
		}
		/// <summary>
		/// 选择或取消买入模式
		/// </summary>
		private void buy_CheckedChanged(object sender, EventArgs e) {
            // Both radio buttons raise CheckedChanged on a switch. This branch covers buy becoming
            // unchecked, meaning sell was chosen, while a close offset and RECEIPT are active. It
            // warns without recoloring or refreshing the hint.
            if (!buy.Checked && (close.Checked || closeToday.Checked) && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能卖平仓单";
                this.depositReceipt.DroppedDown = true;
            } else {
                // Buy is shown in red and sell in green through the control's ForeColor.
                if (buy.Checked) this.ForeColor = RedColor; else this.ForeColor = GreenColor;
                this.AutoMark();
            }
		}
		/// <summary>
		/// 选择或取消卖出模式
		/// </summary>
		private void sell_CheckedChanged(object sender, EventArgs e) {
            // Sell becoming unchecked means buy was chosen; with open and RECEIPT that is the
            // forbidden buy-open combination.
            if (!sell.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能买开仓单";
                this.depositReceipt.DroppedDown = true;
            } else {
                if (sell.Checked) this.ForeColor = GreenColor; else this.ForeColor = RedColor;
                this.AutoMark();
            }
		}
		/// <summary>
		/// 选择或取消开仓模式
		/// </summary>
		private void open_CheckedChanged(object sender, EventArgs e) {
            // Open becoming unchecked means a close offset was chosen; with sell and RECEIPT that
            // is the forbidden sell-close combination.
            if (!open.Checked && sell.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能卖平仓单";
                this.depositReceipt.DroppedDown = true;
            } else this.AutoMark();
		}
		/// <summary>
		/// 选择或取消平仓模式
		/// </summary>
		private void close_CheckedChanged(object sender, EventArgs e) {
            // Warns only when open is already checked and buy and RECEIPT are active; otherwise
            // the hint is refreshed.
            if (!close.Checked && open.Checked && buy.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能买开仓单";
                this.depositReceipt.DroppedDown = true;
            } else this.AutoMark();
		}
		/// <summary>
		/// 选择或取消平今模式
		/// </summary>
		private void closeToday_CheckedChanged(object sender, EventArgs e) {
            if (!closeToday.Checked && open.Checked && buy.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能买开仓单";
                this.depositReceipt.DroppedDown = true;
            } else this.AutoMark();
		}
		/// <summary>
		/// 托管方式变动
		/// </summary>
		private void depositReceipt_SelectedIndexChanged(object sender, EventArgs e) {
            // The forbidden selection is not reverted. The warning is shown, the list is reopened
            // and AutoMark is skipped, and the order and save buttons refuse again until the mode
            // changes.
            if (depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                if (buy.Checked && open.Checked) {
                    this.mark.Text = "不能买开仓单";
                    this.depositReceipt.DroppedDown = true;
                    return;
                }
                if (sell.Checked && (close.Checked || closeToday.Checked)) {
                    this.mark.Text = "不能卖平仓单";
                    this.depositReceipt.DroppedDown = true;
                    return;
                }
            }
            this.AutoMark();
		}
		/// <summary>
		/// 选中合同报价集合的一行
		/// </summary>
		private void ContractQuotationItemClicked(object sender, ContractQuotationEventArgs e) {
			var us = UserSetData.GetUserSet(this.Datas.UserId);
			// Does nothing unless the user has enabled quotation linkage.
			if(!us.IsQotationLinkage) return;
			try {
				var info = this.Datas.ContractItems[this.Datas.LocalExchange.ExchangeId, e.ContractId];
				if(info != null) {
					// The lookup happens on the event's thread and the form is updated on the UI
					// thread. The outer try does not cover exceptions raised inside this delegate,
					// which is why it has its own try.
					this.BeginInvoke(new Action<ContractInfo>((c) => {
						try {
							this.contractId.SelectedItem = c;
							var type = e.TypeCode;
							long v = e.Value;
							// Clicking a BUY row checks sell, and clicking a SELL row checks buy.
							if(ContractQuotationEventArgs.Has(type, ContractQuotationEventArgs.RowType.BUY))
								this.sell.Checked = true;
							else if(ContractQuotationEventArgs.Has(type, ContractQuotationEventArgs.RowType.SELL))
								this.buy.Checked = true;
							// Type codes in the first group put e.Value into the price box,
							// formatted with the contract's price decimals. Codes in the second
							// group put it into the quantity box. Any other code changes neither
							// box.
							switch(type) {
								case 0x100001:
								case 0x100004:
								case 0x100008:
								case 0x100010:
								case 0x100020:
								case 0x100040:
								case 0x100080:
								case 0x100100:
									this.orderPrice.Text = StringUtils.AsPrice(v, c.PriceDecimalPlaces);
									break;
								case 0x200001:
								case 0x200004:
								case 0x200008:
									this.orderQtt.Text = v.ToString();
									break;
							}
						} catch(Exception) {
							// skip illegal argument
						}
					}), info);
				}
			} catch(Exception) {
				// skip illegal argument
			}
		}
		/// <summary>
		/// 上调、下调价格
		/// </summary>
		/// <param name="up">是否向上</param>
		private void OnPriceUpDown(bool up) {
			ContractInfo contract = this.contractId.SelectedItem as ContractInfo;
			// Without a contract the step is one storage unit and no limits apply.
			long minDiffPrice = contract == null ? 1 : contract.MinDiffPrice;
			QuotationInfo quotation = contract == null ? null : this.Datas.QuotaionItems[contract.ExchangeId, contract.ContractId];
			long p;
			double op;
			if(Double.TryParse(this.orderPrice.Text, out op)) {
				p = StringUtils.DisplayToStorage(op);
			} else {
				// Unparsable text with no contract does nothing; with a contract stepping starts
				// from the quotation's BasePrice.
				if(contract == null) return; else p = quotation.BasePrice;
			}
			// The price is first snapped to the tick grid anchored at InitPrice, then moved by one
			// tick.
			if(contract != null) p = TradingUtils.RoundBy(p, contract.InitPrice, contract.MinDiffPrice);
			if(up) p += minDiffPrice; else p -= minDiffPrice;
			if(contract == null)
				this.orderPrice.Text = StringUtils.AsMoney(p);
			else {
				// Example: a price of 4995 after rounding, stepped up by 10, gives 5005, which is
				// clamped to a FuseUpLimit of 5000.
				if(p > quotation.FuseUpLimit) p = quotation.FuseUpLimit;
				if(p < quotation.FuseDownLimit) p = quotation.FuseDownLimit;
				this.orderPrice.Text = StringUtils.AsPrice(p, contract.PriceDecimalPlaces);
			}
		}
		/// <summary>
		/// 加价
		/// </summary>
		private void OnOrderPriceUpClicked(object sender, EventArgs e) {
			this.OnPriceUpDown(true);
		}
		/// <summary>
		/// 减价
		/// </summary>
		private void OnOrderPriceDownClicked(object sender, EventArgs e) {
			this.OnPriceUpDown(false);
		}
		/// <summary>
		/// 上调、下调数量
		/// </summary>
		/// <param name="up">是否向上</param>
		private void OnQttUpDown(bool up) {
			ContractInfo contract = this.contractId.SelectedItem as ContractInfo;
			long minQtt = contract == null ? 1 : contract.MinQtt;
			long qtt;
			// TryParse yields 0 for empty or bad text, so stepping up from an empty box gives one
			// MinQtt.
			long.TryParse(this.orderQtt.Text, out qtt);
			if(up) qtt += minQtt; else qtt -= minQtt;
			// Example with MinQtt 5 and MaxQtt 100: 98 up gives 103, which is capped to 100, and 5
			// down gives 0, which is raised back to 5. The step does not round to a multiple, so 7
			// up gives 12 and CheckQttValid rejects it later.
			if(qtt < 0) qtt = 0;
			if(contract != null) {
				if(qtt > contract.MaxQtt) qtt = contract.MaxQtt;
				if(qtt < contract.MinQtt) qtt = contract.MinQtt;
			}
			// Zero can only survive when there is no contract, and it is shown as an empty box.
			this.orderQtt.Text = qtt == 0 ? String.Empty : qtt.ToString();
		}
		/// <summary>
		/// 增加挂牌量
		/// </summary>
		private void OnOrderQttUpClicked(object sender, EventArgs e) {
			this.OnQttUpDown(true);
		}
		/// <summary>
		/// 减少挂牌量
		/// </summary>
		private void OnOrderQttDownClicked(object sender, EventArgs e) {
			this.OnQttUpDown(false);
		}
		/// <summary>
		/// 预挂牌保存
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e) {
			// Shares lastOrderTime with orderButton_Click, so a save right after a send, or the
			// reverse, is ignored, here without a sound.
			long curTicks = DateTime.Now.Ticks;
			if(curTicks - this.lastOrderTime < this.MinOrderDelim) return;
            if (buy.Checked && open.Checked && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能买开仓单";
                this.depositReceipt.DroppedDown = true;
                return;
            }
            if (sell.Checked && (close.Checked || closeToday.Checked) && depositReceipt.SelectedItem == DepositReceiptType.RECEIPT) {
                this.mark.Text = "不能卖平仓单";
                this.depositReceipt.DroppedDown = true;
                return;
            }
            this.lastOrderTime = curTicks;
            // 挂牌合同
			var info = this.contractId.SelectedItem as ContractInfo;
			if(info == null) {
				this.contractId.Focus();
				this.contractId.DroppedDown = true;
			} else if(this.orderPrice.Text.Length == 0 || !this.CheckPriceValid(info)) {
				this.orderPrice.Focus();
				this.orderPrice.SelectAll();
				this.mark.AppendText("\r\n挂牌价格超出范围");
			} else if(this.orderQtt.Text.Length == 0 || !long.TryParse(this.orderQtt.Text, out _) || !this.CheckQttValid(info)) {
				this.orderQtt.Focus();
				this.mark.AppendText("\r\n挂牌数量超出范围");
			} else {
				// 开平
				OffsetFlag offsetFlag;
				OrderType orderType;
				if(this.open.Checked) {
					offsetFlag = OffsetFlag.OPEN;
					orderType = OrderType.CommonOrder;
				} else if(this.close.Checked) {
					offsetFlag = OffsetFlag.CLOSE;
					orderType = OrderType.CommonOrder;
				} else if(this.closeToday.Checked) {
					offsetFlag = OffsetFlag.CLOSE;
					orderType = OrderType.CloseTodayOrder;
				} else return;
				// Stores price in storage units, quantity and the current time without any
				// confirmation prompt. Append returns false once the per-user limit is reached,
				// which triggers the warning showing MAX_COUNT.
				if(!AdvanceOrderData.Append(this.Datas.UserId, new AdvanceOrder(info.ExchangeId, info.ContractId, this.Datas.MemberInfo[info.ExchangeId], this.buy.Checked,
					offsetFlag, orderType, (this.depositReceipt.SelectedItem as DepositReceiptType).IsDeposit,
					StringUtils.DisplayToStorage(Double.Parse(this.orderPrice.Text)), Int64.Parse(this.orderQtt.Text), DateTime.Now))) {
					DORVITEC.Controls.MessageBox.Show(this.FindForm(), "预挂牌数量超限，最大保存数量:" + AdvanceOrderData.MAX_COUNT , "警告", MessageBoxIcon.Warning, new string[] { "确定" }, 0);
				}
			}
		}
	}
}
