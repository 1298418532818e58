using System;

namespace JALRITIA.Logs
{
    /// <summary>
    /// Writes "time [LEVEL] type - message" lines through LoggerManager. The message is formatted
    /// with the arguments only when there are some, so text with braces is written as it is.
    /// </summary>
    public class Logger
    {
        private readonly string name;

        public Logger(Type type)
        {
            name = type == null ? "" : type.FullName;
        }

        public void Debug(string format, params object[] args) { Write("DEBUG", format, args); }

        public void Info(string format, params object[] args) { Write("INFO", format, args); }

        public void Warn(string format, params object[] args) { Write("WARN", format, args); }

        public void Error(string format, params object[] args) { Write("ERROR", format, args); }

        public void Error(string msg, Exception ex) { Write("ERROR", msg + Environment.NewLine + ex, null); }

        private void Write(string level, string format, object[] args)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            LoggerManager.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + name + " - " + message);
        }
    }
}
