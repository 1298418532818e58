using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class OrderSellControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing); 
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderSellControl));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cmbDeliveryPlace = new System.Windows.Forms.ComboBox();
            this.cmbGoodsId = new System.Windows.Forms.ComboBox();
            this.contractLock = new System.Windows.Forms.CheckBox();
            this.orderQtt = new JALRITIA.DORVITEC.Controls.NumberTextBox();
            this.orderPrice = new JALRITIA.DORVITEC.Trade.Controls.OrderSellControl.ComboBox();
            this.mark = new JALRITIA.DORVITEC.Controls.FlashTextBox();
            this.buyButton = new JALRITIA.DORVITEC.Trade.Controls.OrderSellControl.Button();
            this.sellButton = new JALRITIA.DORVITEC.Trade.Controls.OrderSellControl.Button();
            this.depositReceipt = new System.Windows.Forms.ComboBox();
            this.cmbContractId = new System.Windows.Forms.ComboBox();
            this.cmbClientId = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("微软雅黑", 7F);
            this.label7.Location = new System.Drawing.Point(-10, 81);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 25);
            this.label7.TabIndex = 20;
            this.label7.Text = "意向交割地";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbDeliveryPlace
            // 
            this.cmbDeliveryPlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDeliveryPlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeliveryPlace.FormattingEnabled = true;
            this.cmbDeliveryPlace.Location = new System.Drawing.Point(56, 81);
            this.cmbDeliveryPlace.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDeliveryPlace.Name = "cmbDeliveryPlace";
            this.cmbDeliveryPlace.Size = new System.Drawing.Size(128, 25);
            this.cmbDeliveryPlace.TabIndex = 19;
            this.cmbDeliveryPlace.TabStop = false;
            this.cmbDeliveryPlace.SelectedIndexChanged += new System.EventHandler(this.cmbDeliveryPlace_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 27);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 25);
            this.label6.TabIndex = 18;
            this.label6.Text = "品种";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbGoodsId
            // 
            this.cmbGoodsId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbGoodsId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGoodsId.FormattingEnabled = true;
            this.cmbGoodsId.Location = new System.Drawing.Point(56, 27);
            this.cmbGoodsId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbGoodsId.Name = "cmbGoodsId";
            this.cmbGoodsId.Size = new System.Drawing.Size(128, 25);
            this.cmbGoodsId.TabIndex = 17;
            this.cmbGoodsId.TabStop = false;
            this.cmbGoodsId.SelectedIndexChanged += new System.EventHandler(this.cmbGoodsId_SelectedIndexChanged);
            // 
            // contractLock
            // 
            this.contractLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.contractLock.Location = new System.Drawing.Point(136, 54);
            this.contractLock.Margin = new System.Windows.Forms.Padding(0);
            this.contractLock.Name = "contractLock";
            this.contractLock.Size = new System.Drawing.Size(52, 25);
            this.contractLock.TabIndex = 16;
            this.contractLock.Text = "锁定";
            this.contractLock.UseVisualStyleBackColor = true;
            this.contractLock.CheckedChanged += new System.EventHandler(this.contractLock_CheckedChanged);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox4.ErrorImage = null;
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.InitialImage = null;
            this.pictureBox4.Location = new System.Drawing.Point(172, 147);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(10, 10);
            this.pictureBox4.TabIndex = 15;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.ErrorImage = null;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new System.Drawing.Point(172, 137);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(10, 10);
            this.pictureBox3.TabIndex = 14;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // sellButton
            // 
            this.sellButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sellButton.BottomFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sellButton.BottomText = "销售订立";
            this.sellButton.ContractPriceDecimalPlaces = 0;
            this.sellButton.ForeColor = System.Drawing.Color.Green;
            this.sellButton.Location = new System.Drawing.Point(8, 190);
            this.sellButton.Margin = new System.Windows.Forms.Padding(0);
            this.sellButton.Name = "sellButton";
            this.sellButton.Size = new System.Drawing.Size(80, 56);
            this.sellButton.TabIndex = 12;
            this.sellButton.TabStop = false;
            this.sellButton.TopFont = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sellButton.UseVisualStyleBackColor = true;
            this.sellButton.Click += new System.EventHandler(this.DoOrderClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new System.Drawing.Point(172, 120);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(10, 10);
            this.pictureBox2.TabIndex = 15;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(172, 110);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(10, 10);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 162);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 25);
            this.label5.TabIndex = 9;
            this.label5.Text = "担保方式";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 136);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "数量";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 54);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 25);
            this.label2.TabIndex = 2;
            this.label2.Text = "购销计划";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 108);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 25);
            this.label3.TabIndex = 0;
            this.label3.Text = "挂单价格";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbContractId
            // 
            this.cmbContractId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbContractId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContractId.DropDownWidth = 100;
            this.cmbContractId.FormattingEnabled = true;
            this.cmbContractId.Location = new System.Drawing.Point(56, 54);
            this.cmbContractId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbContractId.Name = "cmbContractId";
            this.cmbContractId.Size = new System.Drawing.Size(78, 25);
            this.cmbContractId.TabIndex = 3;
            this.cmbContractId.TabStop = false;
            this.cmbContractId.SelectedIndexChanged += new System.EventHandler(this.contractId_SelectedIndexChanged);
            // 
            // cmbClientId
            // 
            this.cmbClientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClientId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClientId.FormattingEnabled = true;
            this.cmbClientId.Location = new System.Drawing.Point(56, 1);
            this.cmbClientId.Margin = new System.Windows.Forms.Padding(0);
            this.cmbClientId.Name = "cmbClientId";
            this.cmbClientId.Size = new System.Drawing.Size(128, 25);
            this.cmbClientId.TabIndex = 1;
            this.cmbClientId.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 1);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "客户编码";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mark
            // 
            this.mark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mark.Location = new System.Drawing.Point(0, 249);
            this.mark.Margin = new System.Windows.Forms.Padding(0);
            this.mark.Multiline = true;
            this.mark.Name = "mark";
            this.mark.ReadOnly = true;
            this.mark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.mark.ShortcutsEnabled = false;
            this.mark.Size = new System.Drawing.Size(184, 96);
            this.mark.TabIndex = 13;
            this.mark.TabStop = false;
            // 
            // orderQtt
            // 
            this.orderQtt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderQtt.DecimalEnabled = false;
            this.orderQtt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderQtt.Location = new System.Drawing.Point(56, 136);
            this.orderQtt.Margin = new System.Windows.Forms.Padding(0);
            this.orderQtt.MaxLength = 15;
            this.orderQtt.Name = "orderQtt";
            this.orderQtt.NegativeEnabled = false;
            this.orderQtt.Size = new System.Drawing.Size(128, 23);
            this.orderQtt.TabIndex = 1;
            this.orderQtt.GotFocus += new System.EventHandler(this.orderQtt_GotFocus);
            this.orderQtt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderQtt_KeyDown);
            this.orderQtt.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OrderQtt_MouseWheel);
            // 
            // orderPrice
            // 
            this.orderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.orderPrice.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.orderPrice.Location = new System.Drawing.Point(56, 108);
            this.orderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.orderPrice.MaxLength = 15;
            this.orderPrice.Name = "orderPrice";
            this.orderPrice.Size = new System.Drawing.Size(128, 25);
            this.orderPrice.TabIndex = 0;
            this.orderPrice.SelectedIndexChanged += new System.EventHandler(this.orderPrice_SelectedIndexChanged);
            this.orderPrice.TextChanged += new System.EventHandler(this.OrderPrice_TextChanged);
            this.orderPrice.GotFocus += new System.EventHandler(this.OrderPrice_GotFocus);
            this.orderPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.orderPrice_KeyDown);
            this.orderPrice.LostFocus += new System.EventHandler(this.OrderPrice_LostFocus);
            this.orderPrice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OrderPrice_MouseClick);
            this.orderPrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.orderPrice_MouseDown);
            this.orderPrice.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OrderPrice_MouseWheel);
            // 
            // buyButton
            // 
            this.buyButton.BottomFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buyButton.BottomText = "销售变更";
            this.buyButton.ContractPriceDecimalPlaces = 0;
            this.buyButton.ForeColor = System.Drawing.Color.Red;
            this.buyButton.Location = new System.Drawing.Point(94, 190);
            this.buyButton.Margin = new System.Windows.Forms.Padding(0);
            this.buyButton.Name = "buyButton";
            this.buyButton.Size = new System.Drawing.Size(80, 56);
            this.buyButton.TabIndex = 2;
            this.buyButton.TopFont = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buyButton.UseVisualStyleBackColor = true;
            this.buyButton.Click += new System.EventHandler(this.DoOrderClicked);
            // 
            // depositReceipt
            // 
            this.depositReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.depositReceipt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.depositReceipt.FormattingEnabled = true;
            this.depositReceipt.Location = new System.Drawing.Point(56, 162);
            this.depositReceipt.Margin = new System.Windows.Forms.Padding(0);
            this.depositReceipt.Name = "depositReceipt";
            this.depositReceipt.Size = new System.Drawing.Size(128, 25);
            this.depositReceipt.TabIndex = 10;
            this.depositReceipt.TabStop = false;
            // 
            // OrderSellControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbDeliveryPlace);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbGoodsId);
            this.Controls.Add(this.contractLock);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.orderQtt);
            this.Controls.Add(this.orderPrice);
            this.Controls.Add(this.mark);
            this.Controls.Add(this.sellButton);
            this.Controls.Add(this.buyButton);
            this.Controls.Add(this.depositReceipt);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbContractId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbClientId);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OrderSellControl";
            this.Size = new System.Drawing.Size(192, 345);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        System.Windows.Forms.ComboBox cmbClientId;
        System.Windows.Forms.ComboBox cmbContractId;
        ToolTip toolTip;
        System.Windows.Forms.ComboBox depositReceipt;
        Button buyButton;
        Button sellButton;
        Label label1;
        Label label2;
        Label label3;
        Label label4;
        Label label5;
        CheckBox contractLock;
        System.Windows.Forms.ComboBox cmbGoodsId;
        Label label6;
        Label label7;
        System.Windows.Forms.ComboBox cmbDeliveryPlace;
        PictureBox pictureBox1;
        PictureBox pictureBox2;
        PictureBox pictureBox3;
        PictureBox pictureBox4;
        private DORVITEC.Controls.FlashTextBox mark;
        private ComboBox orderPrice;
        private DORVITEC.Controls.NumberTextBox orderQtt;

        private class Button : System.Windows.Forms.Button
        {
            public Button()
            {
                this.DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer, true);
                this.UpdateStyles();
                topFont = Font;
                bottomFont = Font;
            }

            private string topText;
            [DefaultValue((string)null)]
            public string TopText
            {
                get { return topText; }
                set
                {
                    topText = value;
                    this.Refresh();
                }
            }

            private Font topFont;
            public Font TopFont
            {
                get { return topFont; }
                set
                {
                    topFont = value;
                    this.Refresh();
                }
            }

            private string bottomText;
            [DefaultValue((string)null)]
            public string BottomText
            {
                get { return bottomText; }
                set
                {
                    bottomText = value;
                    this.Refresh();
                }
            }

            private Font bottomFont;
            public Font BottomFont
            {
                get { return bottomFont; }
                set
                {
                    bottomFont = value;
                    this.Refresh();
                }
            }

            /// <summary>
            /// 绘制图像
            /// </summary>
            /// <param name="pevent"></param>
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                //将文字绘制到控件上面
                SizeF sizeF = pevent.Graphics.MeasureString(TopText , TopFont);
                float height = this.ClientSize.Height / 3f;
                RectangleF location = new RectangleF((this.Width - sizeF.Width) / 2f, (height - sizeF.Height) / 2f + 2, this.ClientSize.Width, height);
                using (var brush = new SolidBrush(this.ForeColor)) pevent.Graphics.DrawString(TopText, TopFont, brush, location);
                //将线绘制到控件上面去
                using (var pen = new Pen(this.ForeColor)) pevent.Graphics.DrawLine(pen, new PointF(4, height + 1), new PointF(this.ClientSize.Width - 5, height + 1));
                //将文字绘制到控件上面
                sizeF = pevent.Graphics.MeasureString(BottomText, BottomFont);
                float top = height;
                height = 2 * this.ClientSize.Height / 3f;
                location = new RectangleF((this.Width - sizeF.Width) / 2f, top + (height - sizeF.Height) / 2f + 2, this.ClientSize.Width, top + height);
                using (var brush = new SolidBrush(this.ForeColor)) pevent.Graphics.DrawString(BottomText, BottomFont, brush, location);
            }


            public int ContractPriceDecimalPlaces { get; set; }

            private long? value;
            [DefaultValue((string)null)]
            public long? Value
            {
                get { return value; }
                set
                {
                    long? oldValue = this.value;
                    this.value = value;
                    if (!this.value.HasValue && !oldValue.HasValue && this.value.HasValue && oldValue.HasValue && this.value.Value == oldValue.Value) return;
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        TopText = StringUtils.AsPrice(this.value = value, ContractPriceDecimalPlaces);
                    }));
                }
            }

        }

        private class ComboBox : System.Windows.Forms.ComboBox
        {
            public ComboBox()
            {
                this.DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer, true);
                this.UpdateStyles();
                NumberOnly = true;
                MaxLength = 15;
                DecimalEnabled = true;
                Decimals = 2;
                NegativeEnabled = true;
                this.MinValue = double.MinValue;
                this.MaxValue = double.MaxValue;
                ImeMode = ImeMode.Disable;
            }

            protected override ImeMode ImeModeBase
            {
                get
                {
                    return base.ImeModeBase;
                }
                set
                {
                    base.ImeModeBase = ImeMode.Disable;
                }
            }

            bool nodochange = false;

            /// <summary>
            /// 获取或设置是否允许小数
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许小数")]
            public bool DecimalEnabled { get; set; }

            /// <summary>
            /// 获取或设置小数位数
            /// </summary>
            [DefaultValue(2)]
            [Description("获取或设置小数位数")]
            public int Decimals { get; set; }

            /// <summary>
            /// 获取或设置是否允许负数
            /// </summary>
            [DefaultValue(true)]
            [Description("获取或设置是否允许负数")]
            public bool NegativeEnabled { get; set; }

            /// <summary>
            /// 最小值
            /// </summary>
            [DefaultValue(double.MinValue)]
            public double MinValue { get; set; }

            /// <summary>
            /// 最大值
            /// </summary>
            [DefaultValue(double.MaxValue)]
            public double MaxValue { get; set; }

            [DefaultValue(true)]
            public bool NumberOnly { get; set; }

            bool AllowedChar(char c)
            {
                switch (c)
                {
                    case '.':
                        if (DecimalEnabled)
                        {
                            if (this.Text.Contains(".")) return false;
                            if (this.Text.StartsWith("-") && this.SelectionStart == 0) return false;
                            if (this.SelectionStart - 1 >= 0 && this.Text[this.SelectionStart - 1] == '-') return false;
                            if (this.SelectionStart + 1 < this.Text.Length && this.Text[this.SelectionStart + 1] == '-') return false;
                        }
                        else return false;
                        break;
                    case '-':
                        if (NegativeEnabled)
                        {
                            if (this.Text.StartsWith("-")) return false;
                            if (this.SelectionStart != 0) return false;
                        }
                        else return false;
                        break;
                    default:
                        if (char.IsDigit(c))
                        {
                            if (this.Text.StartsWith("-") && this.SelectionStart == 0) return false;
                            string text = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                            int i = text.IndexOf('.');
                            if (i != -1 && DecimalEnabled && Decimals >= 0 && this.SelectionStart > i)
                            {
                                text = text.Substring(i);
                                if (text.Length > Decimals) return false;
                            }
                        }
                        else
                            if (char.IsControl(c))
                            {
                            }
                            else return false;
                        break;
                }
                return true;
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                    case Keys.Down: e.Handled = true; break;
                    default: e.Handled = false; break;
                }
                base.OnKeyDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (!NumberOnly) return;
                e.Handled = !AllowedChar(e.KeyChar);
                if (!char.IsControl(e.KeyChar))
                {
                    string text = this.Text;
                    text = text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.KeyChar.ToString());
                    if (!string.IsNullOrEmpty(text))
                    {
                        double value;
                        if (double.TryParse(text, out value))
                        {
                            if (value > MaxValue || value < MinValue) e.Handled = true;
                        }
                    }
                }
            }

            protected override void OnTextChanged(EventArgs e)
            {
                // A picked item's caption is shown as it is.
                if (!NumberOnly || (SelectedIndex != -1 && Text == GetItemText(SelectedItem)))
                {
                    base.OnTextChanged(e);
                    return;
                }
                if (nodochange)
                {
                    nodochange = false;
                }
                else
                {
                    base.OnTextChanged(e);
                    string text = this.Text;
                    int index = this.SelectionStart;
                    if (this.Text.StartsWith("."))
                    {
                        index = this.SelectionStart + 1;
                        text = string.Concat("0", this.Text);
                    }
                    if (DecimalEnabled && !string.IsNullOrEmpty(text) && !text.Equals("-"))
                    {
                        string numberText = text;
                        int indexOf = numberText.IndexOf('.');
                        double number = 0;
                        if (!double.TryParse(text, out number))
                        {
                            Text = string.Empty;
                            return;
                        }
                        text = Math.Round(number, Decimals).ToString("G");
                        if (Decimals > 0 && indexOf != -1)
                        {
                            if (!text.Contains("."))
                            {
                                numberText = numberText.Substring(indexOf);
                                if (numberText.Length > Decimals) numberText = numberText.Substring(0, Decimals);
                                text += numberText;
                            }
                        }
                    }
                    if (!text.Equals(this.Text))
                    {
                        nodochange = true;
                        this.Text = text;
                        this.SelectionStart = index;
                    }
                }
            }

        }



    }
}
