/*
 * Records, per user, the latest settlement-report day that user has read, as a one-line
 * "day=timestamp" file under UserConfig.HOME/data/{userId}. UpdateRead overwrites that line, and
 * CheckRead compares a requested day with the stored one.
 */
using System;
using System.Text;
using System.IO;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 报表已读记录操作类
    /// </summary>
    public static class ReportReadLog
    {
        const string FILE_NAME = "data/{0}/ReportReadLog";

        /// <summary>
        /// 判断用户对于指定的日结算报表是否已阅读
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="openDay">营业日</param>
        /// <returns></returns>
        public static bool CheckRead(string userId, string openDay)
        {
            bool isRead = false;
            string readLog = UserConfig.HOME + string.Format(FILE_NAME, userId);
            if (File.Exists(readLog))
            {
                if (!string.IsNullOrEmpty(openDay))
                {
                    string readLogText = File.ReadAllText(readLog, Encoding.UTF8);
                    if (!string.IsNullOrEmpty(readLogText))
                    {
                        string[] readDays = readLogText.Split('=');
                        // The timestamp written by UpdateRead contains ':' but no '=', so a valid
                        // file splits into exactly two parts; any other shape counts as unread.
                        if (readDays.Length == 2)
                        {
                           
                                // string.Compare compares the strings as text, so days must share
                                // one fixed-width format. Any day up to and including the stored
                                // one counts as read; a later one does not.
                                if (string.Compare(openDay, readDays[0]) <= 0)
                                    isRead = true;
                           
                        }
                    }
                }

            }

            return isRead;
        }

        /// <summary>
        /// 更新阅读日志
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="openDay">营业日</param>
        public static void UpdateRead(string userId, string openDay)
        {
            string readLog = UserConfig.HOME + string.Format(FILE_NAME, userId);
            FileInfo fileInfo = new FileInfo(readLog);
            if (!fileInfo.Directory.Exists)
                fileInfo.Directory.Create();
            if (!fileInfo.Exists)
                fileInfo.Create().Close();
            string readText = string.Format("{0}={1}", openDay, DateTime.Now.ToString("yyyyMMdd HH:mm:ss"));
            // The whole file is rewritten, so only the most recent day is kept.
            File.WriteAllText(readLog, readText, Encoding.UTF8);
        }
    }
}
