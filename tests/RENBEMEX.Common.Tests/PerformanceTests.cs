/*
 * Tests for AppPerformance counters, checking that Update, Increment and handles from
 * GetAppPerformanceCounter all act on one stored value per counter name and instance. They also
 * check that the static Enabled switch leaves values unchanged while it is off.
 */
using System;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class PerformanceTests
    {
        [Fact]
        public void UpdateIncrementAndHandleShareTheCounter()
        {
            var performance = new AppPerformance("TestCategory", new string[] { "Orders", "Trades" });
            performance.Update("Orders", "Desk1", 7);
            performance.Increment("Orders", "Desk1");
            // Trace: Update sets 7, Increment makes 8, and this Update with no amount is expected
            // to add one more, giving 9.
            performance.Update("Orders", "Desk1");

            IAppPerformanceCounter handle = performance.GetAppPerformanceCounter("Orders", "Desk1");
            Assert.Equal(9, handle.DataValue);
            // Writing through the handle must show up in a fresh lookup, so both lookups reach the
            // same stored value.
            handle.DataValue = 42;
            Assert.Equal(42, performance.GetAppPerformanceCounter("Orders", "Desk1").DataValue);

            // With no instance given, the value is read back under the empty instance name.
            performance.Update("Trades", 5);
            Assert.Equal(5, performance.GetAppPerformanceCounter("Trades", "").DataValue);
        }

        [Fact]
        public void DisabledCountersAreLeftAlone()
        {
            var performance = new AppPerformance("TestBusiness", PerformanceCategoryType.BUSINESS, new string[] { "Volume" });
            performance.Update("Volume", "Desk2", 3);
            // Enabled is static, so the finally block turns it back on; otherwise a failure here
            // would leave counters disabled for every later test.
            AppPerformance.Enabled = false;
            try
            {
                performance.Update("Volume", "Desk2", 100);
                performance.Increment("Volume", "Desk2");
            }
            finally
            {
                AppPerformance.Enabled = true;
            }
            // Only the 3 written before disabling remains; the 100 and the increment are not
            // applied.
            Assert.Equal(3, performance.GetAppPerformanceCounter("Volume", "Desk2").DataValue);
        }
    }
}
