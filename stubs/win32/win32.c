/* Stand-in for the Windows API DLLs (kernel32, user32, shlwapi) that the programs P/Invoke.
 * Built by the build with gcc (win32.targets) and mapped by <dllmap> entries in each program's
 * App.config. Only the entry points that the code calls are here. */
#include <stdlib.h>
#include <string.h>

/* GetUserDefaultUILanguage: the Windows LANGID of the user's locale ($LC_ALL, $LC_MESSAGES,
 * $LANG, the first one set), e.g. de_DE -> 0x0407, zh_CN -> 0x0804, zh_TW -> 0x0404;
 * none or an unknown language -> 0x0409 (en-US). */
static const struct { const char *lang; unsigned short id; } langs[] = {
    {"bg", 0x02}, {"cs", 0x05}, {"da", 0x06}, {"de", 0x07}, {"el", 0x08}, {"en", 0x09},
    {"es", 0x0A}, {"fi", 0x0B}, {"fr", 0x0C}, {"hu", 0x0E}, {"it", 0x10}, {"ja", 0x11},
    {"ko", 0x12}, {"nl", 0x13}, {"nb", 0x14}, {"no", 0x14}, {"pl", 0x15}, {"pt", 0x16},
    {"ro", 0x18}, {"ru", 0x19}, {"hr", 0x1A}, {"sk", 0x1B}, {"sv", 0x1D}, {"tr", 0x1F},
    {"sl", 0x24}, {"et", 0x25}, {"lv", 0x26}, {"lt", 0x27}, {"zh", 0x04},
};

unsigned short GetUserDefaultUILanguage(void)
{
    const char *vars[] = {"LC_ALL", "LC_MESSAGES", "LANG"};
    const char *loc = NULL;
    for (size_t i = 0; i < 3 && !loc; i++) {
        const char *v = getenv(vars[i]);
        if (v && *v)
            loc = v;
    }
    if (!loc)
        return 0x0409;
    for (size_t i = 0; i < sizeof langs / sizeof langs[0]; i++) {
        size_t n = strlen(langs[i].lang);
        if (strncmp(loc, langs[i].lang, n) == 0 && (loc[n] == '\0' || loc[n] == '_' || loc[n] == '.' || loc[n] == '@')) {
            unsigned short sub = 1;
            if (langs[i].id == 0x04 && (strncmp(loc + n, "_CN", 3) == 0 || strncmp(loc + n, "_SG", 3) == 0))
                sub = 2; /* simplified Chinese */
            return (unsigned short)(sub << 10 | langs[i].id);
        }
    }
    return 0x0409;
}

/* Named pipes: this machine runs no service that creates a pipe, so opening one finds nothing
 * (ERROR_FILE_NOT_FOUND), and no pipe can be created here. Calls on a handle fail with
 * ERROR_INVALID_HANDLE, since no call ever hands out a valid one. Mono reads the error code
 * from errno after a SetLastError call. */
#include <errno.h>
#include <stdint.h>
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SUPPORTED 50
#define INVALID_HANDLE_VALUE ((intptr_t)-1)

static int fail(int error) { errno = error; return 0; }

intptr_t CreateFileW(const void *name, unsigned access, unsigned share, void *security, unsigned creation, unsigned flags, intptr_t tmpl)
{
    fail(ERROR_FILE_NOT_FOUND);
    return INVALID_HANDLE_VALUE;
}
int WaitNamedPipeW(const void *name, int timeout) { return fail(ERROR_FILE_NOT_FOUND); }
intptr_t CreateNamedPipeW(const void *name, unsigned open, unsigned mode, unsigned max, unsigned out, unsigned in, unsigned timeout, void *security)
{
    fail(ERROR_NOT_SUPPORTED);
    return INVALID_HANDLE_VALUE;
}
int ConnectNamedPipe(intptr_t h, void *overlapped) { return fail(ERROR_INVALID_HANDLE); }
int DisconnectNamedPipe(intptr_t h) { return fail(ERROR_INVALID_HANDLE); }
int ReadFile(intptr_t h, void *buffer, unsigned count, unsigned *done, void *overlapped) { *done = 0; return fail(ERROR_INVALID_HANDLE); }
int WriteFile(intptr_t h, const void *buffer, unsigned count, unsigned *done, void *overlapped) { *done = 0; return fail(ERROR_INVALID_HANDLE); }
int FlushFileBuffers(intptr_t h) { return fail(ERROR_INVALID_HANDLE); }
int CloseHandle(intptr_t h) { return fail(ERROR_INVALID_HANDLE); }
int InitializeSecurityDescriptor(void *descriptor, unsigned revision) { memset(descriptor, 0, 20); return 1; }
int SetSecurityDescriptorDacl(void *descriptor, int present, void *dacl, int defaulted) { return 1; }
