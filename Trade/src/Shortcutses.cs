/*
 * Keeps shortcuts in two maps, one by tab page and one by key combination, so a shortcut can be
 * found from either side. Both setters write to both maps, and every access holds the same lock.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade
{
    class Shortcutses
    {
        public Shortcutses()
        {
            pageMap = new Dictionary<TabPage, Shortcuts>();
            dic = new Dictionary<Keys, Shortcuts>();
        }
        Dictionary<TabPage, Shortcuts> pageMap;
        Dictionary<Keys, Shortcuts> dic;
        object locker = new object();
        /// <summary>
        /// Returns null when the page has no entry. The setter keys dic by value.Keys, so a null
        /// value throws, and reusing the same keys replaces the entry in dic while the old page
        /// stays in pageMap.
        /// </summary>
        public Shortcuts this[TabPage page]
        {
            get
            {
                Shortcuts shortcuts;
                lock (locker)
                {
                    pageMap.TryGetValue(page, out shortcuts);
                }
                return shortcuts;
            }
            set
            {
                lock (locker)
                {
                    pageMap[page] = value;
                    dic[value.Keys] = value;
                }
            }
        }

        /// <summary>
        /// The setter keys dic by the given keys, not by value.Keys, so the two can differ.
        /// </summary>
        public Shortcuts this[Keys keys]
        {
            get
            {
                Shortcuts shortcuts;
                lock (locker)
                {
                    dic.TryGetValue(keys, out shortcuts);
                }
                return shortcuts;
            }
            set
            {
                lock (locker)
                {
                    pageMap[value.TabPage] = value;
                    dic[keys] = value;
                }
            }
        }
        /// <summary>
        /// Enumerates only dic's values while holding the lock. An action that calls a setter
        /// changes dic during enumeration and throws InvalidOperationException.
        /// </summary>
        public void ForEach(System.Action<Shortcuts> action)
        {
            lock (locker)
            {
                foreach (Shortcuts shortcuts in dic.Values)
                {
                    action(shortcuts);
                }
            }
        }
    }
    /// <summary>
    /// Immutable pairing of a name, a key combination and the tab page it selects.
    /// </summary>
    class Shortcuts
    {
        public Shortcuts(string name, Keys keys, TabPage tabPage)
        {
            Name = name;
            Keys = keys;
            TabPage = tabPage;
        }
        public string Name { get; private set; }
        public Keys Keys { get; private set; }
        public TabPage TabPage { get; private set; }
    }
}
