/*
 * Shows one contract page in an embedded browser and asks the user to accept it with an OK button
 * that can be held back. The constructor stores the contract id, goods name, sign date and data
 * source. Callers then set TimeToOkSeconds, OKText or EnablePrint before showing the form. OnShown
 * arms the optional countdown and navigates to a page built from the contract id. When the
 * document completes, WebBrowser_DocumentCompleted rewrites it with a header block and hooks
 * window scrolling, EnableOk combines the countdown with IsBrowserEnd to decide when OK turns on,
 * and IsAccept records which button closed the form.
 */
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Http;
using PRINETOR;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls {
    public class ContractConfirmForm : JALRITIA.DORVITEC.Controls.Form {
        private ToolStripButton printButton;
        private Panel panel1;
        private Button cancel;
        private Button ok;
        private WebBrowser webBrowser;

        /// <summary>
        /// Source of the member id and full name written into the page header; it is read only when
        /// the document completes.
        /// </summary>
        private IDatas datas;
        private string contractId;
        private string goodsName;
        /// <summary>
        /// Sign date as yyyyMMdd text; the header slices characters 0-3, 4-5 and 6-7 out of it, so
        /// it needs at least eight characters.
        /// </summary>
        private string signDate;

        public ContractConfirmForm(string contractId, string goodsName, string signDate, IDatas datas) {
            InitializeComponent();
            this.Padding = new Padding(2);

            this.MinimizeBox = false;
            this.Resizeable = true;
            ImagesReader images = UserConfig.ImagesReader;
            PRINETOR.Image image;
            if (images.TryGetValue(ImageNames.BoardIcon, out image)) {
                this.Icon = image.GetIcon();
            }
            if (images.TryGetValue(ImageNames.BoardTopBackground, out image)) {
                this.TopWindowBackgroundImage = image.GetImage();
            }
            this.TopWindowBackgroundImageLayout = ImageLayout.Stretch;
            // -1 means OK is enabled as soon as the form is shown; a caller that wants a gate must
            // set this after construction, because this default is assigned here.
            TimeToOkSeconds = -1;

            this.contractId = contractId;
            this.goodsName = goodsName;
            // A null or empty sign date falls back to today in yyyyMMdd form, so the later
            // Substring calls always get eight characters.
            this.signDate = string.IsNullOrEmpty(signDate) ? DateTime.Now.ToString("yyyyMMdd") : signDate;
            this.datas = datas;
        }

        /// <summary>
        /// The first true creates the print button on the top bar; the getter only reports whether
        /// that button exists.
        /// </summary>
        public bool EnablePrint {
            get {
                return printButton != null;
            }
            set {
                if (value) {
                    if (printButton == null) {
                        printButton = new ToolStripButton("打印") {
                            Alignment = ToolStripItemAlignment.Right,
                            ForeColor = SystemColors.Control
                        };
                        AddTopWindowBarItem(printButton);
                        // Printing goes through the browser's own print dialog, so it prints the
                        // page as rewritten in WebBrowser_DocumentCompleted.
                        printButton.Click += (s, e) => webBrowser.ShowPrintDialog();
                    }
                } else {
                    if (printButton != null) {
                        RemoveTopWindowBarItem(printButton);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only mode hides the panel holding OK and Cancel and clears the countdown, so the
        /// form can only be closed without accepting and IsAccept stays false.
        /// </summary>
        public void ShowOnly() {
            panel1.Visible = false;
            TimeToOkSeconds = -1;
        }

        public string OKText {
            get { return ok.Text; }
            set { ok.Text = value; }
        }
        /// <summary>
        /// -1 enables OK at once; 0 makes OK wait until the page is scrolled to its end; a value
        /// above 0 also makes OK wait for a countdown of that many seconds.
        /// </summary>
        public int TimeToOkSeconds { get; set; }

        /// <summary>
        /// Countdown timer, created only in OnShown when TimeToOkSeconds is above 0, and stopped in
        /// OnClosed.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Button caption without the seconds suffix, restored when the countdown ends.
        /// </summary>
        private string okText;
        /// <summary>
        /// Seconds left in the countdown, decremented by Timer_Tick.
        /// </summary>
        private int time;

        protected override void OnShown(EventArgs e) {
            // Both gated modes disable OK, and only a positive value also starts a one-second
            // countdown. For 3, the caption shows the suffix with 3, then 2, then 1, and on the
            // third tick it reverts and EnableOk runs.
            if (TimeToOkSeconds >= 0) {
                ok.Enabled = false;
                if (TimeToOkSeconds > 0) {
                    time = TimeToOkSeconds;
                    okText = ok.Text;
                    ok.Text = okText + "(" + time.ToString() + "秒)";
                    timer = new Timer();
                    timer.Interval = 1000;
                    timer.Tick += Timer_Tick;
                    timer.Start();
                }
            } else ok.Enabled = true;

            // Centres the buttons once for the shown size before the page loads.
            RiskStatementForm_SizeChanged(this, e);
            base.OnShown(e);
            // The URL uses the last two characters of the contract id as a folder and the full id
            // as the file name, so the id must be at least two characters long.
            webBrowser.Navigate("https://www.contracts.example/u/cms/jalritia/zalbero" + contractId.Substring(contractId.Length - 2) + "/" + contractId + ".html");
        }

        protected override void OnClosed(EventArgs e) {
            // Stops the countdown so no Tick reaches a closed form.
            if (timer != null)
                timer.Stop();
            base.OnClosed(e);
        }

        /// <summary>
        /// Recomputes OK from the current mode. It is called by the countdown's last tick, by every
        /// window scroll and once after the page is rewritten, so a user who scrolled to the end
        /// early still gets OK at the last tick.
        /// </summary>
        private void EnableOk() {
            bool en = false;
            if (TimeToOkSeconds >= 0) {
                if (TimeToOkSeconds > 0) {
                    en = time <= 0 && IsBrowserEnd();
                } else {
                    en = IsBrowserEnd();
                }
            } else en = true;
            ok.Enabled = en;
        }

        private void Timer_Tick(object sender, EventArgs e) {
            // The decrement comes first, so with time at 1 the tick drops it to 0 and goes
            // straight to the else branch; the caption never shows zero seconds.
            if (--time > 0) {
                ok.Text = okText + "(" + time.ToString() + "秒)";
            } else {
                ok.Text = okText;
                timer.Stop();
                EnableOk();
            }
        }

        /// <summary>
        /// True only after OK was clicked; Cancel, the window's close box and ShowOnly mode leave
        /// it false.
        /// </summary>
        public bool IsAccept { get; private set; }

        private void ok_Click(object sender, EventArgs e) {
            IsAccept = true;
            Close();
        }

        private void cancel_Click(object sender, EventArgs e) {
            IsAccept = false;
            Close();
        }

        private void ok_TextChanged(object sender, EventArgs e) {
            // Caption changes during the countdown re-run the centring, so positions follow the
            // current button width.
            RiskStatementForm_SizeChanged(sender, e);
        }

        /// <summary>
        /// Puts OK's right edge 11 pixels left of the parent's centre and Cancel's left edge 11
        /// pixels right of it. For a 400-pixel panel and a 75-pixel OK button, OK sits at 114 and
        /// Cancel at 211, leaving a 22-pixel gap.
        /// </summary>
        private void RiskStatementForm_SizeChanged(object sender, EventArgs e) {
            ok.Location = new Point(ok.Parent.ClientSize.Width / 2 - ok.Width - 11, ok.Location.Y);
            cancel.Location = new Point(cancel.Parent.ClientSize.Width / 2 + 11, cancel.Location.Y);
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // DocumentCompleted can fire more than once while a page with frames loads; the
            // ReadyState check waits for the whole page before rewriting it.
            if (webBrowser.ReadyState == WebBrowserReadyState.Complete) {
                HtmlDocument document = webBrowser.Document;
                HtmlElement head = document.GetElementsByTagName("head")[0];

                HtmlElement element;
                // Any meta whose content declares a charset is switched to utf-8, and a utf-8
                // Content-Type meta is appended below as well.
                foreach (HtmlElement el in head.Children) {
                    if (el.TagName == "meta") {
                        if (el.GetAttribute("content").IndexOf("charset=") != -1) {
                            el.SetAttribute("content", "text/html; charset=utf-8");
                        }
                    }
                }
                // The appended meta tags ask for no caching and IE8 emulation.
                element = document.CreateElement("meta"); element.SetAttribute("http-equiv", "PRAGMA"); element.SetAttribute("content", "NO-CACHE"); head.AppendChild(element);
                element = document.CreateElement("meta"); element.SetAttribute("http-equiv", "CACHE-CONTROL"); element.SetAttribute("content", "NO-CACHE"); head.AppendChild(element);
                element = document.CreateElement("meta"); element.SetAttribute("http-equiv", "EXPIRES"); element.SetAttribute("content", "0"); head.AppendChild(element);
                element = document.CreateElement("meta"); element.SetAttribute("http-equiv", "X-UA-Compatible"); element.SetAttribute("content", "IE=EmulateIE8"); head.AppendChild(element);
                element = document.CreateElement("meta"); element.SetAttribute("http-equiv", "Content-Type"); element.SetAttribute("content", "text/html; charset=utf-8"); head.AppendChild(element);

                // The header block is 595 pixels wide. It holds a right-aligned number line, blank
                // paragraphs, the bold title, the two parties and an opening paragraph dated from
                // signDate.
                HtmlElement div = document.CreateElement("div");
                div.Style = "width:595px; text-align: center; margin: 5pt 0pt; font-family: SimSun; font-size: 12pt;";
                HtmlElement p = document.CreateElement("p");
                p.Style = "text-align: right; font-size: 10pt;";
                HtmlElement span = document.CreateElement("span");
                span.InnerText = "编号："; p.AppendChild(span);
                span = document.CreateElement("span");
                // The number is a fixed prefix, the contract id, the member id and signDate joined
                // by underscores.
                span.InnerText = "CZZLJ_" + contractId + "_" + datas.MemberInfo.MemberId + "_" + signDate; p.AppendChild(span);
                div.AppendChild(p);
                for (int i = 0; i < 5; ++i) {
                    p = document.CreateElement("p");
                    p.InnerText = " ";
                    div.AppendChild(p);
                }

                p = document.CreateElement("p");
                p.Style = "font-size: 16pt; font-weight: bold;";
                span = document.CreateElement("span");
                span.InnerText = goodsName + " 购销合同"; p.AppendChild(span);
                div.AppendChild(p);
                for (int i = 0; i < 4; ++i) {
                    p = document.CreateElement("p");
                    p.InnerText = " ";
                    div.AppendChild(p);
                }
                HtmlElement div2 = document.CreateElement("div");
                div2.Style = "text-align: left; margin:0 0 0 140pt;";
                p = document.CreateElement("p");
                span = document.CreateElement("span");
                span.Style = "font-weight:bold;";
                span.InnerText = "甲方："; p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = "样例贸易服务有限公司"; p.AppendChild(span);
                div2.AppendChild(p);
                p = document.CreateElement("p");
                span = document.CreateElement("span");
                span.Style = "font-weight:bold;";
                span.InnerText = "乙方："; p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = datas.MemberInfo.FullName; p.AppendChild(span);
                div2.AppendChild(p);
                div.AppendChild(div2);

                p = document.CreateElement("p");
                p.Style = "text-align: left;";
                span.Style = "font-size:10.5pt;";
                span = document.CreateElement("span");
                span.InnerText = "    甲、乙双方就在现货购销电子系统中进行的采购和/或销售事宜签署了《现货购销业务合同》，根据该合同，经协商一致，甲、乙双方于"; p.AppendChild(span);
                span = document.CreateElement("span");
                // signDate is sliced into year, month and day, which relies on the yyyyMMdd layout
                // set in the constructor.
                span.InnerText = signDate.Substring(0, 4); p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = "年"; p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = signDate.Substring(4, 2); p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = "月"; p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = signDate.Substring(6, 2); p.AppendChild(span);
                span = document.CreateElement("span");
                span.InnerText = "日在现货购销电子系统签订本《" + goodsName + "购销合同》并达成如下条款：";
                p.AppendChild(span);
                div.AppendChild(p);

                HtmlElement div3 = document.CreateElement("div");
                // The wrapper is centred with left at 50% and a margin of minus 298 pixels, about
                // half of its 595-pixel width.
                div3.Style = "position: absolute;left:50%;margin-left:-298px;width:595px";
                div3.AppendChild(div);
                // Moves the existing body children into the wrapper after the header, padding each
                // 10 pixels on the left, and then attaches the wrapper to the body.
                foreach (HtmlElement p1 in document.Body.Children) {
                    p1.Style += ";padding-left:10px";
                    div3.AppendChild(p1);
                }
                document.Body.AppendChild(div3);
                // Each scroll re-evaluates OK, so it turns on once the end comes into view.
                document.Window.Scroll += (ss, ee) => EnableOk();
                // A page that already fits the window never scrolls, so check once now.
                EnableOk();
            }
        }

        /// <summary>
        /// True when the content height is no more than the scroll offset plus the visible height.
        /// For 2000 pixels of content in a 500-pixel view, the user must scroll to 1500 or further.
        /// </summary>
        private bool IsBrowserEnd() {
            return webBrowser.Document.Body.ScrollRectangle.Height <= webBrowser.Document.Body.ScrollTop + webBrowser.ClientSize.Height;
        }

        private void webBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e) {
            // Cancel is set for any status other than 200, and the document stream is cleared in
            // every case.
            e.Cancel = e.StatusCode != 200;
            this.webBrowser.DocumentStream = null;
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e) {

        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContractConfirmForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.webBrowser = new JALRITIA.DORVITEC.Trade.Controls.WebBrowser();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.ok.TextChanged += new System.EventHandler(this.ok_TextChanged);
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabStop = false;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.NavigateError += new JALRITIA.DORVITEC.Trade.Controls.WebBrowser.WebBrowserNavigateErrorEventHandler(this.webBrowser_NavigateError);
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBrowser_DocumentCompleted);
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseableBox = true;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panel1);
            this.IconVisible = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "ContractConfirmForm";
            this.Resizeable = false;
            this.TopWindowBarSize = new System.Drawing.Size(660, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 660;
            this.SizeChanged += new System.EventHandler(this.RiskStatementForm_SizeChanged);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.webBrowser, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
