/*
 * Shows an account's money figures in a one-row strip of labels. InitializeComponent builds the
 * labels and must run first, because the AccountInfo setter writes into them. Setting AccountInfo
 * stores the account and queues one UI-thread update that formats each amount with
 * StringUtils.AsMoney. The net and balance figures also get a text color chosen from their value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Quotation;

namespace EvvoVo.Trading.Strategy {
    /// <summary>
    /// One-row strip of label and value pairs, all docked left. Docking places the last-added
    /// control first, so the Add calls run right to left, and changing their order reorders the
    /// row.
    /// </summary>
    public class AccountInfoControl : UserControl {
        /// <summary>
        /// Backing field. The getter returns it at once, even before the queued display update has
        /// run.
        /// </summary>
        private AccountInfo accountInfo;
        private System.ComponentModel.IContainer components;
        private DrawingLabel balance;
        private DrawingLabel cnyBalance;
        private DrawingLabel frzOrder;
        private DrawingLabel occpFund;
        private DrawingLabel avlbFund;
        private DrawingLabel poundage;
        private DrawingLabel realBalance;

        public AccountInfoControl() {
            this.InitializeComponent();
            // cnyBalance is never written again in this class, so it shows nothing.
            this.cnyBalance.Text = string.Empty;
        }

        [System.ComponentModel.DefaultValue(null)]
        public AccountInfo AccountInfo {
            get {
                return this.accountInfo;
            }
            set {
                this.accountInfo = value;
                // BeginInvoke moves the update onto the UI thread and needs the window handle to
                // exist. The argument captures the value as it was at the time of setting.
                this.BeginInvoke((Action<AccountInfo>) delegate(AccountInfo info) {
                    this.avlbFund.Text = StringUtils.AsMoney(info == null ? 0 : info.AvlbFund);
                    this.occpFund.Text = StringUtils.AsMoney(info == null ? 0 : info.PositionOccp);
                    this.frzOrder.Text = StringUtils.AsMoney(info == null ? 0 : info.FrzOrder);

                    // Net shown is CnyBalance minus TradePoundage, e.g. 1000 − 25 = 975. A null
                    // account shows zero everywhere.
                    long value = info == null ? 0 : info.CnyBalance - info.TradePoundage;
                    this.realBalance.Text = StringUtils.AsMoney(value);
                    this.realBalance.ForeColor = ColorUtils.ForeColor(value);

                    // value is reused for the second colored figure. balance shows AbsoluteBalance
                    // as it is, with no fee subtracted.
                    value = info == null ? 0 : info.AbsoluteBalance;
                    this.balance.Text = StringUtils.AsMoney(value);
                    this.balance.ForeColor = ColorUtils.ForeColor(value);

                    // This is the same TradePoundage subtracted for realBalance. With CnyBalance
                    // 1000 and fee 25, the strip shows 975 and 25.
                    this.poundage.Text = StringUtils.AsMoney(info == null ? 0 : info.TradePoundage);
                }, value);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caption labels are locals reachable only through Controls. Only value labels are
        /// fields the setter can reach. SuspendLayout defers layout until every control is added.
        /// </summary>
        private void InitializeComponent() {
            this.balance = new DrawingLabel();
            this.cnyBalance = new DrawingLabel();
            this.frzOrder = new DrawingLabel();
            this.occpFund = new DrawingLabel();
            this.avlbFund = new DrawingLabel();
            this.poundage = new DrawingLabel();
            this.realBalance = new DrawingLabel();
            Label label11 = new Label();
            Label label9 = new Label();
            Label label7 = new Label();
            Label label4 = new Label();
            Label label3 = new Label();
            Label label1 = new Label();
            this.SuspendLayout();
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Dock = DockStyle.Left;
            label11.Location = new Point(369, 0);
            label11.Margin = new Padding(0);
            label11.Name = "label11";
            label11.Size = new Size(65, 12);
            label11.TabIndex = 18;
            label11.Text = "账面价差：";
            label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = DockStyle.Left;
            label9.Location = new Point(258, 0);
            label9.Margin = new Padding(0);
            label9.Name = "label9";
            label9.Size = new Size(53, 12);
            label9.TabIndex = 16;
            label9.Text = "净盈亏：";
            label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Left;
            label7.Location = new Point(164, 0);
            label7.Margin = new Padding(0);
            label7.Name = "label7";
            label7.Size = new Size(65, 12);
            label7.TabIndex = 14;
            label7.Text = "报单冻结：";
            label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Left;
            label4.Location = new Point(94, 0);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(41, 12);
            label4.TabIndex = 12;
            label4.Text = "占用：";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Left;
            label3.Location = new Point(0, 0);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Size = new Size(65, 12);
            label3.TabIndex = 10;
            label3.Text = "可用资金：";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Left;
            label1.Location = new Point(463, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(53, 12);
            label1.TabIndex = 20;
            label1.Text = "手续费：";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // balance
            // 
            this.balance.AutoSize = true;
            this.balance.Dock = DockStyle.Left;
            this.balance.Location = new Point(434, 0);
            this.balance.Margin = new Padding(0);
            this.balance.Name = "balance";
            this.balance.Size = new Size(29, 12);
            this.balance.TabIndex = 19;
            this.balance.Text = "0.00";
            this.balance.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cnyBalance
            // 
            this.cnyBalance.AutoSize = true;
            this.cnyBalance.Dock = DockStyle.Left;
            this.cnyBalance.Location = new Point(311, 0);
            this.cnyBalance.Margin = new Padding(0);
            this.cnyBalance.Name = "cnyBalance";
            this.cnyBalance.Size = new Size(29, 12);
            this.cnyBalance.TabIndex = 17;
            this.cnyBalance.Text = "0.00";
            this.cnyBalance.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // frzOrder
            // 
            this.frzOrder.AutoSize = true;
            this.frzOrder.Dock = DockStyle.Left;
            this.frzOrder.Location = new Point(229, 0);
            this.frzOrder.Margin = new Padding(0);
            this.frzOrder.Name = "frzOrder";
            this.frzOrder.Size = new Size(29, 12);
            this.frzOrder.TabIndex = 15;
            this.frzOrder.Text = "0.00";
            this.frzOrder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // occpFund
            // 
            this.occpFund.AutoSize = true;
            this.occpFund.Dock = DockStyle.Left;
            this.occpFund.Location = new Point(135, 0);
            this.occpFund.Margin = new Padding(0);
            this.occpFund.Name = "occpFund";
            this.occpFund.Size = new Size(29, 12);
            this.occpFund.TabIndex = 13;
            this.occpFund.Text = "0.00";
            this.occpFund.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // avlbFund
            // 
            this.avlbFund.AutoSize = true;
            this.avlbFund.Dock = DockStyle.Left;
            this.avlbFund.Location = new Point(65, 0);
            this.avlbFund.Margin = new Padding(0);
            this.avlbFund.Name = "avlbFund";
            this.avlbFund.Size = new Size(29, 12);
            this.avlbFund.TabIndex = 11;
            this.avlbFund.Text = "0.00";
            this.avlbFund.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // poundage
            // 
            this.poundage.AutoSize = true;
            this.poundage.Dock = DockStyle.Left;
            this.poundage.Location = new Point(516, 0);
            this.poundage.Margin = new Padding(0);
            this.poundage.Name = "poundage";
            this.poundage.Size = new Size(29, 12);
            this.poundage.TabIndex = 21;
            this.poundage.Text = "0.00";
            this.poundage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // realBalance
            // 
            this.realBalance.AutoSize = true;
            this.realBalance.Dock = DockStyle.Left;
            this.realBalance.Location = new Point(340, 0);
            this.realBalance.Margin = new Padding(0);
            this.realBalance.Name = "realBalance";
            this.realBalance.Size = new Size(29, 12);
            this.realBalance.TabIndex = 23;
            this.realBalance.Text = "0.00";
            this.realBalance.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AccountInfoControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.poundage);
            this.Controls.Add(label1);
            this.Controls.Add(this.balance);
            this.Controls.Add(label11);
            this.Controls.Add(this.realBalance);
            this.Controls.Add(this.cnyBalance);
            this.Controls.Add(label9);
            this.Controls.Add(this.frzOrder);
            this.Controls.Add(label7);
            this.Controls.Add(this.occpFund);
            this.Controls.Add(label4);
            this.Controls.Add(this.avlbFund);
            this.Controls.Add(label3);
            this.Margin = new Padding(0);
            this.Name = "AccountInfoControl";
            this.Size = new Size(600, 12);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
