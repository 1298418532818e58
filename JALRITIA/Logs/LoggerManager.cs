using System;
using System.IO;
using System.Text;
using System.Threading;

namespace JALRITIA.Logs
{
    /// <summary>
    /// Hands out loggers and writes their lines to a daily file under "logs" beside the program.
    /// </summary>
    public static class LoggerManager
    {
        /// <summary>
        /// Log file name, relative to the program folder; {0} to {5} are left to FileNameFormater
        /// (without one they are dropped). The date is filled in when the line is written.
        /// </summary>
        private const string FilePattern = "logs\\{0}{1}{2}{3}{4}{5}";

        /// <summary>
        /// When set, writes take a machine-wide named mutex so that Login and Trade can share a file.
        /// </summary>
        public static bool MutexEnabled { get; set; }

        public static FileNameFormater FileNameFormater { get; set; }

        private static readonly object sync = new object();

        private static Mutex mutex;

        public static Logger GetLogger(Type type)
        {
            return new Logger(type);
        }

        internal static void Write(string line)
        {
            string name = FileNameFormater != null
                ? FileNameFormater.GetFileName(FilePattern)
                : string.Format(FilePattern, "", "", "", "", "", "");
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                (name + DateTime.Now.ToString("yyyyMMdd") + ".log").Replace('\\', Path.DirectorySeparatorChar));
            lock (sync)
            {
                if (MutexEnabled && mutex == null)
                    mutex = new Mutex(false, "JALRITIA.Logs");
                bool locked = false;
                try
                {
                    if (MutexEnabled)
                    {
                        try { locked = mutex.WaitOne(); }
                        catch (AbandonedMutexException) { locked = true; }
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, line + Environment.NewLine, new UTF8Encoding(false));
                }
                catch (IOException)
                {
                    // Logging must never stop the program; a line that can't be written is lost.
                }
                finally
                {
                    if (locked)
                        mutex.ReleaseMutex();
                }
            }
        }
    }
}
