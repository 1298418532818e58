/*
 * Lets a user look up, fetch, view and save dated HTML reports for the current member. A search
 * for the picked date posts to BillConfig.Url on a worker thread, splits the reply into lines,
 * keeps those with an html suffix as SearchResponse items, and fills the drop-down on the UI
 * thread. Choosing an item shows its local copy under BillData.GetReportsHome in the web browser.
 * If there is no local copy, the report is first downloaded from BillConfig.DownloadUrl into a
 * .tmp file and renamed, and then the selection handler runs again to show it. Searching only
 * works between OnActive and OnInactive, which set the inited flag, and UI updates from worker
 * threads are posted back through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;

using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 资金帐户管理
    /// </summary>
    public class BillPage : TradeControl
    {
        /// <summary>
        /// Set by OnActive and cleared by OnInactive; while it is false, Search returns at once,
        /// sending no request and calling neither callback.
        /// </summary>
        private bool inited = false;

        /// <summary>
        /// Shared by all instances and must be set before searching or showing names: it supplies
        /// the search URL and its log format, the download URL, and an indexer from report file
        /// name to display text.
        /// </summary>
        public static IBillConfig BillConfig { get; set; }

        /// <summary>
        /// Sent with every POST made by Request, whose body is form-encoded as ContentType
        /// declares.
        /// </summary>
        private const string UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        private const string ContentType = "application/x-www-form-urlencoded";

        /// <summary>
        /// Compared with the lower-cased file suffix, so entries ending in .html in any letter case
        /// are listed.
        /// </summary>
        private const string SHOW_TYPE = "html";

        private System.Windows.Forms.DateTimePicker date;
        private System.Windows.Forms.ProgressBar progressBar1;
        private FlashLabel mark;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ComboBox reports;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.WebBrowser webBrowser;

        private System.ComponentModel.IContainer components = null;

        public BillPage()
        {
            InitializeComponent();
            // Defaults the search date to one day before now, keeping the current time of day.
            this.date.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// 载入成交单
        /// </summary>
        /// <param name="sr"></param>
        private void LoadFile(SearchResponse sr)
        {
            // Marshals to the UI thread when needed, since the web browser must be driven from the
            // thread that owns it.
            if (InvokeRequired)
                Invoke(new Action<SearchResponse>(LoadFile), sr);
            else
            {
                // Local layout is reports home + yyyyMM + "/" + dd + "/" + name, the same path
                // DownLoad writes to and the selection handler checks.
                var info = new FileInfo(BillData.GetReportsHome(this.Datas.UserId) + sr.DateTime.ToString("yyyyMM")
                     + "/" + sr.DateTime.ToString("dd") + "/" + sr.Name);

                this.webBrowser.Navigate(info.FullName);
            }
        }

        /// <summary>
        /// 保存文件对话框确认
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // The handler is added on each save click and removes itself first, so one
            // confirmation runs the copy once.
            this.saveFileDialog.FileOk -= SaveFileDialog_FileOk;

            if (!e.Cancel)
            {
                var info = new FileInfo(saveFileDialog.FileName);

                // Creates the target folder and an empty target file; CopyTo with overwrite then
                // replaces that file with the local report given in Tag.
                if (!info.Directory.Exists)
                    info.Directory.Create();

                if (!info.Exists)
                    info.Create().Close();

                try
                {
                    (saveFileDialog.Tag as FileInfo).CopyTo(info.FullName, true);
                }
                catch (Exception ex)
                {
                    // A missing local report or an I/O failure ends here as an error box; nothing
                    // is rethrown.
                    MessageBox.Show(FindForm(), ex.Message, "错误", MessageBoxIcon.Error, "确定");
                }
            }
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            // From here on Search may send requests.
            inited = true;

            this.searchButton.Focus();
        }

        protected override void OnInactive(object sender)
        {
            inited = false;

            base.OnInactive(sender);
        }

        /// <summary>
        /// 搜索指定日期的成交单目录
        /// </summary>
        private void Search(DateTime time, Action<DataEventArgs<WebResponse, DateTime>> responseCallback, Action<string> errorCallback)
        {
            if (!inited)
                return;

            // parms1 is used only for the log line below, with a fixed mask string as the second
            // format argument; the request itself sends the body built by GetRepostParam.
            var parms1 = string.Format(BillConfig.UrlParams, Datas.OperatorId, "***",
            Datas.MemberInfo.MemberId + "/" + time.ToString("yyyy") + "/" + time.ToString("MM") + "/" + time.ToString("dd"), Datas.MemberInfo.MemberId);

            Info("请求报表目录:" + BillConfig.Url + "?" + parms1);

            // The folder asked for is member id/yyyy/MM/dd of the chosen date.
            var param = Datas.MemberInfo.MemberId + "/" + time.ToString("yyyy") + "/" + time.ToString("MM") + "/" + time.ToString("dd");
            var parms = ReportManagement.GetRepostParam(Datas.ServerTime, Datas.OperatorId.ToString(), Datas.MemberInfo.MemberId, param, string.Empty, string.Empty);

            bool isSuccess = false;
            // Runs synchronously on the caller's thread. The WebResponse is disposed when Request
            // returns, so the callback must read it before returning, as OnWebResponse does. Any
            // exception thrown inside the callback, parsing included, is caught by Request and
            // passed to errorCallback.
            Request(BillConfig.Url, parms, s =>
            {
                responseCallback(new DataEventArgs<WebResponse, DateTime>(s, time));
            }, errorCallback, out isSuccess);
        }

        /// <summary>
        /// Encodes the body with Encoding.Default, whereas DownLoad encodes its body as UTF-8
        /// before calling the byte overload.
        /// </summary>
        private static void Request(string url, string param, Action<WebResponse> responseCallback, Action<string> errorCallback, out bool IsSuccess)
        {
            Request(url, Encoding.Default.GetBytes(param), responseCallback, errorCallback, out IsSuccess);
        }

        /// <summary>
        /// Posts param as the body and hands the response to responseCallback inside a using block.
        /// Any failure while writing, waiting for the response or inside the callback sets
        /// IsSuccess false and passes only the exception message to errorCallback. Exceptions from
        /// creating the request or setting its headers happen before the try and reach the caller.
        /// </summary>
        private static void Request(string url, byte[] param, Action<WebResponse> responseCallback, Action<string> errorCallback, out bool IsSuccess)
        {
            IsSuccess = true;

            var request = WebRequest.Create(url) as HttpWebRequest;
            request.UserAgent = UserAgent;
            request.ContentType = ContentType;
            request.Method = "POST";
            request.ContentLength = param.Length;

            try
            {
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(param, 0, param.Length);
                }
                using (WebResponse response = request.GetResponse())
                {
                    responseCallback(response);
                }
            }
            catch (Exception ex)
            {
                IsSuccess = false;
                errorCallback(ex.Message);
            }
        }

        private void OnRequestError(string errorInfo)
        {
            // Empty messages are ignored; otherwise the list is reset to the single placeholder
            // text and the message is shown in mark.
            if (!string.IsNullOrEmpty(errorInfo))
                reports.BeginInvoke(new Action<string>(o =>
                {
                    reports.Items.Clear();
                    reports.Items.Add("没有报表");
                    mark.Text = errorInfo;
                }), errorInfo);
        }

        private void OnDownLoadError(string errorInfo)
        {
            if (!string.IsNullOrEmpty(errorInfo))
                mark.BeginInvoke(new Action<string>(o => { mark.Text = (errorInfo); }), errorInfo);
        }

        /// <summary>
        /// Runs on the search worker inside Request's callback. The body is read as UTF-8 and split
        /// on the two-character sequence backslash followed by n, not on real line breaks, with
        /// empty pieces dropped. Each piece is parsed and kept only if its suffix is html, then the
        /// result is posted to the UI thread.
        /// </summary>
        private void OnWebResponse(DataEventArgs<WebResponse, DateTime> data)
        {
            var responses = new List<SearchResponse>();

            using (StreamReader sr = new StreamReader(data.Data1.GetResponseStream(), Encoding.UTF8))
            {
                var str = sr.ReadToEnd();

                Info(str);

                if (!string.IsNullOrEmpty(str))
                {
                    var ss = str.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var s in ss)
                    {
                        var resp = SearchResponse.Parse(s, Datas.UserId, data.Data2);

                        if (SHOW_TYPE.Equals(resp.Suffix.ToLower()))
                        {
                            responses.Add(resp);
                        }
                    }
                }
            }

            // The array is wrapped in object[] so BeginInvoke passes it as the one argument
            // instead of spreading its items as the params array.
            reports.BeginInvoke(new Action<SearchResponse[]>(s =>
            {
                reports.Items.Clear();

                if (s.Length == 0)
                {
                    reports.Items.Add("没有报表");
                    mark.Text = "没有报表.";
                }
                else
                {
                    reports.Items.AddRange(s);

                    // Opens the drop-down so the user can pick a report straight away.
                    this.reports.DroppedDown = true;

                    mark.Text = "获得报表列表.";
                }

                this.searchButton.Focus();
            }), new object[] { responses.ToArray() });
        }

        /// <summary>
        /// Runs inside Request on the caller's thread. Progress is reported once with NowLength 0
        /// and then after each read of up to 1024 bytes. Data goes to name.tmp, truncated if left
        /// over, and is renamed only after the stream ends, so a partial download never appears
        /// under the final name the selection handler checks. If the final file already exists,
        /// File.Move throws and Request reports the download as failed.
        /// </summary>
        private static void Download(string url, byte[] param, FileInfo info, Action<DownloadEventArgs> action, Action<string> errorCallback, out bool IsSuccess)
        {
            Request(url, param, res =>
            {
                // ContentLength is -1 when the server sends no length; OnDownload then shows no
                // progress, because it requires TotalLength > 0.
                var total = res.ContentLength;
                var now = 0L;

                // 初始化进度
                action(new DownloadEventArgs { TotalLength = total, NowLength = now });

                using (Stream stream = res.GetResponseStream())
                {
                    using (Stream file = new FileStream(info.FullName + ".tmp", FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    {
                        byte[] buffer = new byte[1024];

                        int readByte;

                        while ((readByte = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            file.Write(buffer, 0, readByte);

                            // 更新进度
                            action(new DownloadEventArgs { TotalLength = total, NowLength = now += readByte });
                        }
                    }

                    File.Move(info.FullName + ".tmp", info.FullName);
                }
            }, errorCallback, out IsSuccess);
        }

        /// <summary>
        /// Ticks (100 ns units) of the last progress update posted to the UI, used by OnDownload to
        /// throttle updates.
        /// </summary>
        private long lastPro = 0;
        /// <summary>
        /// Builds the same local path as the selection handler, refuses a name that resolves
        /// outside the day folder, picks the remote path form from IsOld, and starts the download
        /// on a thread-pool thread through delegate BeginInvoke, returning at once.
        /// </summary>
        private void DownLoad(SearchResponse res, EventHandler callback)
        {
            var info = new FileInfo(BillData.GetReportsHome(Datas.UserId) + res.DateTime.ToString("yyyyMM")
                + "/" + res.DateTime.ToString("dd") + "/" + res.Name);

            var folder = new DirectoryInfo(BillData.GetReportsHome(Datas.UserId) + res.DateTime.ToString("yyyyMM")
                + "/" + res.DateTime.ToString("dd"));

            // FileInfo resolves the full path, so a name containing separators or ".." ends up in
            // another directory and is refused here.
            if (!IsInReportFolder(info, folder))
            {
                OnDownLoadError("报表名称无效.");
                return;
            }

            string param = string.Empty;
            // Older entries (six-character stamp) name the remote file member_yyyyMM_name and
            // newer ones member_yyyyMMdd_name, both under the logged-in member id/yyyy/MM/dd. The
            // file prefix uses the member id from the listing line.
            if (res.IsOld)
            {
                var param1 = Datas.MemberInfo.MemberId + "/" + res.DateTime.ToString("yyyy") + "/" + res.DateTime.ToString("MM") + "/"
                    + res.DateTime.ToString("dd") + "/" + res.MemberId + "_" + res.DateTime.ToString("yyyyMM") + "_" + res.Name;
                param = ReportManagement.GetRepostParam(Datas.ServerTime, Datas.OperatorId.ToString(), Datas.MemberInfo.MemberId, param1, string.Empty, string.Empty);
            }
            else
            {
                var param2 = Datas.MemberInfo.MemberId + "/" + res.DateTime.ToString("yyyy") + "/" + res.DateTime.ToString("MM") + "/"
                    + res.DateTime.ToString("dd") + "/" + res.MemberId + "_" + res.DateTime.ToString("yyyyMMdd") + "_" + res.Name;

                param = ReportManagement.GetRepostParam(Datas.ServerTime, Datas.OperatorId.ToString(), Datas.MemberInfo.MemberId, param2, string.Empty, string.Empty);
            }

            // The day folder must exist before the worker opens the .tmp file in it.
            if (!info.Directory.Exists)
                info.Directory.Create();

            new Action<SearchResponse>(sr =>
            {
                bool isSuccess = false;
                Download(BillConfig.DownloadUrl, Encoding.UTF8.GetBytes(param), info, OnDownload, OnDownLoadError, out isSuccess);

                // On success the selection handler runs again, posted to the UI thread. It now
                // finds the file and shows it through LoadFile.
                if (isSuccess)
                    BeginInvoke(callback, res, new EventArgs());
            }).BeginInvoke(res, null, null);
        }

        private static bool IsInReportFolder(FileInfo info, DirectoryInfo folder)
        {
            // Compares the two directory paths ignoring case and any trailing separator.
            return string.Equals(info.DirectoryName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                folder.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        private void OnDownload(DownloadEventArgs e)
        {
            // A zero NowLength marks a new download; clearing lastPro makes its first event pass
            // the time check.
            if (e.NowLength == 0)
                lastPro = 0;

            var now = DateTime.Now.Ticks;

            // Posts an update only for the final chunk or when more than 5,000,000 ticks (0.5 s)
            // have passed since the last post, so per-chunk events do not flood the UI thread.
            if (e.NowLength == e.TotalLength || (now - lastPro) > 5000000)
            {
                lastPro = now;

                this.progressBar1.BeginInvoke(new Action<DownloadEventArgs>(d =>
                {
                    if (d.TotalLength > 0)
                    {
                        if (d.NowLength == 0)
                        {
                            this.progressBar1.Value = 0;
                            this.progressBar1.Maximum = 100;
                            this.progressBar1.Visible = true;
                        }

                        double p = 1.0 * d.NowLength / d.TotalLength;
                        // Truncating p*100 + 0.9 rounds up fractions of 0.1 or more: p = 0.503
                        // gives 51.2, shown as 51, and p = 1 gives 100.9, shown as 100, which
                        // stays within Maximum.
                        this.progressBar1.Value = (int)(p * 100 + .9);

                        mark.Text = string.Format("{0}({1}/{2})", p.ToString("P"), d.NowLength, d.TotalLength);

                        if (d.NowLength == d.TotalLength)
                        {
                            this.progressBar1.Visible = false;

                            mark.Text = "下载完毕";
                        }
                    }
                }), e);
            }
        }

        /// <summary>
        /// 改变选中项
        /// </summary>
        private void reports_SelectedIndexChanged(object sender, EventArgs e)
        {
            var res = reports.SelectedItem as SearchResponse;

            // Placeholder text items are plain strings, give null here and are ignored.
            if (res == null)
                return;

            var info = new FileInfo(BillData.GetReportsHome(Datas.UserId) + res.DateTime.ToString("yyyyMM")
                 + "/" + res.DateTime.ToString("dd") + "/" + res.Name);

            var folder = new DirectoryInfo(BillData.GetReportsHome(Datas.UserId) + res.DateTime.ToString("yyyyMM")
                 + "/" + res.DateTime.ToString("dd"));

            if (!IsInReportFolder(info, folder))
            {
                mark.Text = "报表名称无效.";
                return;
            }

            if (info.Exists)
            {
                Enabled = false;
                LoadFile(res);
                Enabled = true;
            }
            else
            {
                // DownLoad returns once the worker has started, so the control is enabled again
                // before the download finishes.
                Enabled = false;
                DownLoad(res, reports_SelectedIndexChanged);
                Enabled = true;
            }
        }

        /// <summary>
        /// 开始搜索报表目录
        /// </summary>
        private void searchButton_Click(object sender, EventArgs e)
        {
            // Stays disabled until the worker ends. date.Value is read here on the UI thread so
            // the worker never touches the picker.
            Enabled = false;

            var time = date.Value;

            new MethodInvoker(() =>
            {
                Search(time, OnWebResponse, OnRequestError);

                // Search and its callbacks run synchronously on this worker, so the list update is
                // posted before this re-enable. The control is re-enabled even when Search
                // returned early because inited was false.
                BeginInvoke(new MethodInvoker(() => Enabled = true));
            }).BeginInvoke(null, null);
        }

        /// <summary>
        /// 另存为
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            var res = reports.SelectedItem as SearchResponse;

            if (res != null)
            {
                var info = new FileInfo(BillData.GetReportsHome(Datas.UserId) + res.DateTime.ToString("yyyyMM")
                 + "/" + res.DateTime.ToString("dd") + "/" + res.Name);

                // The suggested name is the display text from ToString followed by the report date
                // as yyyy-MM-dd.
                this.saveFileDialog.FileName = res.ToString() + "_" + res.DateTime.ToString("yyyy-MM-dd");
                saveFileDialog.FileOk += SaveFileDialog_FileOk;

                // Tag carries the local source file to SaveFileDialog_FileOk.
                saveFileDialog.Tag = info;

                saveFileDialog.ShowDialog(this);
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

        /// <summary>
        /// Lays out a top panel with the date picker docked left, the search and save buttons
        /// docked right and the report list filling the rest. Below it the browser fills the space
        /// above the status label and the hidden progress bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.reports = new System.Windows.Forms.ComboBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.date = new System.Windows.Forms.DateTimePicker();
            this.saveButton = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.mark = new FlashLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.reports);
            panel1.Controls.Add(this.searchButton);
            panel1.Controls.Add(this.date);
            panel1.Controls.Add(this.saveButton);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(3, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(497, 25);
            panel1.TabIndex = 0;
            // 
            // reports
            // 
            this.reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.reports.FormattingEnabled = true;
            this.reports.Location = new System.Drawing.Point(110, 0);
            this.reports.Margin = new System.Windows.Forms.Padding(0);
            this.reports.Name = "reports";
            this.reports.Size = new System.Drawing.Size(222, 25);
            this.reports.TabIndex = 4;
            this.reports.TabStop = false;
            this.reports.SelectedIndexChanged += new System.EventHandler(this.reports_SelectedIndexChanged);
            // 
            // searchButton
            // 
            this.searchButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.searchButton.Location = new System.Drawing.Point(332, 0);
            this.searchButton.Margin = new System.Windows.Forms.Padding(0);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 25);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "查询";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // date
            // 
            this.date.CustomFormat = "yyyy-MM-dd";
            this.date.Dock = System.Windows.Forms.DockStyle.Left;
            this.date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.date.Location = new System.Drawing.Point(0, 0);
            this.date.Margin = new System.Windows.Forms.Padding(0);
            this.date.Name = "date";
            this.date.Size = new System.Drawing.Size(110, 23);
            this.date.TabIndex = 0;
            this.date.TabStop = false;
            // 
            // saveButton
            // 
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.saveButton.Location = new System.Drawing.Point(407, 0);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(90, 25);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "另存为...(&S)";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(3, 288);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(497, 12);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Visible = false;
            // 
            // mark
            // 
            this.mark.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mark.Location = new System.Drawing.Point(3, 268);
            this.mark.Margin = new System.Windows.Forms.Padding(0);
            this.mark.Name = "mark";
            this.mark.Size = new System.Drawing.Size(497, 20);
            this.mark.TabIndex = 4;
            this.mark.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 300);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "HTML(*.html)|*.html";
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(3, 25);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(497, 243);
            this.webBrowser.TabIndex = 6;
            this.webBrowser.TabStop = false;
            // 
            // BillPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.mark);
            this.Controls.Add(panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.splitter1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BillPage";
            this.Size = new System.Drawing.Size(500, 300);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// For entries dated before this, only the part of the configured display name before the
        /// first '-' is shown.
        /// </summary>
        private static readonly DateTime CLEARING_TIME = new DateTime(2015, 3, 21);

        /// <summary>
        /// 搜索结果封装
        /// </summary>
        private class SearchResponse
        {
            /// <summary>
            /// True when the listing line starts with '1'; OnWebResponse does not filter on it.
            /// </summary>
            public bool IsDirectory { get; private set; }

            public string MemberId { get; private set; }

            public DateTime DateTime { get; private set; }

            public string Name { get; private set; }

            public string Suffix { get; private set; }

            public string UserId { get; private set; }

            /// <summary>
            /// True when the listing line's stamp has six characters; DownLoad uses it to choose
            /// the remote file name form.
            /// </summary>
            public bool IsOld { get; set; }

            public bool Exsit
            {
                get
                {
                    // Checks the same local path layout used by LoadFile and DownLoad.
                    return File.Exists(BillData.GetReportsHome(UserId) + DateTime.ToString("yyyyMM") + "/" + DateTime.ToString("dd") + "/" + Name);
                }
            }

            private SearchResponse(string userId)
            {
                UserId = userId;
            }

            public SearchResponse(bool directory, string memberId, DateTime date, string name, string suffix, string userId)
                : this(userId)
            {
                this.IsDirectory = directory;
                this.MemberId = memberId;
                this.DateTime = date;
                this.Name = name;
                this.Suffix = suffix;
            }

            public override string ToString()
            {
                // Display text comes from the BillConfig indexer keyed by file name. Before
                // CLEARING_TIME a non-empty value is cut at the first '-', so "A-B" shows as "A";
                // a null or empty value is returned unchanged.
                if (DateTime < CLEARING_TIME && !string.IsNullOrEmpty(BillConfig[Name]))
                    return BillConfig[Name].Split('-')[0];
                else
                    return BillConfig[Name];
            }

            /// <summary>
            /// Expects the directory flag as the first character and, from index 2, text that
            /// splits on '_' into member id, stamp and file name. For example, M1_yyyyMMdd_a.html
            /// gives MemberId M1, IsOld false, Name a.html and Suffix html. DateTime always comes
            /// from the searched date, never from the stamp; a stamp of any other length leaves
            /// DateTime at its default and IsOld false. A name without '.' makes the whole name the
            /// Suffix, because LastIndexOf returns -1. Fewer than three segments throw, which
            /// Request reports as an error.
            /// </summary>
            public static SearchResponse Parse(string line, string userId, DateTime time)
            {
                var res = new SearchResponse(userId);

                res.IsDirectory = line[0] == '1';

                var ss = line.Substring(2).Split('_');

                res.MemberId = ss[0];

                // 20140417
                if (ss[1].Length == 8)
                {
                    res.DateTime = time;
                    res.IsOld = false;
                }
                // 201404
                else if (ss[1].Length == 6)
                {
                    res.DateTime = time;
                    res.IsOld = true;
                }

                res.Name = ss[2];

                res.Suffix = ss[2].Substring(ss[2].LastIndexOf('.') + 1);

                return res;
            }
        }

        private class DownloadEventArgs
        {
            /// <summary>
            /// Bytes written so far, compared by OnDownload with TotalLength, the response
            /// ContentLength, which can be -1.
            /// </summary>
            public long NowLength;
            public long TotalLength;
        }
    }
}
