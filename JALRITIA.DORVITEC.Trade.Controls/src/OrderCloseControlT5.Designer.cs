namespace JALRITIA.DORVITEC.Trade.Controls
{
    partial class OrderCloseControlT5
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.PictureBox pictureBox4;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderCloseControlT5));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.orderQtt = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.orderPrice = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.mark = new JALRITIA.DORVITEC.Controls.FlashTextBox();
            this.btnOrderCloseSell = new System.Windows.Forms.Button();
            this.depositReceipt = new System.Windows.Forms.ComboBox();
            this.cmbContractId = new System.Windows.Forms.ComboBox();
            this.cmbClientId = new System.Windows.Forms.ComboBox();
            this.cmbGoodsId = new System.Windows.Forms.ComboBox();
            this.cmbDeliveryPlace = new System.Windows.Forms.ComboBox();
            this.btnOrderCloseBuy = new System.Windows.Forms.Button();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox3 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox2 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox4.ErrorImage = null;
            pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            pictureBox4.InitialImage = null;
            pictureBox4.Location = new System.Drawing.Point(180, 139);
            pictureBox4.Margin = new System.Windows.Forms.Padding(0);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(10, 10);
            pictureBox4.TabIndex = 15;
            pictureBox4.TabStop = false;
            pictureBox4.Click += new System.EventHandler(this.OnOrderQttDownClicked);
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox3.ErrorImage = null;
            pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            pictureBox3.InitialImage = null;
            pictureBox3.Location = new System.Drawing.Point(180, 129);
            pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(10, 10);
            pictureBox3.TabIndex = 14;
            pictureBox3.TabStop = false;
            pictureBox3.Click += new System.EventHandler(this.OnOrderQttUpClicked);
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox2.ErrorImage = null;
            pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            pictureBox2.InitialImage = null;
            pictureBox2.Location = new System.Drawing.Point(180, 116);
            pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(10, 10);
            pictureBox2.TabIndex = 15;
            pictureBox2.TabStop = false;
            pictureBox2.Click += new System.EventHandler(this.OnOrderPriceDownClicked);
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox1.ErrorImage = null;
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new System.Drawing.Point(180, 106);
            pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(10, 10);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new System.EventHandler(this.OnOrderPriceUpClicked);
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(0, 152);
            label5.Margin = new System.Windows.Forms.Padding(0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(56, 25);
            label5.TabIndex = 9;
            label5.Text = "担保方式";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(0, 128);
            label4.Margin = new System.Windows.Forms.Padding(0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(56, 23);
            label4.TabIndex = 7;
            label4.Text = "转让数量";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(0, 52);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(56, 25);
            label2.TabIndex = 2;
            label2.Text = "交割期";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(0, 104);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 23);
            label3.TabIndex = 0;
            label3.Text = "转让价格";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // label6
            // 
            label6.Location = new System.Drawing.Point(0, 26);
            label6.Margin = new System.Windows.Forms.Padding(0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(56, 25);
            label6.TabIndex = 20;
            label6.Text = "品种";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            label7.Font = new System.Drawing.Font("微软雅黑", 7F);
            label7.Location = new System.Drawing.Point(-10, 78);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(66, 25);
            label7.TabIndex = 22;
            label7.Text = "意向交割地";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // orderQtt
            // 
            this.orderQtt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.orderQtt.DecimalEnabled = false;
            this.orderQtt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderQtt.Location = new System.Drawing.Point(56, 128);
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
            // orderPrice
            // 
            this.orderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.orderPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderPrice.Location = new System.Drawing.Point(56, 104);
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
            // mark
            // 
            this.mark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mark.Location = new System.Drawing.Point(0, 213);
            this.mark.Margin = new System.Windows.Forms.Padding(0);
            this.mark.Multiline = true;
            this.mark.Name = "mark";
            this.mark.ReadOnly = true;
            this.mark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.mark.ShortcutsEnabled = false;
            this.mark.Size = new System.Drawing.Size(192, 87);
            this.mark.TabIndex = 13;
            this.mark.TabStop = false;
            // 
            // btnOrderCloseSell
            // 
            this.btnOrderCloseSell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrderCloseSell.Location = new System.Drawing.Point(102, 181);
            this.btnOrderCloseSell.Margin = new System.Windows.Forms.Padding(0);
            this.btnOrderCloseSell.Name = "btnOrderCloseSell";
            this.btnOrderCloseSell.Size = new System.Drawing.Size(80, 28);
            this.btnOrderCloseSell.TabIndex = 12;
            this.btnOrderCloseSell.Text = "转让卖";
            this.btnOrderCloseSell.UseVisualStyleBackColor = true;
            this.btnOrderCloseSell.Click += new System.EventHandler(this.btnOrderCloseSell_Click);
            // 
            // depositReceipt
            // 
            this.depositReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.depositReceipt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.depositReceipt.FormattingEnabled = true;
            this.depositReceipt.Location = new System.Drawing.Point(56, 152);
            this.depositReceipt.Margin = new System.Windows.Forms.Padding(0);
            this.depositReceipt.Name = "depositReceipt";
            this.depositReceipt.Size = new System.Drawing.Size(136, 25);
            this.depositReceipt.TabIndex = 10;
            this.depositReceipt.TabStop = false;
            this.depositReceipt.SelectedIndexChanged += new System.EventHandler(this.depositReceipt_SelectedIndexChanged);
            this.depositReceipt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.depositReceipt_KeyDown);
            // 
            // cmbContractId
            // 
            this.cmbContractId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbContractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContractId.FormattingEnabled = true;
            this.cmbContractId.Location = new System.Drawing.Point(56, 52);
            this.cmbContractId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbContractId.Name = "cmbContractId";
            this.cmbContractId.Size = new System.Drawing.Size(136, 25);
            this.cmbContractId.TabIndex = 3;
            this.cmbContractId.TabStop = false;
            this.cmbContractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // cmbClientId
            // 
            this.cmbClientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClientId.FormattingEnabled = true;
            this.cmbClientId.Location = new System.Drawing.Point(56, 0);
            this.cmbClientId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbClientId.Name = "cmbClientId";
            this.cmbClientId.Size = new System.Drawing.Size(136, 25);
            this.cmbClientId.TabIndex = 1;
            this.cmbClientId.TabStop = false;
            // 
            // cmbGoodsId
            // 
            this.cmbGoodsId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbGoodsId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGoodsId.FormattingEnabled = true;
            this.cmbGoodsId.Location = new System.Drawing.Point(56, 26);
            this.cmbGoodsId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbGoodsId.Name = "cmbGoodsId";
            this.cmbGoodsId.Size = new System.Drawing.Size(136, 25);
            this.cmbGoodsId.TabIndex = 19;
            this.cmbGoodsId.TabStop = false;
            this.cmbGoodsId.SelectedIndexChanged += new System.EventHandler(this.cmbGoodsId_SelectedIndexChanged);
            // 
            // cmbDeliveryPlace
            // 
            this.cmbDeliveryPlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDeliveryPlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeliveryPlace.FormattingEnabled = true;
            this.cmbDeliveryPlace.Location = new System.Drawing.Point(56, 78);
            this.cmbDeliveryPlace.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDeliveryPlace.Name = "cmbDeliveryPlace";
            this.cmbDeliveryPlace.Size = new System.Drawing.Size(136, 25);
            this.cmbDeliveryPlace.TabIndex = 21;
            this.cmbDeliveryPlace.TabStop = false;
            this.cmbDeliveryPlace.SelectedIndexChanged += new System.EventHandler(this.cmbDeliveryPlace_SelectedIndexChanged);
            // 
            // btnOrderCloseBuy
            // 
            this.btnOrderCloseBuy.Location = new System.Drawing.Point(12, 184);
            this.btnOrderCloseBuy.Margin = new System.Windows.Forms.Padding(0);
            this.btnOrderCloseBuy.Name = "btnOrderCloseBuy";
            this.btnOrderCloseBuy.Size = new System.Drawing.Size(80, 28);
            this.btnOrderCloseBuy.TabIndex = 23;
            this.btnOrderCloseBuy.Text = "转让买";
            this.btnOrderCloseBuy.UseVisualStyleBackColor = true;
            this.btnOrderCloseBuy.Click += new System.EventHandler(this.btnOrderCloseBuy_Click);
            // 
            // OrderCloseControlT5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOrderCloseBuy);
            this.Controls.Add(label7);
            this.Controls.Add(this.cmbDeliveryPlace);
            this.Controls.Add(label6);
            this.Controls.Add(this.cmbGoodsId);
            this.Controls.Add(pictureBox4);
            this.Controls.Add(pictureBox3);
            this.Controls.Add(pictureBox2);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(this.orderQtt);
            this.Controls.Add(this.orderPrice);
            this.Controls.Add(this.mark);
            this.Controls.Add(this.btnOrderCloseSell);
            this.Controls.Add(this.depositReceipt);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.cmbContractId);
            this.Controls.Add(label2);
            this.Controls.Add(this.cmbClientId);
            this.Controls.Add(label3);
            this.Controls.Add(label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OrderCloseControlT5";
            this.Size = new System.Drawing.Size(192, 300);
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmbClientId;
        private System.Windows.Forms.ComboBox cmbContractId;
        private System.Windows.Forms.ComboBox depositReceipt;
        private System.Windows.Forms.Button btnOrderCloseSell;
        private JALRITIA.DORVITEC.Controls.FlashTextBox mark;
        private JALRITIA.DORVITEC.Controls.NumberTextBox orderPrice;
        private JALRITIA.DORVITEC.Controls.NumberTextBox orderQtt;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ComboBox cmbGoodsId;
        private System.Windows.Forms.ComboBox cmbDeliveryPlace;
        private System.Windows.Forms.Button btnOrderCloseBuy;
    }
}
