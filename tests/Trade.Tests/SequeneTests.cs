using System;
using System.Reflection;
using System.Threading.Tasks;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.Net;
using Xunit;

namespace Trade.Tests
{
    /// <summary>The sequence that Datas gives each gateway socket, stamping every request.</summary>
    public class SequeneTests
    {
        [Fact]
        public void StepsPastTheLastValueAtOnceWhenTheClockWentBack()
        {
            var sequence = (ISequence)Activator.CreateInstance(typeof(Datas).Assembly.GetType("JALRITIA.DORVITEC.Trade.Sequene"), true);
            // The last value was taken an hour ahead of the clock, as before a clock set back by an hour.
            long last = DateTime.Now.Ticks + TimeSpan.TicksPerHour;
            sequence.GetType().GetField("ticks", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sequence, last);

            Task<long> next = Task.Run(() => sequence.Next);
            Assert.True(next.Wait(2000), "no value within 2 s");
            Assert.Equal(last + 1, next.Result);
            Assert.Equal(last + 2, sequence.Next);
        }
    }
}
