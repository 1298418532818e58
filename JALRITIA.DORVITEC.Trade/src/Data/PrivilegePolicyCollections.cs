/*
 * Holds privilege policies in memory, keyed by id and privilege type, with a second index from
 * each id to the keys stored for it. Init applies a batch as a per-id replacement: ids in the
 * batch lose all their earlier entries, while ids absent from the batch keep theirs. Every read
 * and write goes through locker.
 */
using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Data
{
    internal class PrivilegePolicyCollections
    {
        private Dictionary<string, PrivilegePolicy> infos;
        /// <summary>
        /// Lists every key held for an id, so Init can drop all of that id's types at once.
        /// </summary>
        private Dictionary<long, List<string>> keyIndex;

        public PrivilegePolicyCollections()
        {
            infos = new Dictionary<string, PrivilegePolicy>();
            keyIndex = new Dictionary<long, List<string>>();
        }

        private object locker = new object();

        private string GetKey(long id, PrivilegeType type)
        {
            // Id 42 and a type whose numeric value is 3 give "42\03".
            return String.Format("{0}\0{1}", id, (int)type);
        }

        public void Init(PrivilegePolicy[] data)
        {
            lock (locker)
            {
                List<string> keys = new List<string>();
                List<long> ids = new List<long>();
                List<string> keys0;
                foreach (var pp in data)
                {
                    // The first pass gathers the batch's ids that are already stored; with id 5
                    // held for types A and B and a batch holding only id 5 type A, both go, so B
                    // disappears and A is added again below.
                    if (keyIndex.TryGetValue(pp.Id, out keys0))
                    {
                        keys.AddRange(keys0);
                        ids.Add(pp.Id);
                    }
                }
                if (keys.Count > 0)
                {
                    foreach (var key in keys)
                    {
                        infos.Remove(key);
                    }
                    foreach (var id in ids)
                    {
                        keyIndex.Remove(id);
                    }
                }
                // The second pass inserts the batch; a repeated id and type within it keeps the
                // last policy.
                foreach (var pp in data)
                {
                    List<string> keys1;
                    if (!keyIndex.TryGetValue(pp.Id, out keys1))
                    {
                        keys1 = new List<string>();
                        keyIndex[pp.Id] = keys1;
                    }
                    string key = GetKey(pp.Id, pp.Type);
                    keys1.Add(key);
                    infos[key] = pp;
                }
            }
        }

        public void Clear()
        {
            lock (locker)
            {
                infos.Clear();
                keyIndex.Clear();
            }
        }

        public PrivilegePolicy this[long id, PrivilegeType type]
        {
            get
            {
                // Returns null when no policy is stored for the pair.
                lock (locker)
                {
                    PrivilegePolicy rst;
                    infos.TryGetValue(GetKey(id, type), out rst);
                    return rst;
                }
            }
        }
    }
}
