/*
 * Runs the main trading window. The constructor connects the gateway data object (Datas) and the
 * QuotationClient to handlers and builds the top-bar items; OnShown later starts both connections
 * and a 5-second status timer. While either connection is starting up or waiting to reconnect, one
 * InitForm dialog at a time shows progress and keeps this window disabled, and closing it without
 * abort enables the window again. After the gateway data has loaded, OnGatewayInited checks the
 * member's markets, may ask for a password change, and builds the goods/contract maps that the
 * quote panels read. Incoming quotes are stored in Datas and passed to whichever quote panel shows
 * the same contract.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Linq;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.Logs;
using JALRITIA.DORVITEC.Trade.Quotation;
using JALRITIA.Utils;
using Form = JALRITIA.DORVITEC.Controls.Form;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade
{
    public partial class MainForm : Form
    {
        private String version;
        /// <summary>
        /// The progress/reconnect dialog, or null when none is open. ShowInitForm creates it and
        /// its FormClosed handler clears it. Handlers on other threads read it, so creation and
        /// completion are serialised on InitFormLocker.
        /// </summary>
        private InitForm initForm;
        /// <summary>
        /// Lock shared by ShowInitForm, OnGatewayInited and OnGatewayDataParsing, so a
        /// parsing-progress update cannot run while the dialog is being created or finished.
        /// </summary>
        private object InitFormLocker = new object();
        private Datas datas;
        private Controls.ControlEvents events;
        private QuotationClient quotation;
        private Logger logger;
        /// <summary>
        /// Keyed by exchange id + "\0" + contract id. Maps each quoted contract to its goods id and
        /// name. InitQuoContractGoods refills it in place, and the same instance is given to both
        /// quote panels and to QuotationControl, so they see each refill.
        /// </summary>
        Dictionary<string, Quotation.GoodsInfo> dicQuoContractGoodsInfo = new Dictionary<string, Quotation.GoodsInfo>();
        /// <summary>
        /// Keyed by goods id. Holds the one quoted contract per goods with the largest Position,
        /// chosen by InitQuoContractGoods. It is used when a goods is selected without a specific
        /// contract.
        /// </summary>
        Dictionary<string, Quotation.ContractInfo> dicGoodsQuoContracts = new Dictionary<string, Quotation.ContractInfo>();


        ToolStripButton toolQuotation;
        ToolStripComboBox exchanges;
        ToolStripButton toolTopMost;
        
        /// <summary>
        /// Maps F1–F10 to tab pages. It is built by InitShortcutses, looked up by key in OnKeyDown,
        /// and looked up by page when a detached page is put back into leftTools.
        /// </summary>
        private Shortcutses shortcutses;
        /// <summary>
        /// Placeholder quote with empty ids and an all-zero book, shown whenever no contract or no
        /// stored quote is selected. Buy and Sell reference the same array.
        /// </summary>
        private Quotation.QuotationInfo emptyQuotationInfo;

        /// <summary>
        /// Placeholders: {0} contract, {1} order id, {2} price, {7} price unit name, {3} buy/sell
        /// word, {4} order type text, {5} quantity, {6} fee. The close variant adds {8} for the
        /// balance.
        /// </summary>
        private const string dealOpenBulliten = "合同{0}：委托单 {1} 以价格 {2}{7}，{3}{4}{5}手，手续费{6}元";
        private const string dealCloseBulliten = "合同{0}：委托单 {1} 以价格 {2}{7}，{3}{4}{5}手，手续费{6}元，转签盈亏{8}元";
        /// <summary>
        /// {2} receives the order's remaining quantity, which is the amount cancelled. The forced
        /// variant below takes the same arguments.
        /// </summary>
        private const string cancelBulletin = "合同{0}：委托单 {1} 已撤单，撤单数量{2}手";
        private const string forceCancelBulletin = "合同{0}：委托单 {1} 已强制撤单，撤单数量{2}手";

        /// <summary>
        /// Set to false when gateway data starts loading and to true once it has loaded.
        /// </summary>
        private bool gatewayInited;
        private int? quotationSizeY;

        /// <summary>
        /// Fires every 5 seconds until stopped in OnFormClosing. Its Elapsed handler is attached in
        /// OnShown. No SynchronizingObject is set, so Elapsed runs on a thread-pool thread, not the
        /// UI thread.
        /// </summary>
        System.Timers.Timer mainTimer = new System.Timers.Timer()
        {
            AutoReset = true,
            Interval = 5000,
        };

        /// <summary>
        /// Builds the window. It stays disabled (last line) until the init dialog closes.
        /// IPAddress.Parse throws on a malformed gateway or auth address, so a bad address fails
        /// here before anything connects.
        /// </summary>
        public MainForm(String ticket, String userId, String password, Int64 operatorId, String gatewayIP, Int32 gatewayPort, Language language, String authIP, Int32 authPort, IPEndPoint quotationAddress, Int32 quotationLevel, String version)
        {
            // The culture is set before InitializeComponent and before any formatting, so all text
            // and numbers built afterwards follow the login language.
            Thread.CurrentThread.CurrentCulture = language.ToCultureInfo();

            this.logger = LoggerManager.GetLogger(GetType());
            this.version = " v" + version;
            Text = this.version;

            // Must run before any designer control (contractQuotation, statusBar,
            // splitContainer...) is used below.
            InitializeComponent();
            
            Padding = new Padding(2);

            events = new Controls.ControlEvents();

            // Replaces the DefaultColors objects set by the designer with the fixed palette in
            // ColorsImpl.
            contractQuotation.Colors = new ColorsImpl();
            contractQuotationList.Colors = new ColorsImpl();

            // These images are optional: each TryGetValue leaves the property unchanged when the
            // image is missing. The toolbar buttons below use the indexer instead, so they require
            // their images to exist.
            PRINETOR.ImagesReader imgs = Data.UserConfig.ImagesReader;
            PRINETOR.Image image;
            // 窗口图标
            if (imgs.TryGetValue(PRINETOR.ImageNames.Main_Open_Logo, out image)) Icon = image.GetIcon();
            // 窗口置顶条背景图
            if (imgs.TryGetValue(PRINETOR.ImageNames.TopWindowBackgroundImage, out image)) TopWindowBackgroundImage = image.GetImage();
            // 状态条
            if (imgs.TryGetValue(PRINETOR.ImageNames.StatusBarBackgroundImage, out image)) statusBar.BackgroundImage = image.GetImage();
            if (imgs.TryGetValue(PRINETOR.ImageNames.MainPageBackgroundImage1, out image)) splitContainer.Panel1.BackgroundImage = image.GetImage();
            if (imgs.TryGetValue(PRINETOR.ImageNames.MainPageBackgroundImage2, out image)) splitContainer.Panel2.BackgroundImage = image.GetImage();
            
            // All gateway events are subscribed here in the constructor. The connection itself
            // only starts in OnShown, so no event raised during connect is missed.
            datas = new Datas(ticket, userId, password, operatorId, IPAddress.Parse(gatewayIP), gatewayPort, language, version, IPAddress.Parse(authIP), authPort);
            datas.Language = language;
            datas.BoxMessaged += new Action<BoxMessage>(datas_GatewayBoxMessaged);
            datas.DataIniting += new EventHandler<DataEventArgs<int, int, MessageType>>(OnGatewayIniting);
            datas.DataInited += new EventHandler<DataEventArgs<int>>(OnGatewayInited);
            datas.Exception += new EventHandler<DataEventArgs<Exception>>(datas_GateWayException);
            datas.OrderItems.OrderCancelBulletin += new EventHandler<DataEventArgs<OrderInfo>>(OrderItems_OrderCancelBulletin);
            datas.DealItems.Dealed += new EventHandler<DataEventArgs<DealInfo>>(DealItems_Dealed);
            datas.ExchangeBulletined += new EventHandler<DataEventArgs<ExchangeBulletin>>(OnExchangeBulletined);
            datas.TimeToReConnect += new EventHandler<DataEventArgs<int>>(datas_TimeToReConnect);

            events.ContractSelected += new EventHandler<DataEventArgs<ContractInfo>>(OnContractSelected);
            events.GoodsContractSelected += new EventHandler<JALRITIA.DataEventArgs<Data.GoodsInfo, ContractInfo>>(OnGoodsContractSelected);
            events.QuotationRowClicked += new EventHandler<DataEventArgs<ContractInfo>>(ControlEvents_QuotationRowClicked);
            
            datas.FundInOutChecked += new EventHandler<JALRITIA.DataEventArgs<int, long, bool>>(datas_FundInOutChecked);
            userSetPage.IsShowPositionChanged += UserSetPage_IsShowPositionChanged;
            userSetPage.IsShowPositionNetChanged += UserSetPage_IsShowPositionNetChanged;

            // quotationLevel rows of [price, quantity], all zero. With a level of 3 the empty book
            // has three zero rows on each side.
            long[][] priceQtt = new long[quotationLevel][];
            for (int i = 0; i < quotationLevel; i++) priceQtt[i] = new long[2];

            // Buy and Sell share one array. The placeholder is only assigned to panels, never
            // filled in.
            emptyQuotationInfo = new Quotation.QuotationInfo() { ExchangeId = string.Empty, ContractId = string.Empty, Buy = priceQtt, Sell = priceQtt };

            statusBar.Status = new JALRITIA.DORVITEC.Controls.StatusBar.States();
            // A state whose exchange id equals its contract id is treated as the whole-market
            // state and sets the bar's main image and text. Any other state is stored per
            // contract. The mutation happens on the raising thread. Only the self-assignment is
            // sent to the UI thread, and it makes the status bar redraw.
            datas.MarketStateChanged += (s, e) => {
                KeyValuePair<Bitmap, String> img = ConstantsTransfer.GetMarketState(e.Data.State);
                if (e.Data.ExchangeId.Equals(e.Data.ContractId))
                {
                    statusBar.Status.Image = img.Key;
                    statusBar.Status.Value = img.Value;
                }
                else
                {
                    statusBar.Status[e.Data.ContractId] = new JALRITIA.DORVITEC.Controls.StatusBar.State() { Value = img.Value };
                }
                statusBar.BeginInvoke(new MethodInvoker(() =>
                {
                    statusBar.Status = statusBar.Status;
                }));
            };

            // Keeps the quotation client's clock and the status-bar clock on server time. The
            // quotation field is read when the event fires; it is assigned below, before OnShown
            // starts the connection.
            datas.ServerTimeSync += (s, e) =>
            {
                quotation.SystemTimeTicks = e.Data.Ticks;
                statusBar.ServerTime = e.Data;
            };


            // The quotation client gets its own endpoint and book depth. It is closed in
            // OnFormClosing.
            quotation = new QuotationClient(quotationAddress.Address, quotationAddress.Port, quotationLevel);
            quotation.StateChanged += new EventHandler<JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<JALRITIA.DORVITEC.Trade.Quotation.QuotationState>>(quotation_StateChanged);
            quotation.TimeToReConnect += new EventHandler<JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<int>>(quotation_TimeToReConnect);
            quotation.QuotationChanged += new EventHandler<JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<JALRITIA.DORVITEC.Trade.Quotation.QuotationInfo>>(quotation_QuotationChanged);
            
            exchanges = new ToolStripComboBox()
            {
                Alignment = ToolStripItemAlignment.Right,
                DropDownStyle = ComboBoxStyle.DropDownList,
                AutoToolTip = true,
                ControlAlign = ContentAlignment.MiddleCenter,
                DropDownWidth = 200,
                FlatStyle = FlatStyle.Standard,
            };
            // Choosing an entry without ExchangeInfo (another exchange's client) first moves the
            // selection back to the local exchange's entry and then offers to open that client.
            // Moving back runs this handler again for the local entry; since LocalExchange already
            // equals it, nothing else happens. If no entry matches the local exchange, the
            // selection is not moved back.
            exchanges.SelectedIndexChanged += (s, e) =>
            {
                ExchangeNetInfo exI = exchanges.SelectedItem as ExchangeNetInfo;
                ExchangeInfo exX = exI.ExchangeInfo;
                if (exX == null)
                {
                    for (int i = 0; i < exchanges.Items.Count; i++)
                    {
                        if ((exchanges.Items[i] as ExchangeNetInfo).ExchangeInfo == datas.LocalExchange)
                        {
                            exchanges.SelectedIndex = i;
                            break;
                        }
                    }
                    // Buttons: 0 = open, 1 = cancel, and 1 is the default. So only an explicit
                    // open launches the other client.
                    int answer = MessageBox.Show(this, "确定打开\"" + exI.DisplayName + "\"客户端？", "询问", MessageBoxIcon.Question, new string[] { "打开(&O)", "取消(&C)" }, 1, false);
                    if (answer == 0) exI.Open();
                }
                else
                {
                    // The title and LocalExchange are switched only on a real change, so choosing
                    // the current exchange again does nothing.
                    if (datas.LocalExchange != exX)
                    {
                        base.Text = exI.DisplayName + this.version;
                        datas.LocalExchange = exX;
                    }
                }
            };
            AddTopWindowBarItem(exchanges);

            // Toggles the top quotation panel. The first click builds it (CreateQuotationControl
            // also shows it). Later clicks hide or show it. Background image 2 marks the shown
            // state and image 1 the hidden state.
            toolQuotation = new ToolStripButton()
            {
                Text = "行情",
                DisplayStyle = ToolStripItemDisplayStyle.Text,
                Alignment = ToolStripItemAlignment.Right,
                BackgroundImageLayout = ImageLayout.Stretch,
                BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage1].GetImage()
            };
            toolQuotation.Click += (s, e) =>
            {
                if (quotationControls == null)
                {
                    CreateQuotationControl();
                    toolQuotation.BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage2].GetImage();
                }
                else
                {
                    if (quotationControls.Visible)
                    {
                        quotationControls.Hide();
                        toolQuotation.BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage1].GetImage();
                    }
                    else
                    {
                        quotationControls.Show();
                        toolQuotation.BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage2].GetImage();
                    }
                }

                // While the arbitrage controls are visible, they move down by the panel height
                // when the panel shows. ArbitrageY is their original Y, recorded in
                // CheckArbitrage. Example: ArbitrageY 29 and a 120-pixel panel give Top 149;
                // hiding the panel puts them back at 29.
                if (btnArbitrage.Visible)
                {
                    bool isShow = quotationControls.Visible;
                    if (isShow)
                    {
                        int tt = quotationControls.Size.Height + ArbitrageY;
                        btnArbitrage.Top = tt;
                        cmbArbitrage.Top = tt;
                    }
                    else
                    {
                        btnArbitrage.Top = ArbitrageY;
                        cmbArbitrage.Top = ArbitrageY;
                    }
                }
            };
            AddTopWindowBarItem(toolQuotation);

            // Toggles TopMost on the containing form. The background image follows the same 1 =
            // off, 2 = on convention as the quotation button.
            toolTopMost = new ToolStripButton()
            {
                Text = "置顶",
                DisplayStyle = ToolStripItemDisplayStyle.Text,
                Alignment = ToolStripItemAlignment.Right,
                BackgroundImageLayout = ImageLayout.Stretch,
                BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage1].GetImage()
            };
            toolTopMost.Click += (s, e) =>
            {
                if (FindForm() != null)
                {
                    if (FindForm().TopMost)
                    {
                        FindForm().TopMost = false;
                        toolTopMost.BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage1].GetImage();
                    }
                    else
                    {
                        toolTopMost.BackgroundImage = imgs[PRINETOR.ImageNames.MainWindowBarQoutationBackgroundImage2].GetImage();
                        FindForm().TopMost = true;
                    }
                }
            };
            
            AddTopWindowBarItem(toolTopMost);

            // Only the first WindowTopBar found is handled. Each of its left-aligned items
            // releases mouse capture and sends the press to this form's handle, so pressing and
            // dragging those items acts on the window rather than on the item.
            foreach (Control c in Controls)
            {
                if (c is JALRITIA.DORVITEC.Controls.WindowTopBar)
                {
                    JALRITIA.DORVITEC.Controls.WindowTopBar topBar = c as JALRITIA.DORVITEC.Controls.WindowTopBar;
                    foreach (ToolStripItem item in topBar.Items)
                    {
                        if (item.Alignment == ToolStripItemAlignment.Left)
                        {
                            item.MouseDown += (s, e) =>
                            {
                                topBar.Capture = false;
                                JALRITIA.DORVITEC.Controls.Win32.SendMessage(Handle, 0xA1, 2, 0);
                            };
                        }
                    }
                    break;
                }
            }

            // Every status-bar child except the bulletin count and image gets the same press
            // handler. Those two are skipped so their own clicks still work.
            foreach (Control c in statusBar.Controls)
            {
                if (c.Name.Equals("bulletinCount") || c.Name.Equals("bulletinImage"))
                {

                }
                else
                    c.MouseDown += (s, e) =>
                {
                    (s as Control).Capture = false;
                    JALRITIA.DORVITEC.Controls.Win32.SendMessage(Handle, 0xA1, 2, 0);
                };
            }
            // Hides the arbitrage button and combo. They appear only if CheckArbitrage's callback
            // reports true after the gateway has loaded.
            InitArbitrageControl();

            #region T5改造
            // The T5 position-summary page shows its spot button. The net and classic position
            // pages hide their delivery buttons.
            foreach (Control a in positionTabPageT5.Controls)
                if (a is PositionPageT5)
                    (a as PositionPageT5).SpotButtonVisble = true;

            foreach (Control a in positionNetTabPageT5.Controls)
                if (a is PositionNetPageT5)
                    (a as PositionNetPageT5).DeliveryButtonVisble = false;

            foreach (Control a in positionTabPage.Controls)
                if (a is PositionPage)
                    (a as PositionPage).DeliveryButtonVisble = false;

            // Production trade mode selects the T5 page set. Any other mode keeps the classic
            // pages. InitT5 also removes the other set's pages.
            if (TradeMode.Production == Datas.TradeConfig.TradeMode) InitT5(true);
            else InitT5(false);

            // After InitControls, T5 mode leaves [orderToolsPageT5, fastOrderPageT5] in rightTools
            // and classic mode leaves [orderToolsPage, fastOrderPage]. So the last tab, the
            // fast-order page, is selected in both modes.
            if (rightTools.SelectedIndex != rightTools.TabPages.Count - 1) rightTools.SelectedIndex = rightTools.TabPages.Count - 1;

            // The single-contract panel is shown first. SetContractQuotation switches to the list
            // once gateway data has loaded.
            contractQuotation.Visible = true;
            contractQuotation.Dock = DockStyle.Fill;
            
            contractQuotationList.Visible = false;
            contractQuotationList.Dock = DockStyle.Fill;
            
            // In T5 mode this leaves fastOrderPageT5 as the only right tab. In classic mode the
            // page was already removed by InitControls.
            if (rightTools.TabPages.Contains(orderToolsPageT5)) rightTools.TabPages.Remove(orderToolsPageT5);

            contractQuotation.DelistingClicked += ContractQuotation_DelistingClicked;
            #endregion



            #region 改造
            // A refresh request from the list starts a QuotationOrderQuery. The response arrives
            // in Datas_EventQuotationOrderQueryResponse, which fills the list's order details.
            contractQuotationList.RefreshRequested += ContractQuotationList_RefreshRequested;
            datas.EventQuotationOrderQueryResponse += Datas_EventQuotationOrderQueryResponse;

            // Removes the spot-auto settings tab from the settings page's inner tab control. The
            // loop checks each child, so it does not depend on the control's name.
            foreach (Control a in settingTabPage.Controls)
            {
                if (a.Controls.Contains(tabPage1)) a.Controls.Remove(tabPage1);
            }
            #endregion

            // Calls the Enabled setter below, which also hides the three top-bar items until the
            // init dialog closes.
            Enabled = false;
        }

        /// <summary>
        /// Converts a gateway order row into the quotation library's order type, field by field.
        /// The order list control takes only that type.
        /// </summary>
        private Quotation.QuotationOrderInfo Copy(Data.QuotationOrderInfo order)
        {
            return new Quotation.QuotationOrderInfo()
            {
                OrderId = order.OrderId,
                ExchangeId = order.ExchangeId,
                ContractId = order.ContractId,
                ClientId = order.ClientId,
                BuyDirection = order.BuyDirection,
                DepositWay = order.DepositWay,
                OrderPrice = order.OrderPrice,
                LeftQtt = order.LeftQtt,
                OrderTime = order.OrderTime,
                DeliveryPlace = order.DeliveryPlace,
            };
        }
        /// <summary>
        /// Null entries are skipped. An empty or missing result is passed on as null, not as an
        /// empty array, so the list clears its details in both cases.
        /// </summary>
        private void Datas_EventQuotationOrderQueryResponse(object sender, DataEventArgs<Data.QuotationOrderInfo[]> e)
        {
            List<Quotation.QuotationOrderInfo> orderList = new List<Quotation.QuotationOrderInfo>();

            if (e.Data != null && e.Data.Length > 0)
            {
                for (int i = 0; i < e.Data.Length; i++)
                {
                    if (e.Data[i] == null) continue;

                    orderList.Add(Copy(e.Data[i]));
                }
            }

            contractQuotationList.RefreshOrderDetails(orderList.Count > 0 ? orderList.ToArray() : null);


        }

        /// <summary>
        /// A query is sent only while the list is visible and both ids are non-empty. The contract
        /// is resolved first and then its goods, and the method stops quietly if either is unknown.
        /// The query covers the whole goods, starts at index 0, and asks for as many rows as the
        /// list shows, filtered by the exchange and the operator id.
        /// </summary>
        private void ContractQuotationList_RefreshRequested(object sender, JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<JALRITIA.DORVITEC.Trade.Quotation.QuotationInfo> e)
        {
            if (e.Data != null && !string.IsNullOrEmpty(e.Data.ExchangeId) && !string.IsNullOrEmpty(e.Data.ContractId) && datas != null)
            {
                if (contractQuotationList.Visible)
                {


                    ContractInfo cs = datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
                    if (cs == null) return;

                    Data.GoodsInfo goodsInfo = datas.GoodsItems[cs.GoodsId];
                    if (goodsInfo == null) return;

                    datas.QuotationOrderQuery(
                        goodsInfo.GoodsId,
                        string.Empty,
                        null,
                        null,
                        0,
                        contractQuotationList.RowCount,
                        e.Data.ExchangeId,
                        datas.OperatorId.ToString()
                        );
                }
            }
        }

        /// <summary>
        /// Shortcuts are built before pages are removed. Both steps use the same mode, so every
        /// shortcut points at a page from the kept set.
        /// </summary>
        void InitT5(bool isT5)
        {
            InitShortcutses(isT5);
            InitControls(isT5);
        }

        /// <summary>
        /// Both branches take captions from the T5 pages' Text. In T5 mode F8 takes its caption
        /// from advanceOrderTabPage but opens positionSpotTabPageT5. The two net pages have no
        /// shortcut but are given the same background as the shortcut pages.
        /// </summary>
        void InitShortcutses(bool isT5)
        {
            if (isT5)
            {

                shortcutses = new Shortcutses();
                shortcutses[Keys.F1] = new Shortcuts(orderDealTabPageT5.Text, Keys.F1, orderDealTabPageT5);
                shortcutses[Keys.F2] = new Shortcuts(cancelTabPageT5.Text, Keys.F2, cancelTabPageT5);
                shortcutses[Keys.F3] = new Shortcuts(ordersTabPageT5.Text, Keys.F3, ordersTabPageT5);
                shortcutses[Keys.F4] = new Shortcuts(dealsTabPageT5.Text, Keys.F4, dealsTabPageT5);
                shortcutses[Keys.F5] = new Shortcuts(accountTabPageT5.Text, Keys.F5, accountTabPageT5);
                shortcutses[Keys.F6] = new Shortcuts(positionTabPageT5.Text, Keys.F6, positionTabPageT5);
                shortcutses[Keys.F7] = new Shortcuts(positionDetailTabPageT5.Text, Keys.F7, positionDetailTabPageT5);
                shortcutses[Keys.F8] = new Shortcuts(advanceOrderTabPage.Text, Keys.F8, positionSpotTabPageT5);
                shortcutses[Keys.F9] = new Shortcuts(billTabPage.Text, Keys.F9, billTabPage);
                shortcutses[Keys.F10] = new Shortcuts(settingTabPage.Text, Keys.F10, settingTabPage);
                shortcutses.ForEach(s =>
                {
                    s.TabPage.BackgroundImage = this.BackgroundImage;
                });
                positionNetTabPageT5.BackgroundImage = this.BackgroundImage;
                positionDetailNetTabPageT5.BackgroundImage = this.BackgroundImage;
            }
            else
            {
                shortcutses = new Shortcutses();
                shortcutses[Keys.F1] = new Shortcuts(orderDealTabPageT5.Text, Keys.F1, orderDealTabPage);
                shortcutses[Keys.F2] = new Shortcuts(cancelTabPageT5.Text, Keys.F2, cancelTabPage);
                shortcutses[Keys.F3] = new Shortcuts(ordersTabPageT5.Text, Keys.F3, ordersTabPage);
                shortcutses[Keys.F4] = new Shortcuts(dealsTabPageT5.Text, Keys.F4, dealsTabPage);
                shortcutses[Keys.F5] = new Shortcuts(accountTabPageT5.Text, Keys.F5, accountTabPage);
                shortcutses[Keys.F6] = new Shortcuts(positionTabPageT5.Text, Keys.F6, positionTabPage);
                shortcutses[Keys.F7] = new Shortcuts(positionDetailTabPageT5.Text, Keys.F7, positionDetailTabPage);
                shortcutses[Keys.F8] = new Shortcuts(advanceOrderTabPage.Text, Keys.F8, advanceOrderTabPage);
                shortcutses[Keys.F9] = new Shortcuts(billTabPage.Text, Keys.F9, billTabPage);
                shortcutses[Keys.F10] = new Shortcuts(settingTabPage.Text, Keys.F10, settingTabPage);
                shortcutses.ForEach(s =>
                {
                    s.TabPage.BackgroundImage = this.BackgroundImage;
                });
            }
        }

        /// <summary>
        /// Removes the other mode's pages. In T5 mode the classic left and right pages and the
        /// settings tab holding contractInfoPage go, and the position pages are laid out with the
        /// summary pages shown and the net pages hidden. In classic mode every T5 page goes.
        /// </summary>
        void InitControls(bool isT5)
        {
            if (isT5)
            {
                if (leftTools.TabPages.Contains(orderDealTabPage)) leftTools.TabPages.Remove(orderDealTabPage);
                if (leftTools.TabPages.Contains(cancelTabPage)) leftTools.TabPages.Remove(cancelTabPage);
                if (leftTools.TabPages.Contains(ordersTabPage)) leftTools.TabPages.Remove(ordersTabPage);
                if (leftTools.TabPages.Contains(dealsTabPage)) leftTools.TabPages.Remove(dealsTabPage);
                if (leftTools.TabPages.Contains(accountTabPage)) leftTools.TabPages.Remove(accountTabPage);
                if (leftTools.TabPages.Contains(positionTabPage)) leftTools.TabPages.Remove(positionTabPage);
                if (leftTools.TabPages.Contains(positionDetailTabPage)) leftTools.TabPages.Remove(positionDetailTabPage);
                if (leftTools.TabPages.Contains(advanceOrderTabPage)) leftTools.TabPages.Remove(advanceOrderTabPage);

                // Stops after the first tab holding contractInfoPage, right after removing it from
                // the collection being looped over.
                foreach (TabPage tp in tabControl.TabPages)
                {
                    if (tp.Controls.Contains(contractInfoPage))
                    {
                        tabControl.TabPages.Remove(tp);
                        break;
                    }
                }
                ShowPositon(true);
                ShowPositonNet(false);

                if (rightTools.TabPages.Contains(orderToolsPage)) rightTools.TabPages.Remove(orderToolsPage);
                if (rightTools.TabPages.Contains(fastOrderPage)) rightTools.TabPages.Remove(fastOrderPage);

            }
            else
            {
                if (leftTools.TabPages.Contains(orderDealTabPageT5)) leftTools.TabPages.Remove(orderDealTabPageT5);
                if (leftTools.TabPages.Contains(cancelTabPageT5)) leftTools.TabPages.Remove(cancelTabPageT5);
                if (leftTools.TabPages.Contains(ordersTabPageT5)) leftTools.TabPages.Remove(ordersTabPageT5);
                if (leftTools.TabPages.Contains(dealsTabPageT5)) leftTools.TabPages.Remove(dealsTabPageT5);
                if (leftTools.TabPages.Contains(accountTabPageT5)) leftTools.TabPages.Remove(accountTabPageT5);
                if (leftTools.TabPages.Contains(positionNetTabPageT5)) leftTools.TabPages.Remove(positionNetTabPageT5);
                if (leftTools.TabPages.Contains(positionDetailNetTabPageT5)) leftTools.TabPages.Remove(positionDetailNetTabPageT5);
                if (leftTools.TabPages.Contains(positionSpotTabPageT5)) leftTools.TabPages.Remove(positionSpotTabPageT5);
                if (leftTools.TabPages.Contains(positionTabPageT5)) leftTools.TabPages.Remove(positionTabPageT5);
                if (leftTools.TabPages.Contains(positionDetailTabPageT5)) leftTools.TabPages.Remove(positionDetailTabPageT5);

                if (rightTools.TabPages.Contains(orderToolsPageT5)) rightTools.TabPages.Remove(orderToolsPageT5);
                if (rightTools.TabPages.Contains(fastOrderPageT5)) rightTools.TabPages.Remove(fastOrderPageT5);
            }
        }

        /// <summary>
        /// Works only in Production mode. The summary page is inserted right after the account page
        /// and the detail page right after it. Example: account at 4 gives summary at 5 and detail
        /// at 6. If the summary is already there, the detail still goes at account + 2. A missing
        /// account page gives IndexOf -1, so insertion starts at 0.
        /// </summary>
        void ShowPositon(bool isShow)
        {
            if (TradeMode.Production == Datas.TradeConfig.TradeMode)
                if (isShow)
                {
                    int i = leftTools.TabPages.IndexOf(accountTabPageT5) + 1;

                    if (!leftTools.TabPages.Contains(positionTabPageT5))
                    {
                        leftTools.TabPages.Insert(i, positionTabPageT5);
                    }
                    if (!leftTools.TabPages.Contains(positionDetailTabPageT5))
                    {
                        i++;
                        leftTools.TabPages.Insert(i, positionDetailTabPageT5);
                    }
                }
                else
                {
                    if (leftTools.TabPages.Contains(positionTabPageT5)) leftTools.TabPages.Remove(positionTabPageT5);
                    if (leftTools.TabPages.Contains(positionDetailTabPageT5)) leftTools.TabPages.Remove(positionDetailTabPageT5);
                }
        }

        /// <summary>
        /// The net page goes after the detail page when that page is present, otherwise right after
        /// the account page, and the net detail page follows it. Example: account 4, summary 5,
        /// detail 6 gives net 7 and net detail 8.
        /// </summary>
        void ShowPositonNet(bool isShow)
        {
            if (TradeMode.Production == Datas.TradeConfig.TradeMode)
                if (isShow)
                {
                    int i = leftTools.TabPages.IndexOf(accountTabPageT5) + 1;

                    if (!leftTools.TabPages.Contains(positionNetTabPageT5))
                    {
                        if (leftTools.TabPages.Contains(positionDetailTabPageT5)) i = leftTools.TabPages.IndexOf(positionDetailTabPageT5) + 1;
                        leftTools.TabPages.Insert(i, positionNetTabPageT5);
                    }
                    if (!leftTools.TabPages.Contains(positionDetailNetTabPageT5))
                    {
                        i++;
                        leftTools.TabPages.Insert(i, positionDetailNetTabPageT5);
                    }
                }
                else
                {
                    if (leftTools.TabPages.Contains(positionNetTabPageT5)) leftTools.TabPages.Remove(positionNetTabPageT5);
                    if (leftTools.TabPages.Contains(positionDetailNetTabPageT5)) leftTools.TabPages.Remove(positionDetailNetTabPageT5);
                }
        }

        /// <summary>
        /// The settings page may raise this from another thread. Invoke runs ShowPositon on the UI
        /// thread and blocks the caller until it finishes.
        /// </summary>
        void UserSetPage_IsShowPositionChanged(object sender, DataEventArgs<bool> e)
        {
            if (InvokeRequired) Invoke(new Action<bool>((b) => { ShowPositon(e.Data); }), e.Data);
            else ShowPositon(e.Data);
        }

        void UserSetPage_IsShowPositionNetChanged(object sender, JALRITIA.DataEventArgs<bool> e)
        {
            if (InvokeRequired) Invoke(new Action<bool>((b) => { ShowPositonNet(e.Data); }), e.Data);
            else ShowPositonNet(e.Data);
        }


        /// <summary>
        /// Plays the deal sound, formats a report and saves it as a Deal bulletin. It is not added
        /// to the status bar, unlike cancel reports. The contract's decimal places and unit name
        /// format the price. An Open offset chooses the open template; any other offset chooses the
        /// close template, which also carries the balance.
        /// </summary>
        private void DealItems_Dealed(object sender, DataEventArgs<DealInfo> e)
        {
            SoundData sd = SoundData.Get(datas.UserId);
            sd.DealBulletinSound.Play();
            ContractInfo ci = datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
            // Order-type text comes from the T5 type class in Production mode and from the classic
            // class otherwise, built from offset, deal type and operate type.
            String oType = TradeMode.Production == Datas.TradeConfig.TradeMode ? new Controls.OrderTypesT5(e.Data.OffsetFlag, e.Data.DealType, e.Data.OperateType).Text : new Controls.OrderTypes(e.Data.OffsetFlag, e.Data.DealType, e.Data.OperateType).Text;
            String bullBody = e.Data.OffsetFlag == OffsetFlag.Open
                ? String.Format(dealOpenBulliten, e.Data.ContractId, e.Data.OrderId, StringUtils.AsPrice(e.Data.DealPrice, ci.PriceDecimalPlaces), e.Data.BuyDirection ? "买入" : "卖出", oType, e.Data.DealQtt, StringUtils.AsMoney(e.Data.Poundage), ci.PriceUnitName)
                : String.Format(dealCloseBulliten, e.Data.ContractId, e.Data.OrderId, StringUtils.AsPrice(e.Data.DealPrice, ci.PriceDecimalPlaces), e.Data.BuyDirection ? "买入" : "卖出", oType, e.Data.DealQtt, StringUtils.AsMoney(e.Data.Poundage), ci.PriceUnitName, StringUtils.AsMoney(e.Data.Balance), ci.PriceUnitName);
            BulletinInfo bulletinInfo = new BulletinInfo(BulletinType.Deal, e.Data.ExchangeId, e.Data.ContractId, "成交回报", bullBody, e.Data.DealTime, true, false);
            BulletinData.Save(datas.UserId, bulletinInfo);
        }

        /// <summary>
        /// Forced cancels use the forced template. The text goes both to the status bar and to the
        /// saved Order bulletin, stamped with the order's cancel time, which must have a value
        /// here.
        /// </summary>
        private void OrderItems_OrderCancelBulletin(object sender, DataEventArgs<OrderInfo> e)
        {
            SoundData sd = SoundData.Get(datas.UserId);
            sd.CancelBulletinSound.Play();
            String content = String.Format(e.Data.ForceCancel ? forceCancelBulletin : cancelBulletin, e.Data.ContractId, e.Data.OrderId, e.Data.LeftQtt);
            statusBar.AddBulletin(content, false);
            BulletinInfo bulletinInfo = new BulletinInfo(BulletinType.Order, e.Data.ExchangeId, e.Data.ContractId, "撤单回报", content, e.Data.CancelTime.Value, true, false);
            BulletinData.Save(datas.UserId, bulletinInfo);
        }

        /// <summary>
        /// Plays the market sound. Dialog-style bulletins are saved with CR/LF removed and then
        /// shown as HTML in a modal window on the UI thread. All other styles go to the status bar
        /// and are saved with both flags false.
        /// </summary>
        private void OnExchangeBulletined(object sender, DataEventArgs<ExchangeBulletin> e)
        {
            SoundData sd = SoundData.Get(datas.UserId);
            sd.MarketBulletinSound.Play();
            if (e.Data.DisplayStyle == BulletinDisplayStyle.Dialog)
            {
                String bodyStr = e.Data.Context.Replace("\r", "").Replace("\n", "");
                BulletinInfo bulletinInfo = new BulletinInfo(BulletinType.System, null, null, e.Data.Title, bodyStr, e.Data.EffectiveTime, true, true);
                BulletinData.Save(datas.UserId, bulletinInfo);

                // The form size is set from this window first, and then Height and Width override
                // it. The dialog ends at 500 × 400, with the browser filling the area below the
                // top bar with 1-pixel margins.
                this.BeginInvoke(new Action<ExchangeBulletin>((b) =>
                {
                    Form form = new Form();
                    form.Text = b.Title;
                    form.Size = new Size(Width, Height);
                    form.Icon = FindForm().Icon;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.MinimizeBox = false;
                    form.MaximizeBox = false;
                    form.Height = 400;
                    form.Width = 500;
                    form.BackgroundImage = BackgroundImage;
                    form.BackgroundImageLayout = BackgroundImageLayout;
                    form.TopWindowBackgroundImage = TopWindowBackgroundImage;
                    form.TopWindowBackgroundImageLayout = TopWindowBackgroundImageLayout;
                    System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
                    browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    browser.Size = new Size(form.Width - 2, form.Height - form.TopWindowBarHeight - 1);
                    browser.Location = new Point(1, form.TopWindowBarHeight);
                    browser.DocumentText = b.Context;
                    form.Controls.Add(browser);
                    form.ShowDialog(this);
                }), e.Data);
            }
            else
            {
                statusBar.AddBulletin(e.Data.Context, true);

                BulletinInfo bulletinInfo = new BulletinInfo(BulletinType.System, null, null, e.Data.Title, e.Data.Context, e.Data.EffectiveTime, false, false);
                BulletinData.Save(datas.UserId, bulletinInfo);
            }
        }
        /// <summary>
        /// Gateway reconnect countdown. It reuses the open init dialog or creates one, and writes
        /// the seconds left into the gateway line without a progress value.
        /// </summary>
        private void datas_TimeToReConnect(object sender, DataEventArgs<int> e)
        {
            ShowInitForm();
            initForm.GatewayText(null, null, "[交易接入] " + e.Data.ToString() + "秒后自动重连");
        }

        /// <summary>
        /// Same as the gateway countdown, but for the quotation line of the init dialog.
        /// </summary>
        private void quotation_TimeToReConnect(object sender, JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<int> e)
        {
            ShowInitForm();
            initForm.QuotationText("[行情接入] " + e.Data.ToString() + "秒后自动重连");
        }

        /// <summary>
        /// Converts a stored gateway quote into the quotation library's type. Buy and Sell are
        /// assigned as references, so the result shares the book arrays with the stored quote.
        /// </summary>
        private Quotation.QuotationInfo Copy(QuotationInfo info)
        {
            return new Quotation.QuotationInfo()
            {
                Sequence = info.Sequence,
                DateTime = info.DateTime,
                ContractId = info.ContractId,
                ExchangeId = info.ExchangeId,
                Open = info.Open,
                High = info.High,
                Low = info.Low,
                New = info.New,
                LastClose = info.LastClose,
                Average = info.Average,
                Volume = info.Volume,
                Amount = info.Amount,
                Position = info.Position,
                Qtt = info.Qtt,
                DownLimit = info.DownLimit,
                UpLimit = info.UpLimit,
                BalancePrice = info.BalancePrice,
                ContractName = info.ContractName,
                BasePrice = info.BasePrice,
                LastPosition = info.LastPosition,
                Buy = info.Buy,
                Sell = info.Sell,
                PriceDecimalPlaces = info.PriceDecimalPlaces
            };
        }


        /// <summary>
        /// Converts a pushed quote into the gateway type for storage. Clone copies only the outer
        /// Buy/Sell arrays; the inner [price, quantity] rows are still shared with the source.
        /// </summary>
        private QuotationInfo Copy(Quotation.QuotationInfo info)
        {
            return new QuotationInfo(info.Sequence, info.DateTime, info.DateTimeTicks, info.ContractId, info.ExchangeId, info.Open, info.High, info.Low, info.New, info.LastClose, info.Average, info.Volume, info.Amount, info.Position, info.Qtt, info.DownLimit, info.UpLimit, info.BalancePrice, info.ContractName, info.BasePrice, info.LastPosition, info.Buy.Clone() as long[][], info.Sell.Clone() as long[][]) { PriceDecimalPlaces = info.PriceDecimalPlaces };
        }

        /// <summary>
        /// Sends itself to the UI thread when needed. isAutoSpot is always false here, so
        /// contractQuotation is hidden, contractQuotationList is shown, and the auto-spot flag on
        /// the panel is cleared.
        /// </summary>
        private void SetContractQuotation()
        {
            if (InvokeRequired) Invoke(new MethodInvoker(() => { SetContractQuotation(); }));
            else
            {
                bool isAutoSpot = datas.MemberInfo.IsAutoSpot; isAutoSpot = false;//屏蔽现货自动设置价格功能
                contractQuotation.IsAutoSpot = isAutoSpot;
                contractQuotation.Visible = isAutoSpot;
                contractQuotationList.Visible = !isAutoSpot;
            }

        }
        #region 改造.
        /// <summary>
        /// Fills the single-contract panel from the quotes stored in Datas. A null selection shows
        /// the placeholder.
        /// </summary>
        private void OnContractSelected(object sender, DataEventArgs<ContractInfo> e)
        {
            if (e.Data == null)
            {
                contractQuotation.QuotationInfo = emptyQuotationInfo;
            }
            else
            {
                // A contract with no quote yet shows the empty quotation.
                var quotation = datas.QuotaionItems[e.Data.ExchangeId, e.Data.ContractId];
                contractQuotation.QuotationInfo = quotation == null ? emptyQuotationInfo : Copy(quotation);
            }
        }

        /// <summary>
        /// A goods plus a contract, or a member with IsAutoSpot, shows the single-contract panel;
        /// anything else shows the list. With only a goods, the list shows the stored quote of that
        /// goods' most-held contract (dicGoodsQuoContracts), if one is mapped. Every other case,
        /// including a contract without a goods, clears the list and its orders.
        /// </summary>
        private void OnGoodsContractSelected(object sender, JALRITIA.DataEventArgs<Data.GoodsInfo, ContractInfo> e)
        {
            bool isAuto = e.Data1 != null && e.Data2 != null;
            if (datas.MemberInfo.IsAutoSpot) isAuto = true;

            contractQuotation.Visible = isAuto;
            contractQuotationList.Visible = !isAuto;

            if (e.Data1 != null && e.Data2 == null)
            {
                if (dicGoodsQuoContracts.ContainsKey(e.Data1.GoodsId))
                {
                    Quotation.ContractInfo info = dicGoodsQuoContracts[e.Data1.GoodsId];
                    // The quote is taken from Datas, not from the map, so the list starts with the
                    // latest stored values for that contract.
                    contractQuotationList.QuotationInfo = Copy(datas.QuotaionItems[info.ExchangeId, info.ContractId]);
                }
            }
            else
            {
                contractQuotationList.QuotationInfo = emptyQuotationInfo;
                contractQuotationList.RefreshOrderDetails(null);
            }
        }

        /// <summary>
        /// A null row clears the list and its order details. Otherwise the list shows the stored
        /// quote of the clicked contract.
        /// </summary>
        private void ControlEvents_QuotationRowClicked(object sender, DataEventArgs<ContractInfo> e)
        {
            if (e.Data == null)
            {
                contractQuotationList.QuotationInfo = emptyQuotationInfo;
                contractQuotationList.RefreshOrderDetails(null);
            }
            else
            {
                contractQuotationList.QuotationInfo = Copy(datas.QuotaionItems[e.Data.ExchangeId, e.Data.ContractId]);
            }
        }

        /// <summary>
        /// The contract's decimal places are written onto the incoming quote before anything else,
        /// so both the stored clone and the displayed quote carry them. A clone goes into Datas,
        /// and the original object is given to any panel whose current quote has the same exchange
        /// and contract ids.
        /// </summary>
        private void quotation_QuotationChanged(object sender, JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<JALRITIA.DORVITEC.Trade.Quotation.QuotationInfo> e)
        {
            ContractInfo cInfo = datas.ContractItems[e.Data.ExchangeId, e.Data.ContractId];
            if (cInfo != null)
                e.Data.PriceDecimalPlaces = cInfo.PriceDecimalPlaces;

            datas.AddQuotation(Copy(e.Data));
            Quotation.QuotationInfo info = contractQuotation.QuotationInfo;
            if (info != null && info.ExchangeId.Equals(e.Data.ExchangeId) && info.ContractId.Equals(e.Data.ContractId)) contractQuotation.QuotationInfo = e.Data;
            info = contractQuotationList.QuotationInfo;
            if (info != null && info.ExchangeId.Equals(e.Data.ExchangeId) && info.ContractId.Equals(e.Data.ContractId)) contractQuotationList.QuotationInfo = e.Data;
        }
        #endregion
        /// <summary>
        /// The gateway prefix is removed from the shared message text and the quotation prefix is
        /// added. Connected closes the quotation part of the init dialog.
        /// </summary>
        private void quotation_StateChanged(object sender, JALRITIA.DORVITEC.Trade.Quotation.DataEventArgs<JALRITIA.DORVITEC.Trade.Quotation.QuotationState> e)
        {
            ShowInitForm();
            initForm.QuotationText("[行情接入] " + ConstantsTransfer.GetBoxMessage(e.Data).Replace("[交易接入]", ""));
            if (e.Data == QuotationState.Connected) initForm.QuotationOver();
        }

        /// <summary>
        /// Hides the three top-bar items together with disabling the form. The property is declared
        /// with new, not override, so only calls through a MainForm-typed reference run this
        /// setter.
        /// </summary>
        public new Boolean Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                exchanges.Visible = value;
                toolQuotation.Visible = value;
                toolTopMost.Visible = value;
            }
        }

        /// <summary>
        /// True when the user picks log out (button 1) when closing, or when the init dialog aborts
        /// with a log-in-again result. It can only be set inside this class.
        /// </summary>
        public bool ReLogin { get; private set; }

        /// <summary>
        /// Logged on the raising thread. The error box is shown on the UI thread through
        /// BeginInvoke, so the raising thread does not wait for the user.
        /// </summary>
        private void datas_GateWayException(object sender, DataEventArgs<Exception> e)
        {
            this.logger.Error(e.Data.Message, e.Data);
            this.BeginInvoke(new Action<Exception>((ex) =>
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxIcon.Error, new string[] { "确定" });
            }), e.Data);
        }

        /// <summary>
        /// The restore runs synchronously on the UI thread before the message goes to the init
        /// dialog. A ConnectError also closes the gateway part of that dialog.
        /// </summary>
        private void datas_GatewayBoxMessaged(BoxMessage obj)
        {
            Invoke(new MethodInvoker(() =>
            {
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            }));
            ShowGatewayInitForm(null, null, ConstantsTransfer.GetBoxMessage(obj));
            if (obj == BoxMessage.ConnectError) initForm.GatewayOver();
        }

        /// <summary>
        /// Under the lock it stops parsing-progress updates, marks the gateway as loaded and closes
        /// the gateway part of the init dialog. A member with no client ids gets a warning, and the
        /// window closes without the exit question. Otherwise a password reminder may run, then
        /// arbitrage is checked and the goods/contract maps and quote panels are set up.
        /// </summary>
        private void OnGatewayInited(object sender, EventArgs e)
        {
            lock (InitFormLocker)
            {
                datas.DataParsing -= OnGatewayDataParsing;
                gatewayInited = true;
                ActiveInit();
                initForm.GatewayOver();
            }
            #region T5修改


            if (datas.MemberInfo.ClientIds.Length == 0)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(this, "会员没有可交易的市场，不可交易。 请与交易网联系。", "警告", MessageBoxIcon.Warning, new string[] { "确定" });
                    hideClose = true;
                    Close();
                }));
                return;
            }

            #endregion


            // The reminder dialog runs through Invoke, which blocks until ShowDialog returns. By
            // then `changed` reflects whether the success handler ran, and only a successful
            // change records the reminder.
            if (PasswordRemindData.NeedRemind(datas.UserId))
            {
                bool changed = false;

                PasswordPage passwordPage = new PasswordPage()
                {
                    BackColor = Color.Transparent
                };
                passwordPage.PasswordChangedSuccess += (ss, ee) =>
                {
                    changed = true;
                    passwordPage.FindForm().Close();
                };
                Form form = new Form()
                {
                    TopWindowBackgroundImage = TopWindowBackgroundImage,
                    Icon = Icon
                };
                form.BackgroundImage = BackgroundImage;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.CloseableBox = true;
                form.KeyPreview = false;
                form.WindowAnimateShowType = 0;
                form.ClientSize = new Size(passwordPage.Width, passwordPage.Height);
                form.Text = "提醒修改密码";
                form.Controls.Add(passwordPage);

                TradeControl.FireActive(form, this, datas, datas, events);
                this.Invoke(new MethodInvoker(() =>
                {
                    form.ShowDialog(this);
                }));
                if (changed) PasswordRemindData.WriteRemind(datas.UserId);
            }

            #region T5自定义部分
            // The two maps are refilled in place before the panels get them, so the panels and any
            // QuotationControl built later hold the same filled instances.
            CheckArbitrage();

            InitQuoContractGoods();
            contractQuotation.dicGoodsContracts = dicQuoContractGoodsInfo;
            contractQuotationList.dicGoodsContracts = dicQuoContractGoodsInfo;
            SetContractQuotation();

            dealsPageT5.SetSpotAuto(datas.MemberInfo.IsAutoSpot);
            orderDealPageT5.SetSpotAuto(datas.MemberInfo.IsAutoSpot);
            positionDetailPageT5.SetSpotAuto(datas.MemberInfo.IsAutoSpot);

            #endregion
        }
        /// <summary>
        /// Each load start attaches the parsing-progress handler, which OnGatewayInited detaches,
        /// and shows the init dialog with the load step's progress values.
        /// </summary>
        private void OnGatewayIniting(object sender, DataEventArgs<int, int, MessageType> e)
        {
            datas.DataParsing += OnGatewayDataParsing;
            gatewayInited = false;
            ShowGatewayInitForm(e.Data1, e.Data2, ConstantsTransfer.GetInit(e.Data1));
        }

        /// <summary>
        /// Progress is dropped while no init dialog exists.
        /// </summary>
        private void OnGatewayDataParsing(object sender, DataEventArgs<DataParsingParams> e)
        {
            lock (InitFormLocker)
            {
                if (initForm != null) initForm.GatewayDataParsing(e.Data.DataLength, e.Data.LengthReceived);
            }
        }

        /// <summary>
        /// True when the window closes by code (abort, no markets). OnFormClosing then skips the
        /// exit question.
        /// </summary>
        private bool hideClose = false;
        private void ShowGatewayInitForm(Int32? pv, Int32? pmax, String text)
        {
            ShowInitForm();
            initForm.GatewayText(pv, pmax, text);
        }

        /// <summary>
        /// Creates at most one init dialog, under the lock. It is shown modally through
        /// BeginInvoke, so callers on any thread return at once. While shown, the main window is
        /// disabled. When it closes, the window is enabled unless it was aborted, and the field is
        /// cleared. Loading restores a minimised main window and centres the dialog: main at
        /// (100,100), 720 × 380 and dialog 300 × 200 give (310,190).
        /// </summary>
        private void ShowInitForm()
        {
            lock (InitFormLocker)
            {
                if (initForm == null)
                {
                    initForm = new InitForm()
                    {
                        TopWindowBackgroundImage = TopWindowBackgroundImage,
                        Icon = Icon
                    };
                    initForm.BackgroundImage = BackgroundImage;
                    initForm.StartPosition = FormStartPosition.Manual;
                    initForm.ShowInTaskbar = false;
                    initForm.MinimizeBox = false;
                    initForm.MaximizeBox = false;
                    initForm.CloseableBox = false;
                    initForm.KeyPreview = false;
                    initForm.WindowAnimateShowType = 0;
                    initForm.TopMost = TopMost;
                    // The abort result decides ReLogin. Setting hideClose first makes the main
                    // window close without asking.
                    initForm.Abort += (s, e) =>
                    {
                        ReLogin = e.Data;
                        hideClose = true;
                        initForm.Close();
                        Close();
                    };
                    initForm.FormClosed += (s, e) =>
                    {
                        if (initForm != null && !initForm.IsAbort) Enabled = true;
                        initForm = null;
                    };
                    initForm.Shown += (s, e) =>
                    {
                        Enabled = false;
                    };
                    initForm.Loading += (s, e) =>
                    {
                        if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                        initForm.Location = new Point(Location.X + (Width - initForm.Width) / 2, Location.Y + (Height - initForm.Height) / 2);
                    };
                    if (Handle != IntPtr.Zero)
                    {
                        BeginInvoke(new MethodInvoker(() =>
                        {
                            try
                            {
                                initForm.ShowDialog(this);
                            }
                            catch (Exception ex)
                            {
                                this.logger.Error(ex.Message, ex);
                            }
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Runs over every stored quote. Each contract's goods is always recorded for the panels,
        /// but goods in GoodsHide are then skipped for banks other than BANK_PF. Per goods the
        /// contract with the largest Position is kept, and ties keep the first one seen. Example: A
        /// 50, B 80, C 80 picks B.
        /// </summary>
        private void InitQuoContractGoods()
        {
            dicQuoContractGoodsInfo.Clear();
            dicGoodsQuoContracts.Clear();
            Dictionary<string, long> _dicGoods = new Dictionary<string, long>();
            datas.QuotaionItems.Look(infos =>
            {
                foreach (QuotationInfo info in infos)
                {
                    string key = info.ExchangeId + "\0" + info.ContractId;
                    ContractInfo c = datas.ContractItems[info.ExchangeId, info.ContractId];
                    Data.GoodsInfo g = datas.GoodsItems[c.GoodsId];

                    dicQuoContractGoodsInfo[key] = new Quotation.GoodsInfo()
                    {
                        GoodsId = g.GoodsId,
                        GoodsName = g.GoodsName
                    };

                    string goodsId = dicQuoContractGoodsInfo[key].GoodsId;

                    if (datas.MemberInfo.BankId != Datas.BANK_PF && Datas.TradeConfig.GoodsHide.Contains(goodsId)) continue;

                    if (!_dicGoods.ContainsKey(goodsId))
                    {
                        dicGoodsQuoContracts[goodsId] = new Quotation.ContractInfo() { ExchangeId = info.ExchangeId, ContractId = info.ContractId };
                        _dicGoods[goodsId] = info.Position;
                    }
                    else
                    {
                        if (_dicGoods[goodsId] < info.Position)
                        {
                            dicGoodsQuoContracts[goodsId] = new Quotation.ContractInfo() { ExchangeId = info.ExchangeId, ContractId = info.ContractId };
                            _dicGoods[goodsId] = info.Position;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Unless hideClose is set, the user is asked: 0 exit, 1 log out (sets ReLogin), 2 cancel
        /// (the default, which keeps the window open). Only when the close goes ahead are the panel
        /// hidden, Datas disposed, the quotation client closed and the timer stopped.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!this.hideClose)
            {
                int answer = MessageBox.Show(this, "确定退出？", "询问", MessageBoxIcon.Question, new string[] { "退出(&O)", "注销(&R)", "取消(&C)" }, 2, false);
                ReLogin = answer == 1;
                e.Cancel = answer == 2;
            }

            if (!e.Cancel)
            {
                if (quotationControls != null) quotationControls.Hide();
                datas.Dispose();
                quotation.Close();
                mainTimer.Stop();
                mainTimer.Dispose();
            }
            base.OnFormClosing(e);
        }
        #region 改造
        /// <summary>
        /// Raised by the mainTimer handler on every 12th tick, which is once every 60 seconds at
        /// the 5-second interval, on the timer's thread.
        /// </summary>
        event MethodInvoker MainTimerElapsed;
        #endregion

        #region 改造



        /// <summary>
        /// Sets the font on the control and, recursively, on every child, so nested controls do not
        /// keep their own designer fonts.
        /// </summary>
        private static void ChangeFont(Control c, Font font)
        {
            c.Font = font;
            foreach (Control cc in c.Controls)
            {
                ChangeFont(cc, font);
            }
        }
        /// <summary>
        /// Null until the quotation button is first clicked. Both the toggle and
        /// splitContainer_Panel1_SizeChanged test it for null before use.
        /// </summary>
        QuotationControls quotationControls = null;
        /// <summary>
        /// Builds the top quotation panel and its inner QuotationControl. The control gets the
        /// broker flags and both goods/contract maps, and is tagged with the selected exchange
        /// entry's id and name. The panel's visibility handler resizes and moves this window. Other
        /// exchanges' quote sets are added once ExchangeNetInfo.Load reports them.
        /// </summary>
        private void CreateQuotationControl()
        {
            #region 生成报价控件

            // The broker flag of each contract's goods, keyed by exchange + "\0" + contract.
            // Contracts whose goods is unknown are left out.
            Dictionary<string, bool> dicBrokerContract = new Dictionary<string, bool>();
            datas.ContractItems.Look(cs =>
            {
                foreach (ContractInfo c in cs)
                {
                    Data.GoodsInfo goodsInfo = datas.GoodsItems[c.GoodsId];
                    if (goodsInfo != null)
                    {
                        dicBrokerContract[c.ExchangeId + "\0" + c.ContractId] = datas.GoodsItems[c.GoodsId].IsBelongBroker;
                    }
                }
            });



            quotationControls = new QuotationControls(Data.UserConfig.ImagesReader)
            {
                BackgroundImage = BackgroundImage,
                Dock = DockStyle.Top,
                MaximumSize = Screen.PrimaryScreen.WorkingArea.Size,
                Visible = false,
                Font = new Font("宋体", Font.Size + 2, Font.Style | FontStyle.Bold)
            };
            QuotationControl quotationControl = new QuotationControl(quotation, dicBrokerContract, dicQuoContractGoodsInfo, dicGoodsQuoContracts)
            {
                BackgroundImage = BackgroundImage,
                Text = string.Empty,
                MaximumSize = Screen.PrimaryScreen.WorkingArea.Size,
                Font = new Font("宋体", Font.Size + 2, Font.Style | FontStyle.Bold),
                ContractQuotationCollapsed = true,
                Dock = DockStyle.Fill,
                Visible = false,
                Tag = (exchanges.SelectedItem as ExchangeNetInfo).Id,
                ExchangeName = (exchanges.SelectedItem as ExchangeNetInfo).DisplayName
            };
            ChangeFont(quotationControl, quotationControl.Font);
            quotationControls.Load += (s, ee) =>
            {
                // On load the panel is placed directly above this window and made the same width.
                quotationControls.Location = new Point(base.Location.X, base.Location.Y - quotationControls.Height);
                quotationControls.Width = Width;
            };
            // On activation the contract list is rebuilt from Datas, leaving out hidden goods for
            // non-PF banks the same way as InitQuoContractGoods.
            quotationControl.Active += (s, ee) =>
            {
                List<ContractClassify> cs = new List<ContractClassify>();
                datas.ContractItems.Look(_cs =>
                {
                    foreach (ContractInfo c in _cs)
                    {
                        if (datas.MemberInfo.BankId != Datas.BANK_PF && Datas.TradeConfig.GoodsHide.Contains(c.GoodsId)) continue;
                        String goodsName = datas.GoodsItems[c.GoodsId].GoodsName;
                        cs.Add(new ContractClassify(c.ExchangeId, c.ContractId, c.ContractName, c.GoodsId, goodsName, c.PriceDecimalPlaces));
                    }
                });
                // Goods listed in QuoGoodsOrder sort by their position there, and all other goods
                // get 10000 and sort last. Example: order [X, Y] puts X contracts, then Y, then
                // the rest. List.Sort is not stable, so contracts with the same rank may change
                // order.
                cs.Sort((a, b) =>
                {
                    int n, m;
                    n = Datas.TradeConfig.QuoGoodsOrder.Contains(a.GoodsName) ? Datas.TradeConfig.QuoGoodsOrder.IndexOf(a.GoodsName) : 10000;
                    m = Datas.TradeConfig.QuoGoodsOrder.Contains(b.GoodsName) ? Datas.TradeConfig.QuoGoodsOrder.IndexOf(b.GoodsName) : 10000;
                    if (n == m) return 0; else if (n > m) return 1; else return -1;
                });
                quotationControl.SetContractClassifis(cs.ToArray());
            };

            quotationControls.KeyDown += (s, ee) =>
            {
                this.OnKeyDown(ee);
            };
            // Only when the user's linkage setting is on does a list selection switch the exchange
            // box and fire a row click, which updates contractQuotationList.
            quotationControl.ListSelectedItemChanged += (s, ee) =>
            {
                #region 改造
                if (UserSetData.GetUserSet(datas.UserId).IsQotationLinkage)
                {
                    Quotation.QuotationInfo info = ee.Data;
                    BeginInvoke(new Action<Quotation.QuotationInfo>((q) =>
                    {
                        exchanges.SelectedItem = datas.ExchangeItems[q.ExchangeId];
                        events.FireQuotationRowClicked(this, datas.ContractItems[q.ExchangeId, q.ContractId]);
                    }), info);
                }
                #endregion
            };
            quotationControl.ItemClicked += new EventHandler<Quotation.ContractQuotationEventArgs>(QuotationForm_ItemClicked);

            // Showing the panel grows this window by the panel's height and moves it up by half of
            // that; hiding does the reverse. Example: a 120-pixel panel adds 120 to Height and
            // subtracts 60 from Y. The panel is activated with the gateway data, its saved
            // attributes are applied, and they are saved again on hide.
            quotationControls.VisibleChanged += (s, ee) =>
            {
                if (quotationControls.Visible)
                {
                    Height = Height + quotationControls.Height;
                    DORVITECControl.FireActive(quotationControls, this, datas, datas);
                    splitContainer_Panel1_SizeChanged(s, ee);
                    Location = new Point(Location.X, Location.Y - quotationControls.Height / 2);
                    AttributeSaver.Active(quotationControls, this);
                }
                else
                {
                    Height = Height - quotationControls.Height;
                    DORVITECControl.FireInactive(quotationControls, this);
                    splitContainer_Panel1_SizeChanged(s, ee);
                    Location = new Point(Location.X, Location.Y + quotationControls.Height / 2);
                    AttributeSaver.Save(quotationControls, this);
                }
            };

            // The panel is added first and then shown, which runs the VisibleChanged handler above
            // for the first time.
            Controls.Add(quotationControls);
            quotationControls.SetThisQuotation(quotationControl);
            quotationControl.Show();
            quotationControls.Show();
            #endregion
            // Entries with no ExchangeInfo belong to other exchanges. Each one becomes an extra
            // quote set in the panel with its own contracts URL and addresses.
            ExchangeNetInfo.Load(datas, Datas.TradeConfig.ExchangeMultiUrl, exs =>
              {
                  foreach (ExchangeNetInfo c in exs)
                  {
                      if (c.ExchangeInfo == null)
                      {
                          quotationControls.AddQuotationMulti(c.Id, c.DisplayName, c.ContractsUrl, c.QuotationAddresses);
                      }
                  }
              });
        }

        /// <summary>
        /// Also wired to contractQuotation by the designer. On the UI thread it switches the
        /// exchange box and then forwards the click to the shared control events with the same
        /// fields.
        /// </summary>
        private void QuotationForm_ItemClicked(object sender, Quotation.ContractQuotationEventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                exchanges.SelectedItem = datas.ExchangeItems[e.ExchangeId];
                events.FireContractQuotationClicked(sender, new JALRITIA.DORVITEC.Trade.Controls.ContractQuotationEventArgs(e.ExchangeId, e.ContractId, e.TypeCode, e.Value, e.Level));
            }));
        }
        #endregion

        /// <summary>
        /// The delegate's BeginInvoke runs the outer body on a thread-pool thread, which queues the
        /// inner work back to the UI thread. So the connections start only after the Shown event
        /// has returned.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            new MethodInvoker(() =>
            {
                PRINETOR.ImagesReader imgs = Data.UserConfig.ImagesReader;

                
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    miniSplit.Image = (splitContainer.Panel2Collapsed ? imgs[PRINETOR.ImageNames.MainWindowRightShowImage] : imgs[PRINETOR.ImageNames.MainWindowRightHideImage]).GetImage();
                    statusBar.UserName = datas.UserId;
                    // Both connections start only after the user id is on the status bar and, for
                    // quotes, on the client.
                    datas.Connect();
                    quotation.UserId = datas.UserId;
                    quotation.Connect();
                    // 公告数量
                    int i, j;
                    BulletinData.GetCount(datas.UserId, out i, out j);
                    statusBar.BulletinCount = j;
                    // 网络延迟
                    JALRITIA.DORVITEC.Controls.StatusBar.NetworkStates states = new DORVITEC.Controls.StatusBar.NetworkStates();
                    states["交易接入"] = new JALRITIA.DORVITEC.Controls.StatusBar.NetworkDelay() { UpDelay = 0, DownDelay = 0, Desc = "计算网络延时" };
                    statusBar.FlashNetworkStatus(states);
                    // Counter captured by the timer handler. After 12 ticks (60 seconds) it resets
                    // and raises MainTimerElapsed.
                    int timerc = 0;
                    mainTimer.Elapsed += (s, ea) =>
                    {
                        timerc++;
                        if (timerc == 12)
                        {
                            timerc = 0;
                            if (MainTimerElapsed != null) MainTimerElapsed();
                        }


                        // The delay entry is rebuilt on every 5-second tick from the gateway's
                        // current values.
                        Int64 dt = datas.GatewayDelay, downDt = datas.GatewayUpdelay, upDt = datas.GatewayDowndelay;
                        // While both values are still 0 the entry reads as still measuring;
                        // otherwise it shows the two formatted times after ▲ and ▼.
                        states["交易接入"] = new JALRITIA.DORVITEC.Controls.StatusBar.NetworkDelay() { UpDelay = downDt, DownDelay = upDt, Desc = (downDt == upDt && upDt == 0 ? "计算网络延时" : "▲" + ToolUtils.FormatTime(downDt, 1, 1) + " ▼" + ToolUtils.FormatTime(upDt, 1, 1)) };
                        statusBar.FlashNetworkStatus(states);
                    };
                    mainTimer.Start();
                    WindowState = FormWindowState.Normal;
                }));
            }).BeginInvoke(null, null);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

        }

        /// <summary>
        /// Tracks the active left page, so exactly one page is active: the old page is deactivated
        /// before the new one is activated.
        /// </summary>
        TabPage lastLeftPage;
        private void leftTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tp = leftTools.SelectedTab;
            if (tp != this.lastLeftPage)
            {
                if (this.lastLeftPage != null) DORVITECControl.FireInactive(this.lastLeftPage, this);
                this.lastLeftPage = tp;
                if (tp != null) TradeControl.FireActive(tp, this, datas, datas, events);
            }
        }

        /// <summary>
        /// Same tracking as lastLeftPage, for the right tabs.
        /// </summary>
        TabPage lastRightPage;
        private void rightTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tp = rightTools.SelectedTab;
            if (tp != this.lastRightPage)
            {
                if (this.lastRightPage != null) DORVITECControl.FireInactive(this.lastRightPage, this);
                this.lastRightPage = tp;
                if (tp != null) TradeControl.FireActive(tp, this, datas, datas, events);
            }
        }

        /// <summary>
        /// Minimising deactivates both tracked pages and clears them. Restoring reruns both
        /// selection handlers; with the trackers null, they activate the current tabs again.
        /// </summary>
        bool minimized = false;
        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            switch (WindowState)
            {
                case FormWindowState.Minimized:
                    minimized = true;
                    if (lastLeftPage != null)
                    {
                        DORVITECControl.FireInactive(lastLeftPage, this);
                        lastLeftPage = null;
                    }
                    if (lastRightPage != null)
                    {
                        DORVITECControl.FireInactive(lastRightPage, this);
                        lastRightPage = null;
                    }
                    break;
                default:
                    if (minimized)
                    {
                        minimized = false;
                        leftTools_SelectedIndexChanged(this, new EventArgs());
                        rightTools_SelectedIndexChanged(this, new EventArgs());
                    }
                    break;
            }
        }

        /// <summary>
        /// KeyPreview is on, so keys reach this handler before the child controls. Escape goes
        /// through Close and its exit question. A shortcut selects its page if the page is docked
        /// in leftTools; if the page is detached (Tag holds its window), that window is brought to
        /// the front and restored. Errors from the extension call are ignored.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape) Close();
            else
            {

                if (shortcutses != null)
                {
                    Shortcuts s = shortcutses[e.KeyCode];
                    if (s != null)
                    {
                        if (s.TabPage.Tag == null)
                        {
                            if (leftTools.TabPages.Contains(s.TabPage)) leftTools.SelectedTab = s.TabPage;
                        }
                        else
                        {
                            System.Windows.Forms.Form form = s.TabPage.Tag as System.Windows.Forms.Form;
                            form.BringToFront();
                            if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
                        }
                    }
                }
                //菜单父页面按键扩展
                try { ExtendsCall.OnKeyDown(e, this, datas, datas, events); }
                catch { }
            }
        }

        /// <summary>
        /// A left double-click on a tab detaches that page's first control into its own window. The
        /// window's Tag holds the page and the page's Tag holds the window, which OnKeyDown uses to
        /// find it. Pages with no controls are ignored.
        /// </summary>
        private void leftTools_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (TabPage tp in leftTools.TabPages)
                {
                    int index = leftTools.TabPages.IndexOf(tp);
                    if (index == -1) continue;
                    if (leftTools.GetTabRect(index).Contains(e.Location))
                    {
                        if (tp.Controls.Count == 0) return;

                        Control c = tp.Controls[0];

                        Form form = new Form()
                        {
                            Icon = Icon,
                            TopWindowBackgroundImage = TopWindowBackgroundImage,
                            TopWindowBackgroundImageLayout = TopWindowBackgroundImageLayout,
                        };
                        form.BackgroundImage = this.BackgroundImage;
                        form.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                        form.WindowAnimateCloseType = 65542;
                        form.WindowAnimateShowType = 9;
                        form.Tag = tp;
                        form.Text = tp.Text;
                        form.Padding = new Padding(2);
                        form.KeyPreview = true;
                        form.Icon = this.FindForm().Icon;
                        // The client area is the content size plus the top-bar height, so the
                        // moved control keeps its size.
                        form.ClientSize = new Size(c.Width, c.Height + form.TopWindowBarHeight);

                        foreach (Control cc in form.Controls)
                        {
                            if (cc is JALRITIA.DORVITEC.Controls.WindowTopBar)
                            {
                                JALRITIA.DORVITEC.Controls.WindowTopBar topBar = cc as JALRITIA.DORVITEC.Controls.WindowTopBar;
                                foreach (ToolStripItem item in topBar.Items)
                                {
                                    if (item.Alignment == ToolStripItemAlignment.Left)
                                    {
                                        item.MouseDown += (s, ea) =>
                                        {
                                            topBar.Capture = false;
                                            JALRITIA.DORVITEC.Controls.Win32.SendMessage(form.Handle, 0xA1, 2, 0);
                                        };
                                    }
                                }
                                break;
                            }
                        }

                        // Escape closes the detached window. Other keys go to the main OnKeyDown,
                        // so shortcuts still work there.
                        form.KeyDown += (s, ea) =>
                        {
                            if (ea.KeyCode == Keys.Escape) (s as Form).Close();
                            else OnKeyDown(ea);
                        };
                        // On close, the control moves back into its page. The page is put back
                        // into leftTools and selected, and its Tag is cleared so shortcuts treat
                        // it as docked again.
                        form.FormClosed += (s, ea) =>
                        {
                            System.Windows.Forms.Form f = s as System.Windows.Forms.Form;
                            TabPage tpp = f.Tag as TabPage;
                            tpp.Controls.Add(f.Controls[0]);
                            Shortcuts sp = shortcutses[tpp];
                            int i = -1;
                            int ii = 0;
                            // A page returning from a detached window is reinserted before the
                            // first docked page whose shortcut key is later. Keys values ascend
                            // from F1 to F10. Returning the F3 page to [F1, F2, F4, F5] puts it at
                            // index 2. If no later key is found, the page goes to the end; so does a
                            // page with no shortcut (the net pages), and docked ones with none are passed.
                            foreach (TabPage ttp in leftTools.TabPages)
                            {
                                Shortcuts st = shortcutses[ttp];
                                if (sp != null && st != null && sp.Keys < st.Keys)
                                {
                                    i = ii;
                                    break;
                                }
                                ii++;
                            }
                            if (i == -1) i = leftTools.TabPages.Count;
                            leftTools.TabPages.Insert(i, tpp);
                            tpp.Tag = null;
                            leftTools.SelectedTab = tpp;
                        };
                        // The control is placed at child index 0, in front of the window's own top
                        // bar in the z-order, before the page is taken out of leftTools.
                        form.Controls.Add(c);
                        form.Controls.SetChildIndex(c, 0);
                        leftTools.TabPages.Remove(tp);
                        tp.Tag = form;
                        form.Show();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Modal bulletin list centred over this window. Each item marked read lowers the
        /// status-bar count by one, and the page is activated when shown and deactivated while
        /// closing.
        /// </summary>
        private void statusBar_BulletinCountClicked(object sender, EventArgs e)
        {
            BulletinPage p = new BulletinPage()
            {
                Dock = DockStyle.Fill,
            };
            p.BulletinReadOne += (ss, ee) =>
            {
                statusBar.BulletinCount--;
            };
            Form f = new Form();
            f.BackgroundImage = BackgroundImage;
            f.TopWindowBackgroundImage = TopWindowBackgroundImage;
            f.Icon = Icon;
            f.StartPosition = FormStartPosition.Manual;
            f.Text = "公告信息";
            f.MinimizeBox = false;
            f.ShowInTaskbar = false;
            f.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
            f.Width = p.Width;
            f.Height = p.Height;
            f.Padding = new Padding(2);
            f.KeyPreview = true;
            f.CanSaveAttribute = true;
            f.Name = "BulletinForm";
            f.Controls.Add(p);
            f.Controls.SetChildIndex(p, 0);
            f.Location = new Point(Location.X + (Width - f.Width) / 2, Location.Y + (Height - f.Height) / 2);
            f.Shown += (ss, ee) =>
            {
                TradeControl.FireActive(p, this, datas, datas, events);
            };
            f.KeyDown += (ss, ee) =>
            {
                if (ee.KeyCode == Keys.Escape) (ss as System.Windows.Forms.Form).Close();
            };
            f.FormClosing += (ss, ee) =>
            {
                DORVITECControl.FireInactive(p, this);
            };
            f.ShowDialog(this);
        }

        /// <summary>
        /// Collapses or restores the right panel and changes the arrow image to match, using the
        /// same image choice as OnShown.
        /// </summary>
        private void miniSplit_Click(object sender, EventArgs e)
        {
            splitContainer.Panel2Collapsed = !splitContainer.Panel2Collapsed;

            PRINETOR.ImagesReader imgs = Data.UserConfig.ImagesReader;
            miniSplit.Image = (splitContainer.Panel2Collapsed ? imgs[PRINETOR.ImageNames.MainWindowRightShowImage] : imgs[PRINETOR.ImageNames.MainWindowRightHideImage]).GetImage();
        }

        /// <summary>
        /// Puts the small toggle on the right edge of Panel1, centred vertically and pushed down by
        /// the top bar and any visible quotation panel. Example: Panel1 282 wide, split height 333,
        /// toggle 35 high, top bar 29, no panel gives (280, 149 + 29 = 178).
        /// </summary>
        void splitContainer_Panel1_SizeChanged(object sender, EventArgs e)
        {
            int qh = 0;
            if (quotationControls != null && quotationControls.Visible) qh = quotationControls.Height;
            miniSplit.Location = new Point(splitContainer.Panel1.Width - 2, qh + (splitContainer.Height - miniSplit.Height) / 2 + TopWindowBarSize.Height);
        }

        /// <summary>
        /// Only result type 1 is handled. Data3 tells success or failure and Data2 is the amount.
        /// It is shown through the standard message box on the UI thread.
        /// </summary>
        private void datas_FundInOutChecked(object sender, DataEventArgs<int, long, bool> e)
        {
            if (e != null)
            {
                this.BeginInvoke(new Action<object>((o) =>
                {
                    if (e.Data1 == 1)
                    {
                        if (e.Data3)
                            System.Windows.Forms.MessageBox.Show(string.Format("成功入金{0}!", StringUtils.AsMoney(e.Data2)));
                        else
                            System.Windows.Forms.MessageBox.Show(string.Format("入金失败,申请入金金额{0}!", StringUtils.AsMoney(e.Data2)));
                    }
                }), new object());
            }
        }

        /// <summary>
        /// Values 1 and 2 are the mode passed to the arbitrage show method. The first item is
        /// selected by default and both controls start hidden.
        /// </summary>
        private void InitArbitrageControl()
        {
            cmbArbitrage.Items.Clear();
            cmbArbitrage.Items.Add(new CmbArbitrageData(1, "差值"));
            cmbArbitrage.Items.Add(new CmbArbitrageData(2, "比值"));
            cmbArbitrage.SelectedIndex = 0;

            btnArbitrage.Visible = false;
            cmbArbitrage.Visible = false;
        }

        /// <summary>
        /// CheckInfo holds "dll,class,method". The method is called with the configured address,
        /// member id, operator id and a callback. The callback's result sets the visibility of both
        /// controls on the UI thread and records their current Y for the quotation toggle. Errors,
        /// including a value with fewer than three parts, are only logged.
        /// </summary>
        private void CheckArbitrage()
        {
            if (!ArbitrageConfig.IsLoad)
                ArbitrageConfig.Load();

            if (ArbitrageConfig.ConfigData != null && !string.IsNullOrEmpty(ArbitrageConfig.ConfigData.CheckInfo))
            {
                try
                {
                    ExtendsCall.Info m = new ExtendsCall.Info()
                    {
                        Dll = ArbitrageConfig.ConfigData.CheckInfo.Split(',')[0],
                        Class = ArbitrageConfig.ConfigData.CheckInfo.Split(',')[1],
                        Method = ArbitrageConfig.ConfigData.CheckInfo.Split(',')[2],
                    };
                    m.Invoke(
                        ArbitrageConfig.ConfigData.IpPort,
                        this.datas.MemberInfo.MemberId,
                        this.datas.OperatorId.ToString(),
                        new Action<bool>((b) =>
                        {
                            this.BeginInvoke(new Action<bool>((bb) =>
                             {
                                 btnArbitrage.Visible = cmbArbitrage.Visible = bb;
                                 if (btnArbitrage.Visible)
                                 {
                                     ArbitrageY = btnArbitrage.Location.Y;
                                 }
                             }), b);
                        })
                        );
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// ShowInfo uses the same "dll,class,method" form. The selected mode value is passed along
        /// with this window and the shared data and events. Failures are logged and shown to the
        /// user.
        /// </summary>
        private void btnArbitrage_Click(object sender, EventArgs e)
        {
            if (!ArbitrageConfig.IsLoad)
                ArbitrageConfig.Load();
            if (ArbitrageConfig.ConfigData != null && !string.IsNullOrEmpty(ArbitrageConfig.ConfigData.ShowInfo))
            {
                CmbArbitrageData req = cmbArbitrage.SelectedItem as CmbArbitrageData;
                if (req != null)
                {
                    try
                    {
                        ExtendsCall.Info m = new ExtendsCall.Info()
                        {
                            Dll = ArbitrageConfig.ConfigData.ShowInfo.Split(',')[0],
                            Class = ArbitrageConfig.ConfigData.ShowInfo.Split(',')[1],
                            Method = ArbitrageConfig.ConfigData.ShowInfo.Split(',')[2],
                        };
                        m.Invoke(ArbitrageConfig.ConfigData.IpPort, this, this.datas, this.datas, this.events, req.Value);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                        JALRITIA.DORVITEC.Controls.MessageBox.Show(ex.Message, "错误", System.Windows.Forms.MessageBoxIcon.Error, new string[] { "确定" });
                    }
                }
            }
        }

        /// <summary>
        /// Fixed colour map for the quote panels. The Dictionary indexer throws
        /// KeyNotFoundException for any colour not listed.
        /// </summary>
        private class ColorsImpl : JALRITIA.DORVITEC.Trade.Quotation.IColors
        {
            public System.Drawing.Color this[JALRITIA.DORVITEC.Trade.Quotation.Colors colors]
            {
                get { return this.colors[colors]; }
            }

            private Dictionary<JALRITIA.DORVITEC.Trade.Quotation.Colors, System.Drawing.Color> colors = new Dictionary<JALRITIA.DORVITEC.Trade.Quotation.Colors, System.Drawing.Color>()
            {
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Price, System.Drawing.Color.Red },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Text, System.Drawing.Color.Black },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Up, System.Drawing.Color.Green },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.BalancePirce, System.Drawing.Color.DarkGoldenrod },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.White, JALRITIA.DORVITEC.Trade.Quotation.DefaultColors.White },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Red, JALRITIA.DORVITEC.Trade.Quotation.DefaultColors.Red },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Green, JALRITIA.DORVITEC.Trade.Quotation.DefaultColors.Green },
                { JALRITIA.DORVITEC.Trade.Quotation.Colors.Gold, JALRITIA.DORVITEC.Trade.Quotation.DefaultColors.Gold },
            };
        }

        /// <summary>
        /// Original Y of the arbitrage controls, recorded when they become visible. It is the base
        /// for moving them under the quotation panel.
        /// </summary>
        private int ArbitrageY { get; set; }

        /// <summary>
        /// Combo entry for the arbitrage mode. The ComboBox shows ToString, which is Text, and
        /// Value is what is sent on.
        /// </summary>
        private class CmbArbitrageData
        {
            public CmbArbitrageData(int value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public string Text
            {
                get;
                private set;
            }

            public int Value
            {
                get;
                private set;
            }

            public override string ToString()
            {
                return this.Text;
            }
        }
        #region T5
        /// <summary>
        /// The single delisting window. It is null when closed, so a new one is built on the next
        /// click; while it exists, clicks only show and focus it.
        /// </summary>
        Form zpForm = null;
        private void ContractQuotation_DelistingClicked(object sender, JALRITIA.DORVITEC.Trade.Quotation.DelistingEventArgs e)
        {
            if (zpForm == null)
            {
                zpForm = new Form()
                {
                    Height = 300,
                    Width = 600,
                    Padding = new Padding(0),
                    StartPosition = FormStartPosition.CenterScreen,
                    Text = string.Format("摘牌[{0}]", datas.UserId),
                    MaximumSize = FindForm().MaximumSize,
                    MaximizeBox = false,
                    MinimizeBox = false,
                };
                zpForm.Icon = (this.FindForm() as Form).Icon;
                zpForm.Icon = this.FindForm().Icon;
                zpForm.BackgroundImage = (this.FindForm() as Form).BackgroundImage;
                zpForm.BackgroundImageLayout = (this.FindForm() as Form).BackgroundImageLayout;
                zpForm.TopWindowBackgroundImageLayout = (this.FindForm() as Form).TopWindowBackgroundImageLayout;
                zpForm.TopWindowBackgroundImage = (this.FindForm() as Form).TopWindowBackgroundImage;
                // The quote inside the delisting info goes through Copy, which clones the outer
                // Buy/Sell arrays.
                OrderControlT5Zp page = new OrderControlT5Zp(new Data.DelistingInfo()
                {
                    ExchangeId = e.ExchangeId,
                    ContractId = e.ContractId,
                    Price = e.Price,
                    Qtt = e.Qtt,
                    BuyDirection = e.BuyDirection,
                    Level = e.Level,
                    QuotationInfo = Copy(e.Info)
                })
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(0, zpForm.TopWindowBarHeight),
                    Size = new Size(zpForm.Size.Width, zpForm.Size.Height - zpForm.TopWindowBarHeight),
                    Padding = new Padding(3)
                };
                // Closing deactivates the page and clears the field, so the next click builds a
                // fresh window.
                zpForm.FormClosed += (ss, ee) =>
                {
                    DORVITECControl.FireInactive(page, this);
                    this.zpForm = null;
                };
                zpForm.Shown += (ss, ee) =>
                {
                    TradeControl.FireActive(page, this, datas, datas, events);
                };
                zpForm.Controls.Add(page);
                zpForm.Show();
            }
            else
            {
                if (!zpForm.Visible) zpForm.Show();
                zpForm.Focus();
            }
        }
        #endregion
    }
}
