/*
 * Builds an account panel that stacks one control per currency account above a bottom-aligned tab
 * strip with position and receipts summaries, and pins bank and fund-allocation buttons to the
 * bottom right. On activation it keeps the Datas object from the message sender, labels the bank
 * button with the member's bank name and passes OnAccountInit to the account collection's Look,
 * which creates or refreshes account controls and subscribes to AccountChanged. Later change
 * events are routed by currency id through the accounts dictionary, and deactivation drops that
 * subscription. The bank button opens a bank-fund dialog built from member info. The allocation
 * button opens a single reusable window whose AdjustAllotPage is activated when first shown and
 * deactivated when closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Datas, ControlEvents and FireActive are not declared in this class and are reached through
    /// TradeControl or its bases.
    /// </summary>
    public class AccountPageT5 : TradeControl
    {
        /// <summary>
        /// Null until InitAccount0 receives the first tabbed account. It is separate from
        /// tabControl1, which holds the fixed summary pages.
        /// </summary>
        private TabControl tabControl;
        /// <summary>
        /// Holds messageSender cast to Datas from the latest OnActive, and is null if the sender
        /// was another type. Only the allocation window's Shown handler reads it.
        /// </summary>
        private Datas datas;
        private Button bankButton;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private PositionPageT5 positionPage1;
        private ReceiptsPage receiptsPage1;
        private TabControl tabControl1;
        private Button adjustButton;
        /// <summary>
        /// Maps CurId to the control shown for that currency. Entries are added or overwritten but
        /// never removed here.
        /// </summary>
        private Dictionary<string, AccountControlT5> accounts = new Dictionary<string, AccountControlT5>();
        private System.ComponentModel.IContainer components = null;

        public AccountPageT5()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which sets the spot button visible.
            this.positionPage1.SpotButtonVisble = false;
        }

        /// <summary>
        /// Only tabControl1's two summary pages get the image, and only at the moment the parent
        /// changes. Currency tabs in tabControl are not touched.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (this.Parent != null)
            {
                // Tab pages copy the parent's background image only when a parent is present.
                foreach (TabPage page in tabControl1.TabPages)
                {
                    page.BackgroundImage = this.Parent.BackgroundImage;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // This runs on every resize, so the bank button's bottom-right corner follows the
            // control's. With the 500x300 design size and a 90x28 button it lands at (410, 272).
            this.bankButton.Location = new Point(this.Width - this.bankButton.Width, this.Height - this.bankButton.Height);
            // The adjust button sits just left of the bank button. With a width of 500 and both
            // buttons 90 wide, bank is at x=410 and adjust at x=320.
            this.adjustButton.Location = new Point(this.Width - this.bankButton.Width-this.adjustButton.Width, this.Height - this.adjustButton.Height);
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            // The field is set before base activation runs, while this.Datas supplies the bank
            // name and accounts afterwards.
            this.datas = messageSender as Datas;
            base.OnActive(sender, messageSender, datas, events);
            // Reads MemberInfo, so this.Datas must be non-null once base activation returns.
            this.bankButton.Text = this.Datas.MemberInfo.BankName;
            this.Datas.AccountItems.Look(this.OnAccountInit);
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            // This undoes the subscription made in OnAccountInit. Without it, each reactivation
            // would add another AccountChanged handler.
            this.Datas.AccountItems.AccountChanged -= this.OnAccountChanged;
        }

        /// <summary>
        /// Creates and registers the control for a currency not yet in accounts. In tabbed mode the
        /// control fills a page titled with CurAb. Otherwise it is docked to the top of this
        /// control directly.
        /// </summary>
        private void InitAccount0(AccountInfo info, bool inTabPage)
        {
            var control = new AccountControlT5() { Location = new Point(0, 0) };
            if (inTabPage)
            {
                var page = new TabPage(info.CurrencyInfo.CurAb);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);


                // The tab strip is created lazily when the first tabbed account arrives, and all
                // later tabbed accounts share it.
                if (tabControl == null)
                {
                    tabControl = new TabControl() { Padding = new Point(0), Dock = DockStyle.Top };
                    this.Controls.Add(this.tabControl);
                }
                tabControl.TabPages.Add(page);
            }
            else
            {
                control.Dock = DockStyle.Top;
                this.Controls.Add(control);
            }
            // Keyed by CurId, so there is one control per currency. OnAccountChanged relies on
            // this map to route updates.
            this.accounts[info.CurId] = control;
            control.AccountInfo = info;
        }

        /// <summary>
        /// An empty collection creates no controls but still subscribes to AccountChanged.
        /// </summary>
        private void OnAccountInit(ICollection<AccountInfo> infos)
        {
            // Tabs are used only when this call delivers more than one account. A single account
            // is docked directly at the top, with no tab strip.
            var b = infos.Count > 1;
            // Since b is worked out per call, layouts can mix. A call with two new accounts sets b
            // true and tabs both, and a later call with one new account docks it at the top,
            // outside the existing tab strip.
            foreach (var info in infos)
            {
                AccountControlT5 account;
                // Accounts already seen are updated in place, so a second init does not add
                // duplicate controls or tabs.
                if (this.accounts.TryGetValue(info.CurId, out account))
                    account.AccountInfo = info;
                else
                    this.InitAccount0(info, b);
            }
            // This subscribes on every init callback. OnInactive removes the handler so that
            // repeated activations do not stack duplicate handlers.
            this.Datas.AccountItems.AccountChanged += this.OnAccountChanged;
        }

        /// <summary>
        /// Only the control's AccountInfo is replaced. The control is never rebuilt or moved
        /// between tab and top docking.
        /// </summary>
        private void OnAccountChanged(object sender, DataEventArgs<AccountInfo> e)
        {
            AccountControlT5 account;
            // Changes for a currency that has no control yet are ignored.
            if (this.accounts.TryGetValue(e.Data.CurId, out account))
                account.AccountInfo = e.Data;
        }

        /// <summary>
        /// Parameters are read from this.Datas at click time, so each click reflects current member
        /// info. A BankId of 0 gives IsClearing false, and any other BankId gives true, including
        /// for a large customer.
        /// </summary>
        private void bankButton_Click(object sender, EventArgs e)
        {
            // Large customers always send bank type 8 whatever BankId is. A member without a
            // password sends "editPassword" instead of an empty string.
            var bankOperateParam = new BankFund.ClientShow.OperateParam()
            {
                MarketId = this.Datas.LocalExchange.ExchangeId,
                IsClearing = this.Datas.MemberInfo.BankId != 0,
                ClientId = this.Datas.MemberInfo.ToClientId,//交易码
                ClientName = this.Datas.MemberInfo.ToAccountName,//户名
                MerchantId = this.Datas.MemberInfo.CenterAccount,//中心名称
                MerchantName = Datas.MemberInfo.CenterAccountName, //所属中心
                PassWord = this.Datas.MemberInfo.HasPassword ? string.Empty : "editPassword",  //密码
                OperatorId = this.Datas.OperatorId.ToString(),    //用户ID
                BankType = (BankFund.ClientShow.BankClassEnum)(this.Datas.MemberInfo.IsLargeCustomer ? 8 : this.Datas.MemberInfo.BankId),   //银行id
                MemberType = this.Datas.MemberInfo.MemberType, //会员类型
                BankAccount = this.Datas.MemberInfo.BankAccount, //银行账户
                LimitTime = Datas.MemberInfo.LimitTime,  // 限时
                IsJSBankAccount=this.Datas.MemberInfo.IsJSBankAccount,
                SignBankName=this.Datas.MemberInfo.SignBankName,
                SignBankBranchCode=this.Datas.MemberInfo.SignBankBranchCode
            };
            // The control must be on a form here, because FindForm's result is dereferenced for
            // the icon.
            BankFund.ClientShow.Show(this, this.Datas, bankOperateParam, new BankFund.ClientShow.WindowAttributes() { Icon = this.FindForm().Icon, FormStartPosition = FormStartPosition.CenterScreen });
        }

        /// <summary>
        /// The setter feeds this control and the position page, while OnParentChanged separately
        /// copies the parent's image onto the tab pages.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                // The image is forwarded to the position page only, not to the receipts page.
                this.positionPage1.BackgroundImage = base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Non-null from window creation until that window's FormClosed handler runs.
        /// </summary>
        private JALRITIA.DORVITEC.Controls.Form adjustForm = null;
        private void adjustButton_Click(object sender, EventArgs e)
        {
            // Only one allocation window exists at a time. Closing it clears the field so the next
            // click builds a fresh one.
            if (this.adjustForm == null)
            {
                // The title puts Datas.UserId in brackets after the button text, and the maximum
                // size follows the hosting form's.
                this.adjustForm = new JALRITIA.DORVITEC.Controls.Form
               {
                   Height = 400,
                   Width = 600,
                   Padding = new Padding(0),
                   StartPosition = FormStartPosition.CenterScreen,
                   Text = string.Format(this.adjustButton.Text + "[交易员:{0}]", this.Datas.UserId),
                   MaximumSize = this.FindForm().MaximumSize,
                   MaximizeBox = false,
                   MinimizeBox = false
               };
                this.adjustForm.Icon = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).Icon;
                this.adjustForm.Icon = this.FindForm().Icon;
                // These casts are dereferenced, so the hosting form must be a
                // JALRITIA.DORVITEC.Controls.Form.
                this.adjustForm.BackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImage;
                this.adjustForm.BackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).BackgroundImageLayout;

                adjustForm.TopWindowBackgroundImageLayout = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImageLayout;
                adjustForm.TopWindowBackgroundImage = (this.FindForm() as JALRITIA.DORVITEC.Controls.Form).TopWindowBackgroundImage;
                // A new page is made for each window, so a reopened window starts with fresh page
                // state.
                var adjustAllotPage = new AdjustAllotPage() { Dock = DockStyle.Fill };
                // The lambda captures adjustAllotPage, so each window's handler deactivates its
                // own page.
                this.adjustForm.FormClosed += (ss, ee) =>
                {
                    // Deactivates the page before the reference is dropped.
                    JALRITIA.DORVITEC.Controls.DORVITECControl.FireInactive(adjustAllotPage, this);
                    this.adjustForm = null;
                };

                // Activation is deferred until the window is shown. Here datas is the field set in
                // OnActive.
                this.adjustForm.Shown += (ss, ee) => { FireActive(adjustAllotPage, this, datas, this.Datas, this.ControlEvents); };
                this.adjustForm.Controls.Add(adjustAllotPage);

                // Called after the page has joined the window, whose background settings were
                // copied just above.
                adjustAllotPage.SetBackgroundImage();
                this.adjustForm.Show();
            }
            else
            {
                // A hidden existing window is shown again rather than rebuilt. Shown fires only on
                // a form's first showing, so the page is not activated a second time.
                if (!this.adjustForm.Visible) this.adjustForm.Show();
                this.adjustForm.Focus();
            }
        }

        /// <summary>
        /// components is never assigned in this class, so only base disposal does work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 500x300 layout: tabControl1 fills the control with its tabs at the
        /// bottom, a 3-pixel splitter sits at the top and both buttons are anchored bottom-right.
        /// Docking follows the order controls are added, and OnSizeChanged later replaces the
        /// designer button positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.positionPage1 = new PositionPageT5();
            this.tabPage2 = new TabPage();
            this.receiptsPage1 = new ReceiptsPage();
            this.bankButton = new Button();
            this.adjustButton = new Button();
            var splitter1 = new Splitter();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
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
            this.tabControl1.Alignment = TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Margin = new Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(500, 300);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.positionPage1);
            this.tabPage1.Location = new Point(4, 4);
            this.tabPage1.Margin = new Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(492, 270);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "提单汇总";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // positionPage1
            // 
            this.positionPage1.Dock = DockStyle.Fill;
            this.positionPage1.Font = new Font("微软雅黑", 9F);
            this.positionPage1.Location = new Point(0, 0);
            this.positionPage1.Margin = new Padding(0);
            this.positionPage1.Name = "positionPage1";
            this.positionPage1.Size = new Size(492, 270);
            this.positionPage1.SpotButtonVisble = true;
            this.positionPage1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.receiptsPage1);
            this.tabPage2.Location = new Point(4, 4);
            this.tabPage2.Margin = new Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(492, 270);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "仓单汇总";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // receiptsPage1
            // 
            this.receiptsPage1.Dock = DockStyle.Fill;
            this.receiptsPage1.Font = new Font("微软雅黑", 9F);
            this.receiptsPage1.Location = new Point(0, 0);
            this.receiptsPage1.Margin = new Padding(0);
            this.receiptsPage1.Name = "receiptsPage1";
            this.receiptsPage1.Size = new Size(492, 270);
            this.receiptsPage1.TabIndex = 0;
            // 
            // bankButton
            // 
            this.bankButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bankButton.Location = new Point(406, 270);
            this.bankButton.Margin = new Padding(0);
            this.bankButton.Name = "bankButton";
            this.bankButton.Size = new Size(90, 28);
            this.bankButton.TabIndex = 0;
            this.bankButton.UseVisualStyleBackColor = true;
            this.bankButton.Click += new EventHandler(this.bankButton_Click);
            // 
            // adjustButton
            // 
            this.adjustButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.adjustButton.Location = new Point(313, 270);
            this.adjustButton.Margin = new Padding(0);
            this.adjustButton.Name = "adjustButton";
            this.adjustButton.Size = new Size(90, 28);
            this.adjustButton.TabIndex = 3;
            this.adjustButton.Text = "资金分配";
            this.adjustButton.UseVisualStyleBackColor = true;
            this.adjustButton.Click += new EventHandler(this.adjustButton_Click);
            // 
            // AccountPageT5
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.bankButton);
            this.Controls.Add(splitter1);
            this.Controls.Add(this.adjustButton);
            this.Controls.Add(this.tabControl1);
            this.Margin = new Padding(0);
            this.Name = "AccountPageT5";
            this.Size = new Size(500, 300);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
