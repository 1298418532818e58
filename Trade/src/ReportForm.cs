/*
 * Dialog that shows an HTML report in a WebBrowser with confirm and cancel buttons, and IsOk
 * records which one closed it. Navigate may be called before the form is shown: the path is stored
 * and loaded from OnShown, since browsing waits until isShow is set.
 */
using System;
using System.Windows.Forms;
using PRINETOR;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    public class ReportForm : JALRITIA.DORVITEC.Controls.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.ComponentModel.IContainer components = null;

        public bool IsOk { get; private set; }

        /// <summary>
        /// Icon, title-bar logo and tiled background come from UserConfig images and are applied
        /// only when present. The max and min boxes are turned off after InitializeComponent, which
        /// sets them true.
        /// </summary>
        public ReportForm()
        {
            InitializeComponent();
            ImagesReader images = UserConfig.ImagesReader;
            Image img;
            if (images.TryGetValue(ImageNames.ClientIco, out img))
            {
                base.Icon = img.GetIcon();
                ((System.Windows.Forms.Form)this).Icon = img.GetIcon();
            }
            if (images.TryGetValue(ImageNames.TopWindow_Logo, out img))
                this.TopWindowBackgroundImage = img.GetImage();
            this.TopWindowBackgroundImageLayout = ImageLayout.Stretch;
            if (images.TryGetValue(ImageNames.WindowBackground, out img))
                this.BackgroundImage = img.GetImage();
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.IsOk = false;
        }
        /// <summary>
        /// IsOk starts false, so closing the window by any other means counts as not confirmed.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            IsOk = true;
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            IsOk = false;
            this.Close();
        }
        /// <summary>
        /// Holds the last path given to Navigate before the form was shown.
        /// </summary>
        string navigatePath = string.Empty;
        bool isShow = false;
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            isShow = true;
            if (!string.IsNullOrEmpty(navigatePath))
                this.Navigate(navigatePath);
        }
        /// <summary>
        /// Does nothing once disposed; before the form is shown, a later call replaces the stored
        /// path.
        /// </summary>
        public void Navigate(string path)
        {
            if (this.IsDisposed)
                return;
            if (isShow)
                this.webBrowser.Navigate(path);
            else
            {
                navigatePath = path;
            }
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cancel);
            this.panel1.Controls.Add(this.ok);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 454);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(686, 25);
            this.panel1.TabIndex = 3;
            // 
            // cancel
            // 
            this.cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancel.Location = new System.Drawing.Point(417, 0);
            this.cancel.Margin = new System.Windows.Forms.Padding(0);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 25);
            this.cancel.TabIndex = 0;
            this.cancel.TabStop = false;
            this.cancel.Text = "取消";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ok
            // 
            this.ok.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ok.Location = new System.Drawing.Point(186, 0);
            this.ok.Margin = new System.Windows.Forms.Padding(0);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 25);
            this.ok.TabIndex = 0;
            this.ok.TabStop = false;
            this.ok.Text = "确认";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 29);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(686, 425);
            this.webBrowser.TabIndex = 7;
            this.webBrowser.TabStop = false;
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 479);
            this.CloseableBox = true;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panel1);
            this.IconVisible = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(292, 33);
            this.Name = "ReportForm";
            this.Text = "";
            this.TopWindowBarSize = new System.Drawing.Size(686, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 686;
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.webBrowser, 0);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
