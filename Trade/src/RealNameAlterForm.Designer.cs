namespace JALRITIA.DORVITEC.Trade
{
    partial class RealNameAlterForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RealNameAlterForm));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.skipBtn = new System.Windows.Forms.Button();
            this.mobileQRCode = new System.Windows.Forms.PictureBox();
            this.alterMsgTxt = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mobileQRCode)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabStop = false;
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
            // 
            // skipBtn
            // 
            resources.ApplyResources(this.skipBtn, "skipBtn");
            this.skipBtn.Name = "skipBtn";
            this.skipBtn.TabStop = false;
            this.skipBtn.UseVisualStyleBackColor = true;
            this.skipBtn.TextChanged += new System.EventHandler(this.ok_TextChanged);
            this.skipBtn.Click += new System.EventHandler(this.ok_Click);
            // 
            // mobileQRCode
            // 
            this.mobileQRCode.Image = global::JALRITIA.DORVITEC.Trade.Properties.Resources.mobile_app_qrcode;
            resources.ApplyResources(this.mobileQRCode, "mobileQRCode");
            this.mobileQRCode.Name = "mobileQRCode";
            this.mobileQRCode.TabStop = false;
            // 
            // alterMsgTxt
            // 
            this.alterMsgTxt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.alterMsgTxt, "alterMsgTxt");
            this.alterMsgTxt.ForeColor = System.Drawing.Color.White;
            this.alterMsgTxt.Name = "alterMsgTxt";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Orange;
            this.panel1.Controls.Add(this.alterMsgTxt);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RealNameAlterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseableBox = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.skipBtn);
            this.Controls.Add(this.mobileQRCode);
            this.IconVisible = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "RealNameAlterForm";
            this.Resizeable = false;
            this.TopWindowBarSize = new System.Drawing.Size(500, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 500;
            this.SizeChanged += new System.EventHandler(this.RiskStatementForm_SizeChanged);
            this.Controls.SetChildIndex(this.mobileQRCode, 0);
            this.Controls.SetChildIndex(this.skipBtn, 0);
            this.Controls.SetChildIndex(this.cancelBtn, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mobileQRCode)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button skipBtn;
        private System.Windows.Forms.PictureBox mobileQRCode;
        private System.Windows.Forms.Label alterMsgTxt;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
    }
}
