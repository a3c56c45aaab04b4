/*
 * Checks the notification and logging paths: Notifier events and the shared log file, the logger's
 * enabled switch, folder creation by the File writer, and ExceptionMgr's Publish overloads. The
 * Publish calls must reach both the registered handler and the log files. ReadShared lets the
 * tests read logs that the logger keeps open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class NoticeTests
    {
        internal static string ReadShared(string path)
        {
            // FileShare.ReadWrite is needed because the logger holds the file open for writing,
            // and a read-only share would be refused.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void NotifyReachesSubscribersAndTheLog()
        {
            var received = new List<string>();
            NotificationEventHandler handler = (sender, e) => received.Add(e.Message);
            Notifier.Notification += handler;
            try
            {
                Notifier.Notify("notice one");
            }
            finally
            {
                Notifier.Notification -= handler;
            }
            Assert.Single(received);
            // Subscribers get the message after a prefix, with a line break appended.
            Assert.EndsWith(" notice one" + Environment.NewLine, received[0]);
            Assert.Contains("notice one", ReadShared(Constants.ConstantsObj.LOGGER_FILE_NAME));
        }

        [Fact]
        public void NotifyNoNewLineWritesOnlyWhenTheLoggerIsEnabled()
        {
            Notifier.Notify_NoNewLine("kept-entry");
            // LOGGER_ENABLED is shared by every test, so it is switched back on in finally.
            Constants.ConstantsObj.LOGGER_ENABLED = false;
            try
            {
                Notifier.Notify_NoNewLine("dropped-entry");
            }
            finally
            {
                Constants.ConstantsObj.LOGGER_ENABLED = true;
            }
            string log = ReadShared(Constants.ConstantsObj.LOGGER_FILE_NAME);
            Assert.Contains("kept-entry", log);
            Assert.DoesNotContain("dropped-entry", log);
        }

        [Fact]
        public void FileCreatesItsFolderAndWrites()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "out.txt");
            var file = new File(path);
            // The folder did not exist beforehand; it is created, and the two writes are joined
            // with no separator.
            file.Write("abc");
            file.Write("def");
            file.Close();
            Assert.Equal("abcdef", System.IO.File.ReadAllText(path));

            // A plain file name goes to the current directory.
            string plain = Guid.NewGuid() + ".txt";
            new File(plain).Close();
            Assert.True(System.IO.File.Exists(plain));
            System.IO.File.Delete(plain);
        }

        [Fact]
        public void PublishLogsAndReachesTheRegisteredHandler()
        {
            var errors = new List<Exception>();
            ExceptionMgr.RegisterErrorHandler(e => errors.Add(e));

            ExceptionMgr.Publish("plain message");
            ExceptionMgr.Publish("Source", new InvalidOperationException("with source"));
            ExceptionMgr.Publish(typeof(NoticeTests), new ArgumentException("with type"));
            ExceptionMgr.Publish(typeof(NoticeTests).GetMethod("PublishLogsAndReachesTheRegisteredHandler"), new FormatException("with member"));
            ExceptionMgr.Publish(new TimeoutException("exception alone"));
            // The unhandled-exception handler feeds the same path, so six calls reach the handler
            // in order. The plain string arrives as an exception that carries it as Message.
            ExceptionMgr.UnHandledExceptionHandler(this, new UnhandledExceptionEventArgs(new NotSupportedException("unhandled"), false));

            Assert.Equal(new[] { "plain message", "with source", "with type", "with member", "exception alone", "unhandled" },
                errors.ConvertAll(e => e.Message).ToArray());
            string log = ReadShared(Constants.ConstantsObj.LOGGER_FILE_NAME);
            // The source, type and method forms each leave their own label in the main log. The
            // second log file gets a class line naming this test class and the bare exception's
            // message.
            Assert.Contains("Source:with source", log);
            Assert.Contains("NoticeTests:with type", log);
            Assert.Contains("Method : PublishLogsAndReachesTheRegisteredHandler", log);
            string xceed = ReadShared(Constants.ConstantsObj.LOGGER_XceedCompressor_FILE_NAME);
            Assert.Contains("Class : NoticeTests", xceed);
            Assert.Contains("Message : exception alone", xceed);
        }
    }
}
