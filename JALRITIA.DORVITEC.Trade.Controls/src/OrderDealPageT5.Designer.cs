namespace JALRITIA.DORVITEC.Trade.Controls
{
    partial class OrderDealPageT5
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
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.deals = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.orders = new JALRITIA.DORVITEC.Controls.DoubleBufferedListView();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.dealsTotal = new System.Windows.Forms.Panel();
            this.totalPoundage = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalBalance = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalDealQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.ordersTotal = new System.Windows.Forms.Panel();
            this.totalLeftQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.totalOrderQtt = new JALRITIA.DORVITEC.Controls.FlashingLabel();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader13 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader15 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader16 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader18 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader19 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader20 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader25 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader14 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader12 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader7 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader22 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader23 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader26 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader28 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.dealsTotal.SuspendLayout();
            this.ordersTotal.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader13
            // 
            columnHeader13.Name = "columnHeader13";
            columnHeader13.Text = "成交时间";
            // 
            // columnHeader15
            // 
            columnHeader15.Name = "columnHeader15";
            columnHeader15.Text = "交割期";
            columnHeader15.Width = 80;
            // 
            // columnHeader16
            // 
            columnHeader16.Name = "columnHeader16";
            columnHeader16.Text = "买/卖";
            // 
            // columnHeader18
            // 
            columnHeader18.Name = "columnHeader18";
            columnHeader18.Text = "订金/仓单";
            columnHeader18.Width = 80;
            // 
            // columnHeader19
            // 
            columnHeader19.Name = "columnHeader19";
            columnHeader19.Text = "成交价格";
            // 
            // columnHeader20
            // 
            columnHeader20.Name = "columnHeader20";
            columnHeader20.Text = "数量(手)";
            // 
            // columnHeader25
            // 
            columnHeader25.Name = "columnHeader25";
            columnHeader25.Text = "手续费";
            // 
            // columnHeader14
            // 
            columnHeader14.Name = "columnHeader14";
            columnHeader14.Text = "客户编码";
            columnHeader14.Width = 100;
            // 
            // columnHeader12
            // 
            columnHeader12.Name = "columnHeader12";
            columnHeader12.Text = "挂牌单号";
            columnHeader12.Width = 142;
            // 
            // columnHeader11
            // 
            columnHeader11.Name = "columnHeader11";
            columnHeader11.Text = "成交号";
            columnHeader11.Width = 142;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "挂牌时间";
            columnHeader2.Width = 130;
            // 
            // columnHeader4
            // 
            columnHeader4.Name = "columnHeader4";
            columnHeader4.Text = "交割期";
            columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            columnHeader5.Name = "columnHeader5";
            columnHeader5.Text = "买/卖";
            // 
            // columnHeader7
            // 
            columnHeader7.Name = "columnHeader7";
            columnHeader7.Text = "订金/仓单";
            columnHeader7.Width = 80;
            // 
            // columnHeader8
            // 
            columnHeader8.Name = "columnHeader8";
            columnHeader8.Text = "挂牌价格";
            // 
            // columnHeader9
            // 
            columnHeader9.Name = "columnHeader9";
            columnHeader9.Text = "数量(手)";
            // 
            // columnHeader10
            // 
            columnHeader10.Name = "columnHeader10";
            columnHeader10.Text = "剩余数量(手)";
            columnHeader10.Width = 80;
            // 
            // columnHeader22
            // 
            columnHeader22.Name = "columnHeader22";
            columnHeader22.Text = "状态";
            columnHeader22.Width = 100;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "客户编码";
            columnHeader3.Width = 100;
            // 
            // columnHeader23
            // 
            columnHeader23.Name = "columnHeader23";
            columnHeader23.Text = "操作员";
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "挂牌单号";
            columnHeader1.Width = 142;
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(175, 0);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(66, 18);
            label5.TabIndex = 6;
            label5.Text = "手续费：";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(328, 0);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(80, 18);
            label3.TabIndex = 2;
            label3.Text = "转让盈亏：";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label3.Visible = false;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 0);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 18);
            label4.TabIndex = 3;
            label4.Text = "成交数量：";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(184, 0);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(73, 18);
            label2.TabIndex = 0;
            label2.Text = "剩余数量：";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(80, 18);
            label1.TabIndex = 0;
            label1.Text = "挂牌数量：";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnHeader26
            // 
            columnHeader26.Name = "columnHeader26";
            columnHeader26.Text = "意向交割地";
            columnHeader26.Width = 80;
            // 
            // columnHeader28
            // 
            columnHeader28.Name = "columnHeader28";
            columnHeader28.Text = "品种";
            // 
            // columnHeader30
            // 
            columnHeader30.Name = "columnHeader30";
            columnHeader30.Text = "匹配盈亏";
            columnHeader30.Width = 80;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Name = "columnHeader21";
            this.columnHeader21.Text = "转让盈亏";
            // 
            // deals
            // 
            this.deals.AllowColumnReorder = true;
            this.deals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader13,
            columnHeader15,
            columnHeader16,
            columnHeader18,
            columnHeader19,
            columnHeader20,
            this.columnHeader21,
            columnHeader25,
            columnHeader14,
            columnHeader12,
            columnHeader11,
            this.columnHeader24,
            columnHeader26,
            columnHeader28,
            columnHeader30});
            this.deals.FullRowSelect = true;
            this.deals.GridLines = true;
            this.deals.HideSelection = false;
            this.deals.IsAbsoluteUI = false;
            this.deals.Location = new System.Drawing.Point(0, 152);
            this.deals.Margin = new System.Windows.Forms.Padding(0);
            this.deals.Name = "deals";
            this.deals.ShowItemToolTips = true;
            this.deals.Size = new System.Drawing.Size(500, 130);
            this.deals.SortBaseColumns = null;
            this.deals.SortedAble = true;
            this.deals.TabIndex = 0;
            this.deals.UnSortBottomRows = 0;
            this.deals.UseCompatibleStateImageBehavior = false;
            this.deals.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Name = "columnHeader24";
            this.columnHeader24.Text = "对手会员";
            this.columnHeader24.Width = 80;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Name = "columnHeader17";
            this.columnHeader17.Text = "挂牌/转现";
            this.columnHeader17.Width = 80;
            // 
            // orders
            // 
            this.orders.AllowColumnReorder = true;
            this.orders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader2,
            columnHeader4,
            columnHeader5,
            columnHeader7,
            columnHeader8,
            columnHeader9,
            columnHeader10,
            columnHeader22,
            columnHeader3,
            columnHeader23,
            columnHeader1,
            this.columnHeader27,
            this.columnHeader29,
            this.columnHeader32,
            this.columnHeader34});
            this.orders.FullRowSelect = true;
            this.orders.GridLines = true;
            this.orders.HideSelection = false;
            this.orders.IsAbsoluteUI = false;
            this.orders.Location = new System.Drawing.Point(0, 0);
            this.orders.Margin = new System.Windows.Forms.Padding(0);
            this.orders.Name = "orders";
            this.orders.ShowItemToolTips = true;
            this.orders.Size = new System.Drawing.Size(500, 130);
            this.orders.SortBaseColumns = null;
            this.orders.SortedAble = true;
            this.orders.TabIndex = 0;
            this.orders.UnSortBottomRows = 0;
            this.orders.UseCompatibleStateImageBehavior = false;
            this.orders.View = System.Windows.Forms.View.Details;
            this.orders.MouseClick += new System.Windows.Forms.MouseEventHandler(this.orders_MouseClick);
            this.orders.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.orders_MouseDoubleClick);
            // 
            // columnHeader27
            // 
            this.columnHeader27.Name = "columnHeader27";
            this.columnHeader27.Text = "品种";
            // 
            // columnHeader29
            // 
            this.columnHeader29.Name = "columnHeader29";
            this.columnHeader29.Text = "意向交割地";
            this.columnHeader29.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Name = "columnHeader6";
            this.columnHeader6.Text = "挂牌/转现";
            this.columnHeader6.Width = 80;
            // 
            // dealsTotal
            // 
            this.dealsTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dealsTotal.Controls.Add(this.totalPoundage);
            this.dealsTotal.Controls.Add(label5);
            this.dealsTotal.Controls.Add(this.totalBalance);
            this.dealsTotal.Controls.Add(this.totalDealQtt);
            this.dealsTotal.Controls.Add(label3);
            this.dealsTotal.Controls.Add(label4);
            this.dealsTotal.Location = new System.Drawing.Point(0, 282);
            this.dealsTotal.Margin = new System.Windows.Forms.Padding(0);
            this.dealsTotal.Name = "dealsTotal";
            this.dealsTotal.Size = new System.Drawing.Size(500, 18);
            this.dealsTotal.TabIndex = 2;
            // 
            // totalPoundage
            // 
            this.totalPoundage.FlashingTime = 500D;
            this.totalPoundage.ForeColor = System.Drawing.Color.Black;
            this.totalPoundage.Location = new System.Drawing.Point(241, 0);
            this.totalPoundage.Margin = new System.Windows.Forms.Padding(0);
            this.totalPoundage.Name = "totalPoundage";
            this.totalPoundage.Size = new System.Drawing.Size(90, 18);
            this.totalPoundage.TabIndex = 7;
            this.totalPoundage.Text = "0";
            this.totalPoundage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalBalance
            // 
            this.totalBalance.FlashingTime = 500D;
            this.totalBalance.ForeColor = System.Drawing.Color.Black;
            this.totalBalance.Location = new System.Drawing.Point(410, 0);
            this.totalBalance.Margin = new System.Windows.Forms.Padding(0);
            this.totalBalance.Name = "totalBalance";
            this.totalBalance.Size = new System.Drawing.Size(90, 18);
            this.totalBalance.TabIndex = 4;
            this.totalBalance.Text = "0";
            this.totalBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.totalBalance.Visible = false;
            // 
            // totalDealQtt
            // 
            this.totalDealQtt.FlashingTime = 500D;
            this.totalDealQtt.ForeColor = System.Drawing.Color.Black;
            this.totalDealQtt.Location = new System.Drawing.Point(80, 0);
            this.totalDealQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalDealQtt.Name = "totalDealQtt";
            this.totalDealQtt.Size = new System.Drawing.Size(95, 18);
            this.totalDealQtt.TabIndex = 5;
            this.totalDealQtt.Text = "0";
            this.totalDealQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ordersTotal
            // 
            this.ordersTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ordersTotal.Controls.Add(this.totalLeftQtt);
            this.ordersTotal.Controls.Add(this.totalOrderQtt);
            this.ordersTotal.Controls.Add(label2);
            this.ordersTotal.Controls.Add(label1);
            this.ordersTotal.Location = new System.Drawing.Point(0, 132);
            this.ordersTotal.Margin = new System.Windows.Forms.Padding(0);
            this.ordersTotal.Name = "ordersTotal";
            this.ordersTotal.Size = new System.Drawing.Size(500, 18);
            this.ordersTotal.TabIndex = 1;
            // 
            // totalLeftQtt
            // 
            this.totalLeftQtt.FlashingTime = 500D;
            this.totalLeftQtt.ForeColor = System.Drawing.Color.Black;
            this.totalLeftQtt.Location = new System.Drawing.Point(257, 0);
            this.totalLeftQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalLeftQtt.Name = "totalLeftQtt";
            this.totalLeftQtt.Size = new System.Drawing.Size(120, 18);
            this.totalLeftQtt.TabIndex = 1;
            this.totalLeftQtt.Text = "0";
            this.totalLeftQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalOrderQtt
            // 
            this.totalOrderQtt.FlashingTime = 500D;
            this.totalOrderQtt.ForeColor = System.Drawing.Color.Black;
            this.totalOrderQtt.Location = new System.Drawing.Point(80, 2);
            this.totalOrderQtt.Margin = new System.Windows.Forms.Padding(0);
            this.totalOrderQtt.Name = "totalOrderQtt";
            this.totalOrderQtt.Size = new System.Drawing.Size(101, 18);
            this.totalOrderQtt.TabIndex = 1;
            this.totalOrderQtt.Text = "0";
            this.totalOrderQtt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Name = "columnHeader31";
            this.columnHeader31.Text = "调剂金额";
            this.columnHeader31.Width = 100;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Name = "columnHeader32";
            this.columnHeader32.Text = "调剂金额";
            this.columnHeader32.Width = 100;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Name = "columnHeader33";
            this.columnHeader33.Text = "调剂数量";
            this.columnHeader33.Width = 100;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Name = "columnHeader34";
            this.columnHeader34.Text = "调剂数量";
            this.columnHeader34.Width = 100;
            // 
            // OrderDealPageT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deals);
            this.Controls.Add(this.orders);
            this.Controls.Add(this.dealsTotal);
            this.Controls.Add(this.ordersTotal);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OrderDealPageT5";
            this.Size = new System.Drawing.Size(500, 300);
            this.dealsTotal.ResumeLayout(false);
            this.ordersTotal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView deals;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalOrderQtt;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalLeftQtt;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalBalance;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalDealQtt;
        private System.Windows.Forms.Panel ordersTotal;
        private System.Windows.Forms.Panel dealsTotal;
        private JALRITIA.DORVITEC.Controls.FlashingLabel totalPoundage;
        private JALRITIA.DORVITEC.Controls.DoubleBufferedListView orders;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.ColumnHeader columnHeader34;
    }
}
