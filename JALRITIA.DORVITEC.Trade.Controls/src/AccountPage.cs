/*
 * Shows account panels for each currency above a tab control with position and receipt summaries,
 * plus a bank button and a fund-allocation button in the bottom-right corner. On activation,
 * OnActive hands OnAccountInit to Datas.AccountItems.Look. OnAccountInit builds or refreshes one
 * AccountControl per currency id and then subscribes OnAccountChanged, which OnInactive removes.
 * The accounts map, keyed by currency id, links the first build to later updates. The bank button
 * opens a BankFund window built from member info, and the allocation button keeps a single window
 * whose page is activated when the window is shown and deactivated when it closes.
 */
using System;
using System.Collections.Generic;
using JALRITIA.DORVITEC.Trade.Data;
using System.Windows.Forms;
using System.Drawing;
using JALRITIA.DORVITEC.Controls;


namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 账户页。
    /// </summary>
    public class AccountPage : TradeControl
    {
        /// <summary>
        /// Holds the per-currency tabs, separate from tabControl1. It stays null until a batch with
        /// more than one currency arrives.
        /// </summary>
        private TabControl tabControl;
        /// <summary>
        /// Set from messageSender on each activation. Null if the sender is not a Datas.
        /// </summary>
        private Datas datas;
        private Button bankButton;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private PositionPage positionPage1;
        private ReceiptsPage receiptsPage1;
        private TabControl tabControl1;
        private Button adjustButton;
        /// <summary>
        /// One panel per currency id. Entries are never removed, so a panel outlives deactivation
        /// and is reused on the next activation.
        /// </summary>
        private Dictionary<string, AccountControl> accounts = new Dictionary<string, AccountControl>();
        private System.ComponentModel.IContainer components = null;

        public AccountPage()
        {
            InitializeComponent();

            // This must come after InitializeComponent, which sets it to true.
            positionPage1.DeliveryButtonVisble = false;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // When the page is detached, the tab pages keep the image they copied earlier.
            if (Parent != null)
            {
                // Tab pages copy the parent's background image, which only exists once the page is
                // attached.
                foreach (TabPage t in tabControl1.TabPages)
                {
                    t.BackgroundImage = Parent.BackgroundImage;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Pins the bank button to the bottom-right corner. At 500x300 with 90x28 buttons, it
            // sits at (410, 272).
            bankButton.Location = new Point(Width - bankButton.Width, Height - bankButton.Height);

            // Placed just left of the bank button. With the sizes above, that is (320, 272).
            adjustButton.Location = new Point(Width - bankButton.Width - adjustButton.Width, Height - adjustButton.Height);
        }

        /// <summary>
        /// The parameter datas hides the field, so the field is written through this.datas.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            // Kept so it can be handed to the allocation page when its window is shown.
            this.datas = messageSender as Datas;

            base.OnActive(sender, messageSender, datas, events);

            // Change notifications are subscribed in OnAccountInit, after the first build, and
            // removed in OnInactive. Each activation subscribes once more, so the two must stay
            // paired.
            bankButton.Text = Datas.MemberInfo.BankName;

            Datas.AccountItems.Look(OnAccountInit);
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);

            Datas.AccountItems.AccountChanged -= OnAccountChanged;
        }

        /// <summary>
        /// Places the new panel in its own tab, titled with the currency abbreviation, or docks it
        /// directly at the top of the page. The info is assigned only after the panel is placed and
        /// registered.
        /// </summary>
        private void InitAccount0(AccountInfo info, bool inTabPage)
        {
            AccountControl ctl = new AccountControl() { Location = new Point(0, 0) };

            if (inTabPage)
            {
                TabPage page = new TabPage(info.CurrencyInfo.CurAb);

                ctl.Dock = DockStyle.Fill;

                page.Controls.Add(ctl);

                // The currency tab control is created on the first tabbed account and docked at
                // the top. It stays null while only one currency is shown.
                if (tabControl == null)
                {
                    tabControl = new TabControl() { Padding = new Point(0, 0), Dock = DockStyle.Top };

                    Controls.Add(tabControl);
                }

                tabControl.TabPages.Add(page);
            }
            else
            {
                ctl.Dock = DockStyle.Top;

                Controls.Add(ctl);
            }

            // Keyed by currency id. Later updates find the panel through this map.
            accounts[info.CurId] = ctl;

            ctl.AccountInfo = info;
        }

        /// <summary>
        /// Example: a first batch of two currencies gives Count 2, so both panels go into tabs. If
        /// a later batch holds one new currency, Count is 1, so that panel is docked directly at
        /// the top, outside the tab control.
        /// </summary>
        private void OnAccountInit(ICollection<AccountInfo> infos)
        {
            // Tabs are used only when this batch holds more than one currency. Controls that
            // already exist keep whatever placement they were given earlier.
            bool inTabPage = infos.Count > 1;

            foreach (AccountInfo info in infos)
            {
                AccountControl ctl;
                // A currency seen before only gets its data refreshed, so repeated activation adds
                // no second panel for it.
                if (accounts.TryGetValue(info.CurId, out ctl))
                    ctl.AccountInfo = info;
                else
                    InitAccount0(info, inTabPage);
            }

            // Added only after every panel in the batch exists, so any change that follows finds
            // its panel in accounts.
            Datas.AccountItems.AccountChanged += OnAccountChanged;
        }

        /// <summary>
        /// Changes for a currency without a panel are dropped. Panels are only created in
        /// OnAccountInit.
        /// </summary>
        private void OnAccountChanged(object sender, DataEventArgs<AccountInfo> e)
        {
            AccountControl ctl;
            if (accounts.TryGetValue(e.Data.CurId, out ctl))
                ctl.AccountInfo = e.Data;
        }

        private void bankButton_Click(object sender, EventArgs e)
        {
            // IsClearing is true whenever BankId is nonzero. BankType is BankId cast to the enum,
            // except that large customers get the fixed value 8. PassWord is empty when a password
            // already exists; otherwise it is a fixed marker string.
            var param = new BankFund.ClientShow.OperateParam()
                            {
                                MarketId = this.Datas.LocalExchange.ExchangeId,
                                IsClearing = Datas.MemberInfo.BankId != 0,
                                ClientId = Datas.MemberInfo.ToClientId,
                                ClientName = Datas.MemberInfo.ToAccountName,
                                MerchantId = Datas.MemberInfo.CenterAccount,
                                MerchantName = Datas.MemberInfo.CenterAccountName,
                                PassWord = this.Datas.MemberInfo.HasPassword ? string.Empty : "editPassword",
                                OperatorId = this.Datas.OperatorId.ToString(),
                                BankType =
                                    (BankFund.ClientShow.BankClassEnum)
                                    ((Datas.MemberInfo.IsLargeCustomer) ? 8 : Datas.MemberInfo.BankId),
                                MemberType = Datas.MemberInfo.MemberType,
                                BankAccount = this.Datas.MemberInfo.BankAccount,
                                LimitTime = this.Datas.MemberInfo.LimitTime
                            };
            // FindForm is read for the icon, so the page must sit on a form when the button is
            // clicked.
            var attr = new BankFund.ClientShow.WindowAttributes()
                           {
                               Icon = FindForm().Icon,
                               FormStartPosition = FormStartPosition.CenterScreen
                           };
            // This is an explicit cast, so a Datas that is not a BankData.Client throws
            // InvalidCastException here.
            BankFund.ClientShow.Show(this, (BankData.Client)this.Datas, param, attr);
        }

        private void adjustButton_Click(object sender, EventArgs e)
        {
            // Only one allocation window exists at a time. Later clicks re-show and focus it.
            if (adjustForm == null)
            {
                // The title appends the trader's UserId to the button's text through
                // string.Format.
                adjustForm = new global::JALRITIA.DORVITEC.Controls.Form
                                 {
                                     Height = 400,
                                     Width = 600,
                                     Padding = new Padding(0),
                                     StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                                     Text =
                                         string.Format(adjustButton.Text + "[交易员:{0}]", Datas.UserId),
                                     MaximumSize = FindForm().MaximumSize,
                                     MaximizeBox = false,
                                     MinimizeBox = false,
                                 };
                // The icon and background settings are copied from the host form. The later Icon
                // assignment overwrites the earlier one with the same form's icon.
                adjustForm.Icon = (FindForm() as global::JALRITIA.DORVITEC.Controls.Form).Icon;
                adjustForm.Icon = FindForm().Icon;
                adjustForm.BackgroundImage = (FindForm() as global::JALRITIA.DORVITEC.Controls.Form).BackgroundImage;
                adjustForm.BackgroundImageLayout = (FindForm() as global::JALRITIA.DORVITEC.Controls.Form).BackgroundImageLayout;
                adjustForm.TopWindowBackgroundImageLayout =
                    (FindForm() as global::JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImageLayout;
                adjustForm.TopWindowBackgroundImage = (FindForm() as global::JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImage;

                AdjustAllotPage page = new AdjustAllotPage() {Dock = DockStyle.Fill};

                // On close the page is deactivated and the reference cleared, so the next click
                // builds a fresh window.
                adjustForm.FormClosed += (ss, ee) =>
                                             {
                                                 // This passes this page as the sender, matching the
                                                 // sender given to FireActive on Shown.
                                                 JALRITIA.DORVITEC.Controls.DORVITECControl.FireInactive(page, this);
                                                 this.adjustForm = null;
                                             };
                // Activation of the page waits until the window is first shown.
                adjustForm.Shown += (ss, ee) => FireActive(page, this, datas, Datas, ControlEvents);

                // The page is added and its background set before Show, because Show raises Shown
                // and so activates the page.
                adjustForm.Controls.Add(page);
                page.SetBackgroundImage();
                adjustForm.Show();
            }
            else
            {
                // Show is called only when the window is hidden.
                if (!adjustForm.Visible)
                    adjustForm.Show();
                // Focus runs whether the window was hidden or already visible.
                adjustForm.Focus();
            }
        }

        /// <summary>
        /// Holds the open allocation window, or null. The FormClosed handler clears it.
        /// </summary>
        private JALRITIA.DORVITEC.Controls.Form adjustForm = null;

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base release the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout: a bottom-aligned tab control fills the page with the
        /// position and receipt summary tabs, a 3-pixel splitter is docked at the top, and two
        /// 90x28 buttons are anchored bottom-right. Layout is suspended while controls are added
        /// and resumed without forcing an immediate layout pass. DeliveryButtonVisble is set to
        /// true here, and the constructor turns it off afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            positionPage1 = new PositionPage();
            tabPage2 = new TabPage();
            receiptsPage1 = new ReceiptsPage();
            bankButton = new Button();
            adjustButton = new Button();
            Splitter splitter1 = new Splitter();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            SuspendLayout();
            // 
            // splitter1
            // 
            splitter1.Cursor = Cursors.HSplit;
            splitter1.Dock = DockStyle.Top;
            splitter1.Location = new Point(0, 0);
            splitter1.Margin = new Padding(0);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(500, 3);
            splitter1.TabIndex = 2;
            splitter1.TabStop = false;
            // 
            // tabControl1
            // 
            tabControl1.Alignment = TabAlignment.Bottom;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Margin = new Padding(0);
            tabControl1.Name = "tabControl1";
            tabControl1.Padding = new Point(0, 0);
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(500, 300);
            tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(positionPage1);
            tabPage1.Location = new Point(4, 4);
            tabPage1.Margin = new Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(492, 270);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "持仓汇总";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // positionPage1
            // 
            positionPage1.DeliveryButtonVisble = true;
            positionPage1.Dock = DockStyle.Fill;
            positionPage1.Font = new Font("微软雅黑", 9f);
            positionPage1.Location = new Point(0, 0);
            positionPage1.Margin = new Padding(0);
            positionPage1.Name = "positionPage1";
            positionPage1.Size = new Size(492, 270);
            positionPage1.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(receiptsPage1);
            tabPage2.Location = new Point(4, 4);
            tabPage2.Margin = new Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(492, 270);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "仓单汇总";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // receiptsPage1
            // 
            receiptsPage1.Dock = DockStyle.Fill;
            receiptsPage1.Font = new Font("微软雅黑", 9f);
            receiptsPage1.Location = new Point(0, 0);
            receiptsPage1.Margin = new Padding(0);
            receiptsPage1.Name = "receiptsPage1";
            receiptsPage1.Size = new Size(492, 270);
            receiptsPage1.TabIndex = 0;
            // 
            // bankButton
            // 
            bankButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bankButton.Location = new Point(406, 270);
            bankButton.Margin = new Padding(0);
            bankButton.Name = "bankButton";
            bankButton.Size = new Size(90, 28);
            bankButton.TabIndex = 0;
            bankButton.UseVisualStyleBackColor = true;
            bankButton.Click += new EventHandler(bankButton_Click);
            // 
            // adjustButton
            // 
            adjustButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            adjustButton.Location = new Point(313, 270);
            adjustButton.Margin = new Padding(0);
            adjustButton.Name = "adjustButton";
            adjustButton.Size = new Size(90, 28);
            adjustButton.TabIndex = 3;
            adjustButton.Text = "资金分配";
            adjustButton.UseVisualStyleBackColor = true;
            adjustButton.Click += new EventHandler(adjustButton_Click);
            // 
            // AccountPage
            // 
            AutoScaleDimensions = new SizeF(7f, 17f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(bankButton);
            Controls.Add(splitter1);
            Controls.Add(adjustButton);
            Controls.Add(tabControl1);
            Margin = new Padding(0);
            Name = "AccountPage";
            Size = new Size(500, 300);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
