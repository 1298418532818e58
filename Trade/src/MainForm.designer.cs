namespace JALRITIA.DORVITEC.Trade
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            System.Windows.Forms.TabPage contractInfoTabPage;
            System.Windows.Forms.TabPage memberInfoTabPage;
            System.Windows.Forms.TabPage passwordTabPage;
            System.Windows.Forms.TabPage userSetTabPage;
            JALRITIA.DORVITEC.Trade.Controls.CancelPageT5 cancelPageT5;
            JALRITIA.DORVITEC.Trade.Controls.OrdersPageT5 ordersPageT5;
            JALRITIA.DORVITEC.Trade.Controls.AccountPageT5 accountPageT5;
            JALRITIA.DORVITEC.Trade.Controls.PositionPageT5 positionPageT5;
            JALRITIA.DORVITEC.Trade.Controls.AdvanceOrderPage advanceOrderPage;
            JALRITIA.DORVITEC.Trade.Controls.OrderControl orderControl;
            JALRITIA.DORVITEC.Trade.Controls.FastOrderControlT5New fastOrderControlT5;
            JALRITIA.DORVITEC.Trade.Quotation.DefaultColors dfBuy = new JALRITIA.DORVITEC.Trade.Quotation.DefaultColors();
            JALRITIA.DORVITEC.Trade.Quotation.DefaultColors dfBuyU = new JALRITIA.DORVITEC.Trade.Quotation.DefaultColors();
            this.contractInfoPage = new JALRITIA.DORVITEC.Trade.Controls.ContractInfoPage();
            this.memberInfoPage = new JALRITIA.DORVITEC.Trade.Controls.MemberInfoPage();
            this.passwordPage = new JALRITIA.DORVITEC.Trade.Controls.PasswordPage();
            this.userSetPage = new JALRITIA.DORVITEC.Trade.Controls.UserSetPage();
            this.positionDetailPageT5 = new JALRITIA.DORVITEC.Trade.Controls.PositionDetailPageT5();
            this.orderDealPageT5 = new JALRITIA.DORVITEC.Trade.Controls.OrderDealPageT5();
            this.dealsPageT5 = new JALRITIA.DORVITEC.Trade.Controls.DealsPageT5();
            this.orderToolsPage = new System.Windows.Forms.TabPage();
            this.statusBar = new JALRITIA.DORVITEC.Controls.StatusBar();
            this.rightTools = new System.Windows.Forms.TabControl();
            this.fastOrderPage = new System.Windows.Forms.TabPage();
            this.fastOrderControl = new JALRITIA.DORVITEC.Trade.Controls.FastOrderControl();
            this.orderToolsPageT5 = new System.Windows.Forms.TabPage();
            this.orderControlT51 = new JALRITIA.DORVITEC.Trade.Controls.OrderControlT5();
            this.fastOrderPageT5 = new System.Windows.Forms.TabPage();
            this.miniSplit = new System.Windows.Forms.PictureBox();
            this.cmbArbitrage = new System.Windows.Forms.ComboBox();
            this.btnArbitrage = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.leftTools = new System.Windows.Forms.TabControl();
            this.orderDealTabPage = new System.Windows.Forms.TabPage();
            this.orderDealPage = new JALRITIA.DORVITEC.Trade.Controls.OrderDealPage();
            this.orderDealTabPageT5 = new System.Windows.Forms.TabPage();
            this.cancelTabPage = new System.Windows.Forms.TabPage();
            this.cancelPage = new JALRITIA.DORVITEC.Trade.Controls.CancelPage();
            this.cancelTabPageT5 = new System.Windows.Forms.TabPage();
            this.ordersTabPage = new System.Windows.Forms.TabPage();
            this.ordersPage = new JALRITIA.DORVITEC.Trade.Controls.OrdersPage();
            this.ordersTabPageT5 = new System.Windows.Forms.TabPage();
            this.dealsTabPage = new System.Windows.Forms.TabPage();
            this.dealsPage = new JALRITIA.DORVITEC.Trade.Controls.DealsPage();
            this.dealsTabPageT5 = new System.Windows.Forms.TabPage();
            this.accountTabPage = new System.Windows.Forms.TabPage();
            this.accountPage = new JALRITIA.DORVITEC.Trade.Controls.AccountPage();
            this.accountTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionTabPage = new System.Windows.Forms.TabPage();
            this.positionPage = new JALRITIA.DORVITEC.Trade.Controls.PositionPage();
            this.positionTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionDetailTabPage = new System.Windows.Forms.TabPage();
            this.positionDetailPage = new JALRITIA.DORVITEC.Trade.Controls.PositionDetailPage();
            this.positionDetailTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionNetTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionNetPageT5 = new JALRITIA.DORVITEC.Trade.Controls.PositionNetPageT5();
            this.positionDetailNetTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionDetailNetPageT5 = new JALRITIA.DORVITEC.Trade.Controls.PositionDetailNetPageT5();
            this.advanceOrderTabPage = new System.Windows.Forms.TabPage();
            this.positionSpotTabPageT5 = new System.Windows.Forms.TabPage();
            this.positionSpotPageT5 = new JALRITIA.DORVITEC.Trade.Controls.PositionSpotPageT5();
            this.billTabPage = new System.Windows.Forms.TabPage();
            this.billPage1 = new JALRITIA.DORVITEC.Trade.Controls.BillPage();
            this.settingTabPage = new System.Windows.Forms.TabPage();
            this.tabControl = new System.Windows.Forms.TabControl();
            contractInfoTabPage = new System.Windows.Forms.TabPage();
            memberInfoTabPage = new System.Windows.Forms.TabPage();
            passwordTabPage = new System.Windows.Forms.TabPage();
            userSetTabPage = new System.Windows.Forms.TabPage();
            this.soundSetTabPage = new System.Windows.Forms.TabPage();
            this.soundSetPage = new JALRITIA.DORVITEC.Trade.Controls.SoundSetPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.spotAutoPage1 = new JALRITIA.DORVITEC.Trade.Controls.SpotAutoPage();
            this.contractQuotationList = new JALRITIA.DORVITEC.Trade.Quotation.ContractQuotationList();
            this.contractQuotation = new JALRITIA.DORVITEC.Trade.Quotation.ContractQuotationGp();
            cancelPageT5 = new JALRITIA.DORVITEC.Trade.Controls.CancelPageT5();
            ordersPageT5 = new JALRITIA.DORVITEC.Trade.Controls.OrdersPageT5();
            accountPageT5 = new JALRITIA.DORVITEC.Trade.Controls.AccountPageT5();
            positionPageT5 = new JALRITIA.DORVITEC.Trade.Controls.PositionPageT5();
            advanceOrderPage = new JALRITIA.DORVITEC.Trade.Controls.AdvanceOrderPage();
            orderControl = new JALRITIA.DORVITEC.Trade.Controls.OrderControl();
            fastOrderControlT5 = new JALRITIA.DORVITEC.Trade.Controls.FastOrderControlT5New();
            this.orderToolsPage.SuspendLayout();
            this.rightTools.SuspendLayout();
            this.fastOrderPage.SuspendLayout();
            this.orderToolsPageT5.SuspendLayout();
            this.fastOrderPageT5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miniSplit)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.leftTools.SuspendLayout();
            this.orderDealTabPage.SuspendLayout();
            this.orderDealTabPageT5.SuspendLayout();
            this.cancelTabPage.SuspendLayout();
            this.cancelTabPageT5.SuspendLayout();
            this.ordersTabPage.SuspendLayout();
            this.ordersTabPageT5.SuspendLayout();
            this.dealsTabPage.SuspendLayout();
            this.dealsTabPageT5.SuspendLayout();
            this.accountTabPage.SuspendLayout();
            this.accountTabPageT5.SuspendLayout();
            this.positionTabPage.SuspendLayout();
            this.positionTabPageT5.SuspendLayout();
            this.positionDetailTabPage.SuspendLayout();
            this.positionDetailTabPageT5.SuspendLayout();
            this.positionNetTabPageT5.SuspendLayout();
            this.positionDetailNetTabPageT5.SuspendLayout();
            this.advanceOrderTabPage.SuspendLayout();
            this.positionSpotTabPageT5.SuspendLayout();
            this.billTabPage.SuspendLayout();
            this.settingTabPage.SuspendLayout();
            this.tabControl.SuspendLayout();
            contractInfoTabPage.SuspendLayout();
            memberInfoTabPage.SuspendLayout();
            passwordTabPage.SuspendLayout();
            userSetTabPage.SuspendLayout();
            this.soundSetTabPage.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contractInfoPage
            // 
            this.contractInfoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contractInfoPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.contractInfoPage.Location = new System.Drawing.Point(0, 0);
            this.contractInfoPage.Margin = new System.Windows.Forms.Padding(0);
            this.contractInfoPage.Name = "contractInfoPage";
            this.contractInfoPage.Size = new System.Drawing.Size(266, 273);
            this.contractInfoPage.TabIndex = 0;
            // 
            // memberInfoPage
            // 
            this.memberInfoPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.memberInfoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memberInfoPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.memberInfoPage.Location = new System.Drawing.Point(0, 0);
            this.memberInfoPage.Margin = new System.Windows.Forms.Padding(0);
            this.memberInfoPage.Name = "memberInfoPage";
            this.memberInfoPage.Size = new System.Drawing.Size(184, 44);
            this.memberInfoPage.TabIndex = 0;
            // 
            // passwordPage
            // 
            this.passwordPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.passwordPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.passwordPage.Location = new System.Drawing.Point(0, 0);
            this.passwordPage.Margin = new System.Windows.Forms.Padding(0);
            this.passwordPage.Name = "passwordPage";
            this.passwordPage.Size = new System.Drawing.Size(184, 44);
            this.passwordPage.TabIndex = 0;
            // 
            // userSetPage
            // 
            this.userSetPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.userSetPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userSetPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.userSetPage.Location = new System.Drawing.Point(0, 0);
            this.userSetPage.Margin = new System.Windows.Forms.Padding(0);
            this.userSetPage.Name = "userSetPage";
            this.userSetPage.Size = new System.Drawing.Size(184, 44);
            this.userSetPage.TabIndex = 0;

            // 
            // cancelPageT5
            // 
            cancelPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            cancelPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            cancelPageT5.Location = new System.Drawing.Point(0, 0);
            cancelPageT5.Margin = new System.Windows.Forms.Padding(0);
            cancelPageT5.Name = "cancelPageT5";
            cancelPageT5.Size = new System.Drawing.Size(275, 303);
            cancelPageT5.TabIndex = 0;
            // 
            // ordersPageT5
            // 
            ordersPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            ordersPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            ordersPageT5.Location = new System.Drawing.Point(0, 0);
            ordersPageT5.Margin = new System.Windows.Forms.Padding(0);
            ordersPageT5.Name = "ordersPageT5";
            ordersPageT5.Size = new System.Drawing.Size(275, 303);
            ordersPageT5.TabIndex = 0;
            // 
            // accountPageT5
            // 
            accountPageT5.BackColor = System.Drawing.Color.Transparent;
            accountPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            accountPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            accountPageT5.Location = new System.Drawing.Point(0, 0);
            accountPageT5.Margin = new System.Windows.Forms.Padding(0);
            accountPageT5.Name = "accountPageT5";
            accountPageT5.Size = new System.Drawing.Size(275, 303);
            accountPageT5.TabIndex = 0;
            // 
            // positionPageT5
            // 
            positionPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            positionPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            positionPageT5.Location = new System.Drawing.Point(0, 0);
            positionPageT5.Margin = new System.Windows.Forms.Padding(0);
            positionPageT5.Name = "positionPageT5";
            positionPageT5.Size = new System.Drawing.Size(275, 303);
            positionPageT5.SpotButtonVisble = false;
            positionPageT5.TabIndex = 2;
            // 
            // advanceOrderPage
            // 
            advanceOrderPage.Dock = System.Windows.Forms.DockStyle.Fill;
            advanceOrderPage.Font = new System.Drawing.Font("微软雅黑", 9F);
            advanceOrderPage.Location = new System.Drawing.Point(0, 0);
            advanceOrderPage.Margin = new System.Windows.Forms.Padding(0);
            advanceOrderPage.Name = "advanceOrderPage";
            advanceOrderPage.Size = new System.Drawing.Size(275, 303);
            advanceOrderPage.TabIndex = 1;
            // 
            // orderControl
            // 
            orderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            orderControl.Font = new System.Drawing.Font("微软雅黑", 9F);
            orderControl.ForeColor = System.Drawing.Color.Red;
            orderControl.Location = new System.Drawing.Point(0, 0);
            orderControl.Margin = new System.Windows.Forms.Padding(0);
            orderControl.Name = "orderControl";
            orderControl.Size = new System.Drawing.Size(192, 303);
            orderControl.TabIndex = 0;
            // 
            // fastOrderControl1
            // 
            fastOrderControlT5.Dock = System.Windows.Forms.DockStyle.Fill;
            fastOrderControlT5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            fastOrderControlT5.Location = new System.Drawing.Point(0, 0);
            fastOrderControlT5.Margin = new System.Windows.Forms.Padding(0);
            fastOrderControlT5.Name = "fastOrderControl1";
            fastOrderControlT5.Size = new System.Drawing.Size(192, 303);
            fastOrderControlT5.TabIndex = 0;
            // 
            // positionDetailPageT5
            // 
            this.positionDetailPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionDetailPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.positionDetailPageT5.Location = new System.Drawing.Point(0, 0);
            this.positionDetailPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionDetailPageT5.Name = "positionDetailPageT5";
            this.positionDetailPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionDetailPageT5.TabIndex = 0;
            // 
            // orderDealPageT5
            // 
            this.orderDealPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderDealPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.orderDealPageT5.Location = new System.Drawing.Point(0, 0);
            this.orderDealPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.orderDealPageT5.Name = "orderDealPageT5";
            this.orderDealPageT5.Size = new System.Drawing.Size(275, 303);
            this.orderDealPageT5.TabIndex = 0;
            // 
            // dealsPageT5
            // 
            this.dealsPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dealsPageT5.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.dealsPageT5.Location = new System.Drawing.Point(0, 0);
            this.dealsPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.dealsPageT5.Name = "dealsPageT5";
            this.dealsPageT5.Size = new System.Drawing.Size(275, 303);
            this.dealsPageT5.TabIndex = 0;
            // 
            // orderToolsPage
            // 
            this.orderToolsPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.orderToolsPage.Controls.Add(orderControl);
            this.orderToolsPage.Location = new System.Drawing.Point(4, 26);
            this.orderToolsPage.Margin = new System.Windows.Forms.Padding(0);
            this.orderToolsPage.Name = "orderToolsPage";
            this.orderToolsPage.Size = new System.Drawing.Size(192, 303);
            this.orderToolsPage.TabIndex = 0;
            this.orderToolsPage.Text = "下单";
            this.orderToolsPage.UseVisualStyleBackColor = true;
            // 
            // statusBar
            // 
            this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.statusBar.Location = new System.Drawing.Point(0, 362);
            this.statusBar.Margin = new System.Windows.Forms.Padding(0);
            this.statusBar.Name = "statusBar";
            this.statusBar.ServerTime = new System.DateTime(2017, 12, 6, 18, 45, 13, 801);
            this.statusBar.Status = null;
            this.statusBar.Size = new System.Drawing.Size(720, 18);
            this.statusBar.TabIndex = 1;
            this.statusBar.TabStop = false;
            this.statusBar.UserImage = null;
            this.statusBar.UserName = "";
            this.statusBar.BulletinCountClicked += new System.EventHandler<System.EventArgs>(this.statusBar_BulletinCountClicked);
            // 
            // rightTools
            // 
            this.rightTools.Controls.Add(this.orderToolsPage);
            this.rightTools.Controls.Add(this.fastOrderPage);
            this.rightTools.Controls.Add(this.orderToolsPageT5);
            this.rightTools.Controls.Add(this.fastOrderPageT5);
            this.rightTools.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightTools.Location = new System.Drawing.Point(520, 29);
            this.rightTools.Margin = new System.Windows.Forms.Padding(0);
            this.rightTools.Name = "rightTools";
            this.rightTools.Padding = new System.Drawing.Point(0, 0);
            this.rightTools.SelectedIndex = 0;
            this.rightTools.Size = new System.Drawing.Size(200, 333);
            this.rightTools.TabIndex = 2;
            this.rightTools.SelectedIndexChanged += new System.EventHandler(this.rightTools_SelectedIndexChanged);
            // 
            // fastOrderPage
            // 
            this.fastOrderPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.fastOrderPage.Controls.Add(this.fastOrderControl);
            this.fastOrderPage.Location = new System.Drawing.Point(4, 26);
            this.fastOrderPage.Name = "fastOrderPage";
            this.fastOrderPage.Padding = new System.Windows.Forms.Padding(3);
            this.fastOrderPage.Size = new System.Drawing.Size(192, 303);
            this.fastOrderPage.TabIndex = 2;
            this.fastOrderPage.Text = "闪电手";
            this.fastOrderPage.UseVisualStyleBackColor = true;
            // 
            // fastOrderControl
            // 
            this.fastOrderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fastOrderControl.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.fastOrderControl.Location = new System.Drawing.Point(3, 3);
            this.fastOrderControl.Margin = new System.Windows.Forms.Padding(0);
            this.fastOrderControl.Name = "fastOrderControl";
            this.fastOrderControl.Size = new System.Drawing.Size(186, 297);
            this.fastOrderControl.TabIndex = 0;
            // 
            // orderToolsPageT5
            // 
            this.orderToolsPageT5.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.orderToolsPageT5.Controls.Add(this.orderControlT51);
            this.orderToolsPageT5.Location = new System.Drawing.Point(4, 26);
            this.orderToolsPageT5.Name = "orderToolsPageT5";
            this.orderToolsPageT5.Size = new System.Drawing.Size(192, 303);
            this.orderToolsPageT5.TabIndex = 3;
            this.orderToolsPageT5.Text = "下单";
            this.orderToolsPageT5.UseVisualStyleBackColor = true;
            // 
            // orderControlT51
            // 
            this.orderControlT51.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderControlT51.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.orderControlT51.Location = new System.Drawing.Point(0, 0);
            this.orderControlT51.Margin = new System.Windows.Forms.Padding(0);
            this.orderControlT51.Name = "orderControlT51";
            this.orderControlT51.Size = new System.Drawing.Size(192, 303);
            this.orderControlT51.TabIndex = 0;
            // 
            // fastOrderPageT5
            // 
            this.fastOrderPageT5.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.fastOrderPageT5.Controls.Add(fastOrderControlT5);
            this.fastOrderPageT5.Location = new System.Drawing.Point(4, 26);
            this.fastOrderPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.fastOrderPageT5.Name = "fastOrderPageT5";
            this.fastOrderPageT5.Size = new System.Drawing.Size(192, 303);
            this.fastOrderPageT5.TabIndex = 1;
            this.fastOrderPageT5.Text = "挂牌";
            this.fastOrderPageT5.UseVisualStyleBackColor = true;
            // 
            // miniSplit
            // 
            this.miniSplit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.miniSplit.ErrorImage = null;
            this.miniSplit.Image = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainWindowRightShowImage].GetImage();
            this.miniSplit.InitialImage = null;
            this.miniSplit.Location = new System.Drawing.Point(520, 180);
            this.miniSplit.Margin = new System.Windows.Forms.Padding(0);
            this.miniSplit.Name = "miniSplit";
            this.miniSplit.Size = new System.Drawing.Size(5, 35);
            this.miniSplit.TabIndex = 6;
            this.miniSplit.TabStop = false;
            this.miniSplit.Click += new System.EventHandler(this.miniSplit_Click);
            // 
            // cmbArbitrage
            // 
            this.cmbArbitrage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbArbitrage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArbitrage.FormattingEnabled = true;
            this.cmbArbitrage.Location = new System.Drawing.Point(625, 29);
            this.cmbArbitrage.Name = "cmbArbitrage";
            this.cmbArbitrage.Size = new System.Drawing.Size(51, 25);
            this.cmbArbitrage.TabIndex = 1;
            // 
            // btnArbitrage
            // 
            this.btnArbitrage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnArbitrage.Location = new System.Drawing.Point(676, 29);
            this.btnArbitrage.Name = "btnArbitrage";
            this.btnArbitrage.Size = new System.Drawing.Size(41, 25);
            this.btnArbitrage.TabIndex = 7;
            this.btnArbitrage.Text = "套利";
            this.btnArbitrage.UseVisualStyleBackColor = true;
            this.btnArbitrage.Click += new System.EventHandler(this.btnArbitrage_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(0, 29);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.leftTools);
            this.splitContainer.Panel1.SizeChanged += new System.EventHandler(this.splitContainer_Panel1_SizeChanged);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.contractQuotationList);
            this.splitContainer.Panel2.Controls.Add(this.contractQuotation);
            this.splitContainer.Size = new System.Drawing.Size(520, 333);
            this.splitContainer.SplitterDistance = 282;
            this.splitContainer.SplitterWidth = 5;
            this.splitContainer.TabIndex = 5;
            this.splitContainer.TabStop = false;
            // 
            // leftTools
            // 
            this.leftTools.Controls.Add(this.orderDealTabPage);
            this.leftTools.Controls.Add(this.orderDealTabPageT5);
            this.leftTools.Controls.Add(this.cancelTabPage);
            this.leftTools.Controls.Add(this.cancelTabPageT5);
            this.leftTools.Controls.Add(this.ordersTabPage);
            this.leftTools.Controls.Add(this.ordersTabPageT5);
            this.leftTools.Controls.Add(this.dealsTabPage);
            this.leftTools.Controls.Add(this.dealsTabPageT5);
            this.leftTools.Controls.Add(this.accountTabPage);
            this.leftTools.Controls.Add(this.accountTabPageT5);
            this.leftTools.Controls.Add(this.positionTabPage);
            this.leftTools.Controls.Add(this.positionTabPageT5);
            this.leftTools.Controls.Add(this.positionDetailTabPage);
            this.leftTools.Controls.Add(this.positionDetailTabPageT5);
            this.leftTools.Controls.Add(this.positionNetTabPageT5);
            this.leftTools.Controls.Add(this.positionDetailNetTabPageT5);
            this.leftTools.Controls.Add(this.advanceOrderTabPage);
            this.leftTools.Controls.Add(this.positionSpotTabPageT5);
            this.leftTools.Controls.Add(this.billTabPage);
            this.leftTools.Controls.Add(this.settingTabPage);
            this.leftTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftTools.Location = new System.Drawing.Point(0, 0);
            this.leftTools.Margin = new System.Windows.Forms.Padding(0);
            this.leftTools.Name = "leftTools";
            this.leftTools.Padding = new System.Drawing.Point(0, 0);
            this.leftTools.SelectedIndex = 0;
            this.leftTools.Size = new System.Drawing.Size(282, 333);
            this.leftTools.TabIndex = 4;
            this.leftTools.SelectedIndexChanged += new System.EventHandler(this.leftTools_SelectedIndexChanged);
            this.leftTools.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.leftTools_MouseDoubleClick);
            // 
            // orderDealTabPage
            // 
            this.orderDealTabPage.Controls.Add(this.orderDealPage);
            this.orderDealTabPage.Location = new System.Drawing.Point(4, 26);
            this.orderDealTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.orderDealTabPage.Name = "orderDealTabPage";
            this.orderDealTabPage.Size = new System.Drawing.Size(274, 303);
            this.orderDealTabPage.TabIndex = 10;
            this.orderDealTabPage.Text = "下单(F1)";
            this.orderDealTabPage.UseVisualStyleBackColor = true;
            // 
            // orderDealPage
            // 
            this.orderDealPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderDealPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.orderDealPage.Location = new System.Drawing.Point(0, 0);
            this.orderDealPage.Margin = new System.Windows.Forms.Padding(0);
            this.orderDealPage.Name = "orderDealPage";
            this.orderDealPage.Size = new System.Drawing.Size(274, 303);
            this.orderDealPage.TabIndex = 0;
            // 
            // orderDealTabPageT5
            // 
            this.orderDealTabPageT5.Controls.Add(this.orderDealPageT5);
            this.orderDealTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.orderDealTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.orderDealTabPageT5.Name = "orderDealTabPageT5";
            this.orderDealTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.orderDealTabPageT5.TabIndex = 0;
            this.orderDealTabPageT5.Text = "挂牌(F1)";
            this.orderDealTabPageT5.UseVisualStyleBackColor = true;
            // 
            // cancelTabPage
            // 
            this.cancelTabPage.Controls.Add(this.cancelPage);
            this.cancelTabPage.Location = new System.Drawing.Point(4, 26);
            this.cancelTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.cancelTabPage.Name = "cancelTabPage";
            this.cancelTabPage.Size = new System.Drawing.Size(275, 303);
            this.cancelTabPage.TabIndex = 11;
            this.cancelTabPage.Text = "撤单(F2)";
            this.cancelTabPage.UseVisualStyleBackColor = true;
            // 
            // cancelPage
            // 
            this.cancelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cancelPage.Location = new System.Drawing.Point(0, 0);
            this.cancelPage.Margin = new System.Windows.Forms.Padding(0);
            this.cancelPage.Name = "cancelPage";
            this.cancelPage.Size = new System.Drawing.Size(275, 303);
            this.cancelPage.TabIndex = 0;
            // 
            // cancelTabPageT5
            // 
            this.cancelTabPageT5.Controls.Add(cancelPageT5);
            this.cancelTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.cancelTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.cancelTabPageT5.Name = "cancelTabPageT5";
            this.cancelTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.cancelTabPageT5.TabIndex = 2;
            this.cancelTabPageT5.Text = "撤单(F2)";
            this.cancelTabPageT5.UseVisualStyleBackColor = true;
            // 
            // ordersTabPage
            // 
            this.ordersTabPage.Controls.Add(this.ordersPage);
            this.ordersTabPage.Location = new System.Drawing.Point(4, 26);
            this.ordersTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTabPage.Name = "ordersTabPage";
            this.ordersTabPage.Size = new System.Drawing.Size(275, 303);
            this.ordersTabPage.TabIndex = 12;
            this.ordersTabPage.Text = "委托查询(F3)";
            this.ordersTabPage.UseVisualStyleBackColor = true;
            // 
            // ordersPage
            // 
            this.ordersPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ordersPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ordersPage.Location = new System.Drawing.Point(0, 0);
            this.ordersPage.Margin = new System.Windows.Forms.Padding(0);
            this.ordersPage.Name = "ordersPage";
            this.ordersPage.Size = new System.Drawing.Size(275, 303);
            this.ordersPage.TabIndex = 0;
            // 
            // ordersTabPageT5
            // 
            this.ordersTabPageT5.Controls.Add(ordersPageT5);
            this.ordersTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.ordersTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTabPageT5.Name = "ordersTabPageT5";
            this.ordersTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.ordersTabPageT5.TabIndex = 3;
            this.ordersTabPageT5.Text = "挂牌查询(F3)";
            this.ordersTabPageT5.UseVisualStyleBackColor = true;
            // 
            // dealsTabPage
            // 
            this.dealsTabPage.Controls.Add(this.dealsPage);
            this.dealsTabPage.Location = new System.Drawing.Point(4, 26);
            this.dealsTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.dealsTabPage.Name = "dealsTabPage";
            this.dealsTabPage.Size = new System.Drawing.Size(275, 303);
            this.dealsTabPage.TabIndex = 13;
            this.dealsTabPage.Text = "成交查询(F4)";
            this.dealsTabPage.UseVisualStyleBackColor = true;
            // 
            // dealsPage
            // 
            this.dealsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dealsPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dealsPage.Location = new System.Drawing.Point(0, 0);
            this.dealsPage.Margin = new System.Windows.Forms.Padding(0);
            this.dealsPage.Name = "dealsPage";
            this.dealsPage.Size = new System.Drawing.Size(275, 303);
            this.dealsPage.TabIndex = 0;
            // 
            // dealsTabPageT5
            // 
            this.dealsTabPageT5.Controls.Add(this.dealsPageT5);
            this.dealsTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.dealsTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.dealsTabPageT5.Name = "dealsTabPageT5";
            this.dealsTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.dealsTabPageT5.TabIndex = 4;
            this.dealsTabPageT5.Text = "成交查询(F4)";
            this.dealsTabPageT5.UseVisualStyleBackColor = true;
            // 
            // accountTabPage
            // 
            this.accountTabPage.Controls.Add(this.accountPage);
            this.accountTabPage.Location = new System.Drawing.Point(4, 26);
            this.accountTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.accountTabPage.Name = "accountTabPage";
            this.accountTabPage.Size = new System.Drawing.Size(275, 303);
            this.accountTabPage.TabIndex = 14;
            this.accountTabPage.Text = "资金管理(F5)";
            this.accountTabPage.UseVisualStyleBackColor = true;
            // 
            // accountPage
            // 
            this.accountPage.BackColor = System.Drawing.Color.Transparent;
            this.accountPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.accountPage.Location = new System.Drawing.Point(0, 0);
            this.accountPage.Margin = new System.Windows.Forms.Padding(0);
            this.accountPage.Name = "accountPage";
            this.accountPage.Size = new System.Drawing.Size(275, 303);
            this.accountPage.TabIndex = 0;
            // 
            // accountTabPageT5
            // 
            this.accountTabPageT5.Controls.Add(accountPageT5);
            this.accountTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.accountTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.accountTabPageT5.Name = "accountTabPageT5";
            this.accountTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.accountTabPageT5.TabIndex = 1;
            this.accountTabPageT5.Text = "资金管理(F5)";
            this.accountTabPageT5.UseVisualStyleBackColor = true;
            // 
            // positionTabPage
            // 
            this.positionTabPage.Controls.Add(this.positionPage);
            this.positionTabPage.Location = new System.Drawing.Point(4, 26);
            this.positionTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.positionTabPage.Name = "positionTabPage";
            this.positionTabPage.Size = new System.Drawing.Size(275, 303);
            this.positionTabPage.TabIndex = 15;
            this.positionTabPage.Text = "持仓查询(F6)";
            this.positionTabPage.UseVisualStyleBackColor = true;
            // 
            // positionPage
            // 
            this.positionPage.DeliveryButtonVisble = false;
            this.positionPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.positionPage.Location = new System.Drawing.Point(0, 0);
            this.positionPage.Margin = new System.Windows.Forms.Padding(0);
            this.positionPage.Name = "positionPage";
            this.positionPage.Size = new System.Drawing.Size(275, 303);
            this.positionPage.TabIndex = 0;
            // 
            // positionTabPageT5
            // 
            this.positionTabPageT5.Controls.Add(positionPageT5);
            this.positionTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.positionTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionTabPageT5.Name = "positionTabPageT5";
            this.positionTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionTabPageT5.TabIndex = 5;
            this.positionTabPageT5.Text = "提单汇总(F6)";
            this.positionTabPageT5.UseVisualStyleBackColor = true;
            // 
            // positionDetailTabPage
            // 
            this.positionDetailTabPage.Controls.Add(this.positionDetailPage);
            this.positionDetailTabPage.Location = new System.Drawing.Point(4, 26);
            this.positionDetailTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.positionDetailTabPage.Name = "positionDetailTabPage";
            this.positionDetailTabPage.Size = new System.Drawing.Size(275, 303);
            this.positionDetailTabPage.TabIndex = 16;
            this.positionDetailTabPage.Text = "持仓明细(F7)";
            this.positionDetailTabPage.UseVisualStyleBackColor = true;
            // 
            // positionDetailPage
            // 
            this.positionDetailPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionDetailPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.positionDetailPage.Location = new System.Drawing.Point(0, 0);
            this.positionDetailPage.Margin = new System.Windows.Forms.Padding(0);
            this.positionDetailPage.Name = "positionDetailPage";
            this.positionDetailPage.Size = new System.Drawing.Size(275, 303);
            this.positionDetailPage.TabIndex = 0;
            // 
            // positionDetailTabPageT5
            // 
            this.positionDetailTabPageT5.Controls.Add(this.positionDetailPageT5);
            this.positionDetailTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.positionDetailTabPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionDetailTabPageT5.Name = "positionDetailTabPageT5";
            this.positionDetailTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionDetailTabPageT5.TabIndex = 6;
            this.positionDetailTabPageT5.Text = "提单明细(F7)";
            this.positionDetailTabPageT5.UseVisualStyleBackColor = true;
            // 
            // positionNetTabPageT5
            // 
            this.positionNetTabPageT5.BackColor = System.Drawing.SystemColors.Control;
            this.positionNetTabPageT5.Controls.Add(this.positionNetPageT5);
            this.positionNetTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.positionNetTabPageT5.Name = "positionNetTabPageT5";
            this.positionNetTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionNetTabPageT5.TabIndex = 17;
            this.positionNetTabPageT5.Text = "订货查询-简";
            // 
            // positionNetPageT5
            // 
            this.positionNetPageT5.DeliveryButtonVisble = false;
            this.positionNetPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionNetPageT5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.positionNetPageT5.Location = new System.Drawing.Point(0, 0);
            this.positionNetPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionNetPageT5.Name = "positionNetPageT5";
            this.positionNetPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionNetPageT5.TabIndex = 1;
            // 
            // positionDetailNetTabPageT5
            // 
            this.positionDetailNetTabPageT5.BackColor = System.Drawing.Color.Transparent;
            this.positionDetailNetTabPageT5.Controls.Add(this.positionDetailNetPageT5);
            this.positionDetailNetTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.positionDetailNetTabPageT5.Name = "positionDetailNetTabPageT5";
            this.positionDetailNetTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionDetailNetTabPageT5.TabIndex = 18;
            this.positionDetailNetTabPageT5.Text = "订货明细-简";
            this.positionDetailNetTabPageT5.UseVisualStyleBackColor = true;
            // 
            // positionDetailNetPageT5
            // 
            this.positionDetailNetPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionDetailNetPageT5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.positionDetailNetPageT5.Location = new System.Drawing.Point(0, 0);
            this.positionDetailNetPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionDetailNetPageT5.Name = "positionDetailNetPageT5";
            this.positionDetailNetPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionDetailNetPageT5.TabIndex = 0;
            // 
            // advanceOrderTabPage
            // 
            this.advanceOrderTabPage.Controls.Add(advanceOrderPage);
            this.advanceOrderTabPage.Location = new System.Drawing.Point(4, 26);
            this.advanceOrderTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.advanceOrderTabPage.Name = "advanceOrderTabPage";
            this.advanceOrderTabPage.Size = new System.Drawing.Size(275, 303);
            this.advanceOrderTabPage.TabIndex = 7;
            this.advanceOrderTabPage.Text = "预委托(F8)";
            this.advanceOrderTabPage.UseVisualStyleBackColor = true;
            // 
            // positionSpotTabPageT5
            // 
            this.positionSpotTabPageT5.Controls.Add(this.positionSpotPageT5);
            this.positionSpotTabPageT5.Location = new System.Drawing.Point(4, 26);
            this.positionSpotTabPageT5.Name = "positionSpotTabPageT5";
            this.positionSpotTabPageT5.Padding = new System.Windows.Forms.Padding(3);
            this.positionSpotTabPageT5.Size = new System.Drawing.Size(275, 303);
            this.positionSpotTabPageT5.TabIndex = 19;
            this.positionSpotTabPageT5.Text = "现货提单(F8)";
            this.positionSpotTabPageT5.UseVisualStyleBackColor = true;
            // 
            // positionSpotPageT5
            // 
            this.positionSpotPageT5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionSpotPageT5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.positionSpotPageT5.Location = new System.Drawing.Point(3, 3);
            this.positionSpotPageT5.Margin = new System.Windows.Forms.Padding(0);
            this.positionSpotPageT5.Name = "positionSpotPageT5";
            this.positionSpotPageT5.Size = new System.Drawing.Size(269, 297);
            this.positionSpotPageT5.TabIndex = 0;
            // 
            // billTabPage
            // 
            this.billTabPage.Controls.Add(this.billPage1);
            this.billTabPage.Location = new System.Drawing.Point(4, 26);
            this.billTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.billTabPage.Name = "billTabPage";
            this.billTabPage.Size = new System.Drawing.Size(275, 303);
            this.billTabPage.TabIndex = 8;
            this.billTabPage.Text = "账单查询(F9)";
            this.billTabPage.UseVisualStyleBackColor = true;
            // 
            // billPage1
            // 
            this.billPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.billPage1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.billPage1.Location = new System.Drawing.Point(0, 0);
            this.billPage1.Margin = new System.Windows.Forms.Padding(0);
            this.billPage1.Name = "billPage1";
            this.billPage1.Size = new System.Drawing.Size(275, 303);
            this.billPage1.TabIndex = 0;
            // 
            // settingTabPage
            // 
            this.settingTabPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.settingTabPage.Controls.Add(this.tabControl);
            this.settingTabPage.Location = new System.Drawing.Point(4, 26);
            this.settingTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.settingTabPage.Name = "settingTabPage";
            this.settingTabPage.Size = new System.Drawing.Size(274, 303);
            this.settingTabPage.TabIndex = 9;
            this.settingTabPage.Text = "设置(F10)";
            this.settingTabPage.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(contractInfoTabPage);
            this.tabControl.Controls.Add(memberInfoTabPage);
            this.tabControl.Controls.Add(passwordTabPage);
            this.tabControl.Controls.Add(userSetTabPage);
            this.tabControl.Controls.Add(this.soundSetTabPage);
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(274, 303);
            this.tabControl.TabIndex = 0;
            // 
            // contractInfoTabPage
            // 
            contractInfoTabPage.Controls.Add(this.contractInfoPage);
            contractInfoTabPage.Location = new System.Drawing.Point(4, 4);
            contractInfoTabPage.Margin = new System.Windows.Forms.Padding(0);
            contractInfoTabPage.Name = "contractInfoTabPage";
            contractInfoTabPage.Size = new System.Drawing.Size(266, 273);
            contractInfoTabPage.TabIndex = 0;
            contractInfoTabPage.Text = "合同信息";
            contractInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // memberInfoTabPage
            // 
            memberInfoTabPage.Controls.Add(this.memberInfoPage);
            memberInfoTabPage.Location = new System.Drawing.Point(4, 4);
            memberInfoTabPage.Margin = new System.Windows.Forms.Padding(0);
            memberInfoTabPage.Name = "memberInfoTabPage";
            memberInfoTabPage.Size = new System.Drawing.Size(184, 44);
            memberInfoTabPage.TabIndex = 1;
            memberInfoTabPage.Text = "会员信息";
            memberInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // passwordTabPage
            // 
            passwordTabPage.Controls.Add(this.passwordPage);
            passwordTabPage.Location = new System.Drawing.Point(4, 4);
            passwordTabPage.Margin = new System.Windows.Forms.Padding(0);
            passwordTabPage.Name = "passwordTabPage";
            passwordTabPage.Size = new System.Drawing.Size(184, 44);
            passwordTabPage.TabIndex = 2;
            passwordTabPage.Text = "密码管理";
            passwordTabPage.UseVisualStyleBackColor = true;
            // 
            // userSetTabPage
            // 
            userSetTabPage.Controls.Add(this.userSetPage);
            userSetTabPage.Location = new System.Drawing.Point(4, 4);
            userSetTabPage.Margin = new System.Windows.Forms.Padding(0);
            userSetTabPage.Name = "userSetTabPage";
            userSetTabPage.Size = new System.Drawing.Size(184, 44);
            userSetTabPage.TabIndex = 3;
            userSetTabPage.Text = "个性化设置";
            userSetTabPage.UseVisualStyleBackColor = true;
            // 
            // soundSetTabPage
            // 
            this.soundSetTabPage.Controls.Add(this.soundSetPage);
            this.soundSetTabPage.Location = new System.Drawing.Point(4, 4);
            this.soundSetTabPage.Name = "soundSetTabPage";
            this.soundSetTabPage.Size = new System.Drawing.Size(184, 44);
            this.soundSetTabPage.TabIndex = 4;
            this.soundSetTabPage.Text = "声音设置";
            this.soundSetTabPage.UseVisualStyleBackColor = true;
            // 
            // soundSetPage
            // 
            this.soundSetPage.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.soundSetPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.soundSetPage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.soundSetPage.Location = new System.Drawing.Point(0, 0);
            this.soundSetPage.Margin = new System.Windows.Forms.Padding(0);
            this.soundSetPage.Name = "soundSetPage";
            this.soundSetPage.Size = new System.Drawing.Size(184, 44);
            this.soundSetPage.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.spotAutoPage1);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(266, 273);
            this.tabPage1.TabIndex = 5;
            this.tabPage1.Text = "现货自动设置";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // spotAutoPage1
            // 
            this.spotAutoPage1.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.spotAutoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spotAutoPage1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.spotAutoPage1.Location = new System.Drawing.Point(0, 0);
            this.spotAutoPage1.Margin = new System.Windows.Forms.Padding(0);
            this.spotAutoPage1.Name = "spotAutoPage1";
            this.spotAutoPage1.Size = new System.Drawing.Size(266, 273);
            this.spotAutoPage1.TabIndex = 0;
            // 
            // contractQuotationList
            // 
            this.contractQuotationList.BackColor = System.Drawing.Color.Transparent;
            this.contractQuotationList.Colors = dfBuy;
            this.contractQuotationList.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contractQuotationList.Location = new System.Drawing.Point(19, 125);
            this.contractQuotationList.Margin = new System.Windows.Forms.Padding(0);
            this.contractQuotationList.Name = "contractQuotationList";
            this.contractQuotationList.QuotationInfo = null;
            this.contractQuotationList.Size = new System.Drawing.Size(187, 78);
            this.contractQuotationList.TabIndex = 1;
            // 
            // contractQuotation
            // 
            this.contractQuotation.BackColor = System.Drawing.Color.Transparent;
            this.contractQuotation.Colors = dfBuyU;
            this.contractQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contractQuotation.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.contractQuotation.IsAutoSpot = false;
            this.contractQuotation.Location = new System.Drawing.Point(0, 0);
            this.contractQuotation.Margin = new System.Windows.Forms.Padding(0);
            this.contractQuotation.Name = "contractQuotation";
            this.contractQuotation.QuotationInfo = null;
            this.contractQuotation.Size = new System.Drawing.Size(233, 30);
            this.contractQuotation.TabIndex = 0;
            this.contractQuotation.ItemClicked += new System.EventHandler<JALRITIA.DORVITEC.Trade.Quotation.ContractQuotationEventArgs>(this.QuotationForm_ItemClicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = JALRITIA.DORVITEC.Trade.Data.UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
            this.CanSaveAttribute = true;
            this.ClientSize = new System.Drawing.Size(720, 380);
            this.CloseableBox = true;
            this.Controls.Add(this.btnArbitrage);
            this.Controls.Add(this.cmbArbitrage);
            this.Controls.Add(this.miniSplit);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.rightTools);
            this.Controls.Add(this.statusBar);
            this.IconVisible = true;
            this.KeyPreview = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(250, 17);
            this.Name = "MainForm";
            this.TopWindowBarSize = new System.Drawing.Size(720, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 720;
            this.Controls.SetChildIndex(this.statusBar, 0);
            this.Controls.SetChildIndex(this.rightTools, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.Controls.SetChildIndex(this.miniSplit, 0);
            this.Controls.SetChildIndex(this.cmbArbitrage, 0);
            this.Controls.SetChildIndex(this.btnArbitrage, 0);
            this.orderToolsPage.ResumeLayout(false);
            this.rightTools.ResumeLayout(false);
            this.fastOrderPage.ResumeLayout(false);
            this.orderToolsPageT5.ResumeLayout(false);
            this.fastOrderPageT5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.miniSplit)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.leftTools.ResumeLayout(false);
            this.orderDealTabPage.ResumeLayout(false);
            this.orderDealTabPageT5.ResumeLayout(false);
            this.cancelTabPage.ResumeLayout(false);
            this.cancelTabPageT5.ResumeLayout(false);
            this.ordersTabPage.ResumeLayout(false);
            this.ordersTabPageT5.ResumeLayout(false);
            this.dealsTabPage.ResumeLayout(false);
            this.dealsTabPageT5.ResumeLayout(false);
            this.accountTabPage.ResumeLayout(false);
            this.accountTabPageT5.ResumeLayout(false);
            this.positionTabPage.ResumeLayout(false);
            this.positionTabPageT5.ResumeLayout(false);
            this.positionDetailTabPage.ResumeLayout(false);
            this.positionDetailTabPageT5.ResumeLayout(false);
            this.positionNetTabPageT5.ResumeLayout(false);
            this.positionDetailNetTabPageT5.ResumeLayout(false);
            this.advanceOrderTabPage.ResumeLayout(false);
            this.positionSpotTabPageT5.ResumeLayout(false);
            this.billTabPage.ResumeLayout(false);
            this.settingTabPage.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            contractInfoTabPage.ResumeLayout(false);
            memberInfoTabPage.ResumeLayout(false);
            passwordTabPage.ResumeLayout(false);
            userSetTabPage.ResumeLayout(false);
            this.soundSetTabPage.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private JALRITIA.DORVITEC.Controls.StatusBar statusBar;
        private System.Windows.Forms.TabControl rightTools;
        private System.Windows.Forms.TabControl leftTools;
        private System.Windows.Forms.TabPage fastOrderPageT5;
        private System.Windows.Forms.TabPage orderToolsPage;
        private System.Windows.Forms.TabPage cancelTabPageT5;
        private System.Windows.Forms.TabPage ordersTabPageT5;
        private System.Windows.Forms.TabPage dealsTabPageT5;
        private System.Windows.Forms.TabPage positionTabPageT5;
        private System.Windows.Forms.TabPage orderDealTabPageT5;
        private System.Windows.Forms.TabPage accountTabPageT5;
        private System.Windows.Forms.TabPage positionDetailTabPageT5;
        private System.Windows.Forms.TabPage advanceOrderTabPage;
        private System.Windows.Forms.TabPage billTabPage;
        private System.Windows.Forms.TabPage settingTabPage;
        private System.Windows.Forms.TabControl tabControl;
        private Controls.ContractInfoPage contractInfoPage;
        private Controls.MemberInfoPage memberInfoPage;
        private Controls.PasswordPage passwordPage;
        private Controls.UserSetPage userSetPage;
		private System.Windows.Forms.SplitContainer splitContainer;
		private Quotation.ContractQuotationGp contractQuotation;
		private System.Windows.Forms.PictureBox miniSplit;
		private Controls.BillPage billPage1;
        private System.Windows.Forms.TabPage soundSetTabPage;
        private Controls.SoundSetPage soundSetPage;
        private System.Windows.Forms.ComboBox cmbArbitrage;
        private System.Windows.Forms.Button btnArbitrage;
        private System.Windows.Forms.TabPage fastOrderPage;
        private Controls.FastOrderControl fastOrderControl;

        private System.Windows.Forms.TabPage orderDealTabPage;
        private System.Windows.Forms.TabPage cancelTabPage;
        private System.Windows.Forms.TabPage ordersTabPage;
        private System.Windows.Forms.TabPage dealsTabPage;
        private System.Windows.Forms.TabPage accountTabPage;
        private System.Windows.Forms.TabPage positionTabPage;
        private System.Windows.Forms.TabPage positionDetailTabPage;
        
        private Controls.OrderDealPage orderDealPage;
        private Controls.CancelPage cancelPage;
        private Controls.OrdersPage ordersPage;
        
        private Controls.AccountPage accountPage;
        private Controls.PositionPage positionPage;
        private Controls.PositionDetailPage positionDetailPage;
        private Controls.DealsPage dealsPage;


        #region T5改造
        private System.Windows.Forms.TabPage positionNetTabPageT5;
        private Controls.PositionNetPageT5 positionNetPageT5;
        private System.Windows.Forms.TabPage positionDetailNetTabPageT5;
        private Controls.PositionDetailNetPageT5 positionDetailNetPageT5;
        private System.Windows.Forms.TabPage orderToolsPageT5;
        private Controls.OrderControlT5 orderControlT51;
        private System.Windows.Forms.TabPage positionSpotTabPageT5;
        private Controls.PositionSpotPageT5 positionSpotPageT5;
        #endregion
        
		#region 改造
		private Quotation.ContractQuotationList contractQuotationList;
        private Controls.DealsPageT5 dealsPageT5;
        private Controls.OrderDealPageT5 orderDealPageT5;
        private Controls.PositionDetailPageT5 positionDetailPageT5;
        private System.Windows.Forms.TabPage tabPage1;
        private Controls.SpotAutoPage spotAutoPage1;
		#endregion
		
    }
}
