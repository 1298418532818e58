/*
 * Hands out strictly increasing long values taken from the clock ticks, with one lock shared
 * across threads.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    class Sequene
    {
        private long ticks = 0;
        private Object locker = new Object();
        public long Next
        {
            get 
            {
                lock (this.locker)
                {
                    long result = DateTime.Now.Ticks;
                    // Two calls within the same tick T return T and T+1, and if the clock moves
                    // back the result is still the last value plus one.
                    if (result <= ticks) result = ticks + 1;
                    ticks = result;
                    return result;
                }
            }
        }
    }
}
