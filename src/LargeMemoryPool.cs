/*
 * Hands out fixed-size LargeMemoryItem slices of large byte arrays and takes them back. AddMemory
 * allocates arrays and queues one item per ItemSize slice. GetMemory dequeues one, growing the
 * pool when the queue runs dry, and serves requests larger than ItemSize from a dedicated array of
 * exactly that size. FreeMemory re-queues ordinary items and drops the arrays of oversized ones.
 * Every pool constructed adds itself to ListOfMemoryPools, which ToString reports on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace RENBEMEX.Common
{
    public sealed class LargeMemoryPool
    {
        private const int MINIMUM_OBJECTSIZE_LOH = 88064;
        #region Static Members
        public static List<LargeMemoryPool> ListOfMemoryPools = new List<LargeMemoryPool>();
        public static LargeMemoryPool Instance = null;
        #endregion

        #region Internal Members
        #region Private Members

        int ItemSize = 8192; private int PoolSize;
        long PoolFootPrint;
        #endregion
        #region Internal Memebers
        /// <summary>
        /// Incremented with Interlocked on each GetMemory and on each FreeMemory that is not a
        /// repeat release.
        /// </summary>
        public int m_CountOfPoolItemsUsed;
        public int m_CountOfPoolItemsFreed;
        public IList<byte[]> ByteArrayList;
        public ConcurrentQueue<LargeMemoryItem> MemoryItems;
        #endregion
        #endregion
        private List<GCHandle> handles = new List<GCHandle>();
        private object LockObject;
        #region Constructors
        public LargeMemoryPool(int itemSize, int poolSize)
        {
            LockObject = new object();
            ItemSize = itemSize;
            PoolSize = poolSize;
            // Only a capacity hint for ByteArrayList.
            int EstPoolCount = (poolSize * itemSize) / MINIMUM_OBJECTSIZE_LOH * 2;
            ByteArrayList = new List<byte[]>(EstPoolCount);
            MemoryItems = new ConcurrentQueue<LargeMemoryItem>();
            AddMemory();
            // This GetMemory(0) and FreeMemory each bump one counter, so a new pool reports Used 1
            // and Freed 1.
            ILargeMemoryItem item = GetMemory(0); //jus to touch and make sure it is in memory and we are not getting page faults while in actual process
            item.FreeMemory();
            ListOfMemoryPools.Add(this);
        }
        #endregion Constructors

        #region Methods
        private void AddMemory()
        {
            LargeMemoryItem memory;

            // Add the given number of items to the pool
            int x = MINIMUM_OBJECTSIZE_LOH % ItemSize;
            int ByteArySize = MINIMUM_OBJECTSIZE_LOH;
            if (x != 0)
                ByteArySize = MINIMUM_OBJECTSIZE_LOH + (ItemSize - x);

            // At least one array is always added; PoolSize 20 with ItemSize 8192 needs 163840
            // bytes, so the loop adds two 90112-byte arrays, 22 items.
            int poolSizeNeeded = Math.Max(PoolSize * ItemSize, ByteArySize);
            int totalMemory = 0;
            while (totalMemory < poolSizeNeeded)
            {
                byte[] ByteArray = new byte[ByteArySize];
                lock (LockObject)
                {
                    // The GCHandle keeps the array reachable for as long as the handle exists.
                    handles.Add(GCHandle.Alloc(ByteArray));
                    ByteArrayList.Add(ByteArray);
                    PoolFootPrint += ByteArySize;
                }
                for (int j = 0; j < ByteArySize; j += ItemSize)
                {
                    
                    memory = new LargeMemoryItem(this, ByteArray, j, ItemSize);
                    MemoryItems.Enqueue(memory);
                }
                totalMemory += ByteArySize;
            }
        }

        #region Unexpected Memory Handling
        /// <summary>
        /// An oversized array is its item's only slice; it gets no GCHandle and is never queued.
        /// </summary>
        private LargeMemoryItem AddUnExpectedMemory(int unExpectedSize)
        {
            LargeMemoryItem memory;
            byte[] ByteArray = new byte[unExpectedSize];
            lock (LockObject)
            {
                ByteArrayList.Add(ByteArray);
                PoolFootPrint += unExpectedSize;
            }
            memory = new LargeMemoryItem(this, ByteArray, 0, unExpectedSize);
            return memory;
        }

        #endregion Unexpected Memory Handling

        /// <summary>
        /// Get the memory from pool and block the amount requested. 
        /// </summary>
        /// <param name="expectedSize">The number of bytes needed</param>
        /// <returns>A blocked Memorychunk </returns>
        public ILargeMemoryItem GetMemory(int expectedSize)
        {
            LargeMemoryItem resultItem;
            
            // An expectedSize of zero or below also takes a pooled item.
            if (expectedSize <= ItemSize)
            {
                if (MemoryItems.IsEmpty)
                {
                    AddMemory();
                }
                // Another thread took the last item between the check and here: add more.
                while (!MemoryItems.TryDequeue(out resultItem))
                    AddMemory();

            }
            else
            {
                resultItem = AddUnExpectedMemory(expectedSize);
            }
            // Marks the item Owned so a later FreeMemory counts and returns it.
            resultItem.Block();

            Interlocked.Increment(ref m_CountOfPoolItemsUsed);
                
            return resultItem;
        }

       
        public void FreeMemory(ILargeMemoryItem memoryItem)
        {
            LargeMemoryItem item = (LargeMemoryItem)memoryItem;
            // A repeat release of the same item returns here without counting or re-queueing it.
            if (item.State == LargeMemoryState.Free)
                return;
            Interlocked.Increment(ref m_CountOfPoolItemsFreed);
            item.Free();
            // Capacity above ItemSize only arises for items made by AddUnExpectedMemory.
            if (item.Capacity > ItemSize)
            {
                // A larger request's own block is released, not kept for item-size requests.
                lock (LockObject)
                {
                    ByteArrayList.Remove(item.Data);
                    PoolFootPrint -= item.Capacity;
                }
                return;
            }
            
            MemoryItems.Enqueue(item);
        }
        #endregion Methods
        /// <summary>
        /// Writes one line per pool; "Pool count" is the number of backing arrays, not items.
        /// </summary>
        public static string ToString()
        {
            System.Text.StringBuilder rv = new System.Text.StringBuilder();
            for (int i = 0; i < ListOfMemoryPools.Count; ++i)
            {
                LargeMemoryPool pool = ListOfMemoryPools[i];
                lock (pool.LockObject)
                {
                    rv.AppendLine(string.Format("Memory Pool - Item Size {0}, Pool count {1}, Used count {2}, Freed count {3}, Memory Footprint {4}", pool.ItemSize, pool.ByteArrayList.Count, pool.m_CountOfPoolItemsUsed, pool.m_CountOfPoolItemsFreed, pool.PoolFootPrint));
                }
            }
            return rv.ToString();
        }
    }
}
