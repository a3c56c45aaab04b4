/*
 * Tests AppTrace file output. LOW and NORMAL entries are written after a " :" separator and the
 * VERYHIGH entry is not. Switching the shared listener type to APPLICATION stops writes to the
 * file.
 */
using System;
using System.IO;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class TraceTests
    {
        [Fact]
        public void WritesWithinTheLevelAndSkipsAboveIt()
        {
            // The Guid-named directory is new, so AppTrace is expected to create it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "trace.log");
            var trace = new AppTrace(path);
            trace.WriteLine(TraceDetail.LOW, "low line");
            trace.Write(TraceDetail.NORMAL, "normal text");
            trace.WriteLine(TraceDetail.VERYHIGH, "very high line");
            trace.Dispose();

            string text = System.IO.File.ReadAllText(path);
            // WriteLine ends its text with a newline; the Write call below is checked for its text
            // only.
            Assert.Contains(" :low line" + Environment.NewLine, text);
            Assert.Contains(" :normal text", text);
            Assert.DoesNotContain("very high line", text);

            // A plain file name goes to the current directory.
            string plain = Guid.NewGuid() + ".log";
            // Creating and disposing alone is expected to create the file even with nothing
            // written.
            new AppTrace(plain).Dispose();
            Assert.True(System.IO.File.Exists(plain));
            System.IO.File.Delete(plain);
        }

        [Fact]
        public void ApplicationListenerWritesNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "trace.log");
            var trace = new AppTrace(path);
            // The listener type lives on a shared Constants object, so the finally block restores
            // File for the other tests.
            Constants.ConstantsObj.Trace_ListenerType = TraceListenerType.APPLICATION;
            try
            {
                trace.WriteLine(TraceDetail.LOW, "line");
                trace.Write(TraceDetail.LOW, "text");
                // A length of 0 means neither call reached the file.
                Assert.Equal(0, trace.Length);
            }
            finally
            {
                Constants.ConstantsObj.Trace_ListenerType = TraceListenerType.File;
                trace.Dispose();
            }
        }
    }
}
