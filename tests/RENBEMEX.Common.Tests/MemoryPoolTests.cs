/*
 * Exercises LargeMemoryPool. Items of the pool's block size come from, and return to, the
 * MemoryItems free list, while larger requests get a private block outside it. Reads, copies and
 * length changes past an item's bounds throw.
 */
using System;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class MemoryPoolTests
    {
        [Fact]
        public void ItemsCarryDataAndGoBackToThePool()
        {
            var pool = new LargeMemoryPool(1024, 10);
            int free = pool.MemoryItems.Count;
            ILargeMemoryItem item = pool.GetMemory(16);
            Assert.Equal(free - 1, pool.MemoryItems.Count);

            item.CopyMemory(BitConverter.GetBytes(0x01020304), 0, 4);
            Assert.Equal(4, item.Length);
            Assert.Equal(0x01020304, item.ToInt32(0));
            // BitConverter gives the little-endian bytes here, and ItemData comes back as exactly
            // the four copied bytes.
            Assert.Equal(new byte[] { 4, 3, 2, 1 }, item.ItemData);

            item.FreeMemory();
            Assert.Equal(free, pool.MemoryItems.Count);
            Assert.Equal(0, item.Length);
            // Dispose after FreeMemory must not return the item to the pool a second time.
            item.Dispose();
            Assert.Equal(free, pool.MemoryItems.Count);
        }

        [Fact]
        public void ALargerRequestGetsItsOwnBlock()
        {
            var pool = new LargeMemoryPool(1024, 10);
            int free = pool.MemoryItems.Count, arrays = pool.ByteArrayList.Count;
            // 5000 exceeds the 1024 given to the pool, so the item is its own 5000-byte array.
            // Neither the free list nor ByteArrayList changes when it is freed.
            ILargeMemoryItem item = pool.GetMemory(5000);
            Assert.Equal(5000, item.Capacity);
            Assert.Equal(free, pool.MemoryItems.Count);
            item.FreeMemory();
            Assert.Equal(free, pool.MemoryItems.Count);
            Assert.Equal(arrays, pool.ByteArrayList.Count);
        }

        [Fact]
        public void ReadsAndCopiesStayWithinTheItem()
        {
            var pool = new LargeMemoryPool(1024, 10);
            ILargeMemoryItem item = pool.GetMemory(8);
            item.CopyMemory(new byte[] { 1, 2, 3 }, 0, 3);
            // Only 3 bytes are held, so a 4-byte int at 0 and a 2-byte char at 2 both run past
            // Length. The copy, SetLength and copy-out calls exceed either the 1024 capacity or
            // the held bytes.
            Assert.Throws<IndexOutOfRangeException>(() => item.ToInt32(0));
            Assert.Throws<IndexOutOfRangeException>(() => item.ToChar(2));
            Assert.Throws<IndexOutOfRangeException>(() => item.CopyMemory(new byte[2048], 0, 2048));
            Assert.Throws<IndexOutOfRangeException>(() => item.SetLength(1025));
            Assert.Throws<IndexOutOfRangeException>(() => item.CopyMemoryTo(new byte[8], 0, 4));
        }

        [Fact]
        public void PoolStartsWithRoomForItsSize()
        {
            var pool = new LargeMemoryPool(8192, 100);
            Assert.True(pool.MemoryItems.Count >= 100);
        }
    }
}
