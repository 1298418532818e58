/*
 * Looks up currencies by id, with every access under locker. Init merges into the existing set,
 * overwriting matching ids and keeping the others, so a full reload needs Clear first.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// Currencies keyed by currency id.
    /// </summary>
    public class CurrencyInfoCollections
    {
        private Dictionary<string, CurrencyInfo> infos = new Dictionary<string, CurrencyInfo>();

        private object locker = new object();

        internal void Init(CurrencyInfo[] infos)
        {
            lock (locker)
            {
                foreach (var info in infos)
                    this.infos[info.CurId] = info;
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                infos.Clear();
            }
        }

        /// <summary>
        /// Returns null for an unknown or null currency id.
        /// </summary>
        public CurrencyInfo this[string curId]
        {
            get
            {
                lock (locker)
                {
                    CurrencyInfo info = null;
                    // The null test is needed because Dictionary.TryGetValue throws on a null key.
                    // Skipping it leaves info null.
                    if (curId != null)
                        infos.TryGetValue(curId, out info);
                    return info;
                }
            }
        }
    }
}
