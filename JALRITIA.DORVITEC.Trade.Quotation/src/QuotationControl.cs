/*
 * Builds a market-quotation panel: a split container whose left side holds tabs of quotation lists
 * and whose right side shows one contract's detailed quote. The tabs are a main list, one tab per
 * goods created from contract classifications, and a list of user-picked contracts. Price updates
 * come from the client's QuotationChanged event, which is subscribed on activation and
 * unsubscribed on deactivation and disposal. Each update is matched by the exchange id and
 * contract id joined with a '\0' and routed to the list on the selected tab and to the detail
 * view. Five hidden picture buttons over the lists change row height, font size and bold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// Ties a QuotationClient to the list and detail views; the constructor wires the buttons, and
    /// OnActive must run before live updates arrive.
    /// </summary>
    public class QuotationControl : DORVITECControl
    {
        /// <summary>
        /// 放大
        /// </summary>
        private PictureBox fontAddButton;
        /// <summary>
        /// 缩小
        /// </summary>
        private PictureBox fontMinusButton;
        /// <summary>
        /// 粗体
        /// </summary>
        private PictureBox fontBoldButton;
        /// <summary>
        /// 增加高度
        /// </summary>
        private PictureBox heightBigButton;
        /// <summary>
        /// 减小高度
        /// </summary>
        private PictureBox heightSmallButton;

        /// <summary>
        /// 用于保存用户自选文件
        /// </summary>
        private UserChoose userChoose;
        /// <summary>
        /// 合约/券商是否合一
        /// </summary>
        private Dictionary<string, bool> dicBrokerContracts;
        /// <summary>
        /// 选中晴报
        /// </summary>
        private string selectionContract;
        /// <summary>
        /// 打开窗体后选中当前的tab
        /// </summary>
        private TabPage selectedTab;
        /// <summary>
        /// 窗口是否显示
        /// </summary>
        private bool shown;
        /// <summary>
        /// 是否取到了商品信息
        /// </summary>
        private bool goodsshown;
        /// <summary>
        /// Detail view in Panel2; it shows the contract held in selectionContract, or whichever row
        /// the user last picked.
        /// </summary>
        private ContractQuotation contractQuotation;
        /// <summary>
        /// Main list on the first tab; it shows only the contract that dicGoodsQuoContracts names
        /// for each goods.
        /// </summary>
        private Quotations quotations;
        private TabControl tabControl;
        /// <summary>
        /// List on the user-picked tab; it is refilled from userChoose each time that tab is
        /// selected.
        /// </summary>
        private Quotations userChooseQuotations;
        private SplitContainer splitContainer;
        /// <summary>
        /// Click target that collapses or restores Panel2; its image is MiniLeft while collapsed
        /// and MiniRight otherwise.
        /// </summary>
        private PictureBox miniSplit;
        public event EventHandler<DataEventArgs<QuotationInfo>> ListSelectedItemChanged;
        public event EventHandler<ContractQuotationEventArgs> ItemClicked;

        /// <summary>
        /// 当前行情客户端
        /// </summary>
        public QuotationClient Client { get; private set; }
        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName { get; set; }
        /// <summary>
        /// 商品对应行情合约
        /// </summary>
        private Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo = new Dictionary<string, GoodsInfo>();
        /// <summary>
        /// 商品行情合约交易所代码
        /// </summary>
        private Dictionary<string, ContractInfo> dicGoodsQuoContracts = new Dictionary<string, ContractInfo>();
        //合约股别
        private Dictionary<string, ContractClassify> contractClassifis = new Dictionary<string, ContractClassify>();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds a client from the address and port and hands it to the main constructor.
        /// </summary>
        public QuotationControl(System.Net.IPAddress ip, int port, Dictionary<string, bool> dicBrokerContract, Dictionary<string, GoodsInfo> goodsInfo, Dictionary<string, ContractInfo> goodsQuoContracts)
            : this(new QuotationClient(ip, port, 5), dicBrokerContract, goodsInfo, goodsQuoContracts)
        {
        }
        /// <summary>
        /// The three dictionaries are kept by reference, so later changes by the caller are seen
        /// here. dicBrokerContract and goodsInfo are keyed by exchange id + "\0" + contract id, and
        /// goodsQuoContracts by goods id.
        /// </summary>
        public QuotationControl(QuotationClient client, Dictionary<string, bool> dicBrokerContract, Dictionary<string, GoodsInfo> goodsInfo, Dictionary<string, ContractInfo> goodsQuoContracts)
        {
            InitializeComponent();
            dicBrokerContracts = dicBrokerContract;
            dicGoodsQuoContracts = goodsQuoContracts;
            dicQuoContractGoodsInfo = goodsInfo;
      
            Padding = new Padding(0); 
            Margin = new Padding(0);
            // The designer leaves both flags false; only here do the main list get its add action
            // and the user list its delete action.
            quotations.AddUserChooseVisible = true;
            userChooseQuotations.DeleteUserChooseVisible = true; 
            userChoose = new UserChoose();
            contractQuotation.ItemClicked += new EventHandler<ContractQuotationEventArgs>(ContractQuotation_ItemClicked);
            Client = client;

            heightBigButton = new PictureBox
            {
                BackgroundImage = Properties.Resources.Expand,
                BackgroundImageLayout = ImageLayout.Center,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Width = 16,
                Height = 16,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Visible = false
            };
            heightBigButton.Parent = this;
            heightBigButton.Click += new EventHandler(HeightBigButton_Click);
            Controls.Add(heightBigButton);
            // Index 0 puts the button at the front of the z-order, so it is drawn over the split
            // container that fills the control.
            Controls.SetChildIndex(heightBigButton, 0);

            heightSmallButton = new PictureBox
            {
                BackgroundImage = Properties.Resources.Small,
                BackgroundImageLayout = ImageLayout.Center,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Width = 16,
                Height = 16,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Visible = false
            };
            heightSmallButton.Parent = this;
            heightSmallButton.Click += new EventHandler(HeightSmallButton_Click);
            Controls.Add(heightSmallButton);
            Controls.SetChildIndex(heightSmallButton, 0);

            fontAddButton = new PictureBox
            {
                BackgroundImage = Properties.Resources.Enlarge,
                BackgroundImageLayout = ImageLayout.Center,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Width = 16,
                Height = 16,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Visible = false
            };
            fontAddButton.Parent = this;
            fontAddButton.Click += new EventHandler(FontAddButton_Click);
            Controls.Add(fontAddButton);
            Controls.SetChildIndex(fontAddButton, 0);

            fontMinusButton = new PictureBox
            {
                BackgroundImage = Properties.Resources.Narrow,
                BackgroundImageLayout = ImageLayout.Center,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Width = 16,
                Height = 16,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Visible = false
            };
            fontMinusButton.Parent = this;
            fontMinusButton.Click += new EventHandler(FontMinusButton_Click);
            Controls.Add(fontMinusButton);
            Controls.SetChildIndex(fontMinusButton, 0);

            fontBoldButton = new PictureBox
            {
                BackgroundImage = Properties.Resources.Bold,
                BackgroundImageLayout = ImageLayout.Center,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Width = 16,
                Height = 16,
                Padding = new Padding(0),
                Margin = new Padding(0),
                BackColor = Color.Transparent,
                Visible = false
            };
            fontBoldButton.Click += new EventHandler(FontBoldButton_Click);
            Controls.Add(fontBoldButton);
            fontBoldButton.Parent = this;
            // Unlike the other four, this button is given a transparent back colour; the other
            // settings are the same.
            Controls.SetChildIndex(fontBoldButton, 0);

            // Places the buttons once now, then again whenever Panel1 is resized, so they stay
            // pinned to its bottom-right corner.
            ChangeLocation(this, new EventArgs());
            splitContainer.Panel1.SizeChanged += new EventHandler(ChangeLocation);
            //商品对应行响合约
            quotations.dicQuoContractGoodsInfo = dicQuoContractGoodsInfo;
        }

        /// <summary>
        /// 修改按钮位置
        /// </summary>
        private void ChangeLocation(object sender, EventArgs e)
        {
            // Buttons sit 23 px apart, right to left, at 55 px above Panel1's bottom. With the
            // split container at (2,2) and Panel1 436×296, x is 438: heightBig lands at X 300 and
            // fontBold at X 392, both at Y 2+296-16-55=227.
            int x = splitContainer.Location.X + splitContainer.Panel1.Width;
            int y = splitContainer.Location.Y;
            heightBigButton.Location = new Point(x - heightBigButton.Width - 122, y + splitContainer.Panel1.Height - heightBigButton.Height - 55);
            heightSmallButton.Location = new Point(x - heightSmallButton.Width - 99, y + splitContainer.Panel1.Height - heightSmallButton.Height - 55);
            fontAddButton.Location = new Point(x - fontAddButton.Width - 76, y + splitContainer.Panel1.Height - fontAddButton.Height - 55);
            fontMinusButton.Location = new Point(x - fontMinusButton.Width - 53, y + splitContainer.Panel1.Height - fontMinusButton.Height - 55);
            fontBoldButton.Location = new Point(x - fontBoldButton.Width - 30, y + splitContainer.Panel1.Height - fontBoldButton.Height - 55);
        }
        /// <summary>
        /// 增加高度
        /// </summary>
        private void HeightBigButton_Click(object sender, EventArgs e)
        {
            // Grows the whole control and the detail view by 2 px together, so the detail view
            // keeps its share of the height.
            Height += 2;
            contractQuotation.Height += 2;
        }

        /// <summary>
        /// 减小高度
        /// </summary>
        private void HeightSmallButton_Click(object sender, EventArgs e)
        {
            Height -= 2;
            contractQuotation.Height -= 2;
        }

        /// <summary>
        /// 设置粗体
        /// </summary>
        private void FontBoldButton_Click(object sender, EventArgs e)
        {
            // Null means the size is left alone and only bold is toggled.
            ChangeFont(null, true);
        }

        /// <summary>
        /// 缩小字体
        /// </summary>
        private void FontMinusButton_Click(object sender, EventArgs e)
        {
            ChangeFont(false, false);
        }

        /// <summary>
        /// 放大字体
        /// </summary>
        private void FontAddButton_Click(object sender, EventArgs e)
        {
            ChangeFont(true, false);
        }

        /// <summary>
        /// Re-raises the detail view's click with this control as sender, so callers subscribe here
        /// rather than to the inner view.
        /// </summary>
        private void ContractQuotation_ItemClicked(object sender, ContractQuotationEventArgs e)
        {
            if (ItemClicked != null)
                ItemClicked(this, e);
        }

        /// <summary>
        /// Derives the new font from splitContainer's current font: add true means +0.5 pt, false
        /// means −0.5 pt, and null means no change. If bold is true, the bold flag is toggled. For
        /// example, 9 pt Bold with add=true gives 9.5 pt Bold. Nothing is applied when both leave
        /// newFont null.
        /// </summary>
        private void ChangeFont(bool? add, bool bold)
        {
            Font old = splitContainer.Font;
            Font newFont = null;
            if (add != null)
            {
                if (add.Value)
                    newFont = new Font(old.FontFamily, old.Size + 0.5f, old.Style);
                else
                    newFont = new Font(old.FontFamily, old.Size - 0.5f, old.Style);
            }
            if (bold)
            {
                // When the size also changed, the bold toggle builds on the resized font rather
                // than the old one.
                if (newFont != null)
                    old = newFont;
                FontStyle fs;
                // A bold font loses Bold and the button shows the B image; a font without Bold
                // gains it and shows the Bold image. The icon therefore tracks the new state.
                if ((old.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    fs = old.Style & (~FontStyle.Bold);
                    fontBoldButton.BackgroundImage = Properties.Resources.B;
                }
                else
                {
                    fs = old.Style | FontStyle.Bold;
                    fontBoldButton.BackgroundImage = Properties.Resources.Bold;
                }
                newFont = new Font(old.FontFamily, old.Size, fs);
            }
            if (newFont != null)
                ChangeFont(splitContainer, newFont);
        }
        /// <summary>
        /// Sets the font on the control and recurses into every descendant, so each list, tab and
        /// the detail view under splitContainer share one Font.
        /// </summary>
        private static void ChangeFont(Control c, Font font)
        {
            c.Font = font;
            foreach (Control child in c.Controls)
            {
                ChangeFont(child, font);
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        public bool ListQuotationCollapsed
        {
            // Collapsing Panel1 hides the whole tab area.
            get { return splitContainer.Panel1Collapsed; }
            set { splitContainer.Panel1Collapsed = value; }
        }
        /// <summary>
        /// 显示合约报价
        /// </summary>
        public bool ContractQuotationCollapsed
        {
            get { return splitContainer.Panel2Collapsed; }
            set { splitContainer.Panel2Collapsed = value; }
        }
        /// <summary>
        /// Runs the tab refresh first, so the selected list is filled from the client's current
        /// quotes before live updates start.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas)
        {
            base.OnActive(sender, messageSender, datas);

            // tabControl.SelectedTab 的 Controls 中的行情列表，确认被设为 visible 过!!
            tabControl_SelectedIndexChanged(this, new EventArgs());
            foreach (TabPage tp in tabControl.TabPages)
                tp.BackgroundImage = BackgroundImage;
            // Subscribes to live updates; OnInactive and Dispose remove the same handler.
            Client.QuotationChanged += new EventHandler<DataEventArgs<QuotationInfo>>(Client_QuotationChanged);
            // Tabs are built at most once here; later classification changes reach Goods through
            // SetContractClassifis once shown is set.
            if(!goodsshown)
                Goods();
            shown = true;
            miniSplit.Image = splitContainer.Panel2Collapsed ? Properties.Resources.MiniLeft : Properties.Resources.MiniRight;

            // Hooks the list on each existing tab. On each mouse move, all five buttons show or
            // hide together, depending on whether the pointer lies inside any of their bounds.
            foreach(TabPage tp in tabControl.TabPages)
                tp.Controls[0].MouseMove += new MouseEventHandler((s, e) =>
                {
                    Point p = PointToClient(MousePosition);
                    bool visible = heightBigButton.Bounds.Contains(p) || heightSmallButton.Bounds.Contains(p) || fontAddButton.Bounds.Contains(p) || fontMinusButton.Bounds.Contains(p) || fontBoldButton.Bounds.Contains(p);
                    heightBigButton.Visible = visible;
                    heightSmallButton.Visible = visible;
                    fontAddButton.Visible = visible;
                    fontMinusButton.Visible = visible;
                    fontBoldButton.Visible = visible;
                });
        }
        /// <summary>
        /// Re-syncs the collapse arrow whenever the control becomes visible, since Panel2 may have
        /// been toggled through ContractQuotationCollapsed.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if(Visible)
                miniSplit.Image = splitContainer.Panel2Collapsed ? Properties.Resources.MiniLeft : Properties.Resources.MiniRight;
        }
        /// <summary>
        /// Stops live updates while inactive; lists keep their last values until OnActive refreshes
        /// them.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            Client.QuotationChanged -= new EventHandler<DataEventArgs<QuotationInfo>>(Client_QuotationChanged);
        }

        /// <summary>
        /// Refreshes the list on the newly selected tab from the client's current quotes. The
        /// user-picked tab is rebuilt from stored entries, and every other tab re-reads each row it
        /// already holds.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedTab = tabControl.SelectedTab;
            Quotations q = selectedTab.Controls[0] as Quotations;
            //1、用户自选
            if (q == userChooseQuotations)
            {
                // 遍历所有自选合约
                userChoose.ForEach(str =>
                {
                    // Stored entries are exchange and contract joined by '\0'; "EX\0C1" splits
                    // into ["EX","C1"]. Any entry that does not split into exactly two parts is
                    // skipped.
                    string[] split = str.Split('\0');
                    if (split.Length == 2)
                    {
                        QuotationInfo info = Client[split[0], split[1]];
                        if (info != null)
                        {
                            // The Dictionary indexer throws KeyNotFoundException when the key is
                            // absent, so each shown contract needs an entry in dicBrokerContracts.
                            info.IsBelongBroker = dicBrokerContracts[info.ExchangeId + "\0" + info.ContractId];
                            userChooseQuotations.SetQuotationInfo(info);
                        }
                    }
                });
            }
            //2、其他行情
            else
            {
                // 遍历上次打开当前tab时已有但已经停止报价的合约
                foreach (ListViewItem item in q.Items)
                {
                    // The row's tag supplies only the ids; the values shown come from the client's
                    // latest quote.
                    QuotationInfo info = item.Tag as QuotationInfo;
                    info = Client[info.ExchangeId, info.ContractId];
                    info.IsBelongBroker = dicBrokerContracts[info.ExchangeId + "\0" + info.ContractId];
                    q.SetQuotationInfo(info);
                }
            }
        }
        public void RefleshQuotation(QuotationInfo info)
        { 
        }
        /// <summary>
        /// Handles one price update. It sets decimal places, drops contracts without a goods entry,
        /// then updates the main list or the selected goods tab, the detail view, and the
        /// user-picked list when that tab is selected.
        /// </summary>
        private void Client_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            // 检测当前合约是否有小数位数，初始化行情
            PriceDecimalPlaces(e.Data);

            GoodsInfo goodsInfo = null;
            // An update with no goods mapping returns here, so it reaches neither the detail view
            // nor the user-picked list.
            if (!dicQuoContractGoodsInfo.TryGetValue(e.Data.ExchangeId + "\0" + e.Data.ContractId, out goodsInfo))
                return;
          
            // 更新已经显示的合约行情   
            if (quotations.Parent == selectedTab)
            {
                string contractKey = e.Data.ExchangeId + "\0" + e.Data.ContractId;
                e.Data.IsBelongBroker = dicBrokerContracts[contractKey];
                // The main list accepts an update only when it is the contract that
                // dicGoodsQuoContracts maps to this goods id; other contracts of the same goods
                // are ignored.
                if (dicGoodsQuoContracts.ContainsKey(goodsInfo.GoodsId) && dicGoodsQuoContracts[goodsInfo.GoodsId].ExchangeId == e.Data.ExchangeId
                    && dicGoodsQuoContracts[goodsInfo.GoodsId].ContractId == e.Data.ContractId)//是主力合约
                    quotations.SetQuotationInfo(e.Data);
            }
            else if (selectedTab != userChooseQuotations.Parent)
            {
                Quotations q = selectedTab.Controls[0] as Quotations;
                if (q != null)
                {
                    TabPage tabPage = q.Parent as TabPage;
                    if (tabPage != null)
                    {
                        string contractName = ContractClassify.GetName(e.Data);
                        ContractClassify contractClassify; //品种对应的合约股别
                        lock (contractClassifis)
                        {
                            contractClassifis.TryGetValue(contractName, out contractClassify);
                        }
                        if (contractClassify != null)
                        {
                            if (contractClassify.GoodsId.Equals(tabPage.Name))
                            {
                                e.Data.IsBelongBroker = dicBrokerContracts[e.Data.ExchangeId + "\0" + e.Data.ContractId];
                                q.SetQuotationInfo(e.Data);
                            }
                        }
                    }
                }
            }
            //UserChoose.cs有相同方法
            string selectedContract = UserChoose.Key(e.Data.ExchangeId, e.Data.ContractId);
            // With nothing selected yet, the first update received becomes the selection that the
            // detail view follows.
            if (selectionContract == null)
                selectionContract = selectedContract;
            if (selectedContract.Equals(selectionContract))//更新合约报价
                contractQuotation.QuotationInfo = e.Data;
            // An update is added to the user-picked list only while that tab is selected;
            // otherwise the tab refresh fills it on selection.
            if (userChoose.Contains(e.Data.ExchangeId, e.Data.ContractId) && userChooseQuotations.Parent == selectedTab)//自选合约
            {
                e.Data.IsBelongBroker = dicBrokerContracts[e.Data.ExchangeId + "\0" + e.Data.ContractId];
                userChooseQuotations.SetQuotationInfo(e.Data);
            }

        }

        /// <summary>
        /// 单击item事件
        /// </summary>
        private void quotations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also wired to Click on goods lists, so re-clicking a selected row re-pushes its
            // quote. An empty selection does nothing.
            Quotations q = sender as Quotations;
            if (q.SelectedItems.Count > 0)
            {
                ListViewItem item = q.SelectedItems[0];
                // The row's Name becomes the selection that later updates are compared against
                // through UserChoose.Key.
                selectionContract = item.Name;//合约代码
                QuotationInfo info = item.Tag as QuotationInfo;
                // Both the detail view and ListSelectedItemChanged get the client's current quote,
                // not the possibly stale row tag.
                info = Client[info.ExchangeId, info.ContractId];
                contractQuotation.QuotationInfo = info;
                if (ListSelectedItemChanged != null)
                    ListSelectedItemChanged(this, new DataEventArgs<QuotationInfo>(info));
            }
        }
        // 添加自选合约
        private void quotations_AddUserChoose(object sender, EventArgs e)
        {
            DataEventArgs<QuotationInfo> data = e as DataEventArgs<QuotationInfo>;
            if (data != null)
            {
                // Stores the pair in userChoose, then shows the quote in the user-picked list
                // straight away without waiting for the next update.
                userChoose.AddIfNotExsit(data.Data.ExchangeId, data.Data.ContractId);
                //判断合约是否是券商自有合约
                data.Data.IsBelongBroker = dicBrokerContracts[data.Data.ExchangeId + "\0" + data.Data.ContractId];
                userChooseQuotations.SetQuotationInfo(data.Data);
            }
        }
        // 删除自选合约		
        private void userChooseQuotations_DeleteUserChoose(object sender, EventArgs e)
        {
            DataEventArgs<QuotationInfo> data = e as DataEventArgs<QuotationInfo>;
            if (data != null)
            {
                // Only the stored entry is removed here; the row itself is handled by the
                // user-picked list raising this event.
                userChoose.Remove(data.Data.ExchangeId, data.Data.ContractId);
            }
        }

        /// <summary>
        /// 行情商品是否有小数位数
        /// </summary>
        private void PriceDecimalPlaces(QuotationInfo info)
        {
            // Copies the price decimal places from the classification found by
            // ContractClassify.GetName. An unknown name leaves info unchanged.
            ContractClassify contractClassify; //品种对应的合约股别
            string contractName = ContractClassify.GetName(info);
            // The same lock guards every read and write of contractClassifis, including the
            // snapshot in Goods.
            lock (contractClassifis)
            {
                contractClassifis.TryGetValue(contractName, out contractClassify);
            }
            if (contractClassify != null)
            {
                info.PriceDecimalPlaces = contractClassify.PriceDecimalPlaces;
            }
        }
        /// <summary>
        /// 品种对应的合约股别(决定小数点位数)
        /// </summary>
        /// <param name="contractClassifis"></param>
        /// <returns></returns>
        public QuotationControl SetContractClassifis(ContractClassify[] contractClassifis)
        {
            // Merges by Name: an incoming entry replaces any stored one with the same name, and
            // nothing is removed. It returns this so calls can be chained.
            lock (this.contractClassifis)
            {
                foreach (ContractClassify cc in contractClassifis)
                {
                    this.contractClassifis[cc.Name] = cc;
                }
            }
            // Before the first OnActive, the classifications are only stored; OnActive builds the
            // tabs from them.
            if (shown)
                Goods();
            return this;
        }
        /// <summary>
        /// Builds or refreshes one goods tab per classification and seeds each with the client's
        /// current quote for that classification's contract.
        /// </summary>
        private void Goods()
        {
            ContractClassify[] contractClassifis;
            lock (this.contractClassifis)
            {
                // Copies the values under the lock, so the queued UI work iterates a private array
                // while the dictionary may still change.
                contractClassifis = new ContractClassify[this.contractClassifis.Count];
                this.contractClassifis.Values.CopyTo(contractClassifis, 0);
            }
            // BeginInvoke queues the work on tabControl's UI thread and returns at once, so the
            // tabs may not exist yet when Goods returns.
            tabControl.BeginInvoke(new Action<ContractClassify[]>(cc =>
            {
                foreach (ContractClassify contractClassify in cc)//请求报价，商品分类
                {
                    // Tabs are keyed by goods id; the string indexer yields null when no tab has
                    // that name, which triggers creation.
                    TabPage tabPage = tabControl.TabPages[contractClassify.GoodsId];
                    if (tabPage == null)
                    {

                        // 使用商品编号作为 TabPage 的 Key
                        tabPage = new TabPage()
                        {
                            Margin = new Padding(0), Padding = new Padding(0),
                            Text = contractClassify.GoodsName,
                            Name = contractClassify.GoodsId,
                            Font = Font
                        };
                        Quotations q = new Quotations(true, false)
                        {
                            Margin = new Padding(0),
                            Dock = DockStyle.Fill,
                            AddUserChooseVisible = true,
                            DeleteUserChooseVisible = false,
                            Font = Font
                        };
                        // The first column of a goods list is relabelled as the delivery period.
                        q.Columns["columnHeader1"].Text = "交割期";
                        //商品对应行情合约
                        q.dicQuoContractGoodsInfo = dicQuoContractGoodsInfo;
                        q.Click += quotations_SelectedIndexChanged;
                        q.SelectedIndexChanged += quotations_SelectedIndexChanged;
                        q.AddUserChoose += new EventHandler<EventArgs>(quotations_AddUserChoose);
                        tabPage.Controls.Add(q);
                        // Inserting before the last tab keeps the user-picked tab at the end; with
                        // the two designer tabs, the first goods tab goes to index 1.
                        tabControl.TabPages.Insert(tabControl.TabPages.Count - 1, tabPage);
                    }

                    // A contract the client has no quote for yet leaves its tab empty until an
                    // update arrives.
                    QuotationInfo info = Client[contractClassify.ExchangeId, contractClassify.ContractId];
                    if (info != null)
                    {
                        info.Name = info.DeliveryMonth; // 使用 合约代码 作为 Item 的 Key
                        //合约券商合一检测
                        info.IsBelongBroker = dicBrokerContracts[info.ExchangeId + "\0" + info.ContractId];
                        (tabPage.Controls[0] as Quotations).SetQuotationInfo(info);
                    }
                }
            }), new object[] { contractClassifis });
            // The flag is set as soon as the work is queued, before the tabs are actually created.
            goodsshown = true;
        }

        /// <summary>
        /// 隐藏显示行情页面
        /// </summary>
        private void miniSplit_Click(object sender, EventArgs e)
        {
            // Toggles only the detail panel and swaps the arrow, so the image always matches the
            // collapsed state.
            splitContainer.Panel2Collapsed = !splitContainer.Panel2Collapsed;
            miniSplit.Image = splitContainer.Panel2Collapsed ? Properties.Resources.MiniLeft : Properties.Resources.MiniRight;
        }

        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the arrow on Panel1's right edge, centred vertically, shifted 4 px left when
            // Panel2 is collapsed. For a 296 px tall Panel1 and the 35 px arrow, Y is
            // (296-35)/2=130.
            int d = 0;
            if (splitContainer.Panel2Collapsed)
                d = -4;
            miniSplit.Location = new Point(splitContainer.Panel1.Width + d, (splitContainer.Panel1.Height - miniSplit.Height) / 2);
        }

        /// <summary>
        /// Disposes the user-choice store and unsubscribes from the client even when disposing is
        /// false; designer components are released only when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            userChoose.Dispose();
            Client.QuotationChanged -= new EventHandler<DataEventArgs<QuotationInfo>>(Client_QuotationChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the first tab holds the main list and the second the user-picked list,
        /// and the split container fixes Panel2's width when resized. Both lists use sort base
        /// columns and black owner-drawn views.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TabPage tabPage1;
            JALRITIA.DORVITEC.Trade.Quotation.DefaultColors defaultColors1 = new JALRITIA.DORVITEC.Trade.Quotation.DefaultColors();
            System.Windows.Forms.TabPage tabPage2;
            JALRITIA.DORVITEC.Trade.Quotation.DefaultColors defaultColors2 = new JALRITIA.DORVITEC.Trade.Quotation.DefaultColors();
            JALRITIA.DORVITEC.Trade.Quotation.DefaultColors defaultColors3 = new JALRITIA.DORVITEC.Trade.Quotation.DefaultColors();
            this.quotations = new JALRITIA.DORVITEC.Trade.Quotation.Quotations();
            this.userChooseQuotations = new JALRITIA.DORVITEC.Trade.Quotation.Quotations();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.contractQuotation = new JALRITIA.DORVITEC.Trade.Quotation.ContractQuotation();
            this.miniSplit = new System.Windows.Forms.PictureBox();
            tabPage1 = new System.Windows.Forms.TabPage();
            tabPage2 = new System.Windows.Forms.TabPage();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miniSplit)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(this.quotations);
            tabPage1.Location = new System.Drawing.Point(4, 4);
            tabPage1.Margin = new System.Windows.Forms.Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new System.Drawing.Size(428, 266);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "行情信息";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // quotations
            // 
            this.quotations.AddUserChooseVisible = false;
            this.quotations.AllowColumnReorder = true;
            this.quotations.BackColor = System.Drawing.Color.Black;
            this.quotations.Colors = defaultColors1;
            this.quotations.DeleteUserChooseVisible = false;
            this.quotations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quotations.DownFlag = "▲";
            this.quotations.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.quotations.FullRowSelect = true;
            this.quotations.HideSelection = false;
            this.quotations.IsAbsoluteUI = false;
            this.quotations.IsUserChoose = false;
            this.quotations.Location = new System.Drawing.Point(0, 0);
            this.quotations.Margin = new System.Windows.Forms.Padding(0);
            this.quotations.Name = "quotations";
            this.quotations.OwnerDraw = true;
            this.quotations.ShowItemToolTips = true;
            this.quotations.Size = new System.Drawing.Size(428, 266);
            this.quotations.SortBaseColumns = new int[] {
        17};
            this.quotations.SortedAble = true;
            this.quotations.TabIndex = 4;
            this.quotations.UnSortBottomRows = 0;
            this.quotations.UpFlag = "▼";
            this.quotations.UseCompatibleStateImageBehavior = false;
            this.quotations.View = System.Windows.Forms.View.Details;
            this.quotations.AddUserChoose += new System.EventHandler<System.EventArgs>(this.quotations_AddUserChoose);
            this.quotations.SelectedIndexChanged += new System.EventHandler(this.quotations_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(this.userChooseQuotations);
            tabPage2.Location = new System.Drawing.Point(4, 4);
            tabPage2.Margin = new System.Windows.Forms.Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new System.Drawing.Size(428, 266);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "自选行情";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // userChooseQuotations
            // 
            this.userChooseQuotations.AddUserChooseVisible = false;
            this.userChooseQuotations.AllowColumnReorder = true;
            this.userChooseQuotations.BackColor = System.Drawing.Color.Black;
            this.userChooseQuotations.Colors = defaultColors2;
            this.userChooseQuotations.DeleteUserChooseVisible = false;
            this.userChooseQuotations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userChooseQuotations.DownFlag = "▲";
            this.userChooseQuotations.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.userChooseQuotations.FullRowSelect = true;
            this.userChooseQuotations.HideSelection = false;
            this.userChooseQuotations.IsAbsoluteUI = false;
            this.userChooseQuotations.IsUserChoose = true;
            this.userChooseQuotations.Location = new System.Drawing.Point(0, 0);
            this.userChooseQuotations.Margin = new System.Windows.Forms.Padding(0);
            this.userChooseQuotations.Name = "userChooseQuotations";
            this.userChooseQuotations.OwnerDraw = true;
            this.userChooseQuotations.ShowItemToolTips = true;
            this.userChooseQuotations.Size = new System.Drawing.Size(428, 266);
            this.userChooseQuotations.SortBaseColumns = new int[] {
        18};
            this.userChooseQuotations.SortedAble = true;
            this.userChooseQuotations.TabIndex = 0;
            this.userChooseQuotations.UnSortBottomRows = 0;
            this.userChooseQuotations.UpFlag = "▼";
            this.userChooseQuotations.UseCompatibleStateImageBehavior = false;
            this.userChooseQuotations.View = System.Windows.Forms.View.Details;
            this.userChooseQuotations.DeleteUserChoose += new System.EventHandler<System.EventArgs>(this.userChooseQuotations_DeleteUserChoose);
            this.userChooseQuotations.SelectedIndexChanged += new System.EventHandler(this.quotations_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(tabPage1);
            this.tabControl.Controls.Add(tabPage2);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(436, 296);
            this.tabControl.TabIndex = 3;
            this.tabControl.TabStop = false;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(2, 2);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tabControl);
            this.splitContainer.Panel1.SizeChanged += new System.EventHandler(this.splitContainer1_Panel1_SizeChanged);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.contractQuotation);
            this.splitContainer.Size = new System.Drawing.Size(637, 296);
            this.splitContainer.SplitterDistance = 436;
            this.splitContainer.SplitterWidth = 5;
            this.splitContainer.TabIndex = 4;
            this.splitContainer.TabStop = false;
            // 
            // contractQuotation
            // 
            this.contractQuotation.BackColor = System.Drawing.Color.Black;
            this.contractQuotation.Colors = defaultColors3;
            this.contractQuotation.Dock = System.Windows.Forms.DockStyle.Top;
            this.contractQuotation.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contractQuotation.Location = new System.Drawing.Point(0, 0);
            this.contractQuotation.Margin = new System.Windows.Forms.Padding(0);
            this.contractQuotation.Name = "contractQuotation";
            this.contractQuotation.QuotationInfo = null;
            this.contractQuotation.Size = new System.Drawing.Size(196, 30);
            this.contractQuotation.TabIndex = 1;
            // 
            // miniSplit
            // 
            this.miniSplit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.miniSplit.ErrorImage = null;
            this.miniSplit.Image = global::JALRITIA.DORVITEC.Trade.Quotation.Properties.Resources.MiniRight;
            this.miniSplit.InitialImage = null;
            this.miniSplit.Location = new System.Drawing.Point(434, 138);
            this.miniSplit.Margin = new System.Windows.Forms.Padding(0);
            this.miniSplit.Name = "miniSplit";
            this.miniSplit.Size = new System.Drawing.Size(5, 35);
            this.miniSplit.TabIndex = 5;
            this.miniSplit.TabStop = false;
            this.miniSplit.Click += new System.EventHandler(this.miniSplit_Click);
            // 
            // QuotationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.miniSplit);
            this.Controls.Add(this.splitContainer);
            this.Name = "QuotationControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(641, 300);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.miniSplit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
