/*
 * Provides an order-entry panel that sends an opening buy order from the buy button and a closing
 * spot sell order from the sell button, for one goods and contract at a time, and shows results
 * and hints in the read-only mark box. OnLocalChanged fills the client, goods and delivery-place
 * lists. Picking goods reloads the contract list through LoadGoodsContracts, and picking a
 * contract runs AutoMark, which records _contract and _exchange and feeds the current quote in.
 * Matching quotes are parked in refleshQuotationInfo, and a 200 ms timer copies the newest one
 * into the two buttons' prices according to the selected price mode; typing or stepping a price
 * switches to a fixed manual price instead. DoOrderClicked validates the inputs and the position
 * rules and then sends the orders through Sender, while event subscriptions live between OnActive
 * and OnInactive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Media;
using System.Timers;

using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class OrderBuyControl : TradeControl
    {
        /// <summary>
        /// Price modes that decide which quote field the timer copies into the buttons. OppPrice
        /// puts the best sell on the buy button and the best buy on the sell button, and ThisPrice
        /// does the reverse. HighPrice and LowPrice put the fuse up or down limit on both buttons,
        /// and NowPrice, the default case, puts the latest price on both. The constructor offers
        /// only ThisPrice and NowPrice in the price box.
        /// </summary>
        private enum PriceType
        {
            OppPrice,
            ThisPrice,
            HighPrice,
            LowPrice,
            NowPrice,
        }

        /// <summary>
        /// Minimum gap between two accepted order clicks, in DateTime ticks of 100 ns, so the
        /// default of 500000 is 50 ms; DoOrderClicked ignores a second click inside that window.
        /// </summary>
        [DefaultValue(500000L), Description("Unit Ticks")]
        public long MinOrderDelim
        {
            get;
            set;
        }

        /// <summary>
        /// _exchange and _contract are set together by AutoMark from the current contract
        /// selection, and QuotaionItems_QuotationChanged accepts a quote only when both of them
        /// match it.
        /// </summary>
        private ExchangeInfo _exchange;
        private ContractInfo _contract;
        /// <summary>
        /// Selected price mode, or null for a manually typed or stepped price. While it is null,
        /// incoming quotes are not stored and the timer leaves the buttons alone.
        /// </summary>
        private ComboBoxValue<PriceType> _price;
        /// <summary>
        /// Goods chosen in cmbGoodsId. It is kept so OnLocalChanged can restore the selection and
        /// LoadGoodsContracts can filter contracts by it.
        /// </summary>
        private GoodsInfo _goods;
        /// <summary>
        /// Last delivery place picked, restored when OnLocalChanged rebuilds the list.
        /// </summary>
        private string _deliveryPlace;
        /// <summary>
        /// Index of the last contract whose risk statement was accepted;
        /// contractId_SelectedIndexChanged returns to it when the user declines a new one.
        /// </summary>
        private int _lastContractIndex;
        /// <summary>
        /// Tick count of the last click that passed the debounce test. It is set before any other
        /// validation, so even a click that is rejected later restarts the window.
        /// </summary>
        private long lastOrderTime = 0L;

        private Dictionary<string, ContractInfo> dicContracts = new Dictionary<string, ContractInfo>();
        /// <summary>
        /// Goods added to cmbGoodsId, keyed by id. It is used to add each goods only once and to
        /// find the instance to reselect.
        /// </summary>
        private Dictionary<string, GoodsInfo> dicGoods = new Dictionary<string, GoodsInfo>();

        /// <summary>
        /// Fires on a thread-pool thread every 200 ms; InitQuotationTimer creates it on the first
        /// matching quote.
        /// </summary>
        private System.Timers.Timer refleshQuotationTimer;
        private bool IsQuotationTimerInited = false;
        /// <summary>
        /// refleshQuotationInfo is the newest quote for the selected contract, written by the quote
        /// handler; nowRefleshQuotation is the one the timer last pushed to the buttons. Comparing
        /// the two lets a burst of quotes within one tick collapse into a single button update.
        /// </summary>
        private QuotationInfo refleshQuotationInfo;
        private QuotationInfo nowRefleshQuotation;

        public OrderBuyControl()
        {
            // Sets the same 50 ms default that the DefaultValue attribute declares.
            MinOrderDelim = 500000L;

            InitializeComponent();

            // The guarantee box starts on DEPOSIT, the only guarantee type DoOrderClicked accepts
            // for a buy.
            depositReceipt.Items.AddRange(new DepositReceiptType[] { DepositReceiptType.DEPOSIT, DepositReceiptType.RECEIPT });
            depositReceipt.SelectedIndex = 0;
            orderPrice.Items.AddRange(new ComboBoxValue<PriceType>[] {
                new ComboBoxValue<PriceType>(PriceType.ThisPrice,"挂单价"),
                new ComboBoxValue<PriceType>(PriceType.NowPrice,"最新价")
            });
            // NumberOnly is off while the first item is selected.
            orderPrice.NumberOnly = false;
            orderPrice.SelectedIndex = 0;
            orderPrice.NumberOnly = true;

            // Clears the price selection, which makes orderPrice_SelectedIndexChanged set _price
            // to null. The control therefore starts with no quote-driven button prices.
            InitOrderPrice();
        }

        private void InitOrderPrice()
        {
            orderPrice.SelectedIndex = -1;
        }

        /// <summary>
        /// Subscribes to order, cancel, local-parameter, position, user-contract, quote and click
        /// events each time the control becomes active; OnInactive removes the same handlers.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            UserSetData.GetUserSet(Datas.UserId);
            Datas.OrderItems.OrderResponsed += new EventHandler<DataEventArgs<OrderResponse[]>>(OrderBuyControl_OrderResponsed);
            Datas.OrderItems.CancelResponsed += new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OrderBuyControl_CancelResponsed);
            Datas.LocalChanged += new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            ControlEvents.PositionRowClicked += new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
            UserContractData.UserContractChanged += new EventHandler<DataEventArgs<string[]>>(OnUserContractChanged);
            Datas.QuotaionItems.QuotationChanged += new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_QuotationChanged);
            ControlEvents.ContractQuotationItemClicked += new EventHandler<ContractQuotationEventArgs>(OnContractQuotationItemClicked);
            ControlEvents.QuotationRowClicked += new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // Removing with freshly created delegates works because delegate equality compares
            // target and method, not the delegate instance. Each handler added in OnActive is
            // removed here, so the two calls have to stay paired to avoid double subscriptions.
            ControlEvents.QuotationRowClicked -= new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
            ControlEvents.ContractQuotationItemClicked -= new EventHandler<ContractQuotationEventArgs>(OnContractQuotationItemClicked);
            Datas.QuotaionItems.QuotationChanged -= new EventHandler<DataEventArgs<QuotationInfo>>(QuotaionItems_QuotationChanged);
            UserContractData.UserContractChanged -= new EventHandler<DataEventArgs<string[]>>(OnUserContractChanged);
            ControlEvents.PositionRowClicked -= new EventHandler<PositionClickEventArgs>(OnPositionRowClicked);
            Datas.LocalChanged -= new EventHandler<DataEventArgs<LocalParams>>(OnLocalChanged);
            Datas.OrderItems.OrderResponsed -= new EventHandler<DataEventArgs<OrderResponse[]>>(OrderBuyControl_OrderResponsed);
            Datas.OrderItems.CancelResponsed -= new EventHandler<DataEventArgs<CancelOrderResponse[]>>(OrderBuyControl_CancelResponsed);
        }

        /// <summary>
        /// Builds one numbered line per response, so two responses give lines starting "1. " and
        /// "2. ", and plays the success or failure sound for each item. The finished text is handed
        /// to mark through BeginInvoke, so the text box is only touched on its own thread.
        /// </summary>
        void OrderBuyControl_OrderResponsed(object sender, DataEventArgs<OrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                OrderResponse item = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (item.ResultCode == (int)ResultCode.NO_ERROR)
                {
                    sb.Append("挂单成功.[" + item.OrderId + "]");
                    SoundData.Get(Datas.UserId).OrderSuccessSound.Play();
                }
                else
                {
                    sb.Append("挂单失败：" + Resources.GetResultCode(item.ResultCode));
                    SoundData.Get(Datas.UserId).OrderFailSound.Play();
                }
                sb.AppendLine();
            }
            this.mark.BeginInvoke(new Action<string>(delegate(string s)
            {
                this.mark.Text = s;
            }), sb.ToString());
        }

        /// <summary>
        /// Uses the same numbered layout as the order handler, but for cancel responses and without
        /// sounds; failures use the order-failure wording followed by the result-code text.
        /// </summary>
        private void OrderBuyControl_CancelResponsed(object sender, DataEventArgs<CancelOrderResponse[]> e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < e.Data.Length; i++)
            {
                CancelOrderResponse item = e.Data[i];
                sb.Append(i + 1);
                sb.Append(". ");
                if (item.ResultCode == (int)ResultCode.NO_ERROR)
                    sb.Append("撤销指令发送成功.[" + item.OrderId + "]");
                else
                    sb.Append("挂单失败：" + Resources.GetResultCode(item.ResultCode));
                sb.AppendLine();
            }
            this.mark.BeginInvoke(new Action<string>(delegate(string s)
            {
                this.mark.Text = s;
            }), sb.ToString());
        }

        /// <summary>
        /// Stores a quote only when it belongs to the selected exchange and contract and a price
        /// mode is chosen, so a manual price is never overwritten. The first such quote starts the
        /// refresh timer; later ones only replace refleshQuotationInfo for the next tick.
        /// </summary>
        void QuotaionItems_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            if (e.Data == null)
                return;
            if (this._exchange != null && this._contract != null &&
                this._exchange.ExchangeId.Equals(e.Data.ExchangeId) &&
                this._contract.ContractId.Equals(e.Data.ContractId) &&
                this._price != null)
            {
                refleshQuotationInfo = e.Data;
                if (!IsQuotationTimerInited)
                    InitQuotationTimer();
            }
        }

        /// <summary>
        /// Compares the first two columns of each level, row by row. It walks only l1's length, so
        /// callers must first check that both arrays are the same length, as the quote comparison
        /// below does.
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

        // 判断行情是否自上次刷新价格比较重复，避免按键不释放，导致的循环
        private static bool Equals(QuotationInfo q1, QuotationInfo q2)
        {
            // Two nulls count as equal and a single null as different. Otherwise the ids, depth
            // lengths, latest price, quantity, volume and position must all match before the level
            // arrays are compared, which keeps the array comparison away from mismatched lengths.
            bool b = false;
            if (q1 == null && q2 != null)
                b = false;
            else if (q1 != null && q2 == null)
                b = false;
            else if (q1 == null && q2 == null)
                b = true;
            else
            {
                b = q1.ExchangeId.Equals(q2.ExchangeId) &&
                    q1.ContractId.Equals(q2.ContractId) &&
                    q1.Buy.Length == q2.Buy.Length && q1.Sell.Length == q2.Sell.Length &&
                    q1.New == q2.New && q1.Qtt == q2.Qtt && q1.Volume == q2.Volume &&
                    q1.Position == q2.Position;
                if (b)
                    b = Equals(q1.Buy, q2.Buy) && Equals(q1.Sell, q2.Sell);
            }
            return b;
        }

        /// <summary>
        /// Disposes any previous timer first so that only one timer drives the buttons. It then
        /// starts a repeating 200 ms timer and sets the flag that stops the quote handler from
        /// creating another.
        /// </summary>
        private void InitQuotationTimer()
        {
            DisposeQuotationTimer();
            refleshQuotationTimer = new System.Timers.Timer();
            refleshQuotationTimer.Interval = 200d;
            refleshQuotationTimer.Elapsed += new ElapsedEventHandler(refleshQuotationTimer_Elapsed);
            refleshQuotationTimer.Start();
            IsQuotationTimerInited = true;
        }

        /// <summary>
        /// Detaches, stops and disposes the timer and clears the flag; the field still holds its
        /// reference after disposal.
        /// </summary>
        private void DisposeQuotationTimer()
        {
            if (refleshQuotationTimer != null)
            {
                refleshQuotationTimer.Elapsed -= new ElapsedEventHandler(refleshQuotationTimer_Elapsed);
                refleshQuotationTimer.Stop();
                refleshQuotationTimer.Dispose();
                IsQuotationTimerInited = false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It reads the shared quote fields, and only the delegate
        /// queued to the UI thread touches the buttons. IsHandleCreated is checked because
        /// BeginInvoke needs a window handle.
        /// </summary>
        private void refleshQuotationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (refleshQuotationInfo != null && IsHandleCreated)
            {
                // 如果收到的行情与最后一次处理的行情不同则进行处理并且更新下单价格
                // 行情指标发生变化
                if (!object.Equals(refleshQuotationInfo, nowRefleshQuotation))
                {
                    // object.Equals is called explicitly, so the test uses the quote's own Equals
                    // and not the static overloads of this class. A quote judged equal to the last
                    // one skips the update entirely.
                    nowRefleshQuotation = refleshQuotationInfo;
                    if (nowRefleshQuotation != null)
                    {
                        // The quote is passed as an argument, so the UI delegate works on the
                        // snapshot taken here. _price is read again on the UI thread because the
                        // user may have switched to a manual price in the meantime. A zero best
                        // price or latest price becomes null, which DoOrderClicked reports as no
                        // price; for example, Sell[0][0] = 0 under OppPrice leaves the buy button
                        // without a price.
                        BeginInvoke(new Action<QuotationInfo>(delegate(QuotationInfo q)
                        {
                            if (_price != null)
                            {
                                switch (_price.Value)
                                {
                                    case PriceType.OppPrice:
                                        buyButton.Value = q.Sell[0][0] == 0 ? (long?)null : q.Sell[0][0];
                                        sellButton.Value = q.Buy[0][0] == 0 ? (long?)null : q.Buy[0][0];
                                        break;
                                    case PriceType.ThisPrice:
                                        buyButton.Value = q.Buy[0][0] == 0 ? (long?)null : q.Buy[0][0];
                                        sellButton.Value = q.Sell[0][0] == 0 ? (long?)null : q.Sell[0][0];
                                        break;
                                    case PriceType.HighPrice:
                                        sellButton.Value = buyButton.Value = (long?)q.FuseUpLimit;
                                        break;
                                    case PriceType.LowPrice:
                                        sellButton.Value = buyButton.Value = (long?)q.FuseDownLimit;
                                        break;
                                    default:
                                        sellButton.Value = buyButton.Value = q.New == 0 ? (long?)null : q.New;
                                        break;
                                }
                            }
                        }), nowRefleshQuotation);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新按钮的价格
        /// </summary>
        private void RefleshOrderButtonPrice()
        {
            // Applies the same mode-to-field mapping as the timer, but at once and on the calling
            // thread, so a newly chosen mode shows without waiting for the next tick. It runs only
            // after the timer has pushed at least one quote, and it takes its values from
            // refleshQuotationInfo.
            if (_price != null && nowRefleshQuotation != null)
            {
                QuotationInfo q = refleshQuotationInfo;
                switch (_price.Value)
                {
                    case PriceType.OppPrice:
                        buyButton.Value = q.Sell[0][0] == 0 ? (long?)null : q.Sell[0][0];
                        sellButton.Value = q.Buy[0][0] == 0 ? (long?)null : q.Buy[0][0];
                        break;
                    case PriceType.ThisPrice:
                        buyButton.Value = q.Buy[0][0] == 0 ? (long?)null : q.Buy[0][0];
                        sellButton.Value = q.Sell[0][0] == 0 ? (long?)null : q.Sell[0][0];
                        break;
                    case PriceType.HighPrice:
                        sellButton.Value = buyButton.Value = (long?)q.FuseUpLimit;
                        break;
                    case PriceType.LowPrice:
                        sellButton.Value = buyButton.Value = (long?)q.FuseDownLimit;
                        break;
                    default:
                        sellButton.Value = buyButton.Value = q.New == 0 ? (long?)null : q.New;
                        break;
                }
            }
        }

        /// <summary>
        /// Follows a quote-row click unless the contract is locked. A null contract resets both
        /// lists to their prompt entries. Otherwise the goods are selected first, which reloads the
        /// contract list through cmbGoodsId_SelectedIndexChanged so that the contract can then be
        /// found in it.
        /// </summary>
        void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            if (!contractLock.Checked)
            {
                if (e.Data == null)
                {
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
        /// Rebuilds the client, goods and delivery-place lists when the local parameters change.
        /// All list edits are marshalled with BeginInvoke, so they run later on the UI thread in
        /// the order they were queued.
        /// </summary>
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            cmbClientId.BeginInvoke(new Action<string>(delegate(string id)
            {
                cmbClientId.Items.Clear();
                if (id != null)
                {
                    cmbClientId.Items.Add(id);
                    cmbClientId.SelectedItem = id;
                }
            }), e.Data.ClientId);

            // The dictionaries are cleared here, on the calling thread, before the queued goods
            // delegate refills dicGoods on the UI thread.
            this.dicContracts.Clear();
            this.dicGoods.Clear();
            List<string> contractIds = new List<string>(UserContractData.Load(Datas.UserId, e.Data.ExchangeInfo.ExchangeId));
            // The contract array is wrapped in an object array because BeginInvoke takes params
            // object[]. Passed bare, a ContractInfo[] would be spread into separate arguments and
            // would not match the one-parameter delegate.
            cmbGoodsId.BeginInvoke(new Action<ContractInfo[]>(delegate(ContractInfo[] o)
            {
                cmbGoodsId.Items.Clear();
                // Index 0 is always the prompt entry, so index 0 means no goods are chosen.
                cmbGoodsId.Items.Add("请选择品种");
                if (o != null)
                {
                    foreach (ContractInfo item in o)
                    {
                        // Each goods id is added once, however many contracts share it. Goods in
                        // the hidden list are skipped unless the member's bank is BANK_PF.
                        GoodsInfo goodsInfo = Datas.GoodsItems[item.GoodsId];
                        if (goodsInfo != null && !dicGoods.ContainsKey(goodsInfo.GoodsId))
                        {
                            if (Datas.MemberInfo.BankId != JALRITIA.DORVITEC.Trade.Datas.BANK_PF &&
                                JALRITIA.DORVITEC.Trade.Datas.TradeConfig.GoodsHide.Contains(goodsInfo.GoodsId))
                                continue;
                            dicGoods[goodsInfo.GoodsId] = goodsInfo;
                            cmbGoodsId.Items.Add(goodsInfo);
                        }
                    }
                }
                // Restores the previous goods when it is still offered, otherwise falls back to
                // the prompt. Either selection fires cmbGoodsId_SelectedIndexChanged, which
                // reloads the contracts.
                if (_goods == null)
                    cmbGoodsId.SelectedIndex = 0;
                else
                {
                    GoodsInfo goodsInfo;
                    if (dicGoods.TryGetValue(_goods.GoodsId, out goodsInfo))
                        cmbGoodsId.SelectedItem = goodsInfo;
                    else
                    {
                        cmbGoodsId.SelectedIndex = 0;
                    }
                }
            }), new object[] { e.Data.Contracts });

            cmbDeliveryPlace.BeginInvoke(new Action<List<string>>(delegate(List<string> ids)
            {
                cmbDeliveryPlace.Items.Clear();
                cmbDeliveryPlace.Items.Add("请选择意向交割地");
                cmbDeliveryPlace.Items.AddRange(ids.ToArray());
                // Restores the previous delivery place if there is one, otherwise picks the first
                // real place. For example, with places A and B the list has 3 entries and index 1
                // (A) is chosen; with no places, only the prompt remains at index 0.
                if (!string.IsNullOrEmpty(_deliveryPlace))
                    cmbDeliveryPlace.SelectedItem = _deliveryPlace;
                else
                    cmbDeliveryPlace.SelectedIndex = cmbDeliveryPlace.Items.Count > 1 ? 1 : 0;
            }), DataUtils.DeliveryPlace);
        }

        /// <summary>
        /// Reloads the contract list for the current goods when the user's contract list changes.
        /// </summary>
        private void OnUserContractChanged(object sender, DataEventArgs<string[]> e)
        {
            LoadGoodsContracts(_goods);
        }

        /// <summary>
        /// Accepts the prompt entry or a contract whose RiskStatement check passes, remembers its
        /// index and publishes the change. A declined contract sends the selection back to the last
        /// accepted index, which raises this handler again for that entry. The count check keeps
        /// the old index in range after the list has been rebuilt.
        /// </summary>
        void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            ContractInfo contractInfo = cmbContractId.SelectedItem as ContractInfo;
            if (contractInfo == null || contractInfo.RiskStatement(Datas.RiskStatemenetChecker))
            {
                _lastContractIndex = cmbContractId.SelectedIndex;
                AutoMark();
                AutoFireGoodsContract();
            }
            else
            {
                if (cmbContractId.Items.Count > _lastContractIndex)
                    cmbContractId.SelectedIndex = _lastContractIndex;
            }
        }

        /// <summary>
        /// Makes the combo's current item the working contract, which
        /// QuotaionItems_QuotationChanged then matches quotes against. With a contract, it enables
        /// the lock box, looks up the exchange, gives both buttons the contract's decimal places
        /// and feeds the stored quote through the quote handler. ContractSelected fires even for
        /// the prompt entry, and the last focus hint is replayed for the new selection.
        /// </summary>
        private void AutoMark()
        {
            ContractInfo contractInfo = _contract = cmbContractId.SelectedItem as ContractInfo;
            if (Datas != null)
            {
                if (contractInfo != null)
                {
                    contractLock.Enabled = true;

                    _exchange = Datas.ExchangeItems[contractInfo.ExchangeId];

                    buyButton.ContractPriceDecimalPlaces = sellButton.ContractPriceDecimalPlaces = contractInfo.PriceDecimalPlaces;
                    QuotaionItems_QuotationChanged(this, new DataEventArgs<QuotationInfo>(Datas.QuotaionItems[contractInfo.ExchangeId, contractInfo.ContractId]));
                }
                else contractLock.Enabled = false;

                ControlEvents.FireContractSelected(this, new DataEventArgs<ContractInfo>(contractInfo));
            }
            if (contractChangeEvent != null)
                BeginInvoke(contractChangeEvent, contractInfo);
        }

        /// <summary>
        /// Publishes the current goods and contract pair; either of them may be null.
        /// </summary>
        private void AutoFireGoodsContract()
        {
            if (ControlEvents != null)
            {
                ControlEvents.FireGoodsContractSelected(this,
                    new DataEventArgs<GoodsInfo, ContractInfo>(_goods, _contract));
            }
        }

        /// <summary>
        /// Acts only on typed text, that is, when no price item is selected. The mode is cleared so
        /// quotes stop driving the buttons, and a parsable value becomes both buttons' price after
        /// DisplayToStorage. Text that does not parse leaves the buttons as they were.
        /// </summary>
        private void OrderPrice_TextChanged(object sender, EventArgs e)
        {
            if (orderPrice.SelectedItem as ComboBoxValue<PriceType> == null)
            {
                _price = null;
                orderPrice.DroppedDown = false;
                double price = 0;
                if (double.TryParse(orderPrice.Text, out price))
                {
                    sellButton.Value = buyButton.Value = StringUtils.DisplayToStorage(price);
                }
            }
        }

        /// <summary>
        /// Choosing or clearing a price item updates _price and reruns the contract path, so the
        /// stored quote is fed in again under the new mode. It then sets the button prices
        /// immediately.
        /// </summary>
        private void orderPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            _price = orderPrice.SelectedItem as ComboBoxValue<PriceType>;
            contractId_SelectedIndexChanged(sender, e);
            RefleshOrderButtonPrice();
        }

        /// <summary>
        /// Opens the quick price list on click when the user's IsShowFastPriceBox setting is on.
        /// </summary>
        private void OrderPrice_MouseClick(object sender, EventArgs e)
        {
            UserSet userSet = UserSetData.GetUserSet(Datas.UserId);
            if (userSet.IsShowFastPriceBox)
                orderPrice.DroppedDown = true;
        }

        /// <summary>
        /// Last hint action installed by a focus handler. AutoMark replays it with the new
        /// contract, so the mark text keeps matching whichever box had focus.
        /// </summary>
        private Action<ContractInfo> contractChangeEvent;
        /// <summary>
        /// Without a contract, it widens the price box to 3 decimals and the full long range. With
        /// a contract, it shows the fuse down and up limits and the minimum price step in mark.
        /// </summary>
        private void OrderPrice_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = new Action<ContractInfo>(delegate(ContractInfo info)
            {
                if (info == null)
                {
                    orderPrice.Decimals = 3;
                    orderPrice.MinValue = long.MinValue;
                    orderPrice.MaxValue = long.MaxValue;
                }
                else
                {
                    double min = StringUtils.StorageToDisplay(info.MinDiffPrice);
                    QuotationInfo q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
                    StringBuilder sb = new StringBuilder("价格范围：");
                    sb.Append(StringUtils.StorageToDisplay(q.FuseDownLimit));
                    sb.Append(" - ");
                    sb.Append(StringUtils.StorageToDisplay(q.FuseUpLimit));
                    sb.Append("\r\n最小变动价格：");
                    sb.Append(min);
                    mark.Text = sb.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, cmbContractId.SelectedItem as ContractInfo);
        }
        /// <summary>
        /// When a contract is chosen and the price parses, shows how many units the available funds
        /// cover at the typed price, plus the contract's quantity limits. The funds are divided by
        /// the deposit for one MinQtt lot using integer division before multiplying back; with
        /// AvlbFund 10000, a lot deposit of 3000 and MinQtt 10, that gives 3 lots, or 30. The local
        /// long named orderPrice shadows the price box only inside the block.
        /// </summary>
        private void orderQtt_GotFocus(object sender, EventArgs e)
        {
            contractChangeEvent = new Action<ContractInfo>(delegate(ContractInfo info)
            {
                double price = 0;
                if (info != null && double.TryParse(orderPrice.Text, out price))
                {
                    StringBuilder sb = new StringBuilder();
                    AccountInfo accountInfo = Datas.AccountItems[info.ExchangeInfo.CurId];
                    long orderPrice = StringUtils.DisplayToStorage(price);
                    long avlbQtt = accountInfo.AvlbFund /
                    TradingUtils.Deposit(orderPrice, info.MinQtt, info.DepositRate.Buy, info.DepositRate.BuyRatio,
                        info.ExchangeRate) * info.MinQtt;

                    sb.Append("可订立数量：");
                    sb.Append(avlbQtt);
                    sb.Append("\r\n最大挂单数量：");
                    sb.Append(info.MaxQtt);
                    sb.Append("\r\n最小挂单数量：");
                    sb.Append(info.MinQtt);

                    mark.Text = sb.ToString();
                }
            });
            BeginInvoke(contractChangeEvent, cmbContractId.SelectedItem as ContractInfo);
        }

        /// <summary>
        /// Checks the typed price against the quote's UpLimit and DownLimit, which are separate
        /// fields from the fuse limits used elsewhere. Text that does not parse, such as an empty
        /// box, counts as valid.
        /// </summary>
        private bool CheckPriceValid(ContractInfo info)
        {
            QuotationInfo q = Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            double fee;
            if (double.TryParse(orderPrice.Text, out fee))
            {
                long price = StringUtils.DisplayToStorage(fee);
                if (price > q.UpLimit || price < q.DownLimit)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When focus leaves the price box with a contract chosen, an out-of-range price is
        /// cleared, focus is pulled back and a note is appended to the hint.
        /// </summary>
        private void OrderPrice_LostFocus(object sender, EventArgs e)
        {
            ContractInfo contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract != null)
            {
                if (!CheckPriceValid(contract))
                {
                    orderPrice.Focus();
                    orderPrice.Text = string.Empty;
                    mark.AppendText("\r\n价格超出范围");
                }
            }
        }

        /// <summary>
        /// Follows a clicked quote cell when the user's IsQotationLinkage setting is on. The
        /// contract is looked up in the local exchange, and the selection and text updates run on
        /// the UI thread. Exceptions on both sides are swallowed, so a failed lookup or update
        /// leaves the inputs unchanged.
        /// </summary>
        private void OnContractQuotationItemClicked(object sender, ContractQuotationEventArgs e)
        {
            UserSet userSet = UserSetData.GetUserSet(Datas.UserId);
            if (!userSet.IsQotationLinkage)
                return;

            try
            {
                ContractInfo contractInfo = Datas.ContractItems[Datas.LocalExchange.ExchangeId,
                    e.ContractId];
                if (contractInfo != null)
                {
                    BeginInvoke(new Action<ContractInfo>(delegate(ContractInfo c)
                    {
                        try
                        {
                            if (!contractLock.Checked)
                                cmbContractId.SelectedItem = c;
                            // The first group of type codes copies the clicked value into the
                            // price box as a manual price and clears the mode so quotes do not
                            // overwrite it. The second group copies the value into the quantity
                            // box, and any other code changes only the contract.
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
                                    _price = null;
                                    orderPrice.SelectedItem = null;
                                    orderPrice.Text = StringUtils.AsPrice(e.Value, c.PriceDecimalPlaces);
                                    break;
                                case 0x200001:
                                case 0x200004:
                                case 0x200008:
                                    orderQtt.Text = e.Value.ToString();
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }), contractInfo);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disables the contract list while locked, but only when a real contract is selected; with
        /// the prompt entry, the list stays as it is.
        /// </summary>
        private void contractLock_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbContractId.SelectedItem is ContractInfo)
                cmbContractId.Enabled = !(sender as CheckBox).Checked;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Steps the quantity by the contract's MinQtt, or by 1 without a contract, then clamps it;
        /// unparsable text counts as 0. With MinQtt 10 and MaxQtt 100, "25" stepped up gives 35 and
        /// "95" gives 100, while an empty box stepped down goes to -10, then 0, then 10 from the
        /// minimum clamp. Only without a contract can the result be 0, which is shown as an empty
        /// box.
        /// </summary>
        private void OnQttUpDown(bool up)
        {
            ContractInfo contractInfo = cmbContractId.SelectedItem as ContractInfo;
            long minunit = contractInfo == null ? 1 : contractInfo.MinQtt;
            long qtt;
            long.TryParse(orderQtt.Text, out qtt);
            if (up) qtt += minunit;
            else qtt -= minunit;
            if (qtt < 0)
                qtt = 0;
            if (contractInfo != null)
            {
                if (qtt > contractInfo.MaxQtt) qtt = contractInfo.MaxQtt;
                if (qtt < contractInfo.MinQtt) qtt = contractInfo.MinQtt;
            }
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

        /// <summary>
        /// Up and Down arrows step the quantity just like the two arrow images do.
        /// </summary>
        private void orderQtt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    pictureBox3_Click(sender, e);
                    break;
                case Keys.Down:
                    pictureBox4_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// A positive wheel delta steps up; zero or a negative delta steps down.
        /// </summary>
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
        /// Steps the price by one MinDiffPrice, or by 1 without a contract, and leaves the box in
        /// manual mode. With no mode, it starts from the typed price, or from the quote when the
        /// text does not parse. With a mode, HighPrice and LowPrice start from the fuse limit, and
        /// the others from the latest price, falling back to BasePrice when that is 0. Nothing
        /// changes if there is no contract and no typed number, or a mode but no contract.
        /// </summary>
        private void OnPriceUpDown(bool up)
        {
            ContractInfo info = cmbContractId.SelectedItem as ContractInfo;
            long minunit = info == null ? 1 : info.MinDiffPrice;
            QuotationInfo q = info == null ? null : Datas.QuotaionItems[info.ExchangeId, info.ContractId];
            long price;
            double getprice;
            if (_price == null)
            {
                if (double.TryParse(orderPrice.Text, out getprice))
                    price = StringUtils.DisplayToStorage(getprice);
                else
                {
                    if (info == null)
                        return;
                    price = q.New;
                    if (price == 0)
                        price = q.BasePrice;
                }
            }
            else if (info == null)
                return;
            else
            {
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
                    case PriceType.OppPrice:
                    case PriceType.ThisPrice:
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
            // With a contract, the start price goes through TradingUtils.RoundBy with the
            // contract's InitPrice and MinDiffPrice before the step is applied.
            if (info != null)
                price = TradingUtils.RoundBy(price, info.InitPrice, info.MinDiffPrice);
            if (up)
                price += minunit;
            else
                price -= minunit;
            // Clearing the mode and the selected item turns the box into a manual price, so quote
            // ticks no longer replace it.
            _price = null;
            orderPrice.SelectedItem = null;
            if (info == null)
                orderPrice.Text = StringUtils.AsMoney(price);
            else
            {
                // The result is clamped to the fuse limits; for example, a step up from 1000 with
                // MinDiffPrice 5 gives 1005, which is cut to 1003 if FuseUpLimit is 1003. Writing
                // the text raises OrderPrice_TextChanged, and the last line then sets both buttons
                // to this stored price directly.
                if (price > q.FuseUpLimit)
                    price = q.FuseUpLimit;
                if (price < q.FuseDownLimit)
                    price = q.FuseDownLimit;
                orderPrice.Text = StringUtils.AsPrice(price, info.PriceDecimalPlaces);
            }
            sellButton.Value = buyButton.Value = price;
        }

        /// <summary>
        /// Arrow keys step the price; the nested ComboBox marks them handled, so they do not move
        /// the list selection.
        /// </summary>
        private void orderPrice_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    OnPriceUpDown(true);
                    break;
                case Keys.Down:
                    OnPriceUpDown(false);
                    break;
            }
        }

        private void orderPrice_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Each wheel event steps the price by one increment in the wheel's direction.
        /// </summary>
        private void OrderPrice_MouseWheel(object sender, MouseEventArgs e)
        {
            OnPriceUpDown(e.Delta > 0);
        }

        /// <summary>
        /// A quantity is valid when it lies between MinQtt and MaxQtt and is a whole multiple of
        /// MinQtt. With MinQtt 10 and MaxQtt 100, 40 passes while 35 and 110 fail. Unparsable text
        /// returns true, so callers check parsing separately.
        /// </summary>
        private bool CheckQttValid(ContractInfo info)
        {
            long qtt;
            if (long.TryParse(orderQtt.Text, out qtt))
            {
                if (!(qtt <= info.MaxQtt && qtt >= info.MinQtt) ||
                    qtt % info.MinQtt != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same debounce and goods, contract and quantity checks as the start of
        /// DoOrderClicked, and returns the picked goods and contract through the ref parameters. It
        /// also updates lastOrderTime, so a click within 50 ms of a call to it would be dropped.
        /// </summary>
        private bool OrderPrepare(ref GoodsInfo goods, ref ContractInfo contract)
        {
            long ticks = DateTime.Now.Ticks;
            if (ticks - lastOrderTime < MinOrderDelim)
                return false;         // 指令发送时间太近，忽略；防止按键被运行到两次导致的重复
            lastOrderTime = ticks;

            goods = cmbGoodsId.SelectedItem as GoodsInfo;
            if (goods == null)
            {
                cmbGoodsId.DroppedDown = true;
                mark.Text = "请选择品种！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return false;
            }

            contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                cmbContractId.DroppedDown = true;
                mark.Text = "请选择购销计划！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return false;
            }

            if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                mark.Text = "挂单数量超出范围！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles both buttons: sender decides the side, and its Value is the order price. The
        /// checks run in a fixed order, and the first failure writes a message to mark and returns:
        /// debounce, goods, contract, quantity, price, delivery place, then the side-specific
        /// position rules.
        /// </summary>
        private void DoOrderClicked(object sender, EventArgs e)
        {
            //判断委托时间是否很近，是则丢弃
            long ticks = DateTime.Now.Ticks;
            // DateTime ticks are 100 ns, so with the 500000 default a second click 30 ms after the
            // first (300000 ticks) is dropped silently.
            if (ticks - lastOrderTime < MinOrderDelim)
                return;         // 指令发送时间太近，忽略；防止按键被运行到两次导致的重复
            lastOrderTime = ticks;

            GoodsInfo goods = cmbGoodsId.SelectedItem as GoodsInfo;
            if (goods == null)
            {
                cmbGoodsId.DroppedDown = true;
                mark.Text = "请选择品种！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            ContractInfo contract = cmbContractId.SelectedItem as ContractInfo;
            if (contract == null)
            {
                cmbContractId.DroppedDown = true;
                mark.Text = "请选择购销计划！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            if (orderQtt.Text.Length == 0 || !long.TryParse(orderQtt.Text, out _) || !CheckQttValid(contract))
            {
                mark.Text = "挂单数量超出范围！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            if (null == (sender as Button).Value)
            {
                mark.Text = "无价格！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            // Index 0 is the prompt entry, so a delivery place must be a real entry; the
            // assignment inside the condition captures the chosen place.
            string deliveryPlace = string.Empty;
            if (cmbDeliveryPlace.SelectedIndex <= 0 || string.IsNullOrEmpty(
                deliveryPlace = cmbDeliveryPlace.SelectedItem as string))
            {
                cmbDeliveryPlace.DroppedDown = true;
                mark.Text = "请选择意向交割地！";
                SoundData.Get(Datas.UserId).OrderFailSound.Play();
                return;
            }

            // Value is known to be non-null from the earlier check, and the quantity text was
            // already parsed, so neither conversion fails here.
            long orderPrice = (sender as Button).Value.Value;
            long qtt = long.Parse(this.orderQtt.Text);
            // The client id comes from MemberInfo for the contract's exchange, not from
            // cmbClientId.
            string clientId = Datas.MemberInfo[contract.ExchangeId];

            if (sender == buyButton)
            {
                // 客户A对同一合约如果有未完成的T+5日买卖挂单，且A曾在T+5日前卖出过
                if (!Datas.MemberInfo.IsAutoSpot)
                {
                    // For a member without IsAutoSpot, any unfinished sell order on the same
                    // contract blocks a buy. The flag is written inside the Look callback and read
                    // after it, so this relies on Look running the callback before it returns.
                    bool b = true;
                    Datas.OrderItems.Look(clientId, delegate(ICollection<OrderInfo> infos)
                    {
                        foreach (OrderInfo item in infos)
                        {
                            if ((item.State == OrderState.ORDER_UNDONE || item.State == OrderState.ORDER_UNDONE_CHANGE) &&
                               item.ExchangeId == contract.ExchangeId && item.ContractId == contract.ContractId &&
                                !item.BuyDirection)
                            {
                                b = false;
                                break;
                            }
                        }
                    });          //限制本条件合约挂单    
                    if (!b)
                    {
                        mark.Text = "有T+5日内反方向挂单，不能买入挂单！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    // The position check then blocks the buy when the net sell quantity for the
                    // chosen guarantee type exceeds its T+5 available quantity; for example,
                    // SellNetQttDpst 20 against SellAvlbQttT5Dpst 15 blocks a deposit-backed buy.
                    Position position = Datas.PositionItems[clientId
                        , contract.ExchangeId, contract.ContractId];
                    if (position != null)
                    {//限制委托单提单
                        if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        {
                            if (position.SellNetQttDpst > position.SellAvlbQttT5Dpst)
                                b = false;
                        }
                        else if (position.SellNetQttRcpt > position.SellAvlbQttT5Rcpt)
                            b = false;
                    }
                    if (!b)
                    {
                        mark.Text = "有T+5日内反方向提单，不能买入挂单！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }


                    // 买价如果大于等于最低卖价，弹出提示。
                    if (Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0] != 0 &&
                        orderPrice >= Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Sell[0][0])
                    {
                        // Reached when there is a best sell price and the buy price is at or above
                        // it. For example, a best sell of 1000 rejects a buy at 1000 but accepts
                        // one at 995, and a best sell of 0 skips the check.
                        mark.Text = "采购价格超出范围！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }
            else if (sender == sellButton)
            {
                // The sell side first needs a position whose BuySpotAvlbQtt covers the quantity,
                // whether or not the member has IsAutoSpot, and the message shows the available
                // amount; for example, 30 available rejects an order of 40.
                Position position = Datas.PositionItems[clientId
                    , contract.ExchangeId, contract.ContractId];
                if (position == null || position.BuySpotAvlbQtt < qtt)
                {
                    mark.Text = "约定单可变更数量不足, 可变更数量: " + (position == null ? 0 : position.BuySpotAvlbQtt);
                    return;
                }
                if (!Datas.MemberInfo.IsAutoSpot)
                {
                    // 客户A对同一合约如果有未完成的T+5日买卖挂单，且A曾在T+5日前买入过
                    bool b = true;
                    // Mirrors the buy checks: any unfinished buy order on the contract blocks the
                    // sell, as does a BuyNetQtt above BuyAvlbQttT5. The same ordering requirement
                    // on the Look callback applies.
                    Datas.OrderItems.Look(clientId, delegate(ICollection<OrderInfo> infos)
                    {
                        foreach (OrderInfo item in infos)
                        {
                            if ((item.State == OrderState.ORDER_UNDONE || item.State == OrderState.ORDER_UNDONE_CHANGE) &&
                               item.ExchangeId == contract.ExchangeId && item.ContractId == contract.ContractId &&
                                item.BuyDirection)
                            {
                                b = false;
                                break;
                            }
                        }
                    });
                    if (!b)
                    {
                        mark.Text = "有T+5日内反方向挂单，不能卖出挂单！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    if (position != null)
                    {
                        if (position.BuyNetQtt > position.BuyAvlbQttT5)//限制委托单提单 
                            b = false;
                    }
                    if (!b)
                    {
                        mark.Text = "有T+5日内反方向提单，不能卖出挂单！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                    // 卖价如果小于等于最高买价，弹出提示。
                    if (orderPrice <= Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0] &&
                        Datas.QuotaionItems[contract.ExchangeId, contract.ContractId].Buy[0][0] != 0)
                    {
                        // Reached when there is a best buy price and the sell price is at or below
                        // it; a best buy of 0 skips the check.
                        mark.Text = "销售价格超出范围！";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
            }

            List<OrderInfo> orderInfos = new List<OrderInfo>();
            // A buy is sent only as a deposit-backed opening limit order. A sell is a closing spot
            // order whose sixth argument is true for deposit and false for receipt. A quantity of
            // 0 adds nothing, and the empty list ends the click silently.
            if (qtt > 0)
            {
                if (sender == buyButton)
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        orderInfos.Add(Sender.CreateOrderRequest(contract, clientId, true, OffsetFlag.OF_OPEN,
                            OrderType.ORDER_LIMIT, true, orderPrice, qtt, deliveryPlace));
                    else
                    {
                        mark.Text = "采购不能以仓单方式担保";
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                        return;
                    }
                }
                else
                {
                    if (depositReceipt.SelectedItem == DepositReceiptType.DEPOSIT)
                        orderInfos.Add(Sender.CreateOrderRequest(contract, clientId, false, OffsetFlag.OF_CLOSE,
                            OrderType.ORDER_CLOSE_SPOT, true, orderPrice, qtt, deliveryPlace));
                    else
                        orderInfos.Add(Sender.CreateOrderRequest(contract, clientId, false, OffsetFlag.OF_CLOSE,
                            OrderType.ORDER_CLOSE_SPOT, false, orderPrice, qtt, deliveryPlace));
                }
            }

            if (orderInfos.Count == 0)
                return;

            bool b2 = true;
            UserSet userSet = UserSetData.GetUserSet(Datas.UserId);
            // With the user's IsCheckOnOrder setting on, a question box lists the goods, the
            // delivery month, the first order's price and each order's side and quantity. A return
            // of 1, the second button, cancels the send.
            if (userSet.IsCheckOnOrder)
            {
                StringBuilder sb = new StringBuilder(string.Format("品种{0}采购计划{1}: 以价格{2}{3}", goods.GoodsName,
                    contract.DeliveryMonth, StringUtils.AsPrice(orderInfos[0].OrderPrice,contract.PriceDecimalPlaces), contract.PriceUnitName));
                string format = " {0}{1} {2}";
                bool first = true;
                foreach (OrderInfo item in orderInfos)
                {
                    if (first)
                        first = false;
                    else
                        sb.Append("、");
                    sb.Append(string.Format(format, BuyOrSell.ToString(item.BuyDirection, item.OffsetFlag),
                        "", item.OrderQtt));
                }
                if (JALRITIA.DORVITEC.Controls.MessageBox.Show(FindForm(), sb.ToString(), "询问", MessageBoxIcon.Question,
                    new string[] { "确认", "取消" }, 1) == 1)
                    b2 = false;
            }
            if (b2)
            {
                // Sends each order and collects its immediate result code, and clears the quantity
                // unless IsKeepOrderQtt is set. It then replaces the sending notice with one
                // numbered line per order; later server replies arrive through
                // OrderBuyControl_OrderResponsed and overwrite this text.
                mark.Text = "挂单发送中...";
                List<int> codes = new List<int>();
                foreach (OrderInfo orderInfo in orderInfos)
                {
                    codes.Add(Sender.Order(orderInfo, null, null));
                }
                if (!userSet.IsKeepOrderQtt)
                    this.orderQtt.Text = string.Empty;
                mark.Text = string.Empty;
                int i = 0;
                foreach (int code in codes)
                {
                    if (code != (int)ResultCode.NO_ERROR)
                    {
                        mark.AppendText((++i) + ". " + Resources.GetResultCode(code) + "\r\n");
                        SoundData.Get(Datas.UserId).OrderFailSound.Play();
                    }
                    else
                        mark.AppendText((++i) + ". " + "挂单发送成功\r\n");
                }
            }
        }

        /// <summary>
        /// Rebuilds the contract list for one goods of the local exchange, keeping the previously
        /// selected contract when it is still listed. The clear and the prompt entry happen on the
        /// calling thread. The rest runs synchronously on the UI thread through Invoke, with the
        /// array wrapped in object[] for the same params reason as in OnLocalChanged.
        /// </summary>
        private void LoadGoodsContracts(GoodsInfo goodsInfo)
        {
            List<string> contractIds = new List<string>(UserContractData.Load(Datas.UserId, Datas.LocalExchange.ExchangeId));
            cmbContractId.Items.Clear();
            cmbContractId.Items.Add("请选择购销计划");
            int index = 0;
            cmbContractId.Invoke(new Action<ContractInfo[]>(delegate(ContractInfo[] o)
            {
                if (o != null)
                {
                    foreach (ContractInfo item in o)
                    {
                        // GoodsName is blanked on every contract visited, including those the
                        // goods filter skips.
                        item.GoodsName = string.Empty;
                        if (goodsInfo == null || goodsInfo.GoodsId != item.GoodsId)
                        {
                            continue;
                        }
                        // When the user has a saved contract list, only those ids are shown; an
                        // empty saved list shows every contract of the goods.
                        if (contractIds.Count > 0)
                        {
                            if (contractIds.Contains(item.ContractId))
                            {
                                // 配置为只能订立比较绿的部分，不配置则全部显示
                                int idx = cmbContractId.Items.Add(item);
                                if (_contract != null && _contract.ExchangeId == item.ExchangeId && _contract.ContractId == item.ContractId)
                                    index = idx;
                            }
                        }
                        else
                        {
                            int idx = cmbContractId.Items.Add(item);
                            if (_contract != null && _contract.ExchangeId == item.ExchangeId && _contract.ContractId == item.ContractId)
                                index = idx;
                        }
                    }
                    // Index 0 means the previous contract is gone or there was none, so the lock
                    // is released and the list is enabled. Setting SelectedIndex raises
                    // contractId_SelectedIndexChanged, which updates _contract and fires the
                    // selection events. With goods null, the list holds only the prompt entry.
                    if (index == 0)
                    {
                        contractLock.Checked = false;
                        cmbContractId.Enabled = true;
                    }
                    cmbContractId.SelectedIndex = index;
                }
            }), new object[] { Datas.ContractItems[Datas.LocalExchange.ExchangeId] });
        }

        /// <summary>
        /// The prompt entry yields null goods, which leaves only the prompt in the contract list.
        /// </summary>
        private void cmbGoodsId_SelectedIndexChanged(object sender, EventArgs e)
        {
            GoodsInfo goodsInfo = cmbGoodsId.SelectedItem as GoodsInfo;
            _goods = goodsInfo;
            LoadGoodsContracts(_goods);
            AutoFireGoodsContract();
        }

        /// <summary>
        /// Stores the chosen place so OnLocalChanged can reselect it; when the prompt entry is
        /// chosen, its text is stored too.
        /// </summary>
        private void cmbDeliveryPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            _deliveryPlace = cmbDeliveryPlace.SelectedItem as string;
        }

        private void OrderPrice_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Button that draws a price in the top third and a fixed caption in the lower two thirds,
        /// both in ForeColor, with a divider line between them.
        /// </summary>
        private class Button : System.Windows.Forms.Button
        {
            private string topText;
            private Font topFont;
            private string bottomText;
            private Font bottomFont;
            private long? value;

            /// <summary>
            /// Double buffering keeps the frequent price repaints from flickering. Both fonts start
            /// as the control font until TopFont and BottomFont are assigned.
            /// </summary>
            public Button()
            {
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                UpdateStyles();
                topFont = Font;
                bottomFont = Font;
            }

            /// <summary>
            /// Each text and font setter calls Refresh, which repaints at once and so must run on
            /// the UI thread.
            /// </summary>
            [DefaultValue((string)null)]
            public string TopText
            {
                get { return topText; }
                set
                {
                    topText = value;
                    Refresh();
                }
            }

            public Font TopFont
            {
                get { return topFont; }
                set
                {
                    topFont = value;
                    Refresh();
                }
            }

            [DefaultValue((string)null)]
            public string BottomText
            {
                get { return bottomText; }
                set
                {
                    bottomText = value;
                    Refresh();
                }
            }

            public Font BottomFont
            {
                get { return bottomFont; }
                set
                {
                    bottomFont = value;
                    Refresh();
                }
            }

            /// <summary>
            /// Draws over the standard button face. With a 56-pixel client height, the top band is
            /// about 18.7 pixels and the divider sits near y 19.7. The caption is centred in the
            /// remaining 37.3 pixels, and each text is shifted down 2 pixels.
            /// </summary>
            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                SizeF size = pevent.Graphics.MeasureString(TopText, TopFont);
                float height = ClientSize.Height / 3f;
                RectangleF rect = new RectangleF((Width - size.Width) / 2f, (height - size.Height) / 2f + 2f, ClientSize.Width, height);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(TopText, TopFont, brush, rect);
                using (var pen = new Pen(ForeColor)) pevent.Graphics.DrawLine(pen, new PointF(4f, height + 1f), new PointF(ClientSize.Width - 5, height + 1f));

                size = pevent.Graphics.MeasureString(BottomText, BottomFont);
                float top = height;
                height = 2 * ClientSize.Height / 3f;
                rect = new RectangleF((Width - size.Width) / 2f, top + (height - size.Height) / 2f + 2f, ClientSize.Width, top + height);
                using (var brush = new SolidBrush(ForeColor)) pevent.Graphics.DrawString(BottomText, BottomFont, brush, rect);
            }

            /// <summary>
            /// Set by AutoMark from the selected contract and used when Value is formatted into
            /// TopText.
            /// </summary>
            public int ContractPriceDecimalPlaces
            {
                get;
                set;
            }

            /// <summary>
            /// Price in stored units, or null for none. The setter stores the value at once, so
            /// DoOrderClicked can read it immediately, and queues the caption update with
            /// BeginInvoke, where it is formatted with ContractPriceDecimalPlaces.
            /// </summary>
            [DefaultValue((string)null)]
            public long? Value
            {
                get { return value; }
                set
                {
                    long? old = this.value;
                    this.value = value;
                    if (!this.value.HasValue && !old.HasValue && (this.value.HasValue && old.HasValue && this.value.Value == old.Value))
                        return;
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        TopText = StringUtils.AsPrice(this.value = value, ContractPriceDecimalPlaces);
                    }));
                }
            }
        }

        /// <summary>
        /// Price box with numeric input filtering. Key presses are checked by AllowedChar and the
        /// range limits, and typed text is normalised in OnTextChanged, while a selected item's
        /// caption is left alone.
        /// </summary>
        private class ComboBox : System.Windows.Forms.ComboBox
        {
            /// <summary>
            /// Set just before OnTextChanged rewrites Text, so the change event caused by that
            /// rewrite is swallowed instead of being processed again.
            /// </summary>
            private bool nodochange = false;

            public ComboBox()
            {
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
                UpdateStyles();
                // Defaults are numeric-only input, 15 characters, 2 decimals, negatives allowed
                // and an unbounded range; OrderPrice_GotFocus can later change the decimals and
                // range.
                NumberOnly = true;
                MaxLength = 15;
                DecimalEnabled = true;
                Decimals = 2;
                NegativeEnabled = true;
                MinValue = double.MinValue;
                MaxValue = double.MaxValue;
                ImeMode = ImeMode.Disable;
            }

            /// <summary>
            /// Any attempt to set the IME mode stores Disable, which keeps input methods off for
            /// the number box.
            /// </summary>
            protected override ImeMode ImeModeBase
            {
                get { return base.ImeModeBase; }
                set { base.ImeModeBase = ImeMode.Disable; }
            }

            [DefaultValue(true), Description("获取或设置是否允许小数")]
            public bool DecimalEnabled
            {
                get;
                set;
            }

            [DefaultValue(2), Description("获取或设置小数位数")]
            public int Decimals
            {
                get;
                set;
            }

            [DefaultValue(true), Description("获取或设置是否允许负数")]
            public bool NegativeEnabled
            {
                get;
                set;
            }

            [DefaultValue(double.MinValue)]
            public double MinValue
            {
                get;
                set;
            }

            [DefaultValue(double.MaxValue)]
            public double MaxValue
            {
                get;
                set;
            }

            /// <summary>
            /// When false, key presses and text changes pass through unfiltered; the outer
            /// control's constructor turns it off while it selects the first item.
            /// </summary>
            [DefaultValue(true)]
            public bool NumberOnly
            {
                get;
                set;
            }

            /// <summary>
            /// Decides whether one typed character is allowed at the caret. Control characters such
            /// as Backspace always pass, and any other character that is not a digit, '.' or '-' is
            /// refused.
            /// </summary>
            private bool AllowedChar(char c)
            {
                switch (c)
                {
                    // A dot is refused when decimals are off or the text already has one. It is
                    // also refused when the caret is before a leading minus, when the character
                    // before the caret is a minus, or when the character at caret+1 is a minus.
                    case '.':
                        if (DecimalEnabled)
                        {
                            if (Text.Contains("."))
                                return false;
                            if (Text.StartsWith("-") && SelectionStart == 0)
                                return false;
                            if (SelectionStart - 1 >= 0 && Text[SelectionStart - 1] == '-')
                                return false;
                            if (SelectionStart + 1 < Text.Length && Text[SelectionStart + 1] == '-')
                                return false;
                        }
                        else
                            return false;
                        break;
                    // A minus is accepted only at position 0, and only when the text does not
                    // already start with one.
                    case '-':
                        if (NegativeEnabled)
                        {
                            if (Text.StartsWith("-"))
                                return false;
                            if (SelectionStart != 0)
                                return false;
                        }
                        else
                            return false;
                        break;
                    default:
                        // A digit is refused before a leading minus, and after the dot when the
                        // fraction would exceed Decimals. The fraction is measured including its
                        // dot, so with Decimals 2 the text 1.2 accepts a 3, but 1.23 refuses a 4.
                        if (char.IsDigit(c))
                        {
                            if (Text.StartsWith("-") && SelectionStart == 0)
                                return false;
                            string text = Text.Remove(SelectionStart, SelectionLength);
                            int index = text.IndexOf('.');
                            if (index != -1 && DecimalEnabled && Decimals >= 0 && SelectionStart > index)
                            {
                                text = text.Substring(index);
                                if (text.Length > Decimals)
                                    return false;
                            }
                        }
                        else if (!char.IsControl(c))
                            return false;
                        break;
                }
                return true;
            }

            /// <summary>
            /// Up and Down are marked handled so the list does not change its selection;
            /// base.OnKeyDown still raises KeyDown for the outer control's stepping handler.
            /// </summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                e.Handled = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down;
                base.OnKeyDown(e);
            }

            /// <summary>
            /// Besides the character rule, a printable key is refused when the text it would
            /// produce parses to a number outside MinValue..MaxValue. For example, with MaxValue
            /// 100, typing 5 after 10 gives 105 and is refused. Text that does not parse, such as a
            /// lone minus, skips the range check.
            /// </summary>
            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (NumberOnly)
                {
                    e.Handled = !AllowedChar(e.KeyChar);
                    if (!char.IsControl(e.KeyChar))
                    {
                        string text = Text;
                        text = text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                        if (!string.IsNullOrEmpty(text))
                        {
                            double value;
                            if (double.TryParse(text, out value))
                            {
                                if (value > MaxValue || value < MinValue)
                                    e.Handled = true;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The first branch leaves captions and non-numeric mode untouched, and the second
            /// consumes the event raised by the rewrite further down.
            /// </summary>
            protected override void OnTextChanged(EventArgs e)
            {
                // A picked item's caption is shown as it is.
                if (!NumberOnly || (SelectedIndex != -1 && Text == GetItemText(SelectedItem)))
                    base.OnTextChanged(e);
                else if (nodochange)
                    nodochange = false;
                else
                {
                    // Subscribers see the text before it is normalised. The rewrite that follows
                    // does not raise TextChanged again, because nodochange is set first.
                    base.OnTextChanged(e);
                    string text = Text;
                    int selectionStart = SelectionStart;
                    // A leading dot gets a 0 in front and the caret moves one place right, so .5
                    // becomes 0.5.
                    if (Text.StartsWith("."))
                    {
                        selectionStart = SelectionStart + 1;
                        text = "0" + Text;
                    }
                    if (DecimalEnabled && !string.IsNullOrEmpty(text) && !text.Equals("-"))
                    {
                        string fraction = text;
                        int index = fraction.IndexOf('.');
                        double value = 0d;
                        // Text that does not parse is cleared.
                        if (!double.TryParse(text, out value))
                        {
                            Text = string.Empty;
                            return;
                        }
                        // Rounds to Decimals and reformats, then restores a typed fraction that
                        // the reformat dropped. So 12. and 1.0 keep their dot and zero, while 1.50
                        // becomes 1.5, and 1.234 with 2 decimals becomes 1.23.
                        text = Math.Round(value, Decimals).ToString("G");
                        if (Decimals > 0 && index != -1)
                        {
                            if (!text.Contains("."))
                            {
                                fraction = fraction.Substring(index);
                                if (fraction.Length > Decimals)
                                    fraction = fraction.Substring(0, Decimals);
                                text += fraction;
                            }
                        }
                    }
                    // A result is written back only when it changed. nodochange is set first, and
                    // the caret is restored to its old position, or one place further right when a
                    // leading 0 was added.
                    if (!text.Equals(Text))
                    {
                        nodochange = true;
                        Text = text;
                        SelectionStart = selectionStart;
                    }
                }
            }
        }
    }
}
