/*
 * Tests AutoQueue delivery. Items enqueued after Start reach the Enqueued handler in order, on a
 * worker thread named after the queue. Items enqueued with no subscriber are dropped, and a
 * throwing handler does not stop later items. With Enabled set, the queue publishes its backlog
 * and worker thread id through AppPerformance counters in category "AutoQueue", keyed by the queue
 * name. Each test waits on ManualResetEvents with a five-second limit rather than sleeping.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class QueueTests
    {
        [Fact]
        public void DeliversInOrderOnTheNamedWorker()
        {
            var queue = new AutoQueue("TestQueue");
            var items = new List<object>();
            var threads = new List<string>();
            var done = new ManualResetEvent(false);
            // The lists are written only inside the handler and read only after done is signalled,
            // so the wait orders the access between worker and test thread.
            queue.Enqueued += (sender, data) =>
            {
                items.Add(data);
                threads.Add(Thread.CurrentThread.Name);
                if (items.Count == 3) done.Set();
            };
            queue.Start();
            queue.Enqueue(1);
            queue.Enqueue("two");
            queue.Enqueue(3.0);

            // The event is set on the third item, so a timeout here means an item was lost.
            Assert.True(done.WaitOne(5000));
            Assert.Equal(new object[] { 1, "two", 3.0 }, items.ToArray());
            Assert.All(threads, name => Assert.Equal("TestQueue", name));
        }

        [Fact]
        public void DropsItemsWithoutSubscriberAndSurvivesAFailingOne()
        {
            var queue = new AutoQueue("DropQueue");
            // No handler is attached yet, so the item is expected to be discarded, leaving Count
            // at 0.
            queue.Enqueue("dropped");
            Assert.Equal(0, queue.Count);

            var seen = new List<object>();
            var done = new ManualResetEvent(false);
            queue.Enqueued += (sender, data) =>
            {
                if ("bad".Equals(data)) throw new System.InvalidOperationException("bad item");
                seen.Add(data);
                done.Set();
            };
            queue.Start();
            // The handler throws for "bad"; done is set only by "good", so passing shows the
            // worker kept running after the exception.
            queue.Enqueue("bad");
            queue.Enqueue("good");

            Assert.True(done.WaitOne(5000));
            Assert.Equal(new object[] { "good" }, seen.ToArray());
        }

        [Fact]
        public void EnabledQueuePublishesCountAndThreadID()
        {
            var queue = new AutoQueue("CountedQueue");
            queue.Enabled = true;
            var performance = new AppPerformance("AutoQueue", new string[] { "Count", "ThreadID" });
            IAppPerformanceCounter count = performance.GetAppPerformanceCounter("Count", "CountedQueue");
            IAppPerformanceCounter threadId = performance.GetAppPerformanceCounter("ThreadID", "CountedQueue");
            var inHandler = new ManualResetEvent(false);
            var gate = new ManualResetEvent(false);
            var done = new ManualResetEvent(false);
            // Both values are written only on the worker; the test reads them after inHandler or
            // done is signalled.
            int workerId = 0, handled = 0;
            queue.Enqueued += (sender, data) =>
            {
                workerId = Thread.CurrentThread.ManagedThreadId;
                inHandler.Set();
                // The gate holds the worker inside item "a", so "b" and "c" stay queued while the
                // counters are checked.
                gate.WaitOne();
                if (++handled == 3) done.Set();
            };
            queue.Start();
            queue.Enqueue("a");
            Assert.True(inHandler.WaitOne(5000));
            queue.Enqueue("b");
            queue.Enqueue("c");

            // Item "a" has been taken off the queue and is being handled, so only "b" and "c" are
            // counted: 2.
            Assert.Equal(2, count.DataValue);
            Assert.Equal(workerId, threadId.DataValue);
            gate.Set();
            Assert.True(done.WaitOne(5000));
            // Once all three items are handled, the backlog counter is expected back at 0.
            Assert.Equal(0, count.DataValue);
        }
    }
}
