namespace JALRITIA.DORVITEC.Trade
{
    partial class AxsContractSignForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxsContractSignForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pdfViewer1 = new PdfiumViewer.PdfViewer();
            this.loadingPanel = new System.Windows.Forms.Panel();
            this.retryBtn = new System.Windows.Forms.Button();
            this.tipLabel = new System.Windows.Forms.Label();
            this.loadingPic = new System.Windows.Forms.PictureBox();
            this.smsTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.signBtn = new System.Windows.Forms.Button();
            this.skipButton = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.smsCodeIpt = new System.Windows.Forms.TextBox();
            this.smsSendBtn = new System.Windows.Forms.Button();
            this.signTipPanel = new System.Windows.Forms.Panel();
            this.signTipTxt = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.smsMobileLb = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.loadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPic)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.signTipPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // pdfViewer1
            // 
            resources.ApplyResources(this.pdfViewer1, "pdfViewer1");
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.ShowBookmarks = false;
            this.pdfViewer1.ShowToolbar = false;
            this.pdfViewer1.ZoomMode = PdfiumViewer.PdfViewerZoomMode.FitHeight;
            // 
            // loadingPanel
            // 
            this.loadingPanel.Controls.Add(this.retryBtn);
            this.loadingPanel.Controls.Add(this.tipLabel);
            resources.ApplyResources(this.loadingPanel, "loadingPanel");
            this.loadingPanel.Name = "loadingPanel";
            // 
            // retryBtn
            // 
            resources.ApplyResources(this.retryBtn, "retryBtn");
            this.retryBtn.Name = "retryBtn";
            this.retryBtn.UseVisualStyleBackColor = true;
            this.retryBtn.Click += new System.EventHandler(this.retryBtn_Click);
            // 
            // tipLabel
            // 
            resources.ApplyResources(this.tipLabel, "tipLabel");
            this.tipLabel.Name = "tipLabel";
            // 
            // loadingPic
            // 
            this.loadingPic.Image = global::JALRITIA.DORVITEC.Trade.Properties.Resources.loading;
            resources.ApplyResources(this.loadingPic, "loadingPic");
            this.loadingPic.Name = "loadingPic";
            this.loadingPic.TabStop = false;
            // 
            // smsTimer
            // 
            this.smsTimer.Interval = 1000;
            this.smsTimer.Tick += new System.EventHandler(this.smsTimer_Tick);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.cancelBtn);
            this.flowLayoutPanel2.Controls.Add(this.skipButton);
            this.flowLayoutPanel2.Controls.Add(this.signBtn);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // signBtn
            // 
            resources.ApplyResources(this.signBtn, "signBtn");
            this.signBtn.Name = "signBtn";
            this.signBtn.TabStop = false;
            this.signBtn.UseVisualStyleBackColor = true;
            this.signBtn.Click += new System.EventHandler(this.signBtn_Click);
            // 
            // skipButton
            // 
            resources.ApplyResources(this.skipButton, "skipButton");
            this.skipButton.Name = "skipButton";
            this.skipButton.TabStop = false;
            this.skipButton.UseVisualStyleBackColor = true;
            this.skipButton.Click += new System.EventHandler(this.skipButton_Click);
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabStop = false;
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.smsSendBtn);
            this.flowLayoutPanel1.Controls.Add(this.smsCodeIpt);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.smsMobileLb);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // smsCodeIpt
            // 
            resources.ApplyResources(this.smsCodeIpt, "smsCodeIpt");
            this.smsCodeIpt.Name = "smsCodeIpt";
            // 
            // smsSendBtn
            // 
            resources.ApplyResources(this.smsSendBtn, "smsSendBtn");
            this.smsSendBtn.Name = "smsSendBtn";
            this.smsSendBtn.UseVisualStyleBackColor = true;
            this.smsSendBtn.Click += new System.EventHandler(this.smsSendBtn_Click);
            // 
            // signTipPanel
            // 
            this.signTipPanel.Controls.Add(this.signTipTxt);
            resources.ApplyResources(this.signTipPanel, "signTipPanel");
            this.signTipPanel.Name = "signTipPanel";
            // 
            // signTipTxt
            // 
            resources.ApplyResources(this.signTipTxt, "signTipTxt");
            this.signTipTxt.ForeColor = System.Drawing.Color.Red;
            this.signTipTxt.Name = "signTipTxt";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.signTipPanel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // smsMobileLb
            // 
            resources.ApplyResources(this.smsMobileLb, "smsMobileLb");
            this.smsMobileLb.Name = "smsMobileLb";
            // 
            // AxsContractSignForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseableBox = true;
            this.Controls.Add(this.loadingPic);
            this.Controls.Add(this.loadingPanel);
            this.Controls.Add(this.pdfViewer1);
            this.Controls.Add(this.panel1);
            this.IconVisible = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "AxsContractSignForm";
            this.Resizeable = false;
            this.TopWindowBarSize = new System.Drawing.Size(860, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 860;
            this.Shown += new System.EventHandler(this.AxsContractSignForm_Shown);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pdfViewer1, 0);
            this.Controls.SetChildIndex(this.loadingPanel, 0);
            this.Controls.SetChildIndex(this.loadingPic, 0);
            this.panel1.ResumeLayout(false);
            this.loadingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPic)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.signTipPanel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private PdfiumViewer.PdfViewer pdfViewer1;
        private System.Windows.Forms.Panel loadingPanel;
        private System.Windows.Forms.Label tipLabel;
        private System.Windows.Forms.Button retryBtn;
        private System.Windows.Forms.PictureBox loadingPic;
        private System.Windows.Forms.Timer smsTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel signTipPanel;
        private System.Windows.Forms.Label signTipTxt;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button smsSendBtn;
        private System.Windows.Forms.TextBox smsCodeIpt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button skipButton;
        private System.Windows.Forms.Button signBtn;
        private System.Windows.Forms.Label smsMobileLb;
    }
}
