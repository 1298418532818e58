/*
 * Keeps timed control entries, keyed by a time-of-day string in "HH:mm:ss" form, in two views: a
 * dictionary with the latest entry for every time, and a list sorted by time that holds only
 * entries still waiting to fire. Add writes to both views, CheckTime drains due entries from the
 * front of the list, and Delete removes an entry from both. Each Value keeps its own list node so
 * it can be unlinked directly. Each view has its own lock, and no method holds both locks at once.
 * Save and Load keep the dictionary in a text file, one line per time, with Name choosing the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using JALRITIA.DORVITEC.Trade.Data;

namespace EvvoVo.Trading.Strategy {
    public class ServerTimeCollections {
        /// <summary>
        /// Every time ever added, one Value per time string; a later Add for the same time replaces
        /// the earlier Value.
        /// </summary>
        private Dictionary<string, ServerTimeCollections.Value> alldatas;
        /// <summary>
        /// Pending entries in ascending order by string comparison, which matches clock order for
        /// zero-padded "HH:mm:ss" keys.
        /// </summary>
        private LinkedList<KeyValuePair<String, ServerTimeCollections.Value>> rundatas;

        public string Name { get; set; }

        public ServerTimeCollections() {
            this.alldatas = new Dictionary<string, ServerTimeCollections.Value>();
            this.rundatas = new LinkedList<KeyValuePair<string, ServerTimeCollections.Value>>();
        }

        public bool ContainsKey(string key) {
            lock (this.alldatas) {
                return this.alldatas.ContainsKey(key);
            }
        }

        /// <summary>
        /// Removes and returns, in time order, every queued entry whose time is at or before the
        /// given time, stopping at the first later one. With 09:00:00 and 10:30:00 queued,
        /// CheckTime("10:00:00") returns only the first and leaves the second queued. Each entry
        /// comes back at most once, and its dictionary entry is kept.
        /// </summary>
        public List<ServerTimeCollections.Value> CheckTime(string time) {
            List<ServerTimeCollections.Value> results = new List<ServerTimeCollections.Value>();
            lock (this.rundatas) {
                LinkedListNode<KeyValuePair<String, ServerTimeCollections.Value>> node;
                while ((node = this.rundatas.First) != null) {
                    if (time.CompareTo(node.Value.Key) < 0)
                        break;

                    results.Add(node.Value.Value);
                    this.rundatas.RemoveFirst();
                }
            }

            return results;
        }

        /// <summary>
        /// Builds a Value, queues it when it is still due, and records it under the time, replacing
        /// and unqueuing any earlier Value for the same time.
        /// </summary>
        public ServerTimeCollections.Value Add(String time, ServerTimeStates? state, CloseTypes? type, Valids? valid, bool clearOrder, bool clearDeal) {
            Value value = new Value();
            value.ServerTimeState = state;
            value.CloseType = type;
            value.Valid = valid;
            value.IsClearInvalidOrder = clearOrder;
            value.IsClearDeal = clearDeal;

            // Only a time not earlier than the current clock time is queued. At 10:00:00, adding
            // "09:59:59" stores it in the dictionary only: CheckTime never returns it and its Node
            // stays null.
            if (DateTime.Now.ToString(@"HH:mm:ss").CompareTo(time) <= 0) {
                lock (this.rundatas) {
                    bool add = false;
                    var node = this.rundatas.First;
                    while (node != null) {
                        string key = node.Value.Key;
                        // The entry goes before the first key that is equal or later. Any entry
                        // already queued for the same time is dropped below.
                        if (key.CompareTo(time) >= 0) {
                            value.Node = this.rundatas.AddBefore(node, new KeyValuePair<string, ServerTimeCollections.Value>(time, value));
                            add = true;
                            break;
                        }
                        node = node.Next;
                    }

                    // Reached when the list is empty or every queued key is earlier, so the entry
                    // goes at the end.
                    if (!add)
                        value.Node = this.rundatas.AddLast(new KeyValuePair<string, ServerTimeCollections.Value>(time, value));
                }
            }

            ServerTimeCollections.Value old;
            lock (this.alldatas) {
                this.alldatas.TryGetValue(time, out old);
                this.alldatas[time] = value;
            }
            if (old != null && old.Node != null) {
                lock (this.rundatas) {
                    // A node already taken by CheckTime or dropped by Load's Clear no longer
                    // belongs to this list, and LinkedList.Remove would throw for it, so only a
                    // node still linked here is removed.
                    if (old.Node.List == this.rundatas)
                        this.rundatas.Remove(old.Node);
                }
            }

            return value;
        }

        /// <summary>
        /// Forgets the entry for this time and unqueues it if it is still waiting; an unknown time
        /// changes nothing.
        /// </summary>
        public void Delete(string time) {
            ServerTimeCollections.Value value;
            lock (this.alldatas) {
                if (this.alldatas.TryGetValue(time, out value))
                    this.alldatas.Remove(time);
            }
            if (value != null && value.Node != null) { 
                lock (this.rundatas) {
                    if (value.Node.List == this.rundatas)
                        this.rundatas.Remove(value.Node);
                }
            }
        }

        /// <summary>
        /// Runs the action on each dictionary pair while holding the lock, so Add, Delete and Load
        /// on other threads wait; an action that changes this dictionary makes the enumeration
        /// throw.
        /// </summary>
        public void ForEachAll(Action<KeyValuePair<String, ServerTimeCollections.Value>> action) {
            lock (this.alldatas) {
                foreach (KeyValuePair<String, ServerTimeCollections.Value> pair in this.alldatas) {
                    action(pair);
                }
            }
        }

        /// <summary>
        /// Same as ForEachAll, but over the pending entries in time order while the list lock is
        /// held.
        /// </summary>
        public void ForEachRunning(Action<KeyValuePair<String, ServerTimeCollections.Value>> action) {
            lock (this.rundatas) {
                foreach (KeyValuePair<String, ServerTimeCollections.Value> pair in this.rundatas) {
                    action(pair);
                }
            }
        }

        /// <summary>
        /// Moves the file for the current Name to the path for the given name, unless a file is
        /// already there; a missing source file makes File.Move throw. Name itself is not changed
        /// here.
        /// </summary>
        public void Swap(string name) {
            string fileName = this.GetFileName(name);
            if (!File.Exists(fileName))
                File.Move(this.GetFileName(), fileName);
        }

        /// <summary>
        /// Builds the path under UserConfig.HOME and creates its folder when absent, so callers can
        /// read or write it straight away.
        /// </summary>
        private string GetFileName(string name) {
            string result = UserConfig.HOME + @"Strategy\Controls\" + name;
            FileInfo fileInfo = new FileInfo(result);
            DirectoryInfo dirInfo = fileInfo.Directory;
            if (!dirInfo.Exists)
                dirInfo.Create();

            return result;
        }

        private string GetFileName() {
            return this.GetFileName(this.Name);
        }

        /// <summary>
        /// Writes every dictionary entry, including those no longer queued, as "time state
        /// closeType valid clearOrder clearDeal". Enums are written as integers, null as "-", and
        /// flags as 1 or 0, e.g. "14:55:00 - - - 1 0". The text is built under the lock and written
        /// after release, and the file is overwritten.
        /// </summary>
        public void Save() {
            StringBuilder buffer = new StringBuilder();
            lock (this.alldatas) {
                foreach (KeyValuePair<string, ServerTimeCollections.Value> pair in this.alldatas) {
                    buffer.Append(String.Format("{0} {1} {2} {3} {4} {5}\r\n", pair.Key,
                                                    pair.Value.ServerTimeState == null ? @"-" : ((int)pair.Value.ServerTimeState.Value).ToString(),
                                                    pair.Value.CloseType == null ? @"-" : ((int)pair.Value.CloseType.Value).ToString(),
                                                    pair.Value.Valid == null ? @"-" : ((int)pair.Value.Valid.Value).ToString(),
                                                    pair.Value.IsClearInvalidOrder ? @"1" : @"0",
                                                    pair.Value.IsClearDeal ? @"1" : @"0"));
                }
            }
            File.WriteAllText(this.GetFileName(), buffer.ToString());
        }

        public void Load() {
            // Any failure, including int.Parse on a malformed field, is swallowed: lines handled
            // before the failure stay loaded and the rest are skipped.
            try {
                // Reading before clearing means a missing or unreadable file throws first, so the
                // current entries stay.
                string[] lines = File.ReadAllLines(this.GetFileName());
                lock (this.alldatas) {
                    this.alldatas.Clear();
                }
                lock (this.rundatas) {
                    this.rundatas.Clear();
                }

                foreach (string line in lines) {
                    string[] datas = line.Split(' ');
                    // Lines with fewer than four fields are skipped; lines with four or five
                    // fields load with both flags false.
                    if (datas.Length < 4)
                        continue;
                    ServerTimeStates? state = null;
                    CloseTypes? type = null;
                    Valids? valid = null;
                    bool clearOrder = false;
                    bool clearDeal = false;
                    if (!String.Equals(datas[1], @"-"))
                        state = (ServerTimeStates)int.Parse(datas[1]);

                    if (!String.Equals(datas[2], @"-"))
                        type = (CloseTypes)int.Parse(datas[2]);

                    if (!String.Equals(datas[3], @"-"))
                        valid = (Valids)int.Parse(datas[3]);

                    if (datas.Length >= 6) {
                        clearOrder = @"1".Equals(datas[4]);
                        clearDeal = @"1".Equals(datas[5]);
                    }

                    // Each line goes back through Add, so whether it is queued again depends on
                    // the clock at load time, not at save time.
                    this.Add(datas[0], state, type, valid, clearOrder, clearDeal);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// One scheduled entry whose three enum fields may be null; setters are internal, so only
        /// this assembly changes them.
        /// </summary>
        public class Value {
            public ServerTimeStates? ServerTimeState { get; internal set; }

            public CloseTypes? CloseType { get; internal set; }

            public Valids? Valid { get; internal set; }

            public bool IsClearInvalidOrder { get; internal set; }

            public bool IsClearDeal { get; internal set; }

            /// <summary>
            /// The entry's node in the pending list, or null when it was never queued. It still
            /// points at the node after CheckTime removes it, which is why callers check Node.List.
            /// </summary>
            internal LinkedListNode<KeyValuePair<String, ServerTimeCollections.Value>> Node { get; set; }

            /// <summary>
            /// Joins the texts of the fields that are set with ", " in property order, and returns
            /// "-" when none is set.
            /// </summary>
            public override string ToString() {
                var result = new StringBuilder();
                if (this.ServerTimeState != null)
                    result.Append(ServerTimeStatesUtils.GetState(this.ServerTimeState.Value));

                if (this.CloseType != null) {
                    if (result.Length > 0)
                        result.Append(@", ");
                    result.Append(ServerTimeStatesUtils.GetCloseType(this.CloseType.Value));
                }

                if (this.Valid != null) {
                    if (result.Length > 0)
                        result.Append(@", ");
                    result.Append(ServerTimeStatesUtils.GetValid(this.Valid.Value));
                }

                if (this.IsClearInvalidOrder) {
                    if (result.Length > 0)
                        result.Append(@", ");
                    result.Append(@"清除无效报单");
                }

                if (this.IsClearDeal) {
                    if (result.Length > 0)
                        result.Append(@", ");
                    result.Append(@"清除成交");
                }

                if (result.Length == 0)
                    result.Append(@"-");

                return result.ToString();
            }
        }
    }
}
