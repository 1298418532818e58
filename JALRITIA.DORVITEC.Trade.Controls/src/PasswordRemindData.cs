/*
 * Keeps, per user, a password-reminder period and the day a reminder was last shown, each as a
 * small text file under UserConfig.HOME. Save and Load store the period as the integer value of
 * PasswordRemind, WriteRemind records today's midnight as DateTime ticks, and NeedRemind reads
 * both to decide whether the period has passed. Both files are marked Hidden and System between
 * writes, so each write first resets their attributes to Normal.
 */
using System;
using System.Text;
using System.IO;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public static class PasswordRemindData
    {
        /// <summary>
        /// Path pattern of the period file; {0} is the user id, and the result is appended to
        /// UserConfig.HOME.
        /// </summary>
        private const string FILE = "data/{0}/PassRemind";
        /// <summary>
        /// Path pattern of the last-reminder file, which holds the midnight ticks written by
        /// WriteRemind.
        /// </summary>
        private const string LAST = "data/{0}/PassRemind0";
        internal static void Save(string userId, PasswordRemind remind)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(FILE, userId));
            if (!file.Directory.Exists) file.Directory.Create();
            if (!file.Exists)
            {
                file.Create().Close();
                file.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System;
            }
            // File.WriteAllText refuses to overwrite a hidden file, so the attributes are cleared
            // before writing and put back afterwards.
            file.Attributes = System.IO.FileAttributes.Normal;
            System.IO.File.WriteAllText(file.FullName, ((int)remind).ToString(), Encoding.UTF8);
            file.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System;
        }
        internal static PasswordRemind Load(string userId)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(FILE, userId));
            if (!file.Directory.Exists) file.Directory.Create();
            if (!file.Exists)
            {
                file.Create().Close();
                // A user without a period file gets PerWeek, and Save fills the empty file just
                // created.
                Save(userId, PasswordRemind.PerWeek);
            }
            string text = System.IO.File.ReadAllText(file.FullName, Encoding.UTF8);
            int result;
            // Text that does not parse leaves result at 0, which casts to PerDay.
            int.TryParse(text, out result);
            return (PasswordRemind)result;
        }

        public static void WriteRemind(string userId)
        {
            // The time of day is dropped so the stored value is today at 00:00, which matches the
            // midnight comparison in NeedRemind.
            DateTime date = DateTime.Now; date = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(LAST, userId));
            if (!file.Directory.Exists) file.Directory.Create();
            if (!file.Exists)
            {
                file.Create().Close();
                file.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System;
            }
            if (file.Exists)
            {
                file.Attributes = System.IO.FileAttributes.Normal;
                System.IO.File.WriteAllText(file.FullName, date.Ticks.ToString());
                file.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System;
            }
        }

        public static bool NeedRemind(string userId)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(LAST, userId));
            long date = 0;
            // When the file is missing, date becomes the current moment rather than a midnight.
            // Every period below then ends after today's midnight, so the result is false until
            // WriteRemind has run.
            if (file.Exists)
            {
                string text = System.IO.File.ReadAllText(file.FullName);
                // Unparsable text leaves date at 0, the minimum DateTime, so every period has
                // passed and the result is true.
                long.TryParse(text, out date);
            }
            else date = DateTime.Now.Ticks;
            DateTime preRemindDate = new DateTime(date); 
            DateTime todayDate = DateTime.Now; todayDate = new DateTime(todayDate.Year, todayDate.Month, todayDate.Day, 0, 0, 0);
            PasswordRemind remindOption = PasswordRemindData.Load(userId); 
            switch (remindOption)
            {
                // Each case adds the period to the last reminder's midnight and returns true once
                // that point is not after today's midnight. Example: with PerWeek and a reminder
                // written on day D, the sum is D+7 at 00:00, so the method returns false through
                // day D+6 and true from day D+7 on.
                case PasswordRemind.PerDay: return preRemindDate.AddDays(1).CompareTo(todayDate) <= 0;
                case PasswordRemind.TwoDay: return preRemindDate.AddDays(2).CompareTo(todayDate) <= 0;
                case PasswordRemind.ThreeDay: return preRemindDate.AddDays(3).CompareTo(todayDate) <= 0;
                case PasswordRemind.FourDay: return preRemindDate.AddDays(4).CompareTo(todayDate) <= 0;
                case PasswordRemind.PerWeek: return preRemindDate.AddDays(7).CompareTo(todayDate) <= 0;
                case PasswordRemind.TwoWeek: return preRemindDate.AddDays(14).CompareTo(todayDate) <= 0;
                case PasswordRemind.ThreeWeek: return preRemindDate.AddDays(21).CompareTo(todayDate) <= 0;
                case PasswordRemind.PerMonth: return preRemindDate.AddMonths(1).CompareTo(todayDate) <= 0;
                case PasswordRemind.TwoMonth: return preRemindDate.AddMonths(2).CompareTo(todayDate) <= 0;
                case PasswordRemind.ThreeMonth: return preRemindDate.AddMonths(3).CompareTo(todayDate) <= 0;
                case PasswordRemind.FourMonth: return preRemindDate.AddMonths(4).CompareTo(todayDate) <= 0;
                case PasswordRemind.FiveMonth: return preRemindDate.AddMonths(5).CompareTo(todayDate) <= 0;
                case PasswordRemind.HalfYear: return preRemindDate.AddMonths(6).CompareTo(todayDate) <= 0;
                case PasswordRemind.PerYear: return preRemindDate.AddYears(1).CompareTo(todayDate) <= 0;
            }
            // Reached only when the stored integer matches no enum member, and such a value always
            // asks for a reminder.
            return true;
        }
    }
}
