/*
 * Hands out strictly increasing tick-based numbers; the lock keeps concurrent callers from getting
 * the same value.
 */
using JALRITIA.Net;
using System;
namespace JALRITIA.DORVITEC.Trade
{
    internal class Sequene : ISequence
    {
        public long Next
        {
            get
            {
                lock (locker)
                {
                    long now = DateTime.Now.Ticks;
                    // If the clock stalled or moved back, this returns the last value plus one,
                    // e.g. two calls in tick T give T and T+1.
                    if (now <= ticks)
                        now = ticks + 1;
                    ticks = now;
                    return now;
                }
            }
        }

        private long ticks = 0;
        private object locker = new object();
    }
}
