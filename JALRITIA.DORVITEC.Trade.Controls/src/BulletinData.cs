using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Bulletins kept per user and day: HOME + "data/{userId}/Bulletins/yyyyMMdd", one
    /// BulletinInfo.ToString() a line. Line breaks inside a bulletin are stored as spaces.
    /// </summary>
    public static class BulletinData
    {
        private const string DIR = "data/{0}/Bulletins/";

        private static readonly object locker = new object();

        private static FileInfo GetFile(string userId, DateTime day)
        {
            return new FileInfo(UserConfig.HOME + string.Format(DIR, userId) + day.ToString("yyyyMMdd"));
        }

        private static string ToLine(BulletinInfo info)
        {
            return info.ToString().Replace("\r", " ").Replace("\n", " ");
        }

        private static List<BulletinInfo> Read(FileInfo file)
        {
            var list = new List<BulletinInfo>();
            if (file.Exists)
                foreach (string line in File.ReadAllLines(file.FullName, Encoding.UTF8))
                {
                    // A damaged line is skipped.
                    BulletinInfo info = null;
                    try { info = BulletinInfo.Parse(line); }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                    if (info != null) list.Add(info);
                }
            return list;
        }

        /// <summary>
        /// Adds the bulletin to the file of its own day.
        /// </summary>
        public static void Save(string userId, BulletinInfo info)
        {
            FileInfo file = GetFile(userId, info.DateTime);
            lock (locker)
            {
                if (!file.Directory.Exists) file.Directory.Create();
                File.AppendAllText(file.FullName, ToLine(info) + Environment.NewLine, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Rewrites the stored bulletin with the same Id, for example after it was read.
        /// </summary>
        public static void Modify(string userId, BulletinInfo info)
        {
            FileInfo file = GetFile(userId, info.DateTime);
            lock (locker)
            {
                var lines = new List<string>();
                foreach (BulletinInfo b in Read(file))
                    lines.Add(b.Id == info.Id ? ToLine(info) : ToLine(b));
                if (file.Exists) File.WriteAllLines(file.FullName, lines.ToArray(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// Hands every bulletin stored for the day of time to action, in the order they were saved.
        /// </summary>
        public static void Load(string userId, DateTime time, Action<BulletinInfo> action)
        {
            List<BulletinInfo> list;
            lock (locker)
            {
                list = Read(GetFile(userId, time));
            }
            foreach (BulletinInfo info in list)
                action(info);
        }

        /// <summary>
        /// Counts all stored bulletins of the user and the unread ones among them.
        /// </summary>
        public static void GetCount(string userId, out int count, out int unread)
        {
            count = unread = 0;
            DirectoryInfo dir = new DirectoryInfo(UserConfig.HOME + string.Format(DIR, userId));
            lock (locker)
            {
                if (!dir.Exists) return;
                foreach (FileInfo file in dir.GetFiles())
                    foreach (BulletinInfo info in Read(file))
                    {
                        count++;
                        if (!info.IsRead) unread++;
                    }
            }
        }
    }
}
