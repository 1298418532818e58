/*
 * Read-only dialog showing the risk statement text from UserConfig images. IsAccept is true only
 * when the confirm button closed it, and Main continues only in that case.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PRINETOR;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    public class RiskStatementForm : JALRITIA.DORVITEC.Controls.Form
    {
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.Button ok;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Text, icon and logo are each applied only if the image store has that entry. Without
        /// RiskStatement, the text box keeps whatever InitializeComponent gave it.
        /// </summary>
        public RiskStatementForm()
        {
            InitializeComponent();
            this.Padding = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            ImagesReader images = UserConfig.ImagesReader;
            Image img;
            if (images.TryGetValue(ImageNames.RiskStatement, out img))
                this.textBox1.Text = img.GetString();

            if (images.TryGetValue(ImageNames.ClientIco, out img))
                this.Icon = img.GetIcon();
            if (images.TryGetValue(ImageNames.TopWindow_Logo, out img))
                this.TopWindowBackgroundImage = img.GetImage();
            this.TopWindowBackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Defaults to false, so closing with the title-bar close box counts as declining.
        /// </summary>
        public bool IsAccept
        {
            get;
            private set;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            this.IsAccept = true;
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.IsAccept = false;
            this.Close();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RiskStatementForm));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cancel);
            this.panel1.Controls.Add(this.ok);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // cancel
            // 
            resources.ApplyResources(this.cancel, "cancel");
            this.cancel.Name = "cancel";
            this.cancel.TabStop = false;
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ok
            // 
            resources.ApplyResources(this.ok, "ok");
            this.ok.Name = "ok";
            this.ok.TabStop = false;
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // RiskStatementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseableBox = true;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.IconVisible = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "RiskStatementForm";
            this.Resizeable = false;
            this.TopWindowBarSize = new System.Drawing.Size(500, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 500;
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
