/*
 * Tests MessageWriter's file format and the StopWatchInterface timer. The expected bytes show each
 * message stored as a two-byte, low-byte-first length followed by the payload. Reopening the same
 * path appends rather than overwrites.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void MessagesAreLengthPrefixedAndAppended()
        {
            // The Guid-named directory does not exist yet, so the writer is expected to create it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "messages.bin");
            var writer = new MessageWriter(path);
            writer.WriteByteData(new byte[] { 1, 2, 3 });
            writer.Dispose();
            writer = new MessageWriter(path);
            writer.WriteByteData(new byte[] { 9 });
            // First message 2 + 3 bytes, second 2 + 1, so the reopened file is 8 bytes long.
            Assert.Equal(8, writer.FileSize);
            writer.Dispose();

            Assert.Equal(new byte[] { 3, 0, 1, 2, 3, 1, 0, 9 }, System.IO.File.ReadAllBytes(path));

            // A plain file name goes to the current directory.
            string plain = Guid.NewGuid() + ".bin";
            writer = new MessageWriter(plain);
            writer.WriteByteData(new byte[] { 5 });
            writer.Dispose();
            Assert.Equal(new byte[] { 1, 0, 5 }, System.IO.File.ReadAllBytes(plain));
            System.IO.File.Delete(plain);
        }

        [Fact]
        public void StopWatchMeasuresMicroAndNanoSeconds()
        {
            // Instance is one shared watch, reset at the end so the next user starts from zero.
            StopWatchInterface watch = StopWatchInterface.Instance;
            watch.Start();
            Thread.Sleep(20);
            watch.Stop();
            // 20 ms is 20000 µs; the range leaves room for timer slack and slow machines.
            Assert.InRange(watch.MicroSecond, 15000, 2000000);
            // NanoSeconds must fall within the same microsecond, e.g. 20345 µs gives 20345000 to
            // 20345999 ns.
            Assert.InRange(watch.NanoSeconds, watch.MicroSecond * 1000, watch.MicroSecond * 1000 + 999);
            watch.Reset();
            Assert.Equal(0, watch.NanoSeconds);
        }
    }
}
