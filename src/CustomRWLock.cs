/*
 * Serializable wrapper around ReaderWriterLock. The lock itself is not serialized;
 * OnDeserialization creates a fresh, unheld one, so holds are never carried across serialization.
 * Overloads without a timeout wait indefinitely, while timed overloads throw ApplicationException
 * when the timeout passes.
 */
using System;
using System.Threading;
using System.Runtime.Serialization;

namespace RENBEMEX.Common
{
    [Serializable]
    public class CustomRWLock : IDeserializationCallback
    {
        [NonSerialized]
        private ReaderWriterLock rwl;
        public CustomRWLock()
        {
            rwl = new ReaderWriterLock();
        }
        public void AcquireReaderLock()
        {
            rwl.AcquireReaderLock(Timeout.Infinite);
        }
        public void AcquireReaderLock(TimeSpan timeout)
        {
            rwl.AcquireReaderLock(timeout);
        }

        public void AcquireReaderLock(int millisecondsTimeout)
        {
            rwl.AcquireReaderLock(millisecondsTimeout);
        }
        public void ReleaseReaderLock()
        {
            rwl.ReleaseReaderLock();
        }
        public void AcquireWriterLock()
        {
            rwl.AcquireWriterLock(Timeout.Infinite);
        }
        public void AcquireWriterLock(TimeSpan timeout)
        {
            rwl.AcquireWriterLock(timeout);
        }

        public void AcquireWriterLock(int millisecondsTimeout)
        {
            rwl.AcquireWriterLock(millisecondsTimeout);
        }
        public void ReleaseWriterLock()
        {
            rwl.ReleaseWriterLock();
        }

        public bool IsWriterLockHeld
        {
            get
            {
                return rwl.IsWriterLockHeld;
            }
        }

        public bool IsReaderLockHeld
        {
            get
            {
                return rwl.IsReaderLockHeld;
            }
        }

        /// <summary>
        /// Drops every reader or writer hold of the calling thread at once, however many times it
        /// was acquired.
        /// </summary>
        public void ReleaseLock()
        {
            rwl.ReleaseLock();       
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            rwl = new ReaderWriterLock();
        }
    }
}
