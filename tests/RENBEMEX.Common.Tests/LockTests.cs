/*
 * Checks the lock wrappers. CustomLock's Lock() holds the monitor of the CustomLock object itself
 * until it is disposed. CustomRWLock lets readers share while a writer waits and times out, and it
 * still works after a BinaryFormatter round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class LockTests
    {
        [Fact]
        public void CustomLockExcludesOtherThreads()
        {
            var customLock = new CustomLock();
            bool entered = false;
            using (customLock.Lock())
            {
                // TryEnter must run on another thread and fail while the using block holds the
                // monitor; on this thread the monitor would simply re-enter and prove nothing.
                var other = new Thread(() => entered = Monitor.TryEnter(customLock));
                other.Start();
                other.Join();
                Assert.False(entered);
            }
            Assert.True(Monitor.TryEnter(customLock));
            Monitor.Exit(customLock);
        }

        [Fact]
        public void ReadersShareAndWritersExclude()
        {
            var rwLock = new CustomRWLock();
            rwLock.AcquireReaderLock();
            Assert.True(rwLock.IsReaderLockHeld);
            bool otherRead = false, otherWrite = true;
            var other = new Thread(() =>
            {
                rwLock.AcquireReaderLock(1000);
                otherRead = rwLock.IsReaderLockHeld;
                rwLock.ReleaseReaderLock();
                // The first thread still holds its reader lock, so this 100 ms writer request
                // times out with ApplicationException and clears otherWrite. otherWrite starts
                // true, so a granted lock fails the test.
                try { rwLock.AcquireWriterLock(100); }
                catch (ApplicationException) { otherWrite = false; }
            });
            other.Start();
            other.Join();
            rwLock.ReleaseReaderLock();
            Assert.True(otherRead);
            Assert.False(otherWrite);

            rwLock.AcquireWriterLock(TimeSpan.FromSeconds(1));
            Assert.True(rwLock.IsWriterLockHeld);
            rwLock.ReleaseLock();
            Assert.False(rwLock.IsWriterLockHeld);
        }

        [Fact]
        public void DeserializedRWLockHasAFreshLock()
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new CustomRWLock());
            stream.Position = 0;
            var copy = (CustomRWLock)new BinaryFormatter().Deserialize(stream);
            copy.AcquireWriterLock();
            Assert.True(copy.IsWriterLockHeld);
            copy.ReleaseWriterLock();
        }
    }
}
