/*
 * Holds one trading-day string per exchange id under locker. Init copies each pair in and
 * overwrites the days of exchanges already held, and Clear empties the whole set.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    /// <summary>
    /// Current trading day per exchange id.
    /// </summary>
    public class CurrentTradeDayCollections
    {
        private Dictionary<string, string> days = new Dictionary<string, string>();

        private object locker = new object();

        internal void Init(Dictionary<string, string> infos)
        {
            lock (locker)
            {
                foreach (var day in infos)
                    days[day.Key] = day.Value;
            }
        }

        internal void Clear()
        {
            lock (locker)
            {
                days.Clear();
            }
        }
    }
}
