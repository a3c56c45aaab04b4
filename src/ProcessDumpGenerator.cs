/*
 * Writes a dump of the current process to a file by calling MiniDumpWriteDump from dbghelp.dll
 * through P/Invoke. GenerateDumpFile creates the file, passes its handle with a fixed set of
 * flags, logs success through Logger and reports failure through ExceptionMgr. The file is closed
 * on every path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace RENBEMEX.Common
{
    public class ProcessDumpGenerator
    {
        /// <summary>
        /// Each value is a single bit, so they can be combined with OR; the result is passed to the
        /// native call as an int.
        /// </summary>
        [Flags]
        public enum MINIDUMP_TYPE : int
        {
            MiniDumpNormal = 0,
            MiniDumpWithDataSegs = 1,
            MiniDumpWithFullMemory = 2,
            MiniDumpWithHandle = 4,
            MiniDumpFilterMemory = 8,
            MiniDumpScanMemory = 16,
            MiniDumpWithUnloadedModules = 32,
            MiniDumpWithIndirectlyReferenced = 64,
            MiniDumpFilterModulePaths = 128,
            MiniDumpWithProcessThreadData = 256,
            MiniDumpWithPrivateReadWriteMemory = 512,
            MiniDumpWithoutOptionalData = 1024,
            MiniDumpWithFullMemoryInfo = 2048,
            MiniDumpWithThreadInfo = 4096,
            MiniDumpWithCodeSegs = 8192,
        }

        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump")]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int ProcessId, IntPtr hFile, MINIDUMP_TYPE DumpType, IntPtr ExceptionParam, IntPtr UserStreamParam, IntPtr CallbackParam);

        public static void GenerateDumpFile(string fileName)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                // MiniDumpWithFullMemory captures all readable process memory, so the dump is
                // roughly as large as the process's memory use.
                MINIDUMP_TYPE dumpType = MINIDUMP_TYPE.MiniDumpWithDataSegs | MINIDUMP_TYPE.MiniDumpWithFullMemory | MINIDUMP_TYPE.MiniDumpWithHandle
                    | MINIDUMP_TYPE.MiniDumpWithIndirectlyReferenced | MINIDUMP_TYPE.MiniDumpWithProcessThreadData | MINIDUMP_TYPE.MiniDumpWithPrivateReadWriteMemory
                    | MINIDUMP_TYPE.MiniDumpWithFullMemoryInfo | MINIDUMP_TYPE.MiniDumpWithThreadInfo;
                // The raw handle stays valid because fs is closed only in the finally block, after
                // this call returns.
                if (MiniDumpWriteDump(Process.GetCurrentProcess().Handle, Process.GetCurrentProcess().Id, fs.SafeFileHandle.DangerousGetHandle(), dumpType, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero))
                    Logger.WriteLine("Dump File Craeted successfully with the filename : " + fileName);
                else
                    ExceptionMgr.Publish("Error in creating the Dump file");
            }
            catch (Exception)
            {
                // Exceptions are reported with the same message as a false return and not
                // rethrown; the file created before the failure remains and may be empty.
                ExceptionMgr.Publish("Error in creating the Dump file");
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }
    }
}
