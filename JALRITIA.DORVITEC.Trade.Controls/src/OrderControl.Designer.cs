namespace JALRITIA.DORVITEC.Trade.Controls {
	partial class OrderControl {
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderControl));
			this.sell = new System.Windows.Forms.RadioButton();
			this.buy = new System.Windows.Forms.RadioButton();
			this.closeToday = new System.Windows.Forms.RadioButton();
			this.close = new System.Windows.Forms.RadioButton();
			this.open = new System.Windows.Forms.RadioButton();
			this.clientId = new System.Windows.Forms.ComboBox();
			this.contractId = new System.Windows.Forms.ComboBox();
			this.depositReceipt = new System.Windows.Forms.ComboBox();
			this.orderButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.mark = new DORVITEC.Controls.FlashTextBox();
			this.orderPrice = new DORVITEC.Controls.NumberTextBox();
			this.orderQtt = new DORVITEC.Controls.NumberTextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.PictureBox pictureBox1;
			System.Windows.Forms.PictureBox pictureBox2;
			System.Windows.Forms.PictureBox pictureBox3;
			System.Windows.Forms.PictureBox pictureBox4;
			groupBox1 = new System.Windows.Forms.GroupBox();
			groupBox2 = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			pictureBox3 = new System.Windows.Forms.PictureBox();
			pictureBox4 = new System.Windows.Forms.PictureBox();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			groupBox1.Controls.Add(this.sell);
			groupBox1.Controls.Add(this.buy);
			groupBox1.Location = new System.Drawing.Point(2, 50);
			groupBox1.Margin = new System.Windows.Forms.Padding(0);
			groupBox1.Name = "groupBox1";
			groupBox1.Padding = new System.Windows.Forms.Padding(0);
			groupBox1.Size = new System.Drawing.Size(188, 42);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			// 
			// sell
			// 
			this.sell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.sell.AutoSize = true;
			this.sell.Location = new System.Drawing.Point(128, 16);
			this.sell.Margin = new System.Windows.Forms.Padding(0);
			this.sell.Name = "sell";
			this.sell.Size = new System.Drawing.Size(50, 21);
			this.sell.TabIndex = 0;
			this.sell.Text = "卖出";
			this.sell.UseVisualStyleBackColor = true;
			this.sell.CheckedChanged += new System.EventHandler(this.sell_CheckedChanged);
			// 
			// buy
			// 
			this.buy.AutoSize = true;
			this.buy.Checked = true;
			this.buy.Location = new System.Drawing.Point(10, 16);
			this.buy.Margin = new System.Windows.Forms.Padding(0);
			this.buy.Name = "buy";
			this.buy.Size = new System.Drawing.Size(50, 21);
			this.buy.TabIndex = 0;
			this.buy.TabStop = true;
			this.buy.Text = "买入";
			this.buy.UseVisualStyleBackColor = true;
			this.buy.CheckedChanged += new System.EventHandler(this.buy_CheckedChanged);
			// 
			// groupBox2
			// 
			groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			groupBox2.Controls.Add(this.closeToday);
			groupBox2.Controls.Add(this.close);
			groupBox2.Controls.Add(this.open);
			groupBox2.Location = new System.Drawing.Point(2, 92);
			groupBox2.Margin = new System.Windows.Forms.Padding(0);
			groupBox2.Name = "groupBox2";
			groupBox2.Padding = new System.Windows.Forms.Padding(0);
			groupBox2.Size = new System.Drawing.Size(188, 42);
			groupBox2.TabIndex = 5;
			groupBox2.TabStop = false;
			// 
			// closeToday
			// 
			this.closeToday.AutoSize = true;
			this.closeToday.Location = new System.Drawing.Point(128, 16);
			this.closeToday.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.closeToday.Name = "closeToday";
			this.closeToday.Size = new System.Drawing.Size(50, 21);
			this.closeToday.TabIndex = 0;
			this.closeToday.Text = "平今";
			this.closeToday.UseVisualStyleBackColor = true;
			this.closeToday.CheckedChanged += new System.EventHandler(this.closeToday_CheckedChanged);
			// 
			// close
			// 
			this.close.AutoSize = true;
			this.close.Location = new System.Drawing.Point(70, 16);
			this.close.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.close.Name = "close";
			this.close.Size = new System.Drawing.Size(50, 21);
			this.close.TabIndex = 0;
			this.close.Text = "平仓";
			this.close.UseVisualStyleBackColor = true;
			this.close.CheckedChanged += new System.EventHandler(this.close_CheckedChanged);
			// 
			// open
			// 
			this.open.AutoSize = true;
			this.open.Checked = true;
			this.open.Location = new System.Drawing.Point(10, 16);
			this.open.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.open.Name = "open";
			this.open.Size = new System.Drawing.Size(50, 21);
			this.open.TabIndex = 0;
			this.open.TabStop = true;
			this.open.Text = "开仓";
			this.open.UseVisualStyleBackColor = true;
			this.open.CheckedChanged += new System.EventHandler(this.open_CheckedChanged);
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(0, 0);
			label1.Margin = new System.Windows.Forms.Padding(0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(56, 25);
			label1.TabIndex = 0;
			label1.Text = "客户编码";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(0, 25);
			label2.Margin = new System.Windows.Forms.Padding(0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(56, 25);
			label2.TabIndex = 2;
			label2.Text = "合同编码";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(0, 136);
			label3.Margin = new System.Windows.Forms.Padding(0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(56, 23);
			label3.TabIndex = 0;
			label3.Text = "挂牌价格";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(0, 159);
			label4.Margin = new System.Windows.Forms.Padding(0);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(56, 23);
			label4.TabIndex = 7;
			label4.Text = "数量(手)";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(0, 182);
			label5.Margin = new System.Windows.Forms.Padding(0);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(56, 25);
			label5.TabIndex = 9;
			label5.Text = "担保方式";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pictureBox1
			// 
			pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			pictureBox1.ErrorImage = null;
			pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			pictureBox1.InitialImage = null;
			pictureBox1.Location = new System.Drawing.Point(180, 138);
			pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(10, 10);
			pictureBox1.TabIndex = 14;
			pictureBox1.TabStop = false;
			pictureBox1.Click += new System.EventHandler(this.OnOrderPriceUpClicked);
			// 
			// pictureBox2
			// 
			pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			pictureBox2.ErrorImage = null;
			pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			pictureBox2.InitialImage = null;
			pictureBox2.Location = new System.Drawing.Point(180, 148);
			pictureBox2.Margin = new System.Windows.Forms.Padding(0);
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size(10, 10);
			pictureBox2.TabIndex = 15;
			pictureBox2.TabStop = false;
			pictureBox2.Click += new System.EventHandler(this.OnOrderPriceDownClicked);
			// 
			// pictureBox3
			// 
			pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
			pictureBox3.ErrorImage = null;
			pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			pictureBox3.InitialImage = null;
			pictureBox3.Location = new System.Drawing.Point(180, 160);
			pictureBox3.Margin = new System.Windows.Forms.Padding(0);
			pictureBox3.Name = "pictureBox3";
			pictureBox3.Size = new System.Drawing.Size(10, 10);
			pictureBox3.TabIndex = 14;
			pictureBox3.TabStop = false;
			pictureBox3.Click += new System.EventHandler(this.OnOrderQttUpClicked);
			// 
			// pictureBox4
			// 
			pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
			pictureBox4.ErrorImage = null;
			pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			pictureBox4.InitialImage = null;
			pictureBox4.Location = new System.Drawing.Point(180, 170);
			pictureBox4.Margin = new System.Windows.Forms.Padding(0);
			pictureBox4.Name = "pictureBox4";
			pictureBox4.Size = new System.Drawing.Size(10, 10);
			pictureBox4.TabIndex = 15;
			pictureBox4.TabStop = false;
			pictureBox4.Click += new System.EventHandler(this.OnOrderQttDownClicked);
			// 
			// clientId
			// 
			this.clientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.clientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.clientId.FormattingEnabled = true;
			this.clientId.Location = new System.Drawing.Point(56, 0);
			this.clientId.Margin = new System.Windows.Forms.Padding(0);
			this.clientId.Name = "clientId";
			this.clientId.Size = new System.Drawing.Size(136, 25);
			this.clientId.TabIndex = 1;
			this.clientId.TabStop = false;
			// 
			// contractId
			// 
			this.contractId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.contractId.FormattingEnabled = true;
			this.contractId.Location = new System.Drawing.Point(56, 25);
			this.contractId.Margin = new System.Windows.Forms.Padding(0);
			this.contractId.Name = "contractId";
			this.contractId.Size = new System.Drawing.Size(136, 25);
			this.contractId.TabIndex = 3;
			this.contractId.TabStop = false;
			this.contractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
			// 
			// depositReceipt
			// 
			this.depositReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.depositReceipt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.depositReceipt.FormattingEnabled = true;
			this.depositReceipt.Location = new System.Drawing.Point(56, 182);
			this.depositReceipt.Margin = new System.Windows.Forms.Padding(0);
			this.depositReceipt.Name = "depositReceipt";
			this.depositReceipt.Size = new System.Drawing.Size(136, 25);
			this.depositReceipt.TabIndex = 10;
			this.depositReceipt.TabStop = false;
			this.depositReceipt.SelectedIndexChanged += new System.EventHandler(this.depositReceipt_SelectedIndexChanged);
			this.depositReceipt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.depositReceipt_KeyDown);
			// 
			// orderButton
			// 
			this.orderButton.Location = new System.Drawing.Point(8, 210);
			this.orderButton.Margin = new System.Windows.Forms.Padding(0);
			this.orderButton.Name = "orderButton";
			this.orderButton.Size = new System.Drawing.Size(80, 28);
			this.orderButton.TabIndex = 2;
			this.orderButton.Text = "即时挂牌";
			this.orderButton.UseVisualStyleBackColor = true;
			this.orderButton.Click += new System.EventHandler(this.orderButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.Location = new System.Drawing.Point(102, 210);
			this.saveButton.Margin = new System.Windows.Forms.Padding(0);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(80, 28);
			this.saveButton.TabIndex = 12;
			this.saveButton.TabStop = false;
			this.saveButton.Text = "预埋挂牌";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// mark
			// 
			this.mark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mark.Location = new System.Drawing.Point(0, 240);
			this.mark.Margin = new System.Windows.Forms.Padding(0);
			this.mark.Multiline = true;
			this.mark.Name = "mark";
			this.mark.ReadOnly = true;
			this.mark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.mark.ShortcutsEnabled = false;
			this.mark.Size = new System.Drawing.Size(192, 60);
			this.mark.TabIndex = 13;
			this.mark.TabStop = false;
			// 
			// orderPrice
			// 
			this.orderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.orderPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.orderPrice.Location = new System.Drawing.Point(56, 136);
			this.orderPrice.Margin = new System.Windows.Forms.Padding(0);
			this.orderPrice.MaxLength = 15;
			this.orderPrice.Name = "orderPrice";
			this.orderPrice.NegativeEnabled = false;
			this.orderPrice.Size = new System.Drawing.Size(136, 23);
			this.orderPrice.TabIndex = 0;
			this.orderPrice.GotFocus += new System.EventHandler(this.OrderPrice_GotFocus);
			this.orderPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderPrice_KeyDown);
			this.orderPrice.LostFocus += new System.EventHandler(this.OrderPrice_LostFocus);
			// 
			// orderQtt
			// 
			this.orderQtt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.orderQtt.DecimalEnabled = false;
			this.orderQtt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.orderQtt.Location = new System.Drawing.Point(56, 159);
			this.orderQtt.Margin = new System.Windows.Forms.Padding(0);
			this.orderQtt.MaxLength = 15;
			this.orderQtt.Name = "orderQtt";
			this.orderQtt.NegativeEnabled = false;
			this.orderQtt.Size = new System.Drawing.Size(136, 23);
			this.orderQtt.TabIndex = 1;
			this.orderQtt.GotFocus += new System.EventHandler(this.OrderQtt_GotFocus);
			this.orderQtt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderQtt_KeyDown);
			this.orderQtt.LostFocus += new System.EventHandler(this.OrderQtt_LostFocus);
			// 
			// OrderControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(pictureBox4);
			this.Controls.Add(pictureBox3);
			this.Controls.Add(pictureBox2);
			this.Controls.Add(pictureBox1);
			this.Controls.Add(this.orderQtt);
			this.Controls.Add(this.orderPrice);
			this.Controls.Add(this.mark);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.orderButton);
			this.Controls.Add(this.depositReceipt);
			this.Controls.Add(label5);
			this.Controls.Add(label4);
			this.Controls.Add(groupBox2);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.contractId);
			this.Controls.Add(label2);
			this.Controls.Add(this.clientId);
			this.Controls.Add(label3);
			this.Controls.Add(label1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "OrderControl";
			this.Size = new System.Drawing.Size(192, 300);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.ComboBox clientId;
		private System.Windows.Forms.ComboBox contractId;
		private System.Windows.Forms.RadioButton sell;
		private System.Windows.Forms.RadioButton buy;
		private System.Windows.Forms.RadioButton close;
		private System.Windows.Forms.RadioButton open;
		private System.Windows.Forms.RadioButton closeToday;
		private System.Windows.Forms.ComboBox depositReceipt;
		private System.Windows.Forms.Button orderButton;
		private System.Windows.Forms.Button saveButton;
		private DORVITEC.Controls.FlashTextBox mark;
		private DORVITEC.Controls.NumberTextBox orderPrice;
		private DORVITEC.Controls.NumberTextBox orderQtt;
		private new System.Windows.Forms.ToolTip toolTip;
	}
}
