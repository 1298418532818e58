namespace JALRITIA.DORVITEC.Trade.Controls
{
    partial class PositionPageT5
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnSpotOut = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.cmbBuyOrSell = new System.Windows.Forms.ComboBox();
            this.cmbContractId = new System.Windows.Forms.ComboBox();
            this.positions = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderMonth = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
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
            // columnHeaderMonth
            // 
            columnHeaderMonth.Name = "columnHeader2";
            columnHeaderMonth.Text = "交割期";
            columnHeaderMonth.Width = 70;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "买/卖";
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "订金/仓单";
            columnHeader4.Width = 70;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "订立均价";
            columnHeader5.Width = 100;
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "持有均价";
            columnHeader8.Width = 100;
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "账面价差";
            columnHeader9.Width = 100;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "已转现货交割量";
            columnHeader7.Width = 80;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.Transparent;
            panel1.Controls.Add(this.btnSpotOut);
            panel1.Controls.Add(this.btnClose);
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
            // btnSpotOut
            // 
            this.btnSpotOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right));
            this.btnSpotOut.Location = new System.Drawing.Point(361, 1);
            this.btnSpotOut.Name = "btnSpotOut";
            this.btnSpotOut.Size = new System.Drawing.Size(80, 25);
            this.btnSpotOut.TabIndex = 8;
            this.btnSpotOut.Text = "转现货交割";
            this.btnSpotOut.UseVisualStyleBackColor = true;
            this.btnSpotOut.Click += new System.EventHandler(this.btnSpotOut_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right));
            this.btnClose.Location = new System.Drawing.Point(441, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "提单转让";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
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
            // 
            // positions
            // 
            this.positions.AllowColumnReorder = true;
            this.positions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeaderMonth,
            columnHeader3,
            columnHeader4,
            columnHeader6,
            this.columnHeader18,
            this.columnHeader21,
            columnHeader5,
            columnHeader8,
            columnHeader9,
            this.columnHeader19,
            columnHeader7,
            this.columnHeader2});
            this.positions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positions.FullRowSelect = true;
            this.positions.GridLines = true;
            this.positions.HideSelection = false;
            this.positions.IsAbsoluteUI = false;
            this.positions.Location = new System.Drawing.Point(0, 27);
            this.positions.Margin = new System.Windows.Forms.Padding(0);
            this.positions.Name = "positions";
            this.positions.ShowItemToolTips = true;
            this.positions.Size = new System.Drawing.Size(522, 273);
            this.positions.SortBaseColumns = null;
            this.positions.SortedAble = true;
            this.positions.TabIndex = 7;
            this.positions.TabStop = false;
            this.positions.UnSortBottomRows = 0;
            this.positions.UseCompatibleStateImageBehavior = false;
            this.positions.View = System.Windows.Forms.View.Details;
            this.positions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.positions_MouseClick);
            // 
            // columnHeader18
            // 
            this.columnHeader18.Name = "columnHeader18";
            this.columnHeader18.Text = "可用";
            this.columnHeader18.Width = 80;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Name = "columnHeader21";
            this.columnHeader21.Text = ">5日可用";
            this.columnHeader21.Width = 80;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Name = "columnHeader19";
            this.columnHeader19.Text = "订立价差";
            this.columnHeader19.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader1";
            this.columnHeader2.Text = "品种";
            // 
            // PositionPageT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.positions);
            this.Controls.Add(panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PositionPageT5";
            this.Size = new System.Drawing.Size(522, 300);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cmbContractId;
        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView positions;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ComboBox cmbBuyOrSell;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSpotOut;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
