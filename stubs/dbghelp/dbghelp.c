/*
 * Stand-in for Windows' dbghelp.dll, which ProcessDumpGenerator calls and which can't be had here.
 * Only MiniDumpWriteDump, with the signature that ProcessDumpGenerator declares. It writes to the
 * file descriptor that Mono passes as hFile a small text dump of the process it names: a header
 * with the pid and the dump type, then that process's memory map from /proc. Built by gcc into
 * libdbghelp.so beside the loading assembly, where Mono's DllImport("dbghelp.dll") finds it.
 */
#include <stdint.h>
#include <stdio.h>
#include <unistd.h>

int MiniDumpWriteDump(void *hProcess, int processId, void *hFile, int dumpType,
                      void *exceptionParam, void *userStreamParam, void *callbackParam)
{
    int fd = (int)(intptr_t)hFile;
    char text[4096];
    int length = snprintf(text, sizeof text, "MINIDUMP pid=%d type=0x%x\n", processId, dumpType);
    if (write(fd, text, length) != length)
        return 0;

    snprintf(text, sizeof text, "/proc/%d/maps", processId);
    FILE *maps = fopen(text, "r");
    if (maps == NULL)
        return 0;
    size_t read;
    while ((read = fread(text, 1, sizeof text, maps)) > 0)
    {
        if (write(fd, text, read) != (ssize_t)read)
        {
            fclose(maps);
            return 0;
        }
    }
    fclose(maps);
    return 1;
}
