/*
 * Shows the local exchange's spot bills of lading for the current operator, and opens windows to
 * import new bills or list a selected one. OnActive subscribes to two Datas events and sends the
 * first query. Each query response replaces both the list rows and the spotInInfos list, and that
 * same list instance is handed to the import window. The import window's Confirmed event becomes a
 * SpotInRequest, and a zero result code in the reply triggers a fresh query. Each popup window is
 * built once and reused until it closes, which sets its field back to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JALRITIA.Utils;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Page control whose event handlers pair up: every handler attached in OnActive is detached in
    /// OnInactive, so a page that is activated again never receives the same response twice.
    /// </summary>
    public class PositionSpotPageT5 : TradeControl
    {
        /// <summary>
        /// 合同数据.
        /// </summary>
        ContractInfo _contract;

        /// <summary>
        /// 会员代码.
        /// </summary>
        string _clientId;

        /// <summary>
        /// 买卖方向.
        /// </summary>
        bool? _buyDirection;

        /// <summary>
        /// 数据.
        /// </summary>
        Datas datas;

        /// <summary>
        /// 查询提单的结果条数.
        /// </summary>
        static int LIMIT = 100;

        private System.Windows.Forms.ComboBox cmbContractId;
        /// <summary>
        /// Columns, in order: goods name, delivery month, direction, total quantity and available
        /// quantity. CreateItems fills the subitems in this same order.
        /// </summary>
        private DoubleBufferedListView lvSpotInfo;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ComboBox cmbBuyOrSell;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.ComponentModel.IContainer components = null;

        //提单导入信息

        List<SpotInInfo> spotInInfos = new List<SpotInInfo>();
        //提单导入识别窗口
        JALRITIA.DORVITEC.Controls.Form formSpotIn = null;
        //挂牌窗口
        JALRITIA.DORVITEC.Controls.Form formSpotOrder = null;
        /// <summary>
        /// 构造器.
        /// </summary>
        public PositionSpotPageT5()
        {
            // Must run first, because the lines below use lvSpotInfo and cmbBuyOrSell, which
            // InitializeComponent creates.
            InitializeComponent();

            //按数字排序
            this.lvSpotInfo.SetColumnComparer(this.lvSpotInfo.NumberComparer, new int[] { 3 });

            // The list has no sum rows, so every row takes part in sorting.
            this.lvSpotInfo.UnSortBottomRows = 0;

            // "全部" is added as a plain string, so selecting it makes the ComboBoxValue<bool> cast
            // in buyorsell_SelectedIndexChanged yield null, and _buyDirection becomes null.
            this.cmbBuyOrSell.Items.Add("全部");
            this.cmbBuyOrSell.Items.AddRange(new ComboBoxValue<bool>[] { new ComboBoxValue<bool>(true, "可卖"), new ComboBoxValue<bool>(false, "可买") });
            // Setting SelectedIndex fires buyorsell_SelectedIndexChanged and so calls Query. Here
            // datas is still null, so that query does nothing.
            this.cmbBuyOrSell.SelectedIndex = 0;

            // Set after InitializeComponent so it replaces the designer value of false.
            this.lvSpotInfo.IsAbsoluteUI = true;
        }

        /// <summary>
        /// 激活.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, dynamic datas, ControlEvents events)
        {
            // The dynamic argument is cast to object so that the base call is bound at compile
            // time rather than at run time.
            base.OnActive(sender, messageSender, (object)datas, events);

            // datas must really be a Datas instance. The `as` cast gives null otherwise, and the
            // subscription on the next line would then throw.
            this.datas = datas as Datas;

            //数据.
            this.datas.EventSpotInQueryResponse += new EventHandler<DataEventArgs<SpotInInfo[]>>(this.Datas_EventSpotInQueryResponse);
            // These two subscriptions must match the two removals in OnInactive.
            this.datas.EventSpotInResponse += new EventHandler<DataEventArgs<int>>(this.Datas_EventSpotInResponse);

            // The query is sent only after subscribing, so its response cannot arrive before a
            // handler is attached.
            this.Query();

            BeginInvoke(new Action<object>(o =>
            {
            }), new object());
        }

        /// <summary>
        /// 设置控件为非激活.
        /// </summary>
        protected override void OnInactive(object sender)
        {
            // Removing a newly created delegate still works, because delegates compare equal when
            // their target and method match.
            base.OnInactive(sender);

            //数据.
            datas.EventSpotInQueryResponse -= new EventHandler<DataEventArgs<SpotInInfo[]>>(Datas_EventSpotInQueryResponse);
            datas.EventSpotInResponse -= new EventHandler<DataEventArgs<int>>(Datas_EventSpotInResponse);

            // The clear is posted through BeginInvoke so that it runs on the list view's UI
            // thread.
            this.lvSpotInfo.BeginInvoke(new Action<object>(o =>
            {
                //清除数据.
                lvSpotInfo.ClearItems();
            }), new object());
        }

        /// <summary>
        /// 交割期选项改变时触发.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contractId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Becomes null when no ContractInfo item is selected. Changing the selection always
            // re-queries.
            _contract = this.cmbContractId.SelectedItem as ContractInfo;

            Query();
        }

        /// <summary>
        /// 买卖选项改变时触发.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buyorsell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "?." yields null for the "全部" item and true or false for the two ComboBoxValue
            // items.
            _buyDirection = (this.cmbBuyOrSell.SelectedItem as ComboBoxValue<bool>)?.Value;
            Query();
        }

        /// <summary>
        /// 鼠标点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void positions_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 查询现货提单.
        /// </summary>
        private void Query()
        {
            // Does nothing until OnActive has set datas. Otherwise it sends one query with empty
            // filters, offset 0 and at most LIMIT (100) rows for the local exchange and operator.
            // The rows arrive later through Datas_EventSpotInQueryResponse.
            if (this.datas != null)
            {
                //现货全部提单查询
                long preId = this.datas.SpotInQuery(string.Empty, string.Empty, null, null, 0, LIMIT, Datas.LocalExchange.ExchangeId, datas.OperatorId.ToString());
            }
        }

        /// <summary>
        /// 现货提单查询应答.
        /// </summary>
        private void Datas_EventSpotInQueryResponse(object sender, DataEventArgs<SpotInInfo[]> e)
        {
            // The catch covers only errors raised while posting the delegate. The delegate body
            // runs later on the UI thread, outside this try.
            try
            {
                // The event may be raised off the UI thread, so the list is rebuilt inside
                // BeginInvoke, with e passed in as the delegate argument.
                lvSpotInfo.BeginInvoke(new Action<DataEventArgs<SpotInInfo[]>>(delegate (DataEventArgs<SpotInInfo[]> infos)
                {
                    //清空
                    this.lvSpotInfo.Items.Clear();
                    // The cache is cleared together with the rows, so both reflect only the latest
                    // response.
                    this.spotInInfos.Clear();

                    // A null or empty response leaves both the list and spotInInfos empty.
                    if (infos != null && infos.Data != null && infos.Data.Length > 0)
                    {
                        // CreateItems also refills spotInInfos as a side effect.
                        ListViewItem[] items = CreateItems(infos.Data);
                        if (items != null && items.Length > 0)
                            this.lvSpotInfo.Items.AddRange(items);
                    }
                }), e);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 解析仓单类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string ParseDepositReceiptType(bool type)
        {
            return (type ? "货款" : "仓单");
        }

        /// <summary>
        /// 解析买卖方向
        /// </summary>
        /// <param name="buyDirection"></param>
        /// <returns></returns>
        private string ParseBuyDirection(bool buyDirection)
        {
            // true maps to "可卖" and false to "可买", matching the two cmbBuyOrSell options.
            return (buyDirection ? "可卖" : "可买");
        }
        /// <summary>
        /// 创建行.
        /// </summary>
        /// <param name="infos">提单数据.</param>
        /// <returns></returns>
        private ListViewItem[] CreateItems(SpotInInfo[] infos)
        {
            // Builds one row per bill that has a positive total quantity. An empty or null input
            // gives an empty array, never null.
            List<ListViewItem> values = new List<ListViewItem>();

            if (infos != null && infos.Length != 0)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    SpotInInfo info = infos[i];
                    // Null entries are skipped, and they are not added to the cache either.
                    if (info == null) continue;

                    // Cached before the quantity filter, so the import window also sees bills that
                    // are not shown as rows.
                    this.spotInInfos.Add(info);
                    // Example: a bill with SpotTotalQtt 0 is cached but gets no row, while one
                    // with 5 gets a row.
                    if (info.SpotTotalQtt <= 0) continue;


                    // The contract is looked up by local exchange and contract id, and its GoodsId
                    // is then used to find the goods name.
                    ContractInfo contractInfo = Datas.ContractItems[Datas.LocalExchange.ExchangeId, info.ContractId];
                    GoodsInfo goodsInfo = Datas.GoodsItems[contractInfo.GoodsId];

                    // Subitem order must match the column order. Index 3, the total quantity, is
                    // the column given the numeric comparer in the constructor.
                    ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[] {
                    new ListViewItem.ListViewSubItem(){ Text = goodsInfo.GoodsName, Name = "GoodsName"}, 
                    new ListViewItem.ListViewSubItem(){ Text = contractInfo.DeliveryMonth.ToString(), Name = "DeliveryMonth"}, 
                    new ListViewItem.ListViewSubItem(){ Text = ParseBuyDirection(info.BuyDirection), Name = "BuyDirection"},
                    new ListViewItem.ListViewSubItem(){ Text = info.SpotTotalQtt.ToString(), Name = "SpotTotalQtt"},
                    new ListViewItem.ListViewSubItem(){ Text = info.SpotAvlbQtt.ToString(), Name = "SpotAvlbQtt"},}, 0)
                    {
                        // Tag keeps the SpotInInfo so btnGp_Click can read it back. The row colour
                        // follows BuyDirection.
                        Tag = info,
                        ForeColor = info.BuyDirection ? BuyOrSell.Buy.Color : BuyOrSell.Sell.Color
                    };

                    values.Add(item);
                }
            }
            return values.ToArray();
        }

        #region 查询按钮

        private System.Windows.Forms.Button btnQuery;

        private void btnQuery_Click(object sender, EventArgs e)
        {
            Query();
        }

        #endregion

        #region 现货提单导入
        //现货提单导入
        private System.Windows.Forms.Button btnSpotIn;

        /// <summary>
        /// Keeps a single import window. The first click builds it, and later clicks only show and
        /// focus it until it closes.
        /// </summary>
        private void btnSpotIn_Click(object sender, EventArgs e)
        {
            //            显示窗口时，判断窗口formSpotIn是否为null，如果不为null，
            //则说明窗口已显示，则调用窗口Focus（）方法将窗口激活；
            //如果为null，则说明窗口没有被创建，则动态创建窗口；
            //最后调用窗口Show()方法设置窗口为可见

            if (formSpotIn == null)
            {
                //创建窗口事件：创建窗口并显示
                formSpotIn = new JALRITIA.DORVITEC.Controls.Form
                {
                    Height = 300,
                    Width = 450,
                    Padding = new Padding(0),
                    StartPosition = FormStartPosition.CenterScreen,
                    Text = string.Format("现货提单导入"),
                    MaximumSize = this.FindForm().MaximumSize,
                    MaximizeBox = false,
                    MinimizeBox = false

                };
                // The host form must be a JALRITIA.DORVITEC.Controls.Form. Otherwise these casts
                // give null, and the property reads on it throw.
                this.formSpotIn.Icon = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).Icon;

                formSpotIn.Icon = this.FindForm().Icon;
                formSpotIn.BackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImage;
                formSpotIn.BackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImageLayout;
                formSpotIn.TopWindowBackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImageLayout;
                formSpotIn.TopWindowBackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImage;

                // The page is given the same spotInInfos list instance this control refills. It
                // sits below the title bar, so its height is the form height minus
                // TopWindowBarHeight.
                PositionSpotInPageT5 page = new PositionSpotInPageT5(spotInInfos)
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new System.Drawing.Point(0, formSpotIn.TopWindowBarHeight),
                    Size = new Size(formSpotIn.Size.Width, formSpotIn.Size.Height - formSpotIn.TopWindowBarHeight),
                    Padding = new Padding(3)
                };

                // A confirmed import in the page becomes a SpotInRequest through SpotIn_Confirmed.
                page.Confirmed += this.SpotIn_Confirmed;

                // 窗口关闭事件.
                formSpotIn.FormClosed += (ss, ee) =>
                {
                    // 强制控制可见.
                    DORVITECControl.FireInactive(page, this);

                    // 释放指针.
                    formSpotIn = null;
                };

                // 窗口显示事件.
                formSpotIn.Shown += (ss, ee) =>
                {
                    // 强制控制可见.
                    TradeControl.FireActive(page, this, Sender, Datas, ControlEvents);
                };

                //创建窗口
                formSpotIn.Controls.Add(page);
                // Shown non-modally. Shown activates the page with this control's Datas, and
                // FormClosed deactivates it and clears formSpotIn, so the next click builds a
                // fresh window.
                formSpotIn.Show();

            }
            else
            {
                //显示窗口事件
                //设置窗口为可见
                if (!formSpotIn.Visible)
                    formSpotIn.Show();

                //激活窗口
                formSpotIn.Focus();
            }


        }
        /// <summary>
        /// Ignored if the event, its data or datas is null.
        /// </summary>
        private void SpotIn_Confirmed(object sender, DataEventArgs<SpotInInfo> info)
        {
            if (info != null && info.Data != null && datas != null)
            {
                // Sends the request asynchronously. The outcome arrives as an int code in
                // Datas_EventSpotInResponse.
                this.datas.SpotInRequest(info.Data.MemberId, info.Data.ContractId, info.Data.BuyDirection, info.Data.DepositWay, info.Data.SpotMatchQtt, Datas.LocalExchange.ExchangeId, datas.OperatorId.ToString());
            }
        }

        /// <summary>
        /// 现货提单导入请求响应.
        /// </summary>
        private void Datas_EventSpotInResponse(object sender, DataEventArgs<int> e)
        {
            // Marshalled to the UI thread before any message box is shown or any query is sent.
            this.BeginInvoke(new Action<DataEventArgs<int>>(result =>
            {
                // Code 0 means success and triggers a re-query, so the new bill appears in the
                // list.
                if (result != null && result.Data == 0)
                {
                    JALRITIA.DORVITEC.Controls.MessageBox.Show("现货提单导入成功!", "提示", MessageBoxIcon.Information, "确定");
                    Query();
                }
                else
                {
                    // Non-zero codes are turned into text by Resources.GetResultCode and appended
                    // to the failure message.
                    JALRITIA.DORVITEC.Controls.MessageBox.Show("现货提单导入失败!" + Resources.GetResultCode(result.Data), "提示", MessageBoxIcon.Information, "确定");
                }
            }), e);
        }
        #endregion

        #region 现货提单挂牌
        private System.Windows.Forms.Button btnGp;

        /// <summary>
        /// Lists the first selected row's bill in a single reused window.
        /// </summary>
        private void btnGp_Click(object sender, EventArgs e)
        {
            SpotInInfo info = null;

            // Needs a selected row whose Tag is a SpotInInfo. Otherwise the user is told to choose
            // one, and nothing opens.
            if (this.lvSpotInfo.SelectedItems == null || this.lvSpotInfo.SelectedItems.Count <= 0
                || (info = this.lvSpotInfo.SelectedItems[0].Tag as SpotInInfo) == null)
            {
                JALRITIA.DORVITEC.Controls.MessageBox.Show("请选择需要挂牌的提单!", "提示", MessageBoxIcon.Information, "确定");
                return;
            }

            // An already open window is only shown and focused, and it keeps the bill it was
            // created with.
            if (formSpotOrder == null)
            {
                formSpotOrder = new JALRITIA.DORVITEC.Controls.Form
                {
                    Height = 330,
                    Width = 255,
                    Padding = new Padding(0),
                    StartPosition = FormStartPosition.CenterScreen,
                    Text = string.Format("提单挂牌"),
                    MaximumSize = this.FindForm().MaximumSize,
                    MaximizeBox = false,
                    MinimizeBox = false

                };
                this.formSpotOrder.Icon = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).Icon;

                formSpotOrder.Icon = this.FindForm().Icon;
                formSpotOrder.BackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImage;
                formSpotOrder.BackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImageLayout;
                formSpotOrder.TopWindowBackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImageLayout;
                formSpotOrder.TopWindowBackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImage;

                // The order page receives the selected bill and is laid out below the title bar,
                // like the import page.
                OrderControlSpot page = new OrderControlSpot(info)
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new System.Drawing.Point(0, formSpotOrder.TopWindowBarHeight),
                    Size = new Size(formSpotOrder.Size.Width, formSpotOrder.Size.Height - formSpotOrder.TopWindowBarHeight),
                    Padding = new Padding(3)
                };

                // 窗口关闭事件.
                formSpotOrder.FormClosed += (ss, ee) =>
                {
                    // 强制控制可见.
                    DORVITECControl.FireInactive(page, this);

                    // 释放指针.
                    formSpotOrder = null;
                };

                // 窗口显示事件.
                formSpotOrder.Shown += (ss, ee) =>
                {
                    // 强制控制可见.
                    TradeControl.FireActive(page, this, Sender, Datas, ControlEvents);
                };

                //创建窗口
                formSpotOrder.Controls.Add(page);
                // Non-modal. Closing it resets formSpotOrder, so the next click builds a window
                // for the bill selected then.
                formSpotOrder.Show();

            }
            else
            {
                //显示窗口事件
                //设置窗口为可见
                if (!formSpotOrder.Visible)
                    formSpotOrder.Show();

                //激活窗口
                formSpotOrder.Focus();
            }
        }

        #endregion

        #region IDispose

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnSpotIn = new System.Windows.Forms.Button();
            this.btnGp = new System.Windows.Forms.Button();
            this.cmbBuyOrSell = new System.Windows.Forms.ComboBox();
            this.cmbContractId = new System.Windows.Forms.ComboBox();
            this.lvSpotInfo = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "总量";
            columnHeader6.Width = 80;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "交割期";
            columnHeader1.Width = 129;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "买/卖";
            columnHeader3.Width = 90;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "品种";
            columnHeader7.Width = 91;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.btnQuery);
            panel1.Controls.Add(this.btnSpotIn);
            panel1.Controls.Add(this.btnGp);
            panel1.Controls.Add(this.cmbBuyOrSell);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.cmbContractId);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(522, 27);
            panel1.TabIndex = 6;
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.Location = new System.Drawing.Point(253, 0);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(90, 25);
            this.btnQuery.TabIndex = 9;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnSpotIn
            // 
            this.btnSpotIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpotIn.Location = new System.Drawing.Point(342, 0);
            this.btnSpotIn.Name = "btnSpotIn";
            this.btnSpotIn.Size = new System.Drawing.Size(90, 25);
            this.btnSpotIn.TabIndex = 8;
            this.btnSpotIn.Text = "现货提单导入";
            this.btnSpotIn.UseVisualStyleBackColor = true;
            this.btnSpotIn.Click += new System.EventHandler(this.btnSpotIn_Click);
            // 
            // btnGp
            // 
            this.btnGp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGp.Location = new System.Drawing.Point(431, 0);
            this.btnGp.Name = "btnGp";
            this.btnGp.Size = new System.Drawing.Size(90, 25);
            this.btnGp.TabIndex = 7;
            this.btnGp.Text = "现货提单挂牌";
            this.btnGp.UseVisualStyleBackColor = true;
            this.btnGp.Click += new System.EventHandler(this.btnGp_Click);
            // 
            // cmbBuyOrSell
            // 
            this.cmbBuyOrSell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuyOrSell.FormattingEnabled = true;
            this.cmbBuyOrSell.Location = new System.Drawing.Point(170, 0);
            this.cmbBuyOrSell.Margin = new System.Windows.Forms.Padding(0);
            this.cmbBuyOrSell.Name = "cmbBuyOrSell";
            this.cmbBuyOrSell.Size = new System.Drawing.Size(60, 25);
            this.cmbBuyOrSell.TabIndex = 6;
            this.cmbBuyOrSell.TabStop = false;
            this.cmbBuyOrSell.Visible = false;
            this.cmbBuyOrSell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(130, 0);
            label6.Margin = new System.Windows.Forms.Padding(0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(40, 25);
            label6.TabIndex = 5;
            label6.Text = "买/卖";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label6.Visible = false;
            // 
            // cmbContractId
            // 
            this.cmbContractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContractId.FormattingEnabled = true;
            this.cmbContractId.Location = new System.Drawing.Point(48, 0);
            this.cmbContractId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbContractId.Name = "cmbContractId";
            this.cmbContractId.Size = new System.Drawing.Size(80, 25);
            this.cmbContractId.TabIndex = 1;
            this.cmbContractId.TabStop = false;
            this.cmbContractId.Visible = false;
            this.cmbContractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(1, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(47, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label1.Visible = false;
            // 
            // lvSpotInfo
            // 
            this.lvSpotInfo.AllowColumnReorder = true;
            this.lvSpotInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader7,
            columnHeader1,
            columnHeader3,
            this.columnHeader18,
            this.columnHeader4});
            this.lvSpotInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSpotInfo.FullRowSelect = true;
            this.lvSpotInfo.GridLines = true;
            this.lvSpotInfo.HideSelection = false;
            this.lvSpotInfo.IsAbsoluteUI = false;
            this.lvSpotInfo.Location = new System.Drawing.Point(0, 27);
            this.lvSpotInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lvSpotInfo.Name = "lvSpotInfo";
            this.lvSpotInfo.ShowItemToolTips = true;
            this.lvSpotInfo.Size = new System.Drawing.Size(522, 273);
            this.lvSpotInfo.SortBaseColumns = null;
            this.lvSpotInfo.SortedAble = true;
            this.lvSpotInfo.TabIndex = 7;
            this.lvSpotInfo.TabStop = false;
            this.lvSpotInfo.UnSortBottomRows = 0;
            this.lvSpotInfo.UseCompatibleStateImageBehavior = false;
            this.lvSpotInfo.View = System.Windows.Forms.View.Details;
            this.lvSpotInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.positions_MouseClick);
            // 
            // columnHeader18
            // 
            this.columnHeader18.Name = "columnHeader18";
            this.columnHeader18.Text = "提单数量";
            this.columnHeader18.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "货款/仓单";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "提单可用";
            this.columnHeader4.Width = 80;
            // 
            // PositionSpotPageT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvSpotInfo);
            this.Controls.Add(panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PositionSpotPageT5";
            this.Size = new System.Drawing.Size(522, 300);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
