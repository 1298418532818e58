/*
 * Starts the trading client. With no command-line arguments it launches the LiveUpdate program and
 * exits. Otherwise it decodes the first argument into sixteen NUL-separated login fields, then
 * sets up logging, UI culture, bill and trade configuration and saved UI attributes, and shows the
 * risk statement. If the statement is accepted, it may download and show the previous day's funds
 * report, and it opens MainForm only when that report step counts as shown. The finally block
 * saves or deletes the per-user attribute file on every exit, and a re-login request starts the
 * login program again.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using JALRITIA.Utils;
using JALRITIA.Logs;
using System.Diagnostics;
using System.Text;
using PRINETOR;
using System.Net;
using System.IO;
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade
{
	static class Program
	{
		/// <summary>
		/// MutexEnabled is set before GetLogger, so the Program logger is created with the mutex
		/// already on.
		/// </summary>
		static Program()
		{

			LoggerManager.MutexEnabled = true;
			logger = JALRITIA.Logs.LoggerManager.GetLogger(typeof(Program));
		}
		private static JALRITIA.Logs.Logger logger;

		/// <summary>
		/// Per-user attribute path, where {0} is the base directory (ending in a separator), {1}
		/// the user name and {2} the regional field, giving base +
		/// data/&lt;user&gt;/&lt;regional&gt;/Attributes.
		/// </summary>
		private const string ATTRIBUTES_FILE = "{0}data/{1}/{2}/Attributes";
		/// <summary>
		/// Shared fallback used when the user has auto-save off or has no per-user file yet.
		/// </summary>
		private const string DEFAULT_ATTRIBUTE_FILE = "{0}Attributes";
		/// <summary>
		/// Read as a line-based text config by GetVersion, not loaded as an assembly.
		/// </summary>
		private const string VERSION_FILE = "TradeVersion.dll";

		/// <summary>
		/// Returns the first line ConfigLineReader reads from VERSION_FILE in the base directory;
		/// Main passes it to MainForm as the last constructor argument.
		/// </summary>
		public static string GetVersion()
		{
			string value;
			using (ConfigLineReader reader = new ConfigLineReader(Encoding.UTF8, AppDomain.CurrentDomain.BaseDirectory + VERSION_FILE))
			{
				value = reader.ReadLine();
			}
			return value;
		}

		/// <summary>
		/// Joins the items with ", " and returns an empty string for null, so {"C:\", "D:\"}
		/// becomes "C:\, D:\"; used to log the logical drives.
		/// </summary>
		private static string ToString(string[] strs)
		{
			StringBuilder builder = new StringBuilder();
			if (strs != null)
			{
				bool first = true;
				foreach (object obj in strs)
				{
					if (first)
						first = false;
					else
						builder.Append(", ");
					builder.Append(obj);
				}
			}
			return builder.ToString();
		}

        [STAThread]
        static void Main(string[] args)
        {
            #region  -1- 检查是否自动更新及启动更新程序
            // A direct launch with no arguments hands control to LiveUpdate.exe in the
            // LiveUpdate-trade2 folder next to UserConfig.HOME's parent and returns without
            // showing any UI.
            if (args == null || args.Length == 0)
            {
                ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.WorkingDirectory = UserConfig.HOME + "..\\LiveUpdate-trade2";
                info.FileName = UserConfig.HOME + "..\\LiveUpdate-trade2\\LiveUpdate.exe";
                Process.Start(info);
                return;

            }
            #endregion
            // Startup banner logged at Warn level with OS, runtime, current directory, drives,
            // working set, CPU count and user name.
            logger.Warn("\r\n========客户端启动========\r\n系统：{0}\r\n.Net Framework：{1}\r\n当前目录：{2}\r\n逻辑驱动器：{3}\r\n物理内存：{4}\r\nCPU数：{5}\r\n登录用户名：{6}\r\n========\r\n", new object[]{
					Environment.OSVersion, Environment.Version, Environment.CurrentDirectory, ToString(Environment.GetLogicalDrives()),
					ToolUtils.FormatByteSize(Environment.WorkingSet, false), Environment.ProcessorCount, Environment.UserName
				});


			// These process-wide settings are applied before any window is created; the first one
			// turns off WinForms' cross-thread check, so controls touched from other threads do
			// not raise InvalidOperationException.
			Control.CheckForIllegalCrossThreadCalls = false;
			AttributeSaver.AutoSaveSplitContainer = true;
			global::JALRITIA.DORVITEC.Trade.Controls.StringUtils.MONEY_CONVERSION_FACTOR = 100;
			MessageBox.TopWindowBackgroundImage = UserConfig.ImagesReader[ImageNames.TopWindow_Logo].GetImage();
			MessageBox.BackgroundImage = UserConfig.ImagesReader[ImageNames.WindowBackground].GetImage();
			MessageBox.TopWindowBackgroundLayout = ImageLayout.Stretch;

			// Declared outside the try so the finally block can see them; if startup fails before
			// they are assigned they stay null and the attribute save or delete is skipped.
			string userattributefile = null;
			string username = null;
			bool noError = true;
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				if (args == null || args.Length == 0)
				{
					string error = "参数错误1!";
					logger.Error(error);
					MessageBox.Show(error, "错误", MessageBoxIcon.Hand, new string[] { "确定" });
					return;
				}

				// args[0] is decoded by Coder64 and split on NUL characters, keeping empty entries
				// so that each field keeps its position; exactly 16 fields are required.
				string[] parmars = Coder64.Decode(args[0]).Split(new string[] { "\0" }, StringSplitOptions.None);

				if (parmars == null || parmars.Length != 16)
				{
					string error = "参数错误2!";
					logger.Error(error);
					MessageBox.Show(error, "错误", MessageBoxIcon.Hand, new string[] { "确定" });
					return;
				}


                //ussername 和 代码
				string usernamecoderString = parmars[0];

				//密码
				string password = parmars[1];

				username = parmars[2];

				// If the application-server field is not an IP literal it is resolved by DNS and
				// the first address is used; any lookup error is swallowed and the original text
				// is kept.
				IPAddress addr;
				string ip = parmars[3];
				try
				{
					if (!IPAddress.TryParse(ip, out addr))
					{
						IPAddress[] addrs = Dns.GetHostAddresses(ip);
						if (addrs != null && addrs.Length > 0)
						{
							ip = addrs[0].ToString();
						}
					}
				}
				catch
				{
				}

				string applicationserverip = ip;
				string applicationserverport = parmars[4];

                //行情ip
                string hqip = parmars[5];

                //行情端口号
                string hqportstring = parmars[6];

				//设置语言
                string regional = parmars[7];

				// Field 8 is empty: Login writes the password to standard input.
				string accountname = Console.In.ReadLine();

				//交易IP
				string tradeipstring = parmars[9];

				//交易端口号
				int tradeport = int.Parse(parmars[10]);

				// Field 11 is the program started on re-login. Fields 12 and 14 are the report
				// account and date; the date must have at least eight characters, read below as
				// year, month and day.
				string loginpath = parmars[11];
				string reportaccount = parmars[12];
				string reportdate = parmars[14];

				// Tick offset added to the local clock when building the report request; a value
				// that does not parse falls back to 0.
				long timeOffset = 0L;
				if (!long.TryParse(parmars[15], out timeOffset))
					timeOffset = 0L;

				logger.Info(parmars.ToString());

                #region  -2- 日志记录
				// From here on, log file names pass through FileNameFormatorImpl with this user's
				// name.
				LoggerManager.FileNameFormater = new FileNameFormatorImpl
					{
						UserId = username,
					};
                #endregion

                #region  -3- 设置界面语言 加载账单和交易配置
				//设置语言
				Thread.CurrentThread.CurrentUICulture = Language.Parse(regional, Language.en_US).ToCultureInfo();

				// An invalid trade IP throws FormatException here, which ends startup through the
				// catch below.
				IPEndPoint ipendpoint = new IPEndPoint(IPAddress.Parse(tradeipstring), tradeport);
				JALRITIA.DORVITEC.Trade.Controls.BillPage.BillConfig= BillConfig.Load(regional, ipendpoint);	
				Datas.TradeConfig= TradeConfig.Load(ipendpoint);
                #endregion

                #region  -4- 读取属性保存文件  设置套利 行情 深度行情  交易 选项列表等属性
				// Saved attributes are loaded only when the user has auto-save on and the per-user
				// file exists; otherwise the shared default file is loaded.
				userattributefile = string.Format(ATTRIBUTES_FILE, AppDomain.CurrentDomain.BaseDirectory, username, regional);
				UserSet userset = UserSetData.GetUserSet(username);
				if (userset.IsAutoSaveAttributes && File.Exists(userattributefile))
					AttributeSaver.LoadFrom(userattributefile);
				else
					AttributeSaver.LoadFrom(string.Format(DEFAULT_ATTRIBUTE_FILE, AppDomain.CurrentDomain.BaseDirectory));
                #endregion

				// 强化系统对一些初始化异常的捕捉
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);
				// Both handlers only log. ThreadException catches UI-thread exceptions, so the
				// application keeps running after them.
				Application.ThreadException += ApplicationThreadException;
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomainUnhandledException);

				 
				// The risk statement runs its own message loop first; once it closes, IsAccept
				// decides whether anything else happens.
				RiskStatementForm form0 = new RiskStatementForm();
				Application.Run(form0);

				#region 风险揭示书
				if (form0.IsAccept)
				{
                    #region 下载一天前交款表
					bool isReportShowOver = false;

					// The report is fetched only when a date is given and this user has not yet
					// confirmed reading that date; otherwise the flag is set and the main window
					// opens directly.
					if (!string.IsNullOrEmpty(reportdate) && !ReportReadLog.CheckRead(username, reportdate))
					{
						var downFile = new FileInfo(BillData.GetReportsHome(username) + "KX_tmp.html");
						if (downFile.Directory.Exists == false)
							downFile.Directory.Create();
						// For account ACC and reportdate YYYYMMDD this yields
						// ACC/YYYY/MM/DD/ACC_YYYYMMDD_KX.html.
						var reportpath = string.Format("{0}/{1}/{2}/{3}/{0}_{4}_KX.html", new object[] {
							reportaccount, reportdate.Substring(0, 4), reportdate.Substring(4, 2), reportdate.Substring(6, 2), reportdate });
						var param = ReportManagement.GetRepostParam(new DateTime(DateTime.Now.Ticks + timeOffset), password, reportaccount, reportpath, string.Empty, string.Empty);
						// RequestReport writes the response to KX_tmp.html, and the report window
						// appears only on success. An HTTP 404 returns false but sets
						// isReportShowOver, so the main window still opens.
						if (RequestReport(BillPage.BillConfig.DownloadUrl, Encoding.UTF8.GetBytes(param), downFile.FullName, out isReportShowOver) && downFile.Exists)
						{
							if (downFile.Exists)
							{
								var form = new ReportForm()
								{
									Text = "上日款项日报",
								};
								form.Navigate(downFile.FullName);
								form.ShowDialog();
								// Only the confirm button lets the main window open and records
								// the date as read; the temp file is deleted either way.
								isReportShowOver = form.IsOk;
								downFile.Delete();
								if (form.IsOk)
									ReportReadLog.UpdateRead(username, reportdate);
							}
							else
								logger.Error("上日款项表不存在:" + downFile.FullName);
						}
					}
					else
					{
						isReportShowOver = true;
					}
                    #endregion
					// This stays false when the download fails for any reason other than 404 or
					// when the report is cancelled, and the client then exits without MainForm.
					if (isReportShowOver)
					{
						// password is converted with long.Parse, so a non-numeric value throws
						// FormatException here and ends in the catch block.
						MainForm form1 = new MainForm(
							usernamecoderString
							, username
							, accountname
							, long.Parse(password)
							, applicationserverip
							, int.Parse(applicationserverport)
							, Language.Parse(regional, Language.en_US)
							, tradeipstring
							, tradeport
							, new IPEndPoint(IPAddress.Parse(hqip), int.Parse(hqportstring))
							, 5
							, GetVersion());

						form1.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
						Application.Run(form1);

						Application.ExitThread();

						// Set by MainForm when it closes; the login program is then started
						// through the shell with the argument TradeClient.
						if (form1.ReLogin)
						{
							Process process = new Process();
							process.StartInfo.UseShellExecute = true;
							process.StartInfo.FileName = loginpath;
							process.StartInfo.Arguments = "TradeClient";
							process.Start();
						}
					}
				}
				#endregion
			}
			catch (Exception ex)
			{
				// Any exception during startup or from a form's message loop is logged and shown,
				// and noError adds a marker to the exit banner.
				noError = false;
				logger.Error(ex.Message, ex);

				MessageBox.Show(ex.Message, "错误", UserConfig.ImagesReader[ImageNames.ClientIco].GetIcon(), MessageBoxIcon.Hand, new string[] { "确定" });
			}
			catch
            {
				noError = false;
				logger.Error("未知异常");
			}
			finally
			{
				// Runs on every exit once the attribute path is known. UserSet is fetched again
				// instead of reusing the earlier one; with auto-save on the current attributes are
				// written, otherwise the per-user file is deleted.
				if (userattributefile != null)
				{
					if (username != null)
					{
						UserSet userSet = UserSetData.GetUserSet(username);
						if (userSet.IsAutoSaveAttributes)
							AttributeSaver.SaveTo(userattributefile);
						else
							File.Delete(userattributefile);
					}
				}

				logger.Warn("\r\n========客户端退出" + (noError ? "" : "[发生异常]") + "========\r\n");

				Application.Exit();
			}
		}

		/// <summary>
		/// Logs the exception when the object is an Exception; other objects get a fixed message.
		/// </summary>
		private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			if (e.ExceptionObject is Exception)
			{
				Exception ex = (Exception)e.ExceptionObject;
				logger.Error(ex.Message, ex);
			}
			else
				logger.Error("非UI线程异常导致程序退出。");
		}

		private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
		{
			logger.Error(e.Exception.Message, e.Exception);
		}

		/// <summary>
		/// POSTs param as form-urlencoded data to url and copies the response body into fileName in
		/// 1 KB chunks. On success it returns true with isShow true. On any failure it returns
		/// false, and isShow is true only for an HTTP 404 response.
		/// </summary>
		private static bool RequestReport(string url, byte[] param, string fileName, out bool isShow)
		{
			string userAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
			string contentType = "application/x-www-form-urlencoded";

			bool isOk = true;
			isShow = false;
			HttpWebRequest _request = WebRequest.Create(url) as HttpWebRequest;
			_request.UserAgent = userAgent;
			_request.ContentType = contentType;
			_request.Method = "POST";
			_request.ContentLength = param.Length;
			try
			{
				using (Stream s = _request.GetRequestStream())
				{
					s.Write(param, 0, param.Length);
				}
				using (WebResponse response = _request.GetResponse())
				{
					using (Stream i = response.GetResponseStream())
					{
						using (Stream o = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
						{
							byte[] buffer = new byte[1024];
							int read;
							while ((read = i.Read(buffer, 0, buffer.Length)) > 0)
							{
								o.Write(buffer, 0, read);
							}
							o.Close();
							isOk = true; isShow = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				isOk = false;
				// A 404 sets isShow, so no error is logged or shown for it and Main still opens
				// the main window.
				if (ex is WebException)
				{
					if ((ex as WebException).Response is HttpWebResponse)
					{
						var webex = ex as WebException;
						var logres = webex.Response as HttpWebResponse;
						if (logres.StatusCode == HttpStatusCode.NotFound)
							isShow = true;
					}
				}
				if (!isShow)
				{
					logger.Error("DownLoad KX Report Error:" + ex.ToString());
					MessageBox.Show("获取上日款项表失败:" + ex.Message, "错误", UserConfig.ImagesReader[ImageNames.ClientIco].GetIcon(),
							MessageBoxIcon.Hand, new string[] { "确定" });
				}
			}
			return isOk;
		}

		/// <summary>
		/// Fills {0} with UserId plus a backslash and {1} to {5} with empty strings, then strips
		/// any {n} left in the result. For example, "logs/{0}trade.log" with UserId u1 becomes
		/// "logs/u1\trade.log".
		/// </summary>
		class FileNameFormatorImpl : FileNameFormater
		{
			public string UserId { get; set; }

			private System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\{\d+\}");

			public string GetFileName(string fileName)
			{
				string userIdString = UserId + "\\";
				fileName = string.Format(fileName, new object[]{ 
					userIdString, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
				fileName = regex.Replace(fileName, string.Empty);
				return fileName;
			}
		}
	}
}
