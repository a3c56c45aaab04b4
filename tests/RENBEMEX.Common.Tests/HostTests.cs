/*
 * Covers host-side helpers: a process dump file, a background ping logger whose host list changes
 * while it runs, the InputBox dialog, and a trace listener that appends to a text box. The dialog
 * tests drive the form from its Shown event, so ShowDialog returns without a user. The ping test
 * shortens the global ping interval and restores it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class HostTests
    {
        [Fact]
        public void DumpFileNamesThisProcess()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dmp");
            ProcessDumpGenerator.GenerateDumpFile(path);

            string dump = NoticeTests.ReadShared(path);
            Assert.StartsWith("MINIDUMP pid=" + Process.GetCurrentProcess().Id + " ", dump);
            Assert.Contains("RENBEMEX.Common.dll", dump);
            // Generating the dump also logs its file name to the shared log, which ReadShared
            // opens while the logger still holds it.
            Assert.Contains("Dump File Craeted successfully with the filename : " + path, NoticeTests.ReadShared(Constants.ConstantsObj.LOGGER_FILE_NAME));
        }

        /// <summary>
        /// Mono keeps the running log from being opened by this process, so the test waits and
        /// reads it once the logger has stopped.
        /// </summary>
        [Fact]
        public void PingsTheChangingHostsUntilStopped()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            int interval = Constants.ConstantsObj.PING_Interval;
            // A 100 ms interval gives many rounds in each 1.5 s wait, so both the first and the
            // changed host sets are logged.
            Constants.ConstantsObj.PING_Interval = 100;
            var ping = new PingLogger(path, 1000);
            long length;
            try
            {
                ping.Start();
                ping.Add(1, "127.0.0.2");
                ping.Add(2, "127.0.0.3");
                Thread.Sleep(1500);
                // Adding id 1 again replaces its address, and removing id 2 drops that host, so
                // later rounds must show only the new address.
                ping.Add(1, "127.0.0.4");
                ping.Remove(2);
                Thread.Sleep(1500);
            }
            finally
            {
                ping.Stop();
                Constants.ConstantsObj.PING_Interval = interval;
            }
            Thread.Sleep(500);
            // Two readings taken a second apart must match, which proves no pings are still
            // written after Stop.
            length = new FileInfo(path).Length;
            Thread.Sleep(1000);
            Assert.Equal(length, new FileInfo(path).Length);

            string log = System.IO.File.ReadAllText(path);
            Assert.Contains("Reply From 127.0.0.2(1)", log);
            Assert.Contains("Reply From 127.0.0.3(2)", log);
            string changed = log.Substring(log.IndexOf("Reply From 127.0.0.4(1)"));
            Assert.DoesNotContain("127.0.0.3(2)", changed);
        }

        static DialogResult Answer(InputBox box, string button, string text)
        {
            // The handler runs once the dialog is visible. It fills textInput when text is given
            // and clicks the named button, so the modal loop ends with that button's result.
            box.Shown += (s, e) =>
            {
                if (text != null) box.Controls["textInput"].Text = text;
                ((Button)box.Controls[button]).PerformClick();
            };
            return box.ShowDialog();
        }

        [Fact]
        public void InputBoxReturnsTheTextOnOK()
        {
            var box = new InputBox("Enter the address", "Address", "127.0.0.1:80");
            Assert.Equal("Address", box.Text);
            Assert.Equal("Enter the address", box.Controls["labelMessage"].Text);
            Assert.Equal(DialogResult.OK, Answer(box, "buttonOK", "127.0.0.1:8080"));
            Assert.Equal("127.0.0.1:8080", box.ReturnText);
        }

        [Fact]
        public void InputBoxCancelCloses()
        {
            var box = new InputBox("Enter the address", "Address", "127.0.0.1:80");
            Assert.Equal(DialogResult.Cancel, Answer(box, "buttonCancel", null));
            Assert.Same(box.Controls["buttonCancel"], box.CancelButton);
        }

        [Fact]
        public void TraceReachesTheTextBox()
        {
            var textBox = new TextBox { Multiline = true };
            var listener = new FormLogTraceListener(textBox);
            // Output written before the listener joins Trace.Listeners still reaches the text box.
            // Write adds no line break, while WriteLine does.
            listener.Write("first ");
            listener.WriteLine("line");
            Trace.Listeners.Add(listener);
            try
            {
                Trace.WriteLine("traced");
                Trace.Write("more");
            }
            finally
            {
                // Removed in finally so traces from other tests do not reach this text box.
                Trace.Listeners.Remove(listener);
            }
            Assert.Equal("first line" + Environment.NewLine + "traced" + Environment.NewLine + "more", textBox.Text);
        }
    }
}
