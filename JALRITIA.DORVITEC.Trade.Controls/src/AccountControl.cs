/*
 * Shows a set of account fund figures as label and value pairs in a four-column TableLayoutPanel,
 * with each value in a read-only FlashingTextBox. The constructor builds and places the controls,
 * then sets one flash duration through FlashingTime. A caller hands over a whole AccountInfo
 * object through the AccountInfo property. Its setter stores the object and posts SetAccountInfo
 * to the interface thread with BeginInvoke. SetAccountInfo then formats each figure with AsMoney
 * and writes it into its box, including one box computed as the difference of two figures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Read-only grid of fund figures in label and value pairs, four columns wide. Values are
    /// pushed in whole through AccountInfo, never edited by the user.
    /// </summary>
    internal class AccountControl : TableLayoutPanel
    {
        /// <summary>
        /// Value boxes. The designer code sets ReadOnly on each one and TabStop to false, so they
        /// show figures but are skipped when the user tabs through the form.
        /// </summary>
        private JALRITIA.DORVITEC.Controls.FlashingTextBox avlbFund;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox depositOccpReal;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox frzOrder;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox acctBalance;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox fundIn;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox fundOut;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox cnyBalance;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox totalFundStatic;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox totalFundDynamic;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox poundage;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox frzRisk;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox frzDelivery;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox finance;
        private JALRITIA.DORVITEC.Controls.FlashingTextBox adjusted;
        private Label labelAvlbFund;
        private Label labelDepositOccpReal;
        private Label labelDepositOccp;
        private Label labelDepositOccpDif;
        private Label labelFrzOrder;
        private Label labelAcctBalance;
        private Label labelFundIn;
        private Label labelFundOut;
        private Label labelCnyBalance;
        private Label labelTotalFundStatic;
        private Label labelTotalFundDynamic;
        private Label labelPoundage;
        private Label labelFrzRisk;
        private Label labelFrzDelivery;
        private Label labelFinance;
        private Label labelAdjusted;
        JALRITIA.DORVITEC.Controls.FlashingTextBox depositOccp;
        JALRITIA.DORVITEC.Controls.FlashingTextBox depositOccpDif;

        private JALRITIA.DORVITEC.Controls.FlashingTextBox fundOnWay;
        private Label labelfundOnWay;
        /// <summary>
        /// Holds the object last passed to the AccountInfo setter and is null by default. The boxes
        /// show whatever SetAccountInfo last wrote, which can lag behind this field until the
        /// posted call runs.
        /// </summary>
        AccountInfo accountInfo;

        public AccountControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the 200 ms flash overrides the 500 ms set on each
            // box in the designer code.
            FlashingTime = 200;
        }

        /// <summary>
        /// Controls.Add(control, column, row) decides where each control appears: labels go in
        /// columns 0 and 2, values in columns 1 and 3, across nine filled rows. At the 500 px
        /// width, the two 100 px label columns leave 300 px, which the two 50 percent columns split
        /// into 150 px each, matching the box size. Nine 23 px rows make the 207 px height, so the
        /// tenth, percent-sized row gets no height until the control grows taller.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAvlbFund = new System.Windows.Forms.Label();
            this.labelDepositOccpReal = new System.Windows.Forms.Label();
            this.labelDepositOccp = new System.Windows.Forms.Label();
            this.labelDepositOccpDif = new System.Windows.Forms.Label();
            this.labelFrzOrder = new System.Windows.Forms.Label();
            this.labelAcctBalance = new System.Windows.Forms.Label();
            this.labelFundIn = new System.Windows.Forms.Label();
            this.labelFundOut = new System.Windows.Forms.Label();
            this.labelCnyBalance = new System.Windows.Forms.Label();
            this.labelTotalFundStatic = new System.Windows.Forms.Label();
            this.labelTotalFundDynamic = new System.Windows.Forms.Label();
            this.labelPoundage = new System.Windows.Forms.Label();
            this.labelFrzRisk = new System.Windows.Forms.Label();
            this.labelFrzDelivery = new System.Windows.Forms.Label();
            this.labelFinance = new System.Windows.Forms.Label();
            this.labelAdjusted = new System.Windows.Forms.Label();
            this.avlbFund = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.depositOccpReal = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.depositOccp = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.depositOccpDif = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.frzOrder = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.acctBalance = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.fundIn = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.fundOut = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.cnyBalance = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.totalFundStatic = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.totalFundDynamic = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.poundage = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.frzRisk = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.frzDelivery = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.finance = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.adjusted = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.fundOnWay = new JALRITIA.DORVITEC.Controls.FlashingTextBox();
            this.labelfundOnWay = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelAvlbFund
            // 
            this.labelAvlbFund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAvlbFund.Location = new System.Drawing.Point(0, 0);
            this.labelAvlbFund.Margin = new System.Windows.Forms.Padding(0);
            this.labelAvlbFund.Name = "labelAvlbFund";
            this.labelAvlbFund.Size = new System.Drawing.Size(100, 23);
            this.labelAvlbFund.TabIndex = 0;
            this.labelAvlbFund.Text = "可用资金";
            this.labelAvlbFund.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDepositOccpReal
            // 
            this.labelDepositOccpReal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDepositOccpReal.Location = new System.Drawing.Point(250, 0);
            this.labelDepositOccpReal.Margin = new System.Windows.Forms.Padding(0);
            this.labelDepositOccpReal.Name = "labelDepositOccpReal";
            this.labelDepositOccpReal.Size = new System.Drawing.Size(100, 23);
            this.labelDepositOccpReal.TabIndex = 2;
            this.labelDepositOccpReal.Text = "占用资金";
            this.labelDepositOccpReal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDepositOccp
            // 
            this.labelDepositOccp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDepositOccp.Location = new System.Drawing.Point(250, 0);
            this.labelDepositOccp.Margin = new System.Windows.Forms.Padding(0);
            this.labelDepositOccp.Name = "labelDepositOccpReal";
            this.labelDepositOccp.Size = new System.Drawing.Size(100, 23);
            this.labelDepositOccp.TabIndex = 2;
            this.labelDepositOccp.Text = "应收保证金";
            this.labelDepositOccp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDepositOccpDif
            // 
            this.labelDepositOccpDif.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDepositOccpDif.Location = new System.Drawing.Point(250, 0);
            this.labelDepositOccpDif.Margin = new System.Windows.Forms.Padding(0);
            this.labelDepositOccpDif.Name = "labelDepositOccpReal";
            this.labelDepositOccpDif.Size = new System.Drawing.Size(100, 23);
            this.labelDepositOccpDif.TabIndex = 2;
            this.labelDepositOccpDif.Text = "冲抵保证金";
            this.labelDepositOccpDif.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFrzOrder
            // 
            this.labelFrzOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFrzOrder.Location = new System.Drawing.Point(0, 23);
            this.labelFrzOrder.Margin = new System.Windows.Forms.Padding(0);
            this.labelFrzOrder.Name = "labelFrzOrder";
            this.labelFrzOrder.Size = new System.Drawing.Size(100, 23);
            this.labelFrzOrder.TabIndex = 4;
            this.labelFrzOrder.Text = "挂牌冻结";
            this.labelFrzOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAcctBalance
            // 
            this.labelAcctBalance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAcctBalance.Location = new System.Drawing.Point(0, 46);
            this.labelAcctBalance.Margin = new System.Windows.Forms.Padding(0);
            this.labelAcctBalance.Name = "labelAcctBalance";
            this.labelAcctBalance.Size = new System.Drawing.Size(100, 23);
            this.labelAcctBalance.TabIndex = 6;
            this.labelAcctBalance.Text = "账面价差";
            this.labelAcctBalance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFundIn
            // 
            this.labelFundIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFundIn.Location = new System.Drawing.Point(0, 115);
            this.labelFundIn.Margin = new System.Windows.Forms.Padding(0);
            this.labelFundIn.Name = "labelFundIn";
            this.labelFundIn.Size = new System.Drawing.Size(100, 23);
            this.labelFundIn.TabIndex = 8;
            this.labelFundIn.Text = "当日入金";
            this.labelFundIn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFundOut
            // 
            this.labelFundOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFundOut.Location = new System.Drawing.Point(250, 115);
            this.labelFundOut.Margin = new System.Windows.Forms.Padding(0);
            this.labelFundOut.Name = "labelFundOut";
            this.labelFundOut.Size = new System.Drawing.Size(100, 23);
            this.labelFundOut.TabIndex = 8;
            this.labelFundOut.Text = "当日出金";
            this.labelFundOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCnyBalance
            // 
            this.labelCnyBalance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCnyBalance.Location = new System.Drawing.Point(250, 46);
            this.labelCnyBalance.Margin = new System.Windows.Forms.Padding(0);
            this.labelCnyBalance.Name = "labelCnyBalance";
            this.labelCnyBalance.Size = new System.Drawing.Size(100, 23);
            this.labelCnyBalance.TabIndex = 10;
            this.labelCnyBalance.Text = "当日转让盈亏";
            this.labelCnyBalance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotalFundStatic
            // 
            this.labelTotalFundStatic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTotalFundStatic.Location = new System.Drawing.Point(0, 138);
            this.labelTotalFundStatic.Margin = new System.Windows.Forms.Padding(0);
            this.labelTotalFundStatic.Name = "labelTotalFundStatic";
            this.labelTotalFundStatic.Size = new System.Drawing.Size(100, 23);
            this.labelTotalFundStatic.TabIndex = 12;
            this.labelTotalFundStatic.Text = "静态权益";
            this.labelTotalFundStatic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotalFundDynamic
            // 
            this.labelTotalFundDynamic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTotalFundDynamic.Location = new System.Drawing.Point(250, 138);
            this.labelTotalFundDynamic.Margin = new System.Windows.Forms.Padding(0);
            this.labelTotalFundDynamic.Name = "labelTotalFundDynamic";
            this.labelTotalFundDynamic.Size = new System.Drawing.Size(100, 23);
            this.labelTotalFundDynamic.TabIndex = 12;
            this.labelTotalFundDynamic.Text = "动态权益";
            this.labelTotalFundDynamic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPoundage
            // 
            this.labelPoundage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPoundage.Location = new System.Drawing.Point(250, 23);
            this.labelPoundage.Margin = new System.Windows.Forms.Padding(0);
            this.labelPoundage.Name = "labelPoundage";
            this.labelPoundage.Size = new System.Drawing.Size(100, 23);
            this.labelPoundage.TabIndex = 14;
            this.labelPoundage.Text = "当日手续费";
            this.labelPoundage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFrzRisk
            // 
            this.labelFrzRisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFrzRisk.Location = new System.Drawing.Point(0, 92);
            this.labelFrzRisk.Margin = new System.Windows.Forms.Padding(0);
            this.labelFrzRisk.Name = "labelFrzRisk";
            this.labelFrzRisk.Size = new System.Drawing.Size(100, 23);
            this.labelFrzRisk.TabIndex = 16;
            this.labelFrzRisk.Text = "风控冻结";
            this.labelFrzRisk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFrzDelivery
            // 
            this.labelFrzDelivery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFrzDelivery.Location = new System.Drawing.Point(250, 92);
            this.labelFrzDelivery.Margin = new System.Windows.Forms.Padding(0);
            this.labelFrzDelivery.Name = "labelFrzDelivery";
            this.labelFrzDelivery.Size = new System.Drawing.Size(100, 23);
            this.labelFrzDelivery.TabIndex = 18;
            this.labelFrzDelivery.Text = "未了结货款";
            this.labelFrzDelivery.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFinance
            // 
            this.labelFinance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFinance.Location = new System.Drawing.Point(0, 69);
            this.labelFinance.Margin = new System.Windows.Forms.Padding(0);
            this.labelFinance.Name = "labelFinance";
            this.labelFinance.Size = new System.Drawing.Size(100, 23);
            this.labelFinance.TabIndex = 20;
            this.labelFinance.Text = "融资资金";
            this.labelFinance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAdjusted
            // 
            this.labelAdjusted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAdjusted.Location = new System.Drawing.Point(250, 69);
            this.labelAdjusted.Margin = new System.Windows.Forms.Padding(0);
            this.labelAdjusted.Name = "labelAdjusted";
            this.labelAdjusted.Size = new System.Drawing.Size(100, 23);
            this.labelAdjusted.TabIndex = 22;
            this.labelAdjusted.Text = "调整资金";
            this.labelAdjusted.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // avlbFund
            // 
            this.avlbFund.BackColor = System.Drawing.SystemColors.Control;
            this.avlbFund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avlbFund.FlashingTime = 500D;
            this.avlbFund.Location = new System.Drawing.Point(100, 0);
            this.avlbFund.Margin = new System.Windows.Forms.Padding(0);
            this.avlbFund.Name = "avlbFund";
            this.avlbFund.ReadOnly = true;
            this.avlbFund.Size = new System.Drawing.Size(150, 23);
            this.avlbFund.TabIndex = 1;
            this.avlbFund.TabStop = false;
            // 
            // depositOccpReal
            // 
            this.depositOccpReal.BackColor = System.Drawing.SystemColors.Control;
            this.depositOccpReal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.depositOccpReal.FlashingTime = 500D;
            this.depositOccpReal.Location = new System.Drawing.Point(350, 0);
            this.depositOccpReal.Margin = new System.Windows.Forms.Padding(0);
            this.depositOccpReal.Name = "depositOccpReal";
            this.depositOccpReal.ReadOnly = true;
            this.depositOccpReal.Size = new System.Drawing.Size(150, 23);
            this.depositOccpReal.TabIndex = 3;
            this.depositOccpReal.TabStop = false;
            // 
            // depositOccp
            // 
            this.depositOccp.BackColor = System.Drawing.SystemColors.Control;
            this.depositOccp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.depositOccp.FlashingTime = 500D;
            this.depositOccp.Location = new System.Drawing.Point(350, 0);
            this.depositOccp.Margin = new System.Windows.Forms.Padding(0);
            this.depositOccp.Name = "depositOccpReal";
            this.depositOccp.ReadOnly = true;
            this.depositOccp.Size = new System.Drawing.Size(150, 23);
            this.depositOccp.TabIndex = 3;
            this.depositOccp.TabStop = false;
            // 
            // depositOccpDif
            // 
            this.depositOccpDif.BackColor = System.Drawing.SystemColors.Control;
            this.depositOccpDif.Dock = System.Windows.Forms.DockStyle.Fill;
            this.depositOccpDif.FlashingTime = 500D;
            this.depositOccpDif.Location = new System.Drawing.Point(350, 0);
            this.depositOccpDif.Margin = new System.Windows.Forms.Padding(0);
            this.depositOccpDif.Name = "depositOccpReal";
            this.depositOccpDif.ReadOnly = true;
            this.depositOccpDif.Size = new System.Drawing.Size(150, 23);
            this.depositOccpDif.TabIndex = 3;
            this.depositOccpDif.TabStop = false;
            // 
            // frzOrder
            // 
            this.frzOrder.BackColor = System.Drawing.SystemColors.Control;
            this.frzOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frzOrder.FlashingTime = 500D;
            this.frzOrder.Location = new System.Drawing.Point(100, 23);
            this.frzOrder.Margin = new System.Windows.Forms.Padding(0);
            this.frzOrder.Name = "frzOrder";
            this.frzOrder.ReadOnly = true;
            this.frzOrder.Size = new System.Drawing.Size(150, 23);
            this.frzOrder.TabIndex = 5;
            this.frzOrder.TabStop = false;
            // 
            // acctBalance
            // 
            this.acctBalance.BackColor = System.Drawing.SystemColors.Control;
            this.acctBalance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.acctBalance.FlashingTime = 500D;
            this.acctBalance.Location = new System.Drawing.Point(100, 46);
            this.acctBalance.Margin = new System.Windows.Forms.Padding(0);
            this.acctBalance.Name = "acctBalance";
            this.acctBalance.ReadOnly = true;
            this.acctBalance.Size = new System.Drawing.Size(150, 23);
            this.acctBalance.TabIndex = 7;
            this.acctBalance.TabStop = false;
            // 
            // fundIn
            // 
            this.fundIn.BackColor = System.Drawing.SystemColors.Control;
            this.fundIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fundIn.FlashingTime = 500D;
            this.fundIn.Location = new System.Drawing.Point(100, 115);
            this.fundIn.Margin = new System.Windows.Forms.Padding(0);
            this.fundIn.Name = "fundIn";
            this.fundIn.ReadOnly = true;
            this.fundIn.Size = new System.Drawing.Size(150, 23);
            this.fundIn.TabIndex = 9;
            this.fundIn.TabStop = false;
            // 
            // fundOut
            // 
            this.fundOut.BackColor = System.Drawing.SystemColors.Control;
            this.fundOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fundOut.FlashingTime = 500D;
            this.fundOut.Location = new System.Drawing.Point(350, 115);
            this.fundOut.Margin = new System.Windows.Forms.Padding(0);
            this.fundOut.Name = "fundOut";
            this.fundOut.ReadOnly = true;
            this.fundOut.Size = new System.Drawing.Size(150, 23);
            this.fundOut.TabIndex = 9;
            this.fundOut.TabStop = false;
            // 
            // cnyBalance
            // 
            this.cnyBalance.BackColor = System.Drawing.SystemColors.Control;
            this.cnyBalance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnyBalance.FlashingTime = 500D;
            this.cnyBalance.Location = new System.Drawing.Point(350, 46);
            this.cnyBalance.Margin = new System.Windows.Forms.Padding(0);
            this.cnyBalance.Name = "cnyBalance";
            this.cnyBalance.ReadOnly = true;
            this.cnyBalance.Size = new System.Drawing.Size(150, 23);
            this.cnyBalance.TabIndex = 11;
            this.cnyBalance.TabStop = false;
            // 
            // totalFundStatic
            // 
            this.totalFundStatic.BackColor = System.Drawing.SystemColors.Control;
            this.totalFundStatic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalFundStatic.FlashingTime = 500D;
            this.totalFundStatic.Location = new System.Drawing.Point(100, 138);
            this.totalFundStatic.Margin = new System.Windows.Forms.Padding(0);
            this.totalFundStatic.Name = "totalFundStatic";
            this.totalFundStatic.ReadOnly = true;
            this.totalFundStatic.Size = new System.Drawing.Size(150, 23);
            this.totalFundStatic.TabIndex = 13;
            this.totalFundStatic.TabStop = false;
            // 
            // totalFundDynamic
            // 
            this.totalFundDynamic.BackColor = System.Drawing.SystemColors.Control;
            this.totalFundDynamic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalFundDynamic.FlashingTime = 500D;
            this.totalFundDynamic.Location = new System.Drawing.Point(350, 138);
            this.totalFundDynamic.Margin = new System.Windows.Forms.Padding(0);
            this.totalFundDynamic.Name = "totalFundDynamic";
            this.totalFundDynamic.ReadOnly = true;
            this.totalFundDynamic.Size = new System.Drawing.Size(150, 23);
            this.totalFundDynamic.TabIndex = 13;
            this.totalFundDynamic.TabStop = false;
            // 
            // poundage
            // 
            this.poundage.BackColor = System.Drawing.SystemColors.Control;
            this.poundage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.poundage.FlashingTime = 500D;
            this.poundage.Location = new System.Drawing.Point(350, 23);
            this.poundage.Margin = new System.Windows.Forms.Padding(0);
            this.poundage.Name = "poundage";
            this.poundage.ReadOnly = true;
            this.poundage.Size = new System.Drawing.Size(150, 23);
            this.poundage.TabIndex = 15;
            this.poundage.TabStop = false;
            // 
            // frzRisk
            // 
            this.frzRisk.BackColor = System.Drawing.SystemColors.Control;
            this.frzRisk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frzRisk.FlashingTime = 500D;
            this.frzRisk.Location = new System.Drawing.Point(100, 92);
            this.frzRisk.Margin = new System.Windows.Forms.Padding(0);
            this.frzRisk.Name = "frzRisk";
            this.frzRisk.ReadOnly = true;
            this.frzRisk.Size = new System.Drawing.Size(150, 23);
            this.frzRisk.TabIndex = 17;
            this.frzRisk.TabStop = false;
            // 
            // frzDelivery
            // 
            this.frzDelivery.BackColor = System.Drawing.SystemColors.Control;
            this.frzDelivery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frzDelivery.FlashingTime = 500D;
            this.frzDelivery.Location = new System.Drawing.Point(350, 92);
            this.frzDelivery.Margin = new System.Windows.Forms.Padding(0);
            this.frzDelivery.Name = "frzDelivery";
            this.frzDelivery.ReadOnly = true;
            this.frzDelivery.Size = new System.Drawing.Size(150, 23);
            this.frzDelivery.TabIndex = 19;
            this.frzDelivery.TabStop = false;
            // 
            // finance
            // 
            this.finance.BackColor = System.Drawing.SystemColors.Control;
            this.finance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.finance.FlashingTime = 500D;
            this.finance.Location = new System.Drawing.Point(100, 69);
            this.finance.Margin = new System.Windows.Forms.Padding(0);
            this.finance.Name = "finance";
            this.finance.ReadOnly = true;
            this.finance.Size = new System.Drawing.Size(150, 23);
            this.finance.TabIndex = 21;
            this.finance.TabStop = false;
            // 
            // adjusted
            // 
            this.adjusted.BackColor = System.Drawing.SystemColors.Control;
            this.adjusted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjusted.FlashingTime = 500D;
            this.adjusted.Location = new System.Drawing.Point(350, 69);
            this.adjusted.Margin = new System.Windows.Forms.Padding(0);
            this.adjusted.Name = "adjusted";
            this.adjusted.ReadOnly = true;
            this.adjusted.Size = new System.Drawing.Size(150, 23);
            this.adjusted.TabIndex = 23;
            this.adjusted.TabStop = false;

            // 
            // fundOnWay
            // 
            this.fundOnWay.BackColor = System.Drawing.SystemColors.Control;
            this.fundOnWay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fundOnWay.FlashingTime = 500D;
            this.fundOnWay.Location = new System.Drawing.Point(350, 69);
            this.fundOnWay.Margin = new System.Windows.Forms.Padding(0);
            this.fundOnWay.Name = "fundOnWay";
            this.fundOnWay.ReadOnly = true;
            this.fundOnWay.Size = new System.Drawing.Size(150, 21);
            this.fundOnWay.TabIndex = 23;
            this.fundOnWay.TabStop = false;
            // 
            // labelfundOnWay
            // 
            this.labelfundOnWay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelfundOnWay.Location = new System.Drawing.Point(250, 46);
            this.labelfundOnWay.Margin = new System.Windows.Forms.Padding(0);
            this.labelfundOnWay.Name = "labelfundOnWay";
            this.labelfundOnWay.Size = new System.Drawing.Size(100, 23);
            this.labelfundOnWay.TabIndex = 10;
            this.labelfundOnWay.Text = "待出资金";
            this.labelfundOnWay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AccountControl
            // 
            this.ColumnCount = 4;
            this.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));

            this.Controls.Add(this.fundOnWay, 1, 8);
            this.Controls.Add(this.labelfundOnWay, 0, 8);
            this.Controls.Add(this.depositOccpDif, 3, 7);
            this.Controls.Add(this.labelDepositOccpDif, 2, 7);
            this.Controls.Add(this.depositOccp, 1, 7);
            this.Controls.Add(this.labelDepositOccp, 0, 7);
            this.Controls.Add(this.totalFundDynamic, 3, 6);
            this.Controls.Add(this.labelTotalFundDynamic, 2, 6);
            this.Controls.Add(this.totalFundStatic, 1, 6);
            this.Controls.Add(this.labelTotalFundStatic, 0, 6);
            this.Controls.Add(this.fundOut, 3, 5);
            this.Controls.Add(this.labelFundOut, 2, 5);
            this.Controls.Add(this.fundIn, 1, 5);
            this.Controls.Add(this.labelFundIn, 0, 5);
            this.Controls.Add(this.frzDelivery, 3, 4);
            this.Controls.Add(this.labelFrzDelivery, 2, 4);
            this.Controls.Add(this.frzRisk, 1, 4);
            this.Controls.Add(this.labelFrzRisk, 0, 4);
            this.Controls.Add(this.adjusted, 3, 3);
            this.Controls.Add(this.labelAdjusted, 2, 3);
            this.Controls.Add(this.finance, 1, 3);
            this.Controls.Add(this.labelFinance, 0, 3);
            this.Controls.Add(this.cnyBalance, 3, 2);
            this.Controls.Add(this.labelCnyBalance, 2, 2);
            this.Controls.Add(this.acctBalance, 1, 2);
            this.Controls.Add(this.labelAcctBalance, 0, 2);
            this.Controls.Add(this.poundage, 3, 1);
            this.Controls.Add(this.labelPoundage, 2, 1);
            this.Controls.Add(this.frzOrder, 1, 1);
            this.Controls.Add(this.labelFrzOrder, 0, 1);
            this.Controls.Add(this.depositOccpReal, 3, 0);
            this.Controls.Add(this.labelDepositOccpReal, 2, 0);
            this.Controls.Add(this.avlbFund, 1, 0);
            this.Controls.Add(this.labelAvlbFund, 0, 0);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.RowCount = 10;
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Size = new System.Drawing.Size(500, 207);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Writing copies the value into each box named in the setter, one assignment per box. A
        /// box that should follow the shared duration needs its own line there.
        /// </summary>
        [DefaultValue(200), Description("Unit is Millisecond")]
        public double FlashingTime
        {
            // Every box is set to the same value, so the first box stands in for all of them.
            get { return avlbFund.FlashingTime; }
            set {
                avlbFund.FlashingTime = value;
                depositOccpReal.FlashingTime = value;
                frzOrder.FlashingTime = value;
                acctBalance.FlashingTime = value;
                fundIn.FlashingTime = value;
                fundOut.FlashingTime = value;
                cnyBalance.FlashingTime = value;
                totalFundStatic.FlashingTime = value;
                totalFundDynamic.FlashingTime = value;
                poundage.FlashingTime = value;
                frzRisk.FlashingTime = value;
                frzDelivery.FlashingTime = value;
                finance.FlashingTime = value;
                adjusted.FlashingTime = value;
                fundOnWay.FlashingTime = value;
            }
        }

        [DefaultValue(null)]
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            // The field is stored at once, so the getter returns the new object before the boxes
            // change. Drawing is posted to the interface thread, which makes this safe to call
            // from a data thread. BeginInvoke needs the window handle to exist, so set this only
            // after the control has been created.
            set
            {
                accountInfo = value;
                // A null value is stored but posts no update, so the boxes keep the figures from
                // the previous object.
                if (value != null)
                    BeginInvoke(new Action<AccountInfo>(SetAccountInfo), value);
            }
        }

        /// <summary>
        /// Runs on the interface thread. info must not be null, since every field is read from it
        /// without a check.
        /// </summary>
        void SetAccountInfo(AccountInfo info)
        {
            // Each line converts one AccountInfo figure with AsMoney and assigns it to its box's
            // Text. All of these writes happen within the one posted call, in the order shown.
            this.avlbFund.Text = info.AvlbFund.AsMoney();
            this.depositOccpReal.Text = info.PositionOccpReal.AsMoney();
            this.frzOrder.Text = info.FrzOrder.AsMoney();
            this.acctBalance.Text = info.RealtimeBalance.AsMoney();
            this.fundIn.Text = info.Ins.AsMoney();
            this.fundOut.Text = info.Outs.AsMoney();
            this.acctBalance.Text = info.AbsoluteBalance.AsMoney();
            this.cnyBalance.Text = info.CnyBalance.AsMoney();
            this.totalFundStatic.Text = info.TotalFundStatic.AsMoney();
            this.totalFundDynamic.Text = info.TotalFundDynamic.AsMoney();
            this.poundage.Text = info.TradePoundage.AsMoney();
            this.frzRisk.Text = info.FrzRisk.AsMoney();
            this.frzDelivery.Text = info.NotCloseFund.AsMoney();
            this.finance.Text = info.FinancingFund.AsMoney();
            this.adjusted.Text = info.AdjustFund.AsMoney();
            this.fundOnWay.Text = info.FundOnWay.AsMoney();
            this.depositOccp.Text = info.PositionOccp.AsMoney();
            // This is the required margin minus the occupied margin. For example, 1000 required
            // and 800 occupied shows 200.
            this.depositOccpDif.Text = (info.PositionOccp - info.PositionOccpReal).AsMoney();
        }
    }
}
