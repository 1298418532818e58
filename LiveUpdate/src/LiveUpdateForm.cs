/*
 * Updater window that checks a server for a newer file set, downloads the changed files into a
 * temporary folder while showing progress in a grid, then installs them and starts the target
 * program. When the form is shown, one thread per configured address races a version request. The
 * first address to answer raises HttpReturn, and Run then works on that thread: it fetches the
 * version, reads the file list, compares MD5s with the local files and queues mismatches through
 * FileLoad. StartDownload then fetches the queued rows, and Setup moves them into ProjectHome,
 * backing up the files they replace. Files under the updater's own folder are recorded in a move
 * list for Move.exe, and the form closes before the next process starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.Utils;
namespace JALRITIA.DORVITEC.LiveUpdate
{
    public partial class MainForm : JALRITIA.DORVITEC.Controls.Form
    {
        /// <summary>
        /// Maps a row's relative file path to its grid row index, so progress callbacks can find
        /// the row. MainForm_FielLoad fills it and InitToDownLoad clears it.
        /// </summary>
        Dictionary<string, int> rowMap;
        //总文件大小
        Int64 totalSize = 0;
        //已经下载大小
        Int64 nowSize = 0;
        /// <summary>
        /// Tick count when the download phase began. It is used to extrapolate the remaining time.
        /// </summary>
        Int64 startTicks = 0;
        /// <summary>
        /// Last remaining-time estimate shown, in ticks. The label is redrawn only when a new
        /// estimate differs from it by more than 0.15 s.
        /// </summary>
        Int64 lastLeftTime = 0;
        /// <summary>
        /// Raised with files that need downloading. Its handler adds grid rows on the UI thread.
        /// </summary>
        event Action<List<DataEventArgs<string, string, long>>> FileLoad;
        /// <summary>
        /// Raised with a (relative path, bytes just written) pair to advance one row and the
        /// overall totals.
        /// </summary>
        event Action<KeyValuePair<string, long>> FileUpload;
        /// <summary>
        /// Raised once, by the first address whose version request succeeds.
        /// </summary>
        event Action<DataEventArgs<UpdateConfig, UpdateAddress>> HttpReturn;
        public bool Downloading { get; private set; }
        string lastLog = string.Empty;
        String mainRun;
        String mainArgs;

        /// <summary>
        /// Starts unsignaled, so every address thread blocks until RunCheck has started them all. A
        /// single Set then releases them together.
        /// </summary>
        System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Set under a lock by the first address thread that gets a response. Later threads see it
        /// and drop their result.
        /// </summary>
        bool IsReturn;
        /// <summary>
        /// Number of address threads that failed. When it equals the address count, every address
        /// has failed and the failure message is shown.
        /// </summary>
        int failCount;
        #region 初始化
        public MainForm()
        {
            InitializeComponent();

            BackColor = System.Drawing.Color.FromArgb(255, 139, 139, 139);
            TopWindowBackgroundImage = Properties.Resources.Skin_TopWindowBar;
            TopWindowBackgroundImageLayout = ImageLayout.Stretch;

            Icon = Properties.Resources.Logo;

            MaximizeBox = false;
            rowMap = new Dictionary<string, int>();

            BindFiles();
        }

        /// <summary>
        /// The handlers are detached here, so events raised later by worker threads find no
        /// subscriber and SetFiles and SetFileUpload do nothing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            UnBindFiles();

        }

        private void BindFiles()
        {
            this.FileLoad += MainForm_FielLoad;
            this.FileUpload += MainForm_FileUpload;
            this.HttpReturn += MainForm_HttpReturn;
        }

        private void UnBindFiles()
        {
            this.FileLoad -= MainForm_FielLoad;
            this.FileUpload -= MainForm_FileUpload;
            this.HttpReturn -= MainForm_HttpReturn;
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches this method even when the grid has
        /// focus.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                //如果正在更新，此操作可能会导致文件不完整,所以提醒
                if (Downloading)
                {
                    if (System.Windows.Forms.MessageBox.Show(this,"正在升级，是否确定退出？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }
        #endregion

        #region 获得前准备环境

        /// <summary>
        /// The trailing CR/LF is stripped because Run appends this version to the file-list URL.
        /// </summary>
        string GetVesion(UpdateConfig config, UpdateAddress address)
        {
            return HttpUtils.Request(config.GetVersionParams(address)).TrimEnd('\r','\n');
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from a worker. lastLog keeps the latest
        /// message so that error text can be appended after it.
        /// </summary>
        void PrintLog(string str)
        {
            if (this.sizeBySize.InvokeRequired)
            {
                this.sizeBySize.Invoke(new Action<string>(PrintLog), str);
            }
            else
            {
                this.sizeBySize.Text = str;
                lastLog = str;
            }
        }
        #endregion

        #region 下载运行
        /// <summary>
        /// The check runs on its own thread, so the form can paint while the requests block.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            new System.Threading.Thread(RunCheck).Start();
        }

        /// <summary>
        /// Every address thread is created and started before mre.Set, so no thread can send its
        /// request until all of them are running.
        /// </summary>
        void RunCheck()
        {
            UpdateConfig config = new UpdateConfig();
            config.Load();

            UpdateAddress[] addrList = UpdateAddress.Load();
            // A missing or empty address list fails at once, without starting any thread.
            if (addrList != null && addrList.Length > 0)
            {
                this.IsReturn = false;
                this.failCount = 0;
                foreach (UpdateAddress address in addrList)
                {
                    // Each address gets one thread. The thread waits on mre, then races the others
                    // to open the version URL with a 30 s timeout.
                    System.Threading.Thread t = new System.Threading.Thread((o) =>
                    {
                        DataEventArgs<UpdateConfig, UpdateAddress> param = o as DataEventArgs<UpdateConfig, UpdateAddress>;
                        if (param != null)
                        {
                            mre.WaitOne();
                            try
                            {
                                // This only checks that the address answers; the body is not read,
                                // and Run requests the version again from the winning address.
                                String url = param.Data1.GetVersionParams(param.Data2).TrimEnd('\r', '\n');
                                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                httpWebRequest.Timeout = 30 * 1000;
                                using (HttpWebResponse ret = httpWebRequest.GetResponse() as HttpWebResponse)
                                {
                                    using (Stream stream = ret.GetResponseStream())
                                    {
                                        if (this.HttpReturn != null)
                                        {
                                            if (!this.IsReturn)
                                            {
                                                Boolean is_return = false;
                                                // The flag is checked again under the lock, so only
                                                // one thread sets IsReturn and raises HttpReturn
                                                // even when two responses arrive together.
                                                lock (this)
                                                {
                                                    if (!this.IsReturn)
                                                    {
                                                        this.IsReturn = true;
                                                        is_return = true;
                                                    }
                                                }

                                                if (is_return)
                                                {
                                                    // The event is raised inside the using blocks, so
                                                    // this thread runs the whole update while its
                                                    // version response is still open.
                                                    HttpReturn(new DataEventArgs<UpdateConfig, UpdateAddress>(param.Data1, param.Data2));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                //访问出错，说明该地址不可用
                                if (System.Threading.Interlocked.Increment(ref this.failCount) == addrList.Length)
                                    PrintLog("更新失败!访问地址错误!");
                            }
                        }
                    });
                    // Each thread receives its own config/address pair as its start argument.
                    t.Start(new DataEventArgs<UpdateConfig, UpdateAddress>(config, address));
                }

                //开始运行
                mre.Set();

            }
            else
            {
                PrintLog("更新失败!访问地址错误!");
            }
        }

        /// <summary>
        /// Runs on the winning address thread. It reads the file list at '&lt;version
        /// URL&gt;_&lt;version&gt;': the first line is the download root, the second is the start
        /// command, and every later line is an entry for UploadFile.Parse. For example, a version
        /// URL ending in '/ver' with version '3' gives a list URL ending in '/ver_3'.
        /// </summary>
        void Run(UpdateConfig config, UpdateAddress address)
        {
            // Invoke blocks until the counters are reset, so later progress updates start from
            // zero.
            this.Invoke(new MethodInvoker(InitToDownLoad));
            PrintLog("获取版本...");
            String version;
            try
            {
                version = GetVesion(config, address);
            }
            catch (Exception e0)
            {
                // A failure ends the update here. The form stays open, showing the error after the
                // last message.
                PrintLog(lastLog + " 获取版本失败:" + e0.Message);
                return;
            }
            PrintLog("获取文件列表...");
            try
            {
                HttpUtils.Request(config.GetVersionParams(address) + "_" + version, resp_stream =>
                {
                    PrintLog("开始校验文件...");
                    using (StreamReader respReader = new StreamReader(resp_stream))
                    {
                        PrintLog("确定目录...");
                        String line;
                        String httpHome = respReader.ReadLine();
                        PrintLog("确定启动文件...");

                        line = respReader.ReadLine();
                        // Only the first two space-separated tokens are used: 'app.exe -x' gives
                        // mainRun 'app.exe' and mainArgs '-x'. A missing second line throws here
                        // and is reported as a file-list failure.
                        var parts = line.Split(' ');
                        mainRun = parts[0];
                        if (parts.Length > 1) mainArgs = parts[1];
                        PrintLog("开始校验文件明细...");
                        while ((line = respReader.ReadLine()) != null)
                        {
                            // Lines that don't parse are skipped.
                            UploadFile file = UploadFile.Parse(line);
                            if (file == null)
                                continue;
                            // Entries whose path would resolve outside ProjectHome, for example
                            // through '..', are ignored.
                            if (!IsUnderDirectory(config.ProjectHome, file.File))
                                continue;
                            PrintLog("校验 " + file.File + "...");
                            FileInfo fif = new FileInfo(config.GetLocalFile(file.File));
                            // A file is queued when it is absent locally or when its FileCode32
                            // hash differs from the listed one; the string comparison is
                            // case-sensitive.
                            if (!fif.Exists || !file.MD5.Equals(JALRITIA.Utils.MD5.FileCode32(fif.FullName)))
                            {
                                SetFiles(
                                    new List<DataEventArgs<string, string, long>>() { 
            new DataEventArgs<string, string, long>(httpHome + '/' + file.File.Replace('\\','/'), file.File.Replace('\\','/'), file.Size) }
                                );
                            }
                        }
                    }
                    PrintLog("文件校验完毕.");
                });

                PrintLog("开始下载 ...");
                // Called after the list request has returned. StartDownload ends by closing the
                // form and launching the next process.
                StartDownload(config, version, address);
            }
            catch (Exception e1)
            {
                PrintLog(lastLog + " 获取文件列表失败:" + e1.Message);
                return;
            }
        }
        #endregion

        /// <summary>
        /// Installs the downloaded tree from tmpDir and sets lhome to the updater's folder.
        /// Replaced files go to '&lt;ProjectHome&gt;.back_&lt;version&gt;\', so ProjectHome
        /// 'C:\App\' with version '3' gives 'C:\App\.back_3\'. Returns true when any file was left
        /// for Move.exe.
        /// </summary>
        bool Setup(UpdateConfig config, String version, DirectoryInfo tmpDir, ref String lhome, ref String mfile)
        {
            PrintLog("开始安装...");
            lhome = new FileInfo(Application.ExecutablePath).Directory.FullName;
            //替换文件 

            //创建历史文件 目录
            DirectoryInfo backHome = new DirectoryInfo(config.ProjectHome + ".back_" + version + '\\');
            if (!backHome.Exists)
                backHome.Create();

            //创建 移动登记文件
            FileInfo mfileInfo = new FileInfo(tmpDir.FullName + "\\.liveupdatemovelist");
            // Any older move list is replaced, so the list holds only this run's entries and
            // starts with the temp folder path.
            if (mfileInfo.Exists)
                mfileInfo.Delete();
            mfileInfo.Create().Close();
            mfile = mfileInfo.FullName;


            //写入 临时目录
            File.WriteAllLines(mfile, new String[] { tmpDir.FullName });

            // Set by SetupFile when any file belongs under the updater's own folder.
            Boolean mw = false;
            SetupFile(config, version, lhome, mfile, ref mw, backHome.FullName, tmpDir, tmpDir.FullName);
            PrintLog("安装完毕.");

            //清理目录
            //不需要回退
            if (!mw)
            {
                // Deferred files still sit in tmpDir, so the folder is kept when mw is true.
                tmpDir.Delete(true);
            }

            return mw;
        }

        /// <summary>
        /// Walks dir recursively and maps each file's path relative to tmpHome onto ProjectHome and
        /// backHome. For example, 'C:\App\tmp_3\bin\a.dll' gives target 'C:\App\bin\a.dll' and
        /// backup 'C:\App\.back_3\bin\a.dll'.
        /// </summary>
        void SetupFile(UpdateConfig config, String version, String lhome, String mfile, ref Boolean mw, String backHome, DirectoryInfo dir, String tmpHome)
        {
            foreach (var file in dir.GetFiles())
            {
                String file_p = file.FullName.Replace(tmpHome, "");
                var tfx = new FileInfo(config.ProjectHome + file_p);
                String tfx_p = tfx.FullName;
                var fbx = new FileInfo(backHome + file_p);
                // The move list itself lies in tmpDir and is not installed.
                if (!file.FullName.Equals(mfile))
                {
                    //如果涉及当前运行目录  需要启动复制 .exe 进行 移动进行
                    if (tfx.FullName.StartsWith(lhome) && !tfx.Name.Equals("Move.exe"))
                    {
                        //记录
                        File.AppendAllText(mfile, Coder64.Encode(file.FullName) + ' ' + Coder64.Encode(tfx.FullName) + ' ' + Coder64.Encode(fbx.FullName) + "\r\n");
                        // Each line holds the encoded temp, target and backup paths separated by
                        // spaces. mw makes Setup keep tmpDir and makes StartDownload launch
                        // Move.exe.
                        mw = true;
                    }
                    else
                    {
                        //正常移动
                        PrintLog("安装 " + file_p + " ...");
                        Boolean moved = false;
                        // An existing target is first moved to the backup path, replacing any
                        // older backup, so it can be restored.
                        if (tfx.Exists)
                        {
                            if (fbx.Exists)
                                fbx.Delete();
                            else if (!fbx.Directory.Exists)
                                fbx.Directory.Create();
                            tfx.MoveTo(fbx.FullName);
                            moved = true;
                        }

                        if (!tfx.Directory.Exists)
                            tfx.Directory.Create();
                        try
                        {
                            file.MoveTo(tfx_p);
                        }
                        catch (Exception)
                        {
                            // If the new file can't be moved in, the backed-up original is put
                            // back. The rethrow aborts the whole install, and Run's catch reports
                            // it as a file-list failure.
                            if (moved && !File.Exists(tfx_p))
                                File.Move(fbx.FullName, tfx_p);
                            throw;
                        }
                    }
                }
            }

            // Subfolders are handled after the files of the current folder.
            foreach (var dir1 in dir.GetDirectories())
            {
                SetupFile(config, version, lhome, mfile, ref mw, backHome, dir1, tmpHome);
            }
        }
        /// <summary>
        /// Downloads every grid row into '&lt;ProjectHome&gt;tmp_&lt;version&gt;\', installs the
        /// files, closes the form, then starts either the configured program or Move.exe. With no
        /// rows, nothing is installed and the program starts directly.
        /// </summary>
        void StartDownload(UpdateConfig config, String version, UpdateAddress address)
        {
            Boolean need_update = false;
            String home = "";
            String mfile = "";
            if (doubleBufferedDataGridView.Rows.Count > 0)
            {
                ///创建 临时下载目录
                DirectoryInfo tmpHome = new DirectoryInfo(config.ProjectHome + "tmp_" + version + '\\');
                // The temp folder is reused by a later run for the same version, so files already
                // in it are resumed instead of fetched again.
                if (!tmpHome.Exists)
                    tmpHome.Create();

                foreach (DataGridViewRow row in doubleBufferedDataGridView.Rows)
                {
                    // Files download one after another on this worker thread; Download's return
                    // value is not used.
                    Download(row, config, tmpHome.FullName, address);
                }

                //安装文件
                need_update = Setup(config, version, tmpHome, ref home, ref mfile);
            }

            // Invoke waits until the form has closed on the UI thread before the next process
            // starts.
            this.Invoke(new MethodInvoker(this.Close));
            //重启
            if (!need_update)
            {
                // mainRun is relative to ProjectHome.
                Process.Start(config.ProjectHome + mainRun, mainArgs);
            }
            else
            {
                // Move.exe is taken from the updater's folder. It receives the encoded move-list
                // path and the encoded path of LiveUpdate.exe in that folder.
                Process.Start(Path.Combine(home, "Move.exe"), Coder64.Encode(mfile) + ' ' + Coder64.Encode(new FileInfo(Application.ExecutablePath).Directory.FullName + "\\LiveUpdate.exe"));
            }
        }

        /// <summary>
        /// Fetches one row into tmpHome, resuming from the length already on disk; that length is
        /// the offset given to GetFileParams. For example, with 400 of 1000 bytes on disk, the
        /// request starts at offset 400 and the remaining 600 bytes are appended. Returns true only
        /// when a request was sent.
        /// </summary>
        Boolean Download(DataGridViewRow row, UpdateConfig config, String tmpHome, UpdateAddress address)
        {
            //本地路径
            String localFile = row.Cells[0].Tag as String;
            // Rows whose path would resolve outside tmpHome are skipped.
            if (!IsUnderDirectory(tmpHome, localFile))
                return false;
            //完整 临时路径
            FileInfo file = new FileInfo(tmpHome + localFile);
            //当前已下远大小
            Int64 nowDownSize = 0;
            //总
            Int64 upSize = (Int64)row.Cells[1].Tag;
            if (file.Exists)
            {
                nowDownSize = file.Length;
            }

            // Already complete: the full size is credited to progress and no request is sent.
            if (nowDownSize == upSize)
            {
                //下载完成
                SetFileUpload(localFile, upSize);
                return false;
            }

            if (nowDownSize > upSize)
            {
                //本地大于远程 清零下载
                nowDownSize = 0;
                // The file must be deleted because ResponseToFile appends; otherwise the new bytes
                // would follow the stale ones.
                file.Delete();
            }
            // row.Tag holds the remote URL built in Run, and each chunk's byte count is reported
            // to this row.
            HttpUtils.ResponseToFile(config.GetFileParams(nowDownSize, row.Tag as String, address), file,
               readSize =>
               {
                   SetFileUpload(localFile, readSize);
               }
            );
            return true;
        }

        #region 文件下载展示功能

        /// <summary>
        /// Runs on the UI thread at the start of Run and resets the per-run totals; startTicks
        /// marks the start for the time estimate.
        /// </summary>
        void InitToDownLoad()
        {
            rowMap.Clear();
            progress.Maximum = 100;
            nowSize = 0;
            totalSize = 0;
            startTicks = DateTime.Now.Ticks;
            lastLeftTime = 0;
        }
        /// <summary>
        /// 设置需要下载的文件
        /// </summary>
        /// <param name="obj">
        /// DataEventArgs
        /// Data1 远程地址
        /// Data2 下载保存相对地址
        /// Data3 文件大小
        /// </param>

        void MainForm_FielLoad(List<DataEventArgs<string, string, long>> obj)
        {
            // Calls from workers are posted with BeginInvoke and return at once, so the rows
            // appear after the UI thread processes the post. Exceptions from posting are
            // swallowed.
            if (doubleBufferedDataGridView.InvokeRequired)
            {
                try
                {
                    doubleBufferedDataGridView.BeginInvoke(new Action<List<DataEventArgs<string, string, long>>>(MainForm_FielLoad), obj);
                }
                catch { }
            }
            else
            {
                foreach (var item in obj)
                {
                    // Cell tags keep raw values (path, size in bytes, bytes done), while the cell
                    // Values hold display text. Download and MainForm_FileUpload read the tags.
                    var index = doubleBufferedDataGridView.Rows.Add();
                    var row = doubleBufferedDataGridView.Rows[index];
                    row.Tag = item.Data1;
                    row.Cells[0].Value = item.Data2;
                    row.Cells[0].Tag = item.Data2;
                    row.Cells[1].Value = ToolUtils.FormatByteSize(item.Data3, true);
                    row.Cells[1].Tag = item.Data3;
                    row.Cells[2].Value = "等待下载";
                    row.Cells[2].Tag = (long)0;
                    // A duplicate path overwrites its map entry, so progress goes to the later
                    // row, while both sizes count toward totalSize.
                    rowMap[item.Data2] = index;

                    //总文件大小
                    totalSize += item.Data3;

                    doubleBufferedDataGridView.FirstDisplayedScrollingRowIndex = row.Index;
                }

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Raises FileLoad only when a handler is attached, so the list is dropped after
        /// UnBindFiles. Exceptions from the handler are swallowed.
        /// </summary>
        public void SetFiles(List<DataEventArgs<string, string, long>> list)
        {
            try
            {
                if (FileLoad != null)
                    FileLoad(list);
            }
            catch { }
        }

        /// <summary>
        /// Adds one chunk to its row and to the totals. For example, a 2000-byte row that receives
        /// 500 and then 1500 bytes shows 25% and then 100%.
        /// </summary>
        void MainForm_FileUpload(KeyValuePair<string, long> obj)
        {
            if (this.InvokeRequired)
            {
                // Invoke, unlike BeginInvoke, makes the download thread wait until the UI has been
                // updated.
                this.Invoke(new Action<KeyValuePair<string, long>>(MainForm_FileUpload), obj);
            }
            else
            {
                Int32 index;
                if (rowMap.TryGetValue(obj.Key, out index))
                {
                    DataGridViewRow row = doubleBufferedDataGridView.Rows[index];

                    Int64 size = (Int64)row.Cells[1].Tag;
                    Int64 upSizePre = (Int64)row.Cells[2].Tag;
                    upSizePre += obj.Value;
                    //文件下载率
                    row.Cells[2].Tag = upSizePre;
                    // A zero-size file shows as 100%.
                    row.Cells[2].Value = (size == 0 ? 1 : (1.0 * upSizePre / size)).ToString("P");

                    //总下载率
                    nowSize += obj.Value;
                    // totalSize is positive here because SetFileUpload drops calls otherwise. The
                    // result is truncated: 1999*100/4000 gives 49.
                    progress.Value = Decimal.ToInt32(Decimal.Divide(nowSize * 100, totalSize));

                    //下载量
                    this.sizeBySize.Text = ToolUtils.FormatByteSize(nowSize, true) + "/" + ToolUtils.FormatByteSize(totalSize, true);

                    Int64 calcTime = DateTime.Now.Ticks - startTicks;
                    if (calcTime > 0)
                    {
                        // Remaining time is elapsed time × remaining bytes ÷ bytes done, in ticks.
                        // For example, 10 s elapsed with 250 of 1000 bytes done predicts 30 s.
                        Int64 predictionTimes = calcTime * (totalSize - nowSize) / nowSize;
                        if (Math.Abs(predictionTimes - lastLeftTime) > TimeSpan.TicksPerSecond * 0.15)
                        {
                            lastLeftTime = predictionTimes;
                            this.leftTime.Text = ToolUtils.FormatTime(predictionTimes, 4, 2);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Calls are ignored until some file has been queued, which keeps MainForm_FileUpload from
        /// dividing by a zero total.
        /// </summary>
        public void SetFileUpload(string filePath, long nowDown)
        {
            if (totalSize <= 0)
                return;
            try
            {
                if (FileUpload != null)
                    FileUpload(new KeyValuePair<string, long>(filePath, nowDown));
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Runs on the address thread that raised HttpReturn, not on the UI thread.
        /// </summary>
        void MainForm_HttpReturn(DataEventArgs<UpdateConfig, UpdateAddress> data)
        {
            Run(data.Data1, data.Data2);
        }

        /// <summary>
        /// True when baseDir + relative, fully resolved, lies strictly inside baseDir, compared
        /// case-insensitively. For example, with base 'C:\App\', 'bin\a.dll' gives true, '..\x.dll'
        /// gives false, and '' gives false because the result equals the root.
        /// </summary>
        private static bool IsUnderDirectory(String baseDir, String relative)
        {
            String root = Path.GetFullPath(baseDir);
            // The trailing separator keeps 'C:\App' from matching 'C:\AppData\...'.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            String full = Path.GetFullPath(baseDir + relative);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
    }

    /// <summary>
    /// One file-list entry of the form '&lt;size&gt; &lt;md5&gt; &lt;path&gt;'. The path is
    /// everything after the second space, so it may contain spaces: '1024 ab12 bin\my file.dll'
    /// gives Size 1024, MD5 'ab12' and File 'bin\my file.dll'. Parse returns null when a space is
    /// missing or the size isn't an integer.
    /// </summary>
    class UploadFile
    {
        public Int64 Size { get; private set; }
        public String MD5 { get; private set; }
        public String File { get; private set; }
        internal static UploadFile Parse(String source)
        {
            UploadFile ret = new UploadFile();
            int f1 = source.IndexOf(' ');
            if (f1 == -1)
                return null;
            Int64 size;
            if (Int64.TryParse(source.Substring(0, f1), out size))
            {
                ret.Size = size;
            }
            else
            {
                return null;
            }

            int f2 = source.IndexOf(' ', f1 + 1);
            if (f2 == -1)
                return null;

            ret.MD5 = source.Substring(f1 + 1, f2 - f1 - 1);
            ret.File = source.Substring(f2 + 1);

            return ret;
        }
    }

    /// <summary>
    /// Settings read from 'zh-CN/liveupdate' beside the executable. VERSION and FILE_PARAMS are
    /// format strings, and PROJECT_HOME is the install root.
    /// </summary>
    class UpdateConfig
    {
        private String VersionParams;
        private String FileParams;

        public const String FILE_NAME = "zh-CN/liveupdate";

        /// <summary>
        /// 获得版本请求参数
        /// </summary>
        public String GetVersionParams(UpdateAddress address)
        {
            return String.Format(VersionParams, address.ToString());
        }

        /// <summary>
        /// 获得文件下载请求参数
        /// </summary>
        public String GetFileParams(long offset, string fileName, UpdateAddress address)
        {
            // In FILE_PARAMS, {0} is the row's remote file URL, {1} the byte offset and {2}
            // 'ip:port'.
            return String.Format(FileParams, fileName, offset, address.ToString());
        }


        /// <summary>
        /// Ends with a separator after Load, so GetLocalFile and the tmp_ and back_ paths can
        /// concatenate directly.
        /// </summary>
        public String ProjectHome { get; private set; }

        public String GetLocalFile(String fileName)
        {
            return ProjectHome + fileName;
        }


        /// <summary>
        /// 加载配置
        /// </summary>
        public void Load()
        {

            FileInfo file = new FileInfo(Application.ExecutablePath);
            String BASE_PATH = file.Directory.FullName + '\\';

            //从指定文件中 获取配置
            Properities proper = new Properities();
            proper.ReLoad(BASE_PATH + FILE_NAME);
            VersionParams = proper["VERSION"];
            FileParams = proper["FILE_PARAMS"];
            // A relative PROJECT_HOME is resolved against the current directory, not the
            // executable's folder.
            ProjectHome = new DirectoryInfo(proper["PROJECT_HOME"]).FullName;


            //如果结尾不是  \\ 或者 /  该第 拼接
            if (!ProjectHome.EndsWith("\\") && !ProjectHome.EndsWith("/"))
                ProjectHome += '\\';
        }
    }

    /// <summary>
    /// A server endpoint read from the UpdateAddress file beside the executable.
    /// </summary>
    class UpdateAddress
    {
        public const string FilePath = "{0}/UpdateAddress";
        public System.Net.IPAddress IP { get; private set; }
        public int Port { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return IP.ToString() + ":" + Port.ToString();
        }

        /// <summary>
        /// Each non-empty line that doesn't start with '#' is '&lt;host&gt;:&lt;port&gt;
        /// &lt;name&gt;'. A host that isn't an IP address is resolved by DNS, and its first address
        /// is used. Lines that lack a port or name, fail to parse, or name a host that can't be
        /// resolved are dropped, so the result may be empty.
        /// </summary>
        public static UpdateAddress[] Load()
        {
            FileInfo file = new FileInfo(Application.ExecutablePath);
            String BASE_PATH = file.Directory.FullName + '\\';
            List<UpdateAddress> addrs = new List<UpdateAddress>();
            using (ConfigLineReader r = new ConfigLineReader(String.Format(FilePath, BASE_PATH)))
            {
                string line = String.Empty;
                while ((line = r.ReadLine()) != null)
                {
                    if (!String.IsNullOrEmpty(line) && (line.Substring(0, 1) != "#"))
                    {
                        string[] strings = line.Split(new string[] { " " }, StringSplitOptions.None);
                        try
                        {
                            string[] strings2 = strings[0].Split(new string[] { ":" }, StringSplitOptions.None);
                            System.Net.IPAddress reIpAddress;
                            string ipOrDomain = strings2[0];
                            try
                            {
                                if (!System.Net.IPAddress.TryParse(ipOrDomain, out reIpAddress))
                                {
                                    System.Net.IPAddress[] ipArray = System.Net.Dns.GetHostAddresses(ipOrDomain);
                                    if (ipArray != null && ipArray.Length > 0)
                                    {
                                        ipOrDomain = ipArray[0].ToString();
                                    }
                                }
                            }
                            catch { }
                            addrs.Add(new UpdateAddress() { IP = System.Net.IPAddress.Parse(ipOrDomain), Port = Int32.Parse(strings2[1]), Name = strings[1] });
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return addrs.ToArray();
        }

    }
}
