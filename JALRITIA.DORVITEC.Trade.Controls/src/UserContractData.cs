/*
 * Saves a user's chosen contract ids for one exchange as UTF-8 lines in a file under
 * UserConfig.HOME, with one folder per user and one file per exchange. Load and Write both create
 * the folder and file if they are missing. Only Write raises UserContractChanged.
 */
using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.Text;
using System.IO;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    static class UserContractData
    {
        private const string FILE = "data/{0}/ChooseContracts_{1}";

        /// <summary>
        /// On the first call the file is created empty, so the result is an empty array instead of
        /// an exception.
        /// </summary>
        public static string[] Load(string userId, string exchangeId)
        {
            FileInfo fi = new FileInfo(UserConfig.HOME + string.Format(FILE, userId, exchangeId));
            if (!fi.Directory.Exists) fi.Directory.Create();
            // The FileStream returned by Create is closed straight away, so the next read or write
            // can open the file.
            if (!fi.Exists) fi.Create().Close();

            return File.ReadAllLines(fi.FullName, Encoding.UTF8);
        }

        public static event EventHandler<DataEventArgs<string[]>> UserContractChanged;

        public static void Write(string userId, string exchangeId, string[] contractIds)
        {
            FileInfo fi = new FileInfo(UserConfig.HOME + string.Format(FILE, userId, exchangeId));
            if (!fi.Directory.Exists) fi.Directory.Create();
            if (!fi.Exists) fi.Create().Close();

            File.WriteAllLines(fi.FullName, contractIds, Encoding.UTF8);

            // The sender is null because the class is static, and handlers receive the same array
            // that was just written.
            if (UserContractChanged != null) UserContractChanged(null, new DataEventArgs<string[]>(contractIds));
        }
    }
}
