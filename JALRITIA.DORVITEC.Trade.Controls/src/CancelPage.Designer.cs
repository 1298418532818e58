namespace JALRITIA.DORVITEC.Trade.Controls
{
    partial class CancelPage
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
            this.buyorsell = new System.Windows.Forms.ComboBox();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.clientId = new System.Windows.Forms.ComboBox();
            this.contractId = new System.Windows.Forms.ComboBox();
            this.orders = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.ordersTotal = new System.Windows.Forms.Panel();
            this.totalLeftQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalOrderQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader0 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader12 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader13 = new System.Windows.Forms.ColumnHeader();
            panel1.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.buyorsell);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(this.selectAllButton);
            panel1.Controls.Add(this.cancelButton);
            panel1.Controls.Add(this.clientId);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.contractId);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(500, 28);
            panel1.TabIndex = 0;
            // 
            // buyorsell
            // 
            this.buyorsell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buyorsell.FormattingEnabled = true;
            this.buyorsell.Location = new System.Drawing.Point(356, 0);
            this.buyorsell.Margin = new System.Windows.Forms.Padding(0);
            this.buyorsell.Name = "buyorsell";
            this.buyorsell.Size = new System.Drawing.Size(50, 25);
            this.buyorsell.TabIndex = 7;
            this.buyorsell.TabStop = false;
            this.buyorsell.SelectedIndexChanged += new System.EventHandler(this.buyorsell_SelectedIndexChanged);
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(316, 0);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(40, 25);
            label7.TabIndex = 6;
            label7.Text = "买/卖";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectAllButton.Location = new System.Drawing.Point(460, 0);
            this.selectAllButton.Margin = new System.Windows.Forms.Padding(0);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(40, 28);
            this.selectAllButton.TabIndex = 2;
            this.selectAllButton.Text = "全选";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(418, 0);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(40, 28);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "撤销";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // clientId
            // 
            this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clientId.FormattingEnabled = true;
            this.clientId.Location = new System.Drawing.Point(204, 0);
            this.clientId.Margin = new System.Windows.Forms.Padding(0);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(110, 25);
            this.clientId.TabIndex = 1;
            this.clientId.TabStop = false;
            this.clientId.SelectedIndexChanged += new System.EventHandler(this.clientId_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(144, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 25);
            label2.TabIndex = 0;
            label2.Text = "客户编码";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // contractId
            // 
            this.contractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractId.FormattingEnabled = true;
            this.contractId.Location = new System.Drawing.Point(60, 0);
            this.contractId.Margin = new System.Windows.Forms.Padding(0);
            this.contractId.Name = "contractId";
            this.contractId.Size = new System.Drawing.Size(80, 25);
            this.contractId.TabIndex = 1;
            this.contractId.TabStop = false;
            this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 25);
            label1.TabIndex = 0;
            label1.Text = "交割期";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnHeader0
            // 
            columnHeader0.Name = "columnHeader0";
            columnHeader0.Text = "";
            columnHeader0.Width = 30;
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "客户编码";
            columnHeader1.Width = 110;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "交割期";
            columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "买/卖";
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "开仓/平仓";
            columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "订金/仓单";
            columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            columnHeader6.Name = "columnHeader6";
            columnHeader6.Text = "挂牌价格";
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "数量(手)";
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "剩余数量(手)";
            columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "挂牌号";
            columnHeader9.Width = 142;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(332, 0);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 18);
            label3.TabIndex = 0;
            label3.Text = "剩余数量：";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 0);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 18);
            label4.TabIndex = 0;
            label4.Text = "挂牌数量：";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnHeader10
            // 
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "状态";
            // 
            // columnHeader11
            // 
            columnHeader11.Name = "columnHeader11";
            columnHeader11.Text = "操作员";
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "撤销操作员";
            columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            columnHeader13.Name = "columnHeader13";
            columnHeader13.Text = "撤销时间";
            // 
            // orders
            // 
            this.orders.AllowColumnReorder = true;
            this.orders.CheckBoxes = true;
            this.orders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader0,
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader5,
            columnHeader6,
            columnHeader7,
            columnHeader8,
            columnHeader9,
            columnHeader10,
            columnHeader11,
            columnHeader12,
            columnHeader13});
            this.orders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orders.FullRowSelect = true;
            this.orders.GridLines = true;
            this.orders.IsAbsoluteUI = false;
            this.orders.Location = new System.Drawing.Point(0, 28);
            this.orders.Margin = new System.Windows.Forms.Padding(0);
            this.orders.Name = "orders";
            this.orders.ShowItemToolTips = true;
            this.orders.Size = new System.Drawing.Size(500, 254);
            this.orders.TabIndex = 1;
            this.orders.TabStop = false;
            this.orders.UseCompatibleStateImageBehavior = false;
            this.orders.View = System.Windows.Forms.View.Details;
            this.orders.DoubleClick += new System.EventHandler(this.orders_DoubleClick);
            this.orders.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.Orders_ColumnReordered);
            // 
            // ordersTotal
            // 
            this.ordersTotal.Controls.Add(this.totalLeftQtt);
            this.ordersTotal.Controls.Add(this.totalOrderQtt);
            this.ordersTotal.Controls.Add(label3);
            this.ordersTotal.Controls.Add(label4);
            this.ordersTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ordersTotal.Location = new System.Drawing.Point(0, 282);
            this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new System.Drawing.Size(500, 18);
            this.ordersTotal.TabIndex = 2;
            // 
            // totalLeftQtt
            // 
            this.totalLeftQtt.FlashingTime = 500D;
            this.totalLeftQtt.ForeColor = System.Drawing.Color.Black;
            this.totalLeftQtt.Location = new System.Drawing.Point(412, 0);
            this.totalLeftQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalLeftQtt.Name = "totalLeftQtt";
            this.totalLeftQtt.Size = new System.Drawing.Size(86, 18);
            this.totalLeftQtt.TabIndex = 1;
            this.totalLeftQtt.Text = "0";
            this.totalLeftQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalOrderQtt
            // 
            this.totalOrderQtt.FlashingTime = 500D;
            this.totalOrderQtt.ForeColor = System.Drawing.Color.Black;
            this.totalOrderQtt.Location = new System.Drawing.Point(80, 0);
            this.totalOrderQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalOrderQtt.Name = "totalOrderQtt";
            this.totalOrderQtt.Size = new System.Drawing.Size(86, 18);
            this.totalOrderQtt.TabIndex = 1;
            this.totalOrderQtt.Text = "0";
            this.totalOrderQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CancelPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.orders);
            this.Controls.Add(this.ordersTotal);
            this.Controls.Add(panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CancelPage";
            this.Size = new System.Drawing.Size(500, 300);
            panel1.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox contractId;
        private System.Windows.Forms.ComboBox clientId;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button cancelButton;
        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView orders;
        private System.Windows.Forms.Panel ordersTotal;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalLeftQtt;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalOrderQtt;
        private System.Windows.Forms.ComboBox buyorsell;
    }
}
