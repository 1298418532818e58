using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// 用户自选合约: the contracts the user put on the watchlist, one key per line in a file under
    /// the user's own application-data folder, so each user keeps an own list. Loaded on
    /// construction, saved on every change.
    /// </summary>
    public class UserChoose : IDisposable
    {
        private readonly string file;
        private readonly List<string> keys = new List<string>();

        public UserChoose()
        {
            file = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JALRITIA"), "UserChoose");
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    if (line.Length > 0 && !keys.Contains(line))
                        keys.Add(line);
        }

        /// <summary>
        /// 自选合约键: exchange id, NUL, contract id (the same form as ContractInfo.Key).
        /// </summary>
        public static string Key(string exchangeId, string contractId)
        {
            return exchangeId + "\0" + contractId;
        }

        public void AddIfNotExsit(string exchangeId, string contractId)
        {
            lock (keys)
            {
                string key = Key(exchangeId, contractId);
                if (keys.Contains(key))
                    return;
                keys.Add(key);
                Save();
            }
        }

        public bool Contains(string exchangeId, string contractId)
        {
            lock (keys)
                return keys.Contains(Key(exchangeId, contractId));
        }

        public void Remove(string exchangeId, string contractId)
        {
            lock (keys)
            {
                if (keys.Remove(Key(exchangeId, contractId)))
                    Save();
            }
        }

        /// <summary>
        /// Calls the action for every key, in the order they were added.
        /// </summary>
        public void ForEach(Action<string> action)
        {
            string[] copy;
            lock (keys)
                copy = keys.ToArray();
            foreach (string key in copy)
                action(key);
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, keys.ToArray(), Encoding.UTF8);
        }

        /// <summary>
        /// Every change is already saved, so nothing is left to write or release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
