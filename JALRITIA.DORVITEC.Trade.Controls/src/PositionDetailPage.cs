/*
 * Lists position detail records in a list view, filtered by contract, client, buy/sell and
 * today/yesterday, and keeps four running totals in the labels below it. Activation subscribes to
 * local-setting changes; OnLocalChanged resets the contract and client dropdowns and, once a
 * client is known, calls Init, which asks the position store for that client's records and hands
 * them to OnPositionDetailInit. That callback builds the rows and totals and posts them to the
 * list with BeginInvoke, then subscribes to change events. Later changes go through
 * PositionDetailItems_Changed, which inserts a new row or adjusts an existing one through
 * UpdateItem. Each filter dropdown stores its choice in a field and calls Init again to rebuild
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;
using System.Linq;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class PositionDetailPage : TradeControl
    {
        /// <summary>
        /// Created on the first click of the export button and reused after that.
        /// </summary>
        private Tools.ExportUtil export = null;

        #region 私有字段
        /// <summary>
        /// Sum of LeftQtt over shown rows whose DepositWay is true. Like the three totals below, it
        /// is written only inside delegates posted with details.BeginInvoke, and its label text
        /// mirrors it.
        /// </summary>
        private long _totalLeftQttDpst = 0;

        /// <summary>
        /// Sum of LeftQtt over shown rows whose DepositWay is false.
        /// </summary>
        private long _totalLeftQttRcpt = 0;

        /// <summary>
        /// Sum of Balance over shown rows, in the same units as PositionDetail.Balance.
        /// </summary>
        private long _totalBalance = 0;

        /// <summary>
        /// Sum over shown rows of Balance plus the TradingUtils.Balance term, the same value each
        /// row shows in its OpenBalance cell.
        /// </summary>
        private long _totalOpenBalance = 0;

        /// <summary>
        /// Contract filter; null when the "全部" entry is selected, since that string entry is not a
        /// ContractInfo, and null lets every contract through.
        /// </summary>
        private ContractInfo _contract = null;

        /// <summary>
        /// Client filter taken from the client dropdown; null lets every client through.
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Direction filter; no value means both buy and sell rows are shown.
        /// </summary>
        private bool? _buyDirection = null;

        /// <summary>
        /// Today/yesterday filter; no value means both kinds are shown.
        /// </summary>
        private bool? _new = null;

        /// <summary>
        /// Init does nothing while this is false, so the SelectedIndex assignments that fire the
        /// dropdown handlers during setup do not start a lookup.
        /// </summary>
        private bool inited = false;
        #endregion

        public PositionDetailPage()
        {
            InitializeComponent();
            // Indexes 2, 3, 5, 9, 10 and 11 are the open price, position price, quantity, open
            // balance, balance and frozen-for-delivery columns, so these sort by number rather
            // than as text.
            details.SetColumnComparer(details.NumberComparer, 2, 3, 5, 9, 10, 11);
            // The "全部" string sits at index 0; selecting it makes the as-cast in the handler yield
            // null, which clears the filter.
            buyorsell.Items.Add("全部");
            buyorsell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "买"), new ComboBoxValue<bool>(false, "卖") });
            // Fires buyorsell_SelectedIndexChanged, but inited is still false, so no lookup starts
            // here.
            buyorsell.SelectedIndex = 0;
            newOrOld.Items.Add("全部");
            newOrOld.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "今仓"), new ComboBoxValue<bool>(false, "昨仓") });
            newOrOld.SelectedIndex = 0;
            details.IsAbsoluteUI = true;
        }

        #region 重写基类方法
        /// <summary>
        /// Only the local-setting event is hooked here; the position change event is hooked later,
        /// at the end of OnPositionDetailInit.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            Datas.LocalChanged += OnLocalChanged;
        }

        /// <summary>
        /// Unhooks both events so nothing posts updates into the list it is about to clear.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            Datas.PositionDetailItems.Changed -= PositionDetailItems_Changed;
            Datas.LocalChanged -= OnLocalChanged;
            // 清空界面数据
            details.ClearItems();
        }
        #endregion

        #region 本地配置/客户变化
        private void OnLocalChanged(object sender, DataEventArgs<LocalParams> e)
        {
            // The page stays disabled until the delegate posted by OnPositionDetailInit enables it
            // again.
            details.BeginInvoke((MethodInvoker)delegate
            {
                Enabled = false;
            });
            // Cleared before the dropdowns are reset, so the handlers fired by the SelectedIndex
            // assignments below skip Init; the one lookup happens at the explicit Init call once a
            // client is set.
            inited = false;
            contractId.Items.Clear();
            contractId.Items.Add("全部");
            contractId.SelectedIndex = 0;
            clientId.Items.Clear();
            // With no client id the client dropdown stays empty, no lookup is made and nothing
            // here enables the page again.
            if (e.Data.ClientId != null)
            {
                clientId.Items.Add(e.Data.ClientId);
                clientId.SelectedIndex = 0;
                inited = true;
                Init();
            }

        }
        #endregion

        /// <summary>
        /// Several rows can share a detail sequence, so direction and deposit way are part of the
        /// row name. For "A12", buy, receipt it yields "A12", NUL, "1", NUL, "0"; the NUL
        /// separators keep the fields apart.
        /// </summary>
        private string Key(string detailSeq, bool buyDirection, bool depositWay)
        {
            return detailSeq + '\0' + (buyDirection ? '1' : '0') + '\0' + (depositWay ? '1' : '0');
        }

        /// <summary>
        /// Subitems follow the column order and carry names, so UpdateItem can read and rewrite
        /// cells by name. The LeftQtt, Balance and OpenBalance texts are later parsed back into
        /// numbers, so their formats must stay parseable.
        /// </summary>
        private ListViewItem CreateItem(PositionDetail info, ContractInfo contract)
        {
            return new ListViewItem(new ListViewItem.ListViewSubItem[]
                {
                    new ListViewItem.ListViewSubItem{Text = info.ContractId,Name="ContractId"},
                    new ListViewItem.ListViewSubItem{Text = BuyOrSell.Parse(info.BuyDirection).Text,Name="BuyDirection"},
                    new ListViewItem.ListViewSubItem{Text = StringUtils.AsPrice(info.OpenPrice, contract.PriceDecimalPlaces),Name="OpenPrice"},
                    new ListViewItem.ListViewSubItem{Text = StringUtils.AsPrice(info.PositionPrice, contract.PriceDecimalPlaces),Name="PositionPrice"},
                    new ListViewItem.ListViewSubItem{Text = DepositReceiptType.Parse(info.DepositWay).Text,Name="DepositWay"},
                    new ListViewItem.ListViewSubItem{Text = info.LeftQtt.ToString(),Name="LeftQtt"},
                    new ListViewItem.ListViewSubItem{Text = StringUtils.AsDateTime(info.DealTime),Name="DealTime"},
                    new ListViewItem.ListViewSubItem{Text = info.ClientId,Name="ClientId"},
                    new ListViewItem.ListViewSubItem{Text = info.TodayPosition ? "今仓" : "昨仓",Name="TodayPosition"},
                    new ListViewItem.ListViewSubItem{Text = StringUtils.AsMoney(info.Balance + TradingUtils.Balance(info.OpenPrice,info.PositionPrice,info.PositionQtt,info.BuyDirection,contract.ExchangeRate)),Name="OpenBalance"},
                    new ListViewItem.ListViewSubItem{Text = StringUtils.AsMoney(info.Balance),Name="Balance"},
                    new ListViewItem.ListViewSubItem{Text = info.FrzDelivery.ToString(),Name="FrzDelivery"},
                }, 0)
            {
                // The key lets PositionDetailItems_Changed find this row again through
                // details.Items[key].
                Name = Key(info.DetailSeq, info.BuyDirection, info.DepositWay),
                ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
            };
        }

        /// <summary>
        /// Refreshes only the quantity, balance and frozen cells; prices, time and the other cells
        /// keep the values set by CreateItem.
        /// </summary>
        private void UpdateItem(ListViewItem item, PositionDetail info, ContractInfo contract)
        {
            long leftQtt = info.LeftQtt;
            long balance = info.Balance;
            long frzdelivery = info.FrzDelivery;
            long positionQtt = info.PositionQtt;
            // Same formula as the OpenBalance cell in CreateItem, so old and new values can be
            // compared.
            long openBalance = info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, contract.ExchangeRate);
            // Totals move by the difference between the new value and the text the row shows now,
            // so the row text serves as the previous value. For example, a row showing 5 updated
            // to 3 lowers the total by 2. These reads must come before the texts are overwritten
            // below. A row that goes (see below) takes all it showed out of the totals.
            bool removed = positionQtt + frzdelivery == 0;
            // DepositWay is part of the row key, so the row's earlier quantity was counted in the
            // same total this line adjusts.
            if (info.DepositWay) _totalLeftQttDpst += ((removed ? 0 : leftQtt) - long.Parse(item.SubItems["LeftQtt"].Text));
            else _totalLeftQttRcpt += ((removed ? 0 : leftQtt) - long.Parse(item.SubItems["LeftQtt"].Text));
            // The shown money text is parsed and passed through StringUtils.DisplayToStorage so it
            // can be subtracted from the stored Balance value.
            _totalBalance += (removed ? 0 : balance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["Balance"].Text));
            _totalOpenBalance += (removed ? 0 : openBalance) - StringUtils.DisplayToStorage(double.Parse(item.SubItems["OpenBalance"].Text));
            item.SubItems["LeftQtt"].Text = leftQtt.ToString();
            item.SubItems["Balance"].Text = StringUtils.AsMoney(balance);
            item.SubItems["OpenBalance"].Text = StringUtils.AsMoney(openBalance);
            item.SubItems["FrzDelivery"].Text = frzdelivery.ToString();
            totalLeftQttDpst.Text = _totalLeftQttDpst.ToString();
            totalLeftQttRcpt.Text = _totalLeftQttRcpt.ToString();
            totalBalance.Text = StringUtils.AsMoney(_totalBalance);
            totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
            // 当仓单完全交割后，清除该项
            if (removed) item.Remove();
        }

        // 初始化
        private void Init()
        {
            // The store calls OnPositionDetailInit with the records for the current client filter.
            if (inited) Datas.PositionDetailItems.Look(_clientId, OnPositionDetailInit);
        }

        private void OnPositionDetailInit(ICollection<PositionDetail> infos)
        {
            // Unhooked during the rebuild so change events do not adjust rows that are about to be
            // replaced; it is hooked again at the end.
            Datas.PositionDetailItems.Changed -= PositionDetailItems_Changed;
            details.BeginInvoke((MethodInvoker)delegate
            {
                this.Enabled = false;
            });
            // The filters are copied once so the whole loop tests each record against one
            // consistent set of choices.
            ContractInfo __contract = _contract;
            string __clientId = _clientId;
            bool? __buyDirection = _buyDirection;
            bool? __new = _new;
            List<ListViewItem> _items = new List<ListViewItem>();
            long _leftQttDpst = 0;
            long _leftQttRcpt = 0;
            long _balance = 0;
            long _openBalance = 0;
            Dictionary<string, ContractInfo> cdic = new Dictionary<string, ContractInfo>();
            foreach (PositionDetail info in infos)
            {
                // Records with no position and nothing frozen are skipped, the same rule under
                // which UpdateItem removes a row.
                if (info.PositionQtt + info.FrzDelivery == 0) continue;
                // Contracts are gathered before the filter test, so the contract dropdown lists
                // every contract with a live record, not only those shown.
                if (!cdic.ContainsKey(info.ContractId)) cdic[info.ContractId] = Datas.ContractItems[info.ExchangeId, info.ContractId];
                // A null filter field or one with no value lets every record pass that test.
                if ((__contract == null || (info.ExchangeId.Equals(__contract.ExchangeId) && info.ContractId.Equals(__contract.ContractId)))
                    && (__clientId == null || __clientId.Equals(info.ClientId))
                    && (!__buyDirection.HasValue || info.BuyDirection == __buyDirection.Value)
                    && (!__new.HasValue || info.TodayPosition == __new.Value))
                {
                    // Totals build up in locals and are copied to the fields only inside the
                    // posted delegate, together with the new rows.
                    if (info.DepositWay) _leftQttDpst += info.LeftQtt; else _leftQttRcpt += info.LeftQtt;
                    _balance += info.Balance;
                    _openBalance += info.Balance + TradingUtils.Balance(info.OpenPrice, info.PositionPrice, info.PositionQtt, info.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                    _items.Add(CreateItem(info, Datas.ContractItems[info.ExchangeId, info.ContractId]));
                }
            }
            // Replaces every row and all four totals at once, then adds contracts not yet in the
            // dropdown after setting their goods name.
            details.BeginInvoke((Action<ListViewItem[]>)delegate(ListViewItem[] o)
            {
                _totalLeftQttDpst = _leftQttDpst;
                _totalLeftQttRcpt = _leftQttRcpt;
                _totalBalance = _balance;
                _totalOpenBalance = _openBalance;
                totalLeftQttDpst.Text = _totalLeftQttDpst.ToString();
                totalLeftQttRcpt.Text = _totalLeftQttRcpt.ToString();
                totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
                details.Items.Clear();
                details.Items.AddRange(o);
                foreach (ContractInfo contract in cdic.Values)
                {
                    if (!contractId.Items.Contains(contract))
                    {
                        contract.GoodsName = Datas.GoodsItems[contract.GoodsId].GoodsName;
                        contractId.Items.Add(contract);
                    }
                }
                this.Enabled = true;
            }, new object[] { _items.ToArray() });
            // Hooked after the rebuild is posted, so delegates posted by change events are queued
            // after it.
            Datas.PositionDetailItems.Changed += PositionDetailItems_Changed;
        }

        /// <summary>
        /// Changes are tested against the current filters; records that fail any of them are
        /// ignored.
        /// </summary>
        private void PositionDetailItems_Changed(object sender, DataEventArgs<PositionDetail> e)
        {
            ContractInfo __contract = _contract;
            string __clientId = _clientId;
            bool? __buyDirection = _buyDirection;
            bool? __new = _new;

            PositionDetail info = e.Data;
            ContractInfo c = Datas.ContractItems[info.ExchangeId, info.ContractId];
            if ((__contract == null || (info.ExchangeId.Equals(__contract.ExchangeId) && info.ContractId.Equals(__contract.ContractId)))
                && (__clientId == null || __clientId.Equals(info.ClientId))
                && (!__buyDirection.HasValue || info.BuyDirection == __buyDirection.Value)
                && (!__new.HasValue || info.TodayPosition == __new.Value))
            {
                details.BeginInvoke((Action<PositionDetail>)delegate(PositionDetail detail)
                {
                    // Returns null when no row carries this key.
                    ListViewItem item = details.Items[Key(detail.DetailSeq, detail.BuyDirection, detail.DepositWay)];
                    // A record with no row yet is inserted at the top, and its contract is added
                    // to the dropdown if missing.
                    if (item == null)
                    {
                        long leftQtt = detail.LeftQtt;
                        long balance = detail.Balance;
                        long openBalance = detail.Balance + TradingUtils.Balance(detail.OpenPrice, detail.PositionPrice, detail.PositionQtt, detail.BuyDirection, Datas.ContractItems[info.ExchangeId, info.ContractId].ExchangeRate);
                        long paQtt = detail.PositionQtt;
                        long frzdelivery = detail.FrzDelivery;
                        // Only a shown row counts in the totals, as at the initial load.
                        if (paQtt + frzdelivery != 0)
                        {
                            if (detail.DepositWay) _totalLeftQttDpst += leftQtt; else _totalLeftQttRcpt += leftQtt;
                            _totalBalance += balance;
                            _totalOpenBalance += openBalance;
                            totalLeftQttDpst.Text = _totalLeftQttDpst.ToString();
                            totalLeftQttRcpt.Text = _totalLeftQttRcpt.ToString();
                            totalBalance.Text = StringUtils.AsMoney(_totalBalance);
                            totalOpenBalance.Text = StringUtils.AsMoney(_totalOpenBalance);
                            details.Items.Insert(0, CreateItem(detail, Datas.ContractItems[detail.ExchangeId, detail.ContractId]));
                            if (!contractId.Items.Contains(c))
                            {
                                c.GoodsName = Datas.GoodsItems[c.GoodsId].GoodsName;
                                contractId.Items.Add(c);
                            }
                        }
                    }
                    else UpdateItem(item, detail, c);
                }, new object[] { info });
            }
        }

        /// <summary>
        /// Every filter change rebuilds the whole list through Init.
        /// </summary>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            _contract = contractId.SelectedItem as ContractInfo;
            Init();
        }

        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxValue<bool> bv = buyorsell.SelectedItem as ComboBoxValue<bool>;
            // The "全部" string gives a null cast, which clears the direction filter.
            this._buyDirection = bv == null ? null : new bool?(bv.Value);
            Init();
        }

        private void newOrOld_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxValue<bool> bv = newOrOld.SelectedItem as ComboBoxValue<bool>;
            this._new = bv == null ? null : new bool?(bv.Value);
            Init();
        }

        private void clientId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown holds only the client id from the local settings.
            _clientId = clientId.SelectedItem as string;
            Init();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (export == null)
            {
                // Builds the exporter over the details list once; later clicks reuse it.
                export = new Tools.ExportUtil("持仓明细数据导出", this, details);
            }
            export.Export();
        }
    }
}
