namespace JALRITIA.DORVITEC.Login
{
    partial class LoginWindow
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginWindow));
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            this.netdelay = new System.Windows.Forms.Label();
            this.services = new System.Windows.Forms.ComboBox();
            this.state2 = new System.Windows.Forms.Label();
            this.state1 = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.loginButton = new System.Windows.Forms.Button();
            this.vCode = new System.Windows.Forms.PictureBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.language = new System.Windows.Forms.ComboBox();
            this.checkCode = new System.Windows.Forms.TextBox();
            this.password = new System.Windows.Forms.TextBox();
            this.userId = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            label5 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vCode)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.netdelay);
            this.panel1.Controls.Add(this.services);
            this.panel1.Controls.Add(label5);
            this.panel1.Controls.Add(this.state2);
            this.panel1.Controls.Add(this.state1);
            this.panel1.Controls.Add(this.resetButton);
            this.panel1.Controls.Add(this.loginButton);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.vCode);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.language);
            this.panel1.Controls.Add(label4);
            this.panel1.Controls.Add(this.checkCode);
            this.panel1.Controls.Add(label3);
            this.panel1.Controls.Add(this.password);
            this.panel1.Controls.Add(this.userId);
            this.panel1.Controls.Add(label2);
            this.panel1.Controls.Add(label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // netdelay
            // 
            resources.ApplyResources(this.netdelay, "netdelay");
            this.netdelay.Name = "netdelay";
            // 
            // services
            // 
            this.services.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.services.FormattingEnabled = true;
            resources.ApplyResources(this.services, "services");
            this.services.Name = "services";
            this.services.TabStop = false;
            this.services.SelectedIndexChanged += new System.EventHandler(this.services_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // state2
            // 
            resources.ApplyResources(this.state2, "state2");
            this.state2.Name = "state2";
            // 
            // state1
            // 
            resources.ApplyResources(this.state1, "state1");
            this.state1.Name = "state1";
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // loginButton
            // 
            resources.ApplyResources(this.loginButton, "loginButton");
            this.loginButton.Name = "loginButton";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // vCode
            // 
            resources.ApplyResources(this.vCode, "vCode");
            this.vCode.Name = "vCode";
            this.vCode.TabStop = false;
            this.vCode.Click += new System.EventHandler(this.vCode_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // language
            // 
            this.language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.language.FormattingEnabled = true;
            resources.ApplyResources(this.language, "language");
            this.language.Name = "language";
            this.language.TabStop = false;
            this.language.SelectedIndexChanged += new System.EventHandler(this.language_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // checkCode
            // 
            resources.ApplyResources(this.checkCode, "checkCode");
            this.checkCode.Name = "checkCode";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // password
            // 
            resources.ApplyResources(this.password, "password");
            this.password.Name = "password";
            // 
            // userId
            // 
            this.userId.ContextMenuStrip = this.contextMenuStrip;
            this.userId.FormattingEnabled = true;
            resources.ApplyResources(this.userId, "userId");
            this.userId.Name = "userId";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip_ItemClicked);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            resources.ApplyResources(this.删除ToolStripMenuItem, "删除ToolStripMenuItem");
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // LoginWindow
            // 
            this.AcceptButton = this.loginButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseableBox = true;
            this.Controls.Add(this.panel1);
            this.IconVisible = true;
            this.KeyPreview = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "LoginWindow";
            this.TopWindowBarSize = new System.Drawing.Size(440, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 440;
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vCode)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox userId;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.TextBox checkCode;
        private System.Windows.Forms.ComboBox language;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.PictureBox vCode;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Label state2;
        private System.Windows.Forms.Label state1;
        private System.Windows.Forms.ComboBox services;
        private System.Windows.Forms.Label netdelay;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;

    }
}
