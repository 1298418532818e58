using System;
using System.IO;
using System.Text;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 用户个人设置
    /// </summary>
    public class UserSet
    {
        /// <summary>
        /// 退出时自动保存界面布局
        /// </summary>
        public bool IsAutoSaveAttributes { get; set; }

        /// <summary>
        /// 挂牌前确认
        /// </summary>
        public bool IsCheckOnOrder { get; set; }

        /// <summary>
        /// 撤单前确认
        /// </summary>
        public bool IsCheckOnCancel { get; set; }

        /// <summary>
        /// 挂牌后保留价格
        /// </summary>
        public bool IsKeepOrderPrice { get; set; }

        /// <summary>
        /// 挂牌后保留数量
        /// </summary>
        public bool IsKeepOrderQtt { get; set; }

        /// <summary>
        /// 点击行情时填入挂牌界面
        /// </summary>
        public bool IsQotationLinkage { get; set; }

        /// <summary>
        /// 显示快速价格选择框
        /// </summary>
        public bool IsShowFastPriceBox { get; set; }

        /// <summary>
        /// 只显示自己的成交
        /// </summary>
        public bool IsShowMyselfDeal { get; set; }

        /// <summary>
        /// 只显示自己的挂牌
        /// </summary>
        public bool IsShowMyselfOrder { get; set; }

        /// <summary>
        /// A new user confirms orders and cancels, links quotation clicks, shows the price box and
        /// keeps the layout.
        /// </summary>
        public UserSet()
        {
            IsAutoSaveAttributes = IsCheckOnOrder = IsCheckOnCancel = IsQotationLinkage = IsShowFastPriceBox = true;
        }
    }

    /// <summary>
    /// Per-user settings, kept as "Name=1" / "Name=0" lines in HOME + "data/{userId}/UserSet".
    /// Every call reads the file, so a saved change is seen at once.
    /// </summary>
    public static class UserSetData
    {
        private const string FILE = "data/{0}/UserSet";

        private static readonly object locker = new object();

        /// <summary>
        /// A user without a file, or a line that is missing, gets the UserSet defaults.
        /// </summary>
        public static UserSet GetUserSet(string userId)
        {
            UserSet set = new UserSet();
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(FILE, userId));
            lock (locker)
            {
                if (!file.Exists) return set;
                foreach (string line in File.ReadAllLines(file.FullName, Encoding.UTF8))
                {
                    int i = line.IndexOf('=');
                    if (i <= 0) continue;
                    var p = typeof(UserSet).GetProperty(line.Substring(0, i).Trim());
                    if (p != null && p.PropertyType == typeof(bool))
                        p.SetValue(set, line.Substring(i + 1).Trim() == "1", null);
                }
            }
            return set;
        }

        public static void Save(string userId, UserSet set)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + string.Format(FILE, userId));
            StringBuilder sb = new StringBuilder();
            foreach (var p in typeof(UserSet).GetProperties())
                sb.Append(p.Name).Append('=').Append((bool)p.GetValue(set, null) ? "1" : "0").AppendLine();
            lock (locker)
            {
                if (!file.Directory.Exists) file.Directory.Create();
                File.WriteAllText(file.FullName, sb.ToString(), Encoding.UTF8);
            }
        }
    }
}
