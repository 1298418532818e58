using System;
using System.Collections.Concurrent;
using System.Threading;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Hands quotations over to one background thread, in the order they were added, so the
    /// thread that adds them does not wait for the listeners.
    /// </summary>
    public class AsyncDealer
    {
        private readonly BlockingCollection<QuotationInfo> queue = new BlockingCollection<QuotationInfo>();

        private Thread thread;

        public event Action<QuotationInfo> QuotationChanged;

        public void Add(QuotationInfo info)
        {
            queue.Add(info);
        }

        public void Start()
        {
            if (thread != null)
                return;
            thread = new Thread(() =>
            {
                foreach (QuotationInfo info in queue.GetConsumingEnumerable())
                {
                    var handler = QuotationChanged;
                    if (handler != null)
                        handler(info);
                }
            }) { IsBackground = true, Name = "AsyncDealer" };
            thread.Start();
        }
    }
}
