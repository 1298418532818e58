/*
 * Runs the login step: logs the machine's details, needs an owner argument, skins the message box
 * from images.ss and shows the login window. On success it starts the program named by SUCCESS_RUN
 * in the Login settings file, with the Coder64-encoded login fields on its command line and the
 * password on its standard input. Recent user names in login.users are read before the window
 * opens and written back after it closes, whatever the outcome. Any exception along this path is
 * logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JALRITIA.Logs;
using JALRITIA.Utils;
using PRINETOR;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Login
{
    internal static class Program
    {
        /// <summary>
        /// Cap on the names written back to login.users; names past the first 20 enumerated are
        /// dropped.
        /// </summary>
        private const int MaxRecentUsers = 20;

        private static Logger logger;

        /// <summary>
        /// LoggerManager.MutexEnabled is set before the first logger is obtained, so the logger
        /// below is created with it in place.
        /// </summary>
        static Program()
        {
            LoggerManager.MutexEnabled = true;
            logger = LoggerManager.GetLogger(typeof(Program));
        }

        /// <summary>
        /// Joins with ", ", e.g. {"C:\\", "D:\\"} gives "C:\\, D:\\"; a null array gives an empty
        /// string, so the start-up log always gets a value.
        /// </summary>
        private static string ToString(string[] strs)
        {
            StringBuilder builder = new StringBuilder();
            if (strs != null)
            {
                bool first = true;
                foreach (string s in strs)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        builder.Append(", ");
                    }
                    builder.Append(s);
                }
            }
            return builder.ToString();
        }

        [STAThread]
        private static void Main(string[] args)
        {
            logger.Warn("\r\n========客户端启动========\r\n系统：{0}\r\n.Net Framework：{1}\r\n当前目录：{2}\r\n逻辑驱动器：{3}\r\n物理内存：{4}\r\nCPU数：{5}\r\n登录用户名：{6}\r\n========\r\n",
                new object[]
                {
                    Environment.OSVersion,
                    Environment.Version,
                    Environment.CurrentDirectory,
                    ToString(Environment.GetLogicalDrives()),
                    ToolUtils.FormatByteSize(Environment.WorkingSet, false),
                    Environment.ProcessorCount,
                    Environment.UserName
                });
            // Without an owner argument the login window is never shown; only the error is logged.
            if (args.Length == 0)
            {
                logger.Error("No owner.");
                return;
            }
            logger.Warn("Owner " + args[0]);
            // Stays null until the images load, so an error before that is shown in a box without
            // an icon.
            Icon icon = null;
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                FileInfo exeFile = new FileInfo(typeof(Program).Assembly.Location);
                // The trailing backslash lets file names be appended directly; every file is
                // looked for next to the executable, not in the current directory.
                string baseDir = exeFile.Directory.FullName + "\\";
                ImagesReader images = ImagesReader.NewInstance(baseDir + "images.ss");
                MessageBox.TopWindowBackgroundImage = images[ImageNames.TopWindowBackground].GetImage();
                MessageBox.BackgroundImage = images[ImageNames.MessageBoxBackground].GetImage();
                icon = images[ImageNames.Icon].GetIcon();
                MessageBox.TopWindowBackgroundLayout = ImageLayout.Stretch;

                Properities config = new Properities();
                config.ReLoad(baseDir + "Login");
                // Path.Combine keeps SUCCESS_RUN as it is when it is an absolute path, otherwise
                // puts it under the program folder. A missing key throws and ends in the error box
                // below.
                string successRunPath = Path.Combine(exeFile.Directory.FullName, config["SUCCESS_RUN"]);
                // Stays null when login.users does not exist; SaveRecentUsers accepts null.
                string[] users = null;
                string usersFile = baseDir + "login.users";
                if (File.Exists(usersFile))
                {
                    users = File.ReadAllLines(usersFile);
                }

                LoginWindow loginWindow = new LoginWindow(images, users);
                Application.Run(loginWindow);

                if (loginWindow.Success)
                {
                    try
                    {
                        Process process = new Process();
                        // Standard input can only be redirected without the shell; the password
                        // travels that way so it is not on the command line.
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardInput = true;
                        process.StartInfo.FileName = successRunPath;
                        process.StartInfo.Arguments = LaunchArguments(loginWindow);
                        process.Start();
                        process.StandardInput.WriteLine(loginWindow.Password);
                        // Closing the stream gives the client end of input after the single
                        // password line.
                        process.StandardInput.Close();
                    }
                    finally
                    {
                        // In finally so the user list is saved even when starting the client
                        // throws; the exception still reaches the catch below.
                        SaveRecentUsers(usersFile, users, loginWindow, true);
                    }
                }
                else
                {
                    SaveRecentUsers(usersFile, users, loginWindow, false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                MessageBox.Show(ex.Message, "错误", icon, MessageBoxIcon.Error, new string[] { "确定" });
            }
        }

        /// <summary>
        /// The trade client's command line: the 16 login fields joined by '\0', Coder64-encoded. The
        /// password field is left empty: the password goes to the client's standard input.
        /// </summary>
        internal static string LaunchArguments(LoginWindow loginWindow)
        {
            // Values alternate with "\0" separators, giving 15 separators and none at the end;
            // inserting a field shifts every later position.
            string[] parts = new string[]
            {
                loginWindow.Ticket, "\0",
                loginWindow.OperatorId.ToString(), "\0",
                loginWindow.LoginUserId, "\0",
                loginWindow.GatewayIp, "\0",
                loginWindow.GatewayPort.ToString(), "\0",
                loginWindow.QuotationIP, "\0",
                loginWindow.QuotationPort.ToString(), "\0",
                loginWindow.Locale, "\0",
                string.Empty, "\0",
                loginWindow.ConnectIP, "\0",
                loginWindow.ConnectPort.ToString(), "\0",
                Application.ExecutablePath, "\0",
                loginWindow.MemberId, "\0",
                loginWindow.OpenDay, "\0",
                loginWindow.LastOpenDay, "\0",
                loginWindow.ServerTimeTicketsDif.ToString()
            };
            return Coder64.Encode(string.Concat(parts));
        }

        private static void SaveRecentUsers(string usersFile, string[] users, LoginWindow loginWindow, bool includeLoginUser)
        {
            // The file is read again, so the names saved come from its content now rather than
            // from the array read before the window opened.
            if (File.Exists(usersFile))
            {
                users = File.ReadAllLines(usersFile);
            }

            string[] result;
            // A successful login with no saved names writes just that user; the login user is
            // never removed on success, so no deletions are needed here.
            if (includeLoginUser && (users == null || users.Length == 0))
            {
                result = new string[] { loginWindow.LoginUserId };
            }
            else
            {
                if (users == null)
                {
                    users = new string[0];
                }
                // The dictionary serves as a set: repeated names collapse to one key, and its
                // values are unused.
                Dictionary<string, object> userSet = new Dictionary<string, object>();
                if (includeLoginUser)
                {
                    // On success the login user is added before the saved names.
                    userSet[loginWindow.LoginUserId] = null;
                }
                foreach (string user in users)
                {
                    userSet[user] = null;
                }
                foreach (string deleteUserId in loginWindow.DeleteUserIds)
                {
                    // On success the user who just logged in is kept even if marked for deletion;
                    // after a failed login every marked name is removed.
                    if (!includeLoginUser || !loginWindow.LoginUserId.Equals(deleteUserId))
                    {
                        userSet.Remove(deleteUserId);
                    }
                }
                int count = userSet.Count;
                // E.g. 25 distinct names give a count of 20; only the first 20 keys enumerated are
                // written.
                if (count > MaxRecentUsers)
                {
                    count = MaxRecentUsers;
                }
                result = new string[count];
                Dictionary<string, object>.KeyCollection.Enumerator keys = userSet.Keys.GetEnumerator();
                for (int i = 0; i < count && keys.MoveNext(); i++)
                {
                    result[i] = keys.Current;
                }
            }
            // WriteAllLines replaces the whole file; an empty result leaves it empty.
            File.WriteAllLines(usersFile, result);
        }
    }
}
