using System.Collections.Generic;
using System.Windows.Forms;

namespace BankFund
{
    /// <summary>
    /// Base of the bank windows (the fund window and the password dialogs). It keeps the sequences of the requests
    /// still waiting for their reply, so that a reply (header 34) is taken only once and only by the window that sent it.
    /// </summary>
    internal class BaseForm : Form
    {
        private readonly HashSet<long> sequences = new HashSet<long>();

        public void AddSequence(long sequence)
        {
            lock (sequences)
                sequences.Add(sequence);
        }

        public bool RemoveSequence(long sequence)
        {
            lock (sequences)
                return sequences.Remove(sequence);
        }
    }

    /// <summary>
    /// Base of the bank panels that the fund window (FundMangement) hosts. Sequences are kept plain, or under a key
    /// (ABC keys the request-id lookups by the operation waiting for them).
    /// </summary>
    internal class BaseControl : UserControl
    {
        private readonly Dictionary<string, HashSet<long>> sequences = new Dictionary<string, HashSet<long>>();

        /// <summary>The fund-out time of the last 190 reply.</summary>
        public string FundoutTime { get; private set; }

        public void AddSequence(long sequence)
        {
            AddSequence(string.Empty, sequence);
        }

        public void AddSequence(string key, long sequence)
        {
            lock (sequences)
            {
                HashSet<long> set;
                if (!sequences.TryGetValue(key, out set))
                    sequences[key] = set = new HashSet<long>();
                set.Add(sequence);
            }
        }

        public bool RemoveSequence(long sequence)
        {
            return RemoveSequence(string.Empty, sequence);
        }

        public bool RemoveSequence(string key, long sequence)
        {
            lock (sequences)
            {
                HashSet<long> set;
                return sequences.TryGetValue(key, out set) && set.Remove(sequence);
            }
        }

        /// <summary>Called by the fund window, on the receiving thread, with the time of the 190 reply.</summary>
        public virtual void OnFundoutTimeChanged(string time)
        {
            FundoutTime = time;
        }
    }
}
