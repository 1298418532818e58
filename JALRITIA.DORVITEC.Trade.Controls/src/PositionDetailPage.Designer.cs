namespace JALRITIA.DORVITEC.Trade.Controls
{
    partial class PositionDetailPage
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.newOrOld = new System.Windows.Forms.ComboBox();
            this.buyorsell = new System.Windows.Forms.ComboBox();
            this.clientId = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.totalLeftQttRcpt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.ordersTotal = new System.Windows.Forms.Panel();
            this.totalOpenBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalLeftQttDpst = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.details = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(312, 0);
            label6.Margin = new System.Windows.Forms.Padding(0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(40, 25);
            label6.TabIndex = 0;
            label6.Text = "买/卖";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(138, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(58, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(190, 0);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(100, 18);
            label3.TabIndex = 0;
            label3.Text = "仓单剩余数量：";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 0);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(100, 18);
            label4.TabIndex = 0;
            label4.Text = "订金剩余数量：";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.newOrOld);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(this.buyorsell);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(500, 25);
            panel1.TabIndex = 9;
            // 
            // newOrOld
            // 
            this.newOrOld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newOrOld.FormattingEnabled = true;
            this.newOrOld.Location = new System.Drawing.Point(450, 0);
            this.newOrOld.Margin = new System.Windows.Forms.Padding(0);
            this.newOrOld.Name = "newOrOld";
            this.newOrOld.Size = new System.Drawing.Size(50, 25);
            this.newOrOld.TabIndex = 3;
            this.newOrOld.TabStop = false;
            this.newOrOld.SelectedIndexChanged += new System.EventHandler(this.newOrOld_SelectedIndexChanged);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(412, 0);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(40, 25);
            label5.TabIndex = 2;
            label5.Text = "今/昨";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buyorsell
            // 
            this.buyorsell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new System.Drawing.Point(352, 0);
            this.buyorsell.Margin = new System.Windows.Forms.Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new System.Drawing.Size(60, 25);
            this.buyorsell.TabIndex = 1;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // clientId
            // 
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(196, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(116, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new System.EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // contractId
            // 
            this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(58, 0);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(80, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(220, 21);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(70, 18);
            label7.TabIndex = 2;
            label7.Text = "持仓价差：";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            label8.Location = new System.Drawing.Point(30, 21);
            label8.Margin = new System.Windows.Forms.Padding(0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(70, 18);
            label8.TabIndex = 4;
            label8.Text = "开仓价差：";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "交割期";
            columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "买/卖";
            columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "开仓价格";
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "订金/仓单";
            columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "持仓数量";
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "成交时间";
            columnHeader6.Width = 130;
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "客户编码";
            columnHeader7.Width = 100;
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "今仓/昨仓";
            columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            columnHeader9.DisplayIndex = 9;
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "账面价差";
            columnHeader9.Width = 80;
            // 
            // columnHeader10
            // 
            columnHeader10.DisplayIndex = 10;
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "交收冻结数量";
            columnHeader10.Width = 100;
            // 
            // totalLeftQttRcpt
            // 
            this.totalLeftQttRcpt.FlashingTime = 500D;
            this.totalLeftQttRcpt.ForeColor = System.Drawing.Color.Black;
            this.totalLeftQttRcpt.Location = new System.Drawing.Point(290, 0);
            this.totalLeftQttRcpt.Margin = new System.Windows.Forms.Padding(0);
            this.totalLeftQttRcpt.Name = "totalLeftQttRcpt";
            this.totalLeftQttRcpt.Size = new System.Drawing.Size(60, 18);
            this.totalLeftQttRcpt.TabIndex = 1;
            this.totalLeftQttRcpt.Text = "0";
            this.totalLeftQttRcpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalOpenBalance);
            this.ordersTotal.Controls.Add(label8);
            this.ordersTotal.Controls.Add(this.totalBalance);
            this.ordersTotal.Controls.Add(label7);
            this.ordersTotal.Controls.Add(this.totalLeftQttRcpt);
            this.ordersTotal.Controls.Add(this.totalLeftQttDpst);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ordersTotal.Location = new System.Drawing.Point(0, 257);
            this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new System.Drawing.Size(500, 43);
            this.ordersTotal.TabIndex = 11;
            // 
            // totalOpenBalance
            // 
            this.totalOpenBalance.FlashingTime = 500D;
            this.totalOpenBalance.ForeColor = System.Drawing.Color.Black;
            this.totalOpenBalance.Location = new System.Drawing.Point(100, 21);
            this.totalOpenBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalOpenBalance.Name = "totalOpenBalance";
            this.totalOpenBalance.Size = new System.Drawing.Size(106, 18);
            this.totalOpenBalance.TabIndex = 5;
            this.totalOpenBalance.Text = "0";
            this.totalOpenBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalBalance
            // 
            this.totalBalance.FlashingTime = 500D;
            this.totalBalance.ForeColor = System.Drawing.Color.Black;
            this.totalBalance.Location = new System.Drawing.Point(290, 21);
            this.totalBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalBalance.Name = "totalBalance";
            this.totalBalance.Size = new System.Drawing.Size(106, 18);
            this.totalBalance.TabIndex = 3;
            this.totalBalance.Text = "0";
            this.totalBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalLeftQttDpst
            // 
            this.totalLeftQttDpst.FlashingTime = 500D;
            this.totalLeftQttDpst.ForeColor = System.Drawing.Color.Black;
            this.totalLeftQttDpst.Location = new System.Drawing.Point(100, 0);
            this.totalLeftQttDpst.Margin = new System.Windows.Forms.Padding(0);
            this.totalLeftQttDpst.Name = "totalLeftQttDpst";
            this.totalLeftQttDpst.Size = new System.Drawing.Size(96, 18);
            this.totalLeftQttDpst.TabIndex = 1;
            this.totalLeftQttDpst.Text = "0";
            this.totalLeftQttDpst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 231);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 26);
            this.panel2.TabIndex = 12;
            // 
            // btnExport
            // 
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExport.Location = new System.Drawing.Point(420, 0);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 26);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出数据";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // details
            // 
            this.details.AllowColumnReorder = true;
            this.details.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            this.columnHeader11,
            columnHeader4,
            columnHeader5,
            columnHeader6,
            columnHeader7,
            columnHeader8,
            this.columnHeader12,
            columnHeader9,
            columnHeader10});
            this.details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.details.FullRowSelect = true;
            this.details.GridLines = true;
            this.details.IsAbsoluteUI = false;
            this.details.Location = new System.Drawing.Point(0, 25);
            this.details.Margin = new System.Windows.Forms.Padding(0);
            this.details.Name = "details";
            this.details.ShowItemToolTips = true;
            this.details.Size = new System.Drawing.Size(500, 206);
            this.details.SortBaseColumns = null;
            this.details.TabIndex = 13;
            this.details.TabStop = false;
            this.details.UseCompatibleStateImageBehavior = false;
            this.details.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Name = "columnHeader11";
            this.columnHeader11.Text = "持仓价格";
            // 
            // columnHeader12
            // 
            this.columnHeader12.DisplayIndex = 11;
            this.columnHeader12.Name = "columnHeader12";
            this.columnHeader12.Text = "开仓价差";
            // 
            // PositionDetailPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.details);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ordersTotal);
            this.Controls.Add(panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PositionDetailPage";
            this.Size = new System.Drawing.Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private JALRITIA.DORVITEC.Controls.FlashingLabel totalLeftQttRcpt;
        private System.Windows.Forms.ComboBox buyorsell;
        private System.Windows.Forms.ComboBox clientId;
        private System.Windows.Forms.ComboBox contractId;
        private System.Windows.Forms.Panel ordersTotal;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalLeftQttDpst;
        private System.Windows.Forms.ComboBox newOrOld;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalBalance;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalOpenBalance;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExport;
        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView details;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
    }
}
