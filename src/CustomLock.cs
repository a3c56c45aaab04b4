/*
 * Disposable mutual-exclusion lock: Lock, ReadLock and WriteLock all enter this instance's monitor
 * and return it, so a using block around any of them releases it through Dispose; readers exclude
 * each other too.
 */
using System.Threading;

namespace RENBEMEX.Common
{
    public class CustomLock : System.IDisposable
    {
        public CustomLock()
        {
        }

        public virtual System.IDisposable Lock()
        {
            Monitor.Enter(this);
            return this;
        }
        /// <summary>
        /// Exits the monitor once; it must run on the entering thread, once per acquire, or
        /// Monitor.Exit throws SynchronizationLockException.
        /// </summary>
        public void Dispose()
        {
            Monitor.Exit(this);
        }

        public virtual System.IDisposable ReadLock()
        {
            Monitor.Enter(this);
            return this;
        }

        public virtual System.IDisposable WriteLock()
        {
            Monitor.Enter(this);
            return this;
        }
    }
}
