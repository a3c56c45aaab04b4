/*
 * Runs one named worker thread that drains an in-memory queue and passes each item to the Enqueued
 * event's subscribers. Enqueue adds an item only while a subscriber exists, then signals an
 * AutoResetEvent. The worker waits on that signal when the queue is empty and otherwise processes
 * a batch sized by the count it read. Start must be called once after construction to launch the
 * worker. Performance counters in the AutoQueue category are set up only when Enabled is true.
 */
using System;
using System.Threading;
using RENBEMEX.Common;
using System.Collections;

namespace RENBEMEX.Common
{
    public class AutoQueue
    {

        Thread m_InQDrainer = null;

        //Queue for In messages
        Queue m_InQueue = Queue.Synchronized(new Queue());
        //Events For Queue empties
        AutoResetEvent m_QueueEmpty = new AutoResetEvent(false);
        /// <summary>
        /// Guards the count read, each enqueue and each dequeue, so the count and the dequeues that
        /// follow agree. It also guards the Enabled flag.
        /// </summary>
        object m_Lock = new object();
        bool m_Enabled = false;
        AppPerformance AutoQueuePerformance;
        IAppPerformanceCounter countAppPerformanceCounter = null;

        protected string m_Name;

        public delegate void AutoQueueEnqueued(object sender, object data);
        public event AutoQueueEnqueued Enqueued;

        public bool Enabled
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Enabled;
                }
            }

            set
            {
                lock (m_Lock)
                {
                    m_Enabled = value;
                }
            }
        }

        /// <summary>
        /// Registers the AutoQueue category, zeroes the Count counter using this queue's name as
        /// its instance, and keeps a handle to it for UpdateCount.
        /// </summary>
        private void InitPerformanceCounter()
        {
            if (Enabled)
            {
                AutoQueuePerformance = new AppPerformance("AutoQueue", new string[] { "Count", "ThreadID" });
                AutoQueuePerformance.Update("Count", Name, 0);
                countAppPerformanceCounter = AutoQueuePerformance.GetAppPerformanceCounter("Count", Name);
            }
        }

        private void SetNormalThreadID()
        {
            if (Enabled)
            {
                AutoQueuePerformance.Update("ThreadID", Name, Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// Publishes the current queue length through the counter handle, and does nothing unless
        /// Enabled is true and the handle exists.
        /// </summary>
        private void UpdateCount()
        {
            if (Enabled && countAppPerformanceCounter != null)
            {
                lock (m_Lock)
                {
                    countAppPerformanceCounter.DataValue = m_InQueue.Count;
                }
            }
        }

        /// <summary>
        /// Constructor for the class.The name is mandatory
        /// as it is used as the thread name
        /// </summary>
        /// <param name="name">Mandatory as it is used for the Thread and for Performance counters</param>
        public AutoQueue(string name)
        {
            // Name is set first because it names both the worker thread and the counter instance.
            // The thread is created here but not started.
            Name = name;

            m_InQDrainer = new Thread(new ThreadStart(startInQDraining));
            m_InQDrainer.Name = Name;
        }
        /// <summary>
        /// Method to start the processing of Queue. This kicks off the In queue thread
        /// </summary>
        public void Start()
        {
            // A Thread can be started only once, so a second call throws ThreadStateException.
            // The counters are set up here, once Enabled has been set.
            InitPerformanceCounter();
            m_InQDrainer.Start();
        }

        /// <summary>
        /// This is the Generic method to enqueue any pbject onto the In Queue.
        /// This method should be used by any object that needs to enqueue an object
        /// to the Queue. 
        /// it checks if anything is subscribed to the event.If nobody is subscribed for the 
        /// event, the object is not placed on the queue
        /// </summary>
        /// <param name="o"></param>
        public void Enqueue(object o)
        {
            // With no subscriber the item is dropped, but the signal below is still set, which
            // only wakes the worker to recount.
            if (Enqueued != null)
            {
                lock (m_Lock)
                {
                    m_InQueue.Enqueue(o);
                }
                UpdateCount();
            }
            m_QueueEmpty.Set();
        }

        public string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets you a count of the number of messages currently in the queue.
        /// Though thread-safe, use this value at your own risk as it may change instantaneously.
        /// </summary>
        public int Count
        {
            get
            {
                if (m_InQueue != null)
                {
                    return m_InQueue.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        private void startInQDraining()
        {
            Notifier.Notify(Thread.CurrentThread.Name + " ThreadId : " + m_InQDrainer.ManagedThreadId.ToString());
            SetNormalThreadID();
            try
            {
                int nInQueueCount = 0;
                while (true)
                {

                    //Sync Get count
                    lock (m_Lock) { nInQueueCount = m_InQueue.Count; }

                    // Waits only when the count read is zero; the AutoResetEvent clears itself
                    // when it releases the wait.
                    if (nInQueueCount == 0)
                    {
                        m_QueueEmpty.WaitOne();
                    }

                    // Processes exactly the count read above. If 3 items are waiting and 2 arrive
                    // meanwhile, this pass takes 3, and the next loop reads a count of 2 and skips
                    // the wait.
                    for (int nWhile = 0; nWhile < nInQueueCount; nWhile++)
                    {
                        object o;
                        //Sync dequeue
                        lock (m_Lock)
                        {
                            o = m_InQueue.Dequeue();
                        }
                        UpdateCount();

                        try
                        {
                            // Subscribers run on this worker thread, one item at a time. An
                            // exception from one item is published and does not stop the rest.
                            Enqueued(this, o);
                        }
                        catch (Exception e)
                        {
                            ExceptionMgr.Publish(e);
                        }
                    }

                    // Clears any signal set during the pass; items that arrived meanwhile are
                    // still found by the count read at the top of the loop.
                    m_QueueEmpty.Reset();

                }//while true
            }
            catch (Exception e)
            {
                // Any exception outside the per-item handler is published and ends the loop and
                // the thread.
                ExceptionMgr.Publish(e);
            }
        }
    }
}
