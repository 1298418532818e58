/*
 * A user control that loads quotation tables into left-aligned, owner-drawn tabs.
 * AddQuotationMulti runs on a worker thread: it downloads and parses a contract list, opens one
 * QuotationClient per address, and waits for the first one to report ConnectInited. That client is
 * handed to QuotationClientInitializer, and the clients still listed in qcs are closed. Once the
 * initializer has quotes for all contracts, it calls OnMultiQuotation, which switches to the UI
 * thread and adds a QuotationControl as a new tab. Before the first such tab, any control added by
 * SetThisQuotation is moved into a tab of its own. Tab switches raise inactive and active
 * notifications for the first control on each page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading;

using JALRITIA.DORVITEC.Controls;
using System.Windows.Forms;
using System.Drawing;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public partial class QuotationControls : DORVITECControl
    {
        #region 成员

        //tab 面板皮肤
        private Dictionary<int, Image> images;
        #endregion

        #region 构造函数
        public QuotationControls(PRINETOR.ImagesReader ImagesReader)
        {
            InitializeComponent();

            PRINETOR.Image img;
            // Skin images are keyed by tab Tag; without a skin resource, the empty table makes
            // every tab fall back to drawn text.
            if (ImagesReader.TryGetValue(PRINETOR.ImageNames.TAB皮肤, out img))
                this.images = img.GetImages();
            else
                this.images = new Dictionary<int, Image>();

            // OwnerDrawFixed hands tab header painting to TabControl1_DrawItem.
            this.tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tabControl1.DrawItem += new DrawItemEventHandler(TabControl1_DrawItem);
            this.tabControl1.SelectedIndexChanged += new EventHandler(TabControl1_SelectedIndexChanged);
        }
        #endregion


        #region Tab面板
        private void TabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            SolidBrush sb = new SolidBrush(this.BackColor);
            SolidBrush sbBlack = new SolidBrush(Color.Black);
            System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;

            //这一过程改变了TabPage的工作区域
            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
            {
                // Every tab header is repainted on each DrawItem call, not only the one at
                // e.Index.
                Rectangle tabRect = tabControl1.GetTabRect(i);
                //原来的背景
                e.Graphics.FillRectangle(sb, tabRect);

                // Every TabPage Tag must be a boxed int, the id that OnMultiQuotation sets, or
                // this cast throws.
                int tabIndex = (int)tabControl1.TabPages[i].Tag;
                Image img;
                // A skin image for the Tag replaces the caption. Otherwise the caption is drawn
                // centred in 11-point 宋体, in bold only on the selected tab.
                if (images.TryGetValue(tabIndex, out img))
                {
                    e.Graphics.DrawImage(img, tabRect);
                }
                else
                    e.Graphics.DrawString(tabControl1.TabPages[i].Text,
                        new Font("宋体", 11, this.Font.Style & ~FontStyle.Bold | (i == this.tabControl1.SelectedIndex ? FontStyle.Bold : FontStyle.Regular)),
                                   sbBlack, tabRect, drawFormat);

                //如果当前tab为选中，则画边框
                if (tabControl1.TabPages[i] == tabControl1.SelectedTab)
                {
                    // The selected tab also gets a one-pixel green border over its image or text.
                    using (Pen p = new Pen(Color.Green, 1f))
                    {
                        e.Graphics.DrawRectangle(p, tabRect);
                    }
                }
            }
        }
        #endregion

        public void AddQuotationMulti(int id, string name, string contractsUrl, IPEndPoint[] addrs)
        {
            // The download, parse and connect sequence runs in this delegate on a thread-pool
            // thread started by BeginInvoke below, so the UI thread is not blocked by the download
            // or by the wait for a connection.
            MethodInvoker uiDelegate = delegate
            {
                //1、获取所有（exchangeId, contractId, contractName）+（goodsId, goodsName）
                WebClient wc = new WebClient { Encoding = Encoding.UTF8 };
                string result = wc.DownloadString(contractsUrl);
                if (result == null)
                    return;
                Dictionary<string, bool> dicBrokerContract = new Dictionary<string, bool>(); ;   //券商下单合约
                Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo = new Dictionary<string, GoodsInfo>();   //行情合约商品信息
                List<ContractClassify> ccs = new List<ContractClassify>();

                //解析合约数据库事例如下
                //{"valid":"false","exchangeId":"CZCE","contractId":"COST002","contractName":"CZCE白糖2","contractSize":1000,"goodsId":"COST00001","goodsName":"白糖","stepLot":1,"feeType":0,"openCommission":0,"openTodayCommission":0,"closeCommission":0,"closeTodayCommission":0,"marginType":0,"openMargin":0,"keepMargin":0,"assureMargin":0,"openTaxType":0,"openTax":0,"closeTaxType":0,"closeTax":0,"settleTaxType":0,"settleTax":0,"minOrderLimit":1,"maxOrderLimit":3000,"minDiffPrice":10,"forcedLiquidationPrice":1,"realContractId":"SR1109"},

                #region 解析小策略合成的期货
                int index = result.IndexOf('[');
                // Only the text between the first '[' and the last ']' is parsed; without both
                // brackets nothing is loaded.
                int lastIndex = result.LastIndexOf(']');
                if ((index == -1) || (lastIndex == -1))
                    return;
                result = result.Substring(index + 1, lastIndex - index - 1);

                // Each pass cuts out the text between the first '{' and the first '}' and drops it
                // from result, so objects are read in order until no braces remain.
                while (((index = result.IndexOf('{')) != -1) && ((lastIndex = result.IndexOf('}')) != -1))
                {
                    #region

                    string[] pair = result.Substring(index + 1, lastIndex - index - 1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    result = result.Substring(lastIndex + 1);

                    Dictionary<string, string> keyValuePair = new Dictionary<string, string>();
                    foreach (string p in pair)
                    {
                        // Quotes are stripped and each pair is split at ':', keeping only the
                        // first two pieces; pairs without a value are ignored.
                        string[] kv = p.Replace("\"", "").Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (kv.Length > 1)
                            keyValuePair[kv[0]] = kv[1];
                    }

                    string valid;
                    // An entry is skipped unless valid is exactly "true" and all required fields
                    // are present; contract ids starting with "PF30" are skipped as well.
                    if (!keyValuePair.TryGetValue("valid", out valid) || !valid.Equals("true"))
                        continue;
                    string exchangeId;
                    if (!keyValuePair.TryGetValue("exchangeId", out exchangeId))
                        continue;
                    string contractId;
                    if (!keyValuePair.TryGetValue("contractId", out contractId))
                        continue;
                    if (contractId.StartsWith("PF30"))
                        continue;
                    string contractName;
                    if (!keyValuePair.TryGetValue("contractName", out contractName))
                        continue;
                    string goodsId;
                    if (!keyValuePair.TryGetValue("goodsId", out goodsId))
                        continue;
                    string goodsName;
                    if (!keyValuePair.TryGetValue("goodsName", out goodsName))
                        continue;
                    string minDiffPriceString;
                    if (!keyValuePair.TryGetValue("minDiffPrice", out minDiffPriceString))
                        continue;
                    double minDiffPrice;
                    if (!double.TryParse(minDiffPriceString, out minDiffPrice))
                        continue;
                    int decimalNum = 0;
                    // minDiffPrice is divided by 100, and the digits after the point give the
                    // decimal places. For example, 10 becomes "0.1" (one place), 25 becomes "0.25"
                    // (two places), and 100 becomes "1" (zero places).
                    minDiffPriceString = (minDiffPrice / 100).ToString();     //指数放大了100倍
                    int point = minDiffPriceString.IndexOf('.');
                    if (point != -1)
                        decimalNum = minDiffPriceString.Length - point - 1;
                    ContractClassify cc = new ContractClassify(exchangeId, contractId, contractName, goodsId, goodsName
                        , decimalNum);
                    //根据最小变动价位计算小数位数


                    //不存在券商无交易权限的合约，带此机制的意义是，如果添加新的合约，则无需重启客户端
                    dicBrokerContract[cc.ExchangeId + "\0" + cc.ContractId] = false;
                    // Keys use the form exchange id, NUL, contract id, matching QuotationClient;
                    // every contract is entered with false in dicBrokerContract.
                    dicQuoContractGoodsInfo[cc.ExchangeId + "\0" + cc.ContractId] = new GoodsInfo() { GoodsId = cc.GoodsId, GoodsName = cc.GoodsName };
                    ccs.Add(cc);

                    #endregion
                }

                #endregion


                //2、请求行情
                if (dicQuoContractGoodsInfo.Count > 0)
                {
                    // Shared by the QuotationStateEvent objects of all clients. The first client
                    // to finish initializing sets it, which releases the wait below and tells
                    // later clients to stand down.
                    ManualResetEvent mre = new ManualResetEvent(false);
                    List<QuotationClient> qcs = new List<QuotationClient>();

                    foreach (IPEndPoint addr in addrs)
                    {
                        // All clients share the same dictionaries and contract list; each
                        // QuotationStateEvent subscribes to StateChanged and stays reachable
                        // through that subscription.
                        QuotationClient qc = new QuotationClient(addr.Address, addr.Port, 5);
                        qcs.Add(qc);
                        new QuotationStateEvent(this, qcs
                            , qc, id, name
                            , dicBrokerContract, dicQuoContractGoodsInfo
                            , ccs, mre);
                    }

                    #region 连接行情
                    // A copy is enumerated because OnQuotation may remove the winning client from
                    // qcs on another thread while this loop runs.
                    foreach (QuotationClient qc in new List<QuotationClient>(qcs))
                    {
                        qc.Connect();
                    }
                    // Blocks this worker thread, with no timeout, until some client reaches
                    // ConnectInited.
                    mre.WaitOne();
                    //关闭其余行情连接
                    List<QuotationClient> others;
                    lock (qcs)
                    {
                        // The winner has already removed itself, so others holds only the clients
                        // to close.
                        others = new List<QuotationClient>(qcs);
                    }
                    // Closed outside the lock: Close waits for the client's read thread, which may
                    // be waiting for the lock in OnQuotation.
                    foreach (QuotationClient qc in others)
                    {
                        qc.Close();
                    }
                    #endregion
                }

            };
            // EndInvoke rethrows whatever the delegate threw, and the message box is marshalled to
            // the UI thread through the control's BeginInvoke.
            uiDelegate.BeginInvoke(ar =>
            {
                try
                {
                    uiDelegate.EndInvoke(ar);
                }
                catch (Exception ex)
                {
                    this.BeginInvoke((MethodInvoker)delegate { System.Windows.Forms.MessageBox.Show(this, ex.Message); });
                }
            }, null);
        }

        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage selected = tabControl1.SelectedTab;
            // Selecting the tab that is already selected raises nothing.
            if (selected == lastSelectedTab)
                return;
            // Each page is expected to hold its table control at Controls[0].
            if (lastSelectedTab != null)
                DORVITECControl.FireInactive(lastSelectedTab.Controls[0], this);
            lastSelectedTab = selected;
            DORVITECControl.FireActive(selected.Controls[0], this, null, null);
        }

        protected override void OnActive(object sender, object messageSender, object datas)
        {
            base.OnActive(sender, messageSender, datas);
        }

        private void ChangeFont(Control c, Font font)
        {
            c.Font = font;
            // Applies the font to the whole control tree recursively.
            foreach (Control child in c.Controls)
                ChangeFont(child, font);
        }

        /// <summary>
        /// Ties one QuotationClient to the shared race by listening to its StateChanged until that
        /// client reaches ConnectInited.
        /// </summary>
        private class QuotationStateEvent
        {
            private QuotationControls owner;
            private List<QuotationClient> qcs;
            private QuotationClient qc;
            private int id;
            private string name;
            private Dictionary<string, bool> dicBrokerContract;
            private Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo;
            private List<ContractClassify> ccs;
            private ManualResetEvent mre;

            public QuotationStateEvent(QuotationControls owner, List<QuotationClient> qcs, QuotationClient qc, int id, string name, Dictionary<string, bool> dicBrokerContract, Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo, List<ContractClassify> ccs, ManualResetEvent mre)
            {
                this.owner = owner;
                this.qcs = qcs;
                this.qc = qc;
                this.id = id;
                this.name = name;
                this.dicBrokerContract = dicBrokerContract;
                this.dicQuoContractGoodsInfo = dicQuoContractGoodsInfo;
                this.ccs = ccs;
                this.mre = mre;
                qc.StateChanged += OnQuotation;
            }

            ~QuotationStateEvent()
            {
                qc.StateChanged -= OnQuotation;
            }
            /// <summary>
            /// 接收行情
            /// </summary>
            public void OnQuotation(object sender, DataEventArgs<QuotationState> e)
            {
                if (e.Data == QuotationState.ConnectInited)
                {
                    // Unsubscribing first makes this handler act on ConnectInited only once.
                    qc.StateChanged -= OnQuotation;
                    lock (qcs)
                    {
                        // Checking and setting mre under the qcs lock keeps only the first
                        // initialized client. A later client returns here, stays in qcs, and is
                        // closed by the loop in AddQuotationMulti.
                        if (mre.WaitOne(0))
                            return;
                        qcs.Remove(qc);
                        // The initializer is created while the lock is held; its callback,
                        // OnMultiQuotation, may already run from this constructor if every quote
                        // is present.
                        new QuotationClientInitializer(owner.OnMultiQuotation, id, name, qc, dicBrokerContract, dicQuoContractGoodsInfo, ccs);
                        mre.Set();

                    }
                }
            }
        }

        /// <summary>
        /// 接收并处理初始化静态行情（第四层次）的模块
        /// </summary>
        private void OnMultiQuotation(int id, string exchangeName, QuotationClient qc, Dictionary<string, bool> dicBrokerContract, Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo, Dictionary<string, ContractInfo> dicGoodsQuoContracts, ContractClassify[] ccs, bool firstInvoke = true)
        //请求线程中调用
        {
            // The first call comes from a non-UI thread with firstInvoke true. It re-enters itself
            // through Invoke with false, so everything below runs on the UI thread while the
            // calling thread waits.
            if (firstInvoke)
            {
                //转到界面线程中调用
                base.Invoke(new TestCallback(OnMultiQuotation), new object[] { id, exchangeName, qc, dicBrokerContract, dicQuoContractGoodsInfo, dicGoodsQuoContracts, ccs, false });
                return;
            }

            //注意，不要传递Controls对象到UI线程中创建控件实现之前，否则其它对该控件的代码可能在控件真正显示出来之前执行
            //由于HFPTableControl.Tag概念及权限与预期不符，所以重写该概念，为即将添加的HFPTableControl设置Tag属性
            //如果单个，则直接添加行情表；
            //如果多个，则首先隐藏行情表，创建Tabcontrol并添加此行情表
            if (tabControl1.Visible == false)
            {
                // When the first tab is added, a QuotationControl placed directly on this control
                // by SetThisQuotation moves into the first tab, keeping its Tag and ExchangeName,
                // and the hidden tab control is shown. Later calls skip this step.
                Control qControl = null;

                foreach (Control c in this.Controls)
                {
                    if (c is QuotationControl)
                        qControl = c as QuotationControl;
                }
                if (qControl != null)
                {
                    this.Controls.Remove(qControl);


                    tabControl1.Controls.Add(new TabPage
                    {
                        Tag = qControl.Tag,
                        Text = (qControl as QuotationControl).ExchangeName,
                        Controls = { qControl }
                    });
                    // The moved page starts as the last selected tab, so the first switch away
                    // reports it as inactive.
                    lastSelectedTab = tabControl1.Controls[0] as TabPage;
                }
                //显示为选项卡
                tabControl1.Visible = true;
            }


            // Tag holds the classification id, which the new tab copies for the skin lookup in
            // DrawItem.
            QuotationControl contractQuotationControl = new QuotationControl(qc, dicBrokerContract
                , dicQuoContractGoodsInfo, dicGoodsQuoContracts)
            {
                Tag = id,
                Text = exchangeName,
                MaximumSize = Screen.PrimaryScreen.WorkingArea.Size,
                ContractQuotationCollapsed = true,
                Dock = DockStyle.Fill,
                ExchangeName = exchangeName,
            }.SetContractClassifis(ccs);
            tabControl1.Controls.Add(new TabPage
            {
                Tag = contractQuotationControl.Tag,
                Text = exchangeName,
                Controls = { contractQuotationControl }
            });

            // Fonts are reapplied to the whole tab tree after each addition, so the new page
            // matches this control's font.
            ChangeFont(tabControl1, this.Font);
        }

        public void SetThisQuotation(QuotationControl qc)
        {
            // Adds a table directly, outside the tabs; OnMultiQuotation moves it into the first
            // tab when the first multi-quotation table arrives.
            this.Controls.Add(qc);
        }
    }
}
