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
    {"ar", 0x01}, {"he", 0x0D}, {"th", 0x1E}, {"uk", 0x22}, {"vi", 0x2A},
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

/* Named pipes on Unix-domain sockets: \\.\pipe\NAME is the socket file NAME in the temporary
 * folder ($TMPDIR, else /tmp); a pipe on another server name (\\SERVER\pipe\NAME) is looked for
 * on this machine. A handle is a slot of the table below. Mono reads the error code from errno
 * after a SetLastError call. */
#include <errno.h>
#include <stdint.h>
#include <pthread.h>
#include <unistd.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <stdio.h>
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_GEN_FAILURE 31
#define ERROR_BROKEN_PIPE 109
#define INVALID_HANDLE_VALUE ((intptr_t)-1)
#define PIPE_BASE 0x5000

static struct pipe { int used, listener, fd; char path[108]; } pipes[64];
static pthread_mutex_t pipes_lock = PTHREAD_MUTEX_INITIALIZER;

static int fail(int error) { errno = error; return 0; }

/* The Windows error for the errno of a failed socket call. */
static int fail_errno(void)
{
    switch (errno) {
    case ENOENT: case ECONNREFUSED: return fail(ERROR_FILE_NOT_FOUND);
    case EACCES: case EPERM: return fail(ERROR_ACCESS_DENIED);
    case EPIPE: case ECONNRESET: case ENOTCONN: return fail(ERROR_BROKEN_PIPE);
    default: return fail(ERROR_GEN_FAILURE);
    }
}

/* The socket address of a pipe path "\\server\pipe\NAME" (UTF-16); 0 when it names no pipe. */
static int pipe_address(const uint16_t *name, struct sockaddr_un *addr)
{
    char path[512];
    size_t n = 0;
    for (; name[n] && n + 1 < sizeof path; n++)
        path[n] = name[n] < 0x80 ? (char)name[n] : '_';
    path[n] = '\0';
    char *p = strstr(path, "\\pipe\\");
    if (strncmp(path, "\\\\", 2) != 0 || !p || !p[6])
        return 0;
    const char *tmp = getenv("TMPDIR");
    memset(addr, 0, sizeof *addr);
    addr->sun_family = AF_UNIX;
    return snprintf(addr->sun_path, sizeof addr->sun_path, "%s/%s", tmp && *tmp ? tmp : "/tmp", p + 6) < (int)sizeof addr->sun_path;
}

/* A new handle for the sockets, or INVALID_HANDLE_VALUE when the table is full. */
static intptr_t new_handle(int listener, int fd, const char *path)
{
    pthread_mutex_lock(&pipes_lock);
    for (int i = 0; i < 64; i++)
        if (!pipes[i].used) {
            pipes[i] = (struct pipe){1, listener, fd, ""};
            strcpy(pipes[i].path, path);
            pthread_mutex_unlock(&pipes_lock);
            return PIPE_BASE + i;
        }
    pthread_mutex_unlock(&pipes_lock);
    if (listener >= 0) { close(listener); unlink(path); }
    if (fd >= 0) close(fd);
    fail(ERROR_GEN_FAILURE);
    return INVALID_HANDLE_VALUE;
}

static struct pipe *handle_pipe(intptr_t h)
{
    if (h < PIPE_BASE || h >= PIPE_BASE + 64 || !pipes[h - PIPE_BASE].used) {
        fail(ERROR_INVALID_HANDLE);
        return NULL;
    }
    return &pipes[h - PIPE_BASE];
}

/* The pipe of a server end's handle; NULL for any other handle. */
static struct pipe *server_pipe(intptr_t h)
{
    struct pipe *p = handle_pipe(h);
    if (p && p->listener < 0) {
        fail(ERROR_INVALID_HANDLE);
        return NULL;
    }
    return p;
}

/* Ends a failed socket call: the Windows error of its errno, and the socket (if any) closed. */
static intptr_t socket_failed(int fd)
{
    fail_errno();
    int error = errno;
    if (fd >= 0) close(fd);
    errno = error;
    return INVALID_HANDLE_VALUE;
}

/* Opens the client end: connects to the pipe's socket. */
intptr_t CreateFileW(const uint16_t *name, unsigned access, unsigned share, void *security, unsigned creation, unsigned flags, intptr_t tmpl)
{
    struct sockaddr_un addr;
    if (!pipe_address(name, &addr)) {
        fail(ERROR_FILE_NOT_FOUND);
        return INVALID_HANDLE_VALUE;
    }
    int fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (fd < 0 || connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0)
        return socket_failed(fd);
    return new_handle(-1, fd, "");
}

/* No pipe is ever busy here, so there is nothing to wait for. */
int WaitNamedPipeW(const uint16_t *name, int timeout) { return fail(ERROR_FILE_NOT_FOUND); }

/* Creates the server end: a listening socket, replacing a stale socket file of the same name. */
intptr_t CreateNamedPipeW(const uint16_t *name, unsigned open, unsigned mode, unsigned max, unsigned out, unsigned in, unsigned timeout, void *security)
{
    struct sockaddr_un addr;
    if (!pipe_address(name, &addr)) {
        fail(ERROR_FILE_NOT_FOUND);
        return INVALID_HANDLE_VALUE;
    }
    unlink(addr.sun_path);
    int fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (fd < 0 || bind(fd, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(fd, 16) != 0)
        return socket_failed(fd);
    return new_handle(fd, -1, addr.sun_path);
}

/* Waits for a client on the server end. */
int ConnectNamedPipe(intptr_t h, void *overlapped)
{
    struct pipe *p = server_pipe(h);
    if (!p)
        return 0;
    int fd;
    while ((fd = accept(p->listener, NULL, NULL)) < 0 && errno == EINTR)
        ;
    if (fd < 0)
        return fail_errno();
    p->fd = fd;
    return 1;
}

/* Drops the server end's client, so that the pipe can wait for the next one. */
int DisconnectNamedPipe(intptr_t h)
{
    struct pipe *p = server_pipe(h);
    if (!p)
        return 0;
    if (p->fd >= 0) { close(p->fd); p->fd = -1; }
    return 1;
}

int ReadFile(intptr_t h, void *buffer, unsigned count, unsigned *done, void *overlapped)
{
    struct pipe *p = handle_pipe(h);
    *done = 0;
    if (!p) return 0;
    ssize_t n;
    while ((n = recv(p->fd, buffer, count, 0)) < 0 && errno == EINTR)
        ;
    if (n < 0) return fail_errno();
    if (n == 0 && count > 0) return fail(ERROR_BROKEN_PIPE);   /* the other end closed */
    *done = (unsigned)n;
    return 1;
}

int WriteFile(intptr_t h, const void *buffer, unsigned count, unsigned *done, void *overlapped)
{
    struct pipe *p = handle_pipe(h);
    *done = 0;
    if (!p) return 0;
    while (*done < count) {
        ssize_t n = send(p->fd, (const char *)buffer + *done, count - *done, MSG_NOSIGNAL);
        if (n < 0 && errno == EINTR) continue;
        if (n < 0) return fail_errno();
        *done += (unsigned)n;
    }
    return 1;
}

/* A socket holds no buffered data of its own to flush. */
int FlushFileBuffers(intptr_t h) { return handle_pipe(h) != NULL; }

/* Closes the sockets; the server end's close removes its socket file. */
int CloseHandle(intptr_t h)
{
    struct pipe *p = handle_pipe(h);
    if (!p) return 0;
    if (p->fd >= 0) close(p->fd);
    if (p->listener >= 0) { close(p->listener); unlink(p->path); }
    pthread_mutex_lock(&pipes_lock);
    p->used = 0;
    pthread_mutex_unlock(&pipes_lock);
    return 1;
}

int InitializeSecurityDescriptor(void *descriptor, unsigned revision) { memset(descriptor, 0, 20); return 1; }
int SetSecurityDescriptorDacl(void *descriptor, int present, void *dacl, int defaulted) { return 1; }

/* Get/WritePrivateProfileString: real INI files ("[section]" lines, "key=value" lines, ";"
 * comments), section and key names matched without regard to case. A Windows path's
 * backslashes are taken as slashes. */
#include <strings.h>
#include <ctype.h>

static void unix_path(const char *path, char *out, size_t size)
{
    size_t i;
    for (i = 0; path[i] && i + 1 < size; i++)
        out[i] = path[i] == '\\' ? '/' : path[i];
    out[i] = '\0';
}

static char *read_all(const char *path)
{
    char p[4096];
    unix_path(path, p, sizeof p);
    FILE *f = fopen(p, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = '\0';
    fclose(f);
    return text;
}

/* Trims [*s, *e) of blanks. */
static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s)) (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *s, const char *e, const char *name)
{
    return (size_t)(e - s) == strlen(name) && strncasecmp(s, name, e - s) == 0;
}

/* Finds key in section: sets [*vs, *ve) to its value and [*ls, *le) to its line; the end of the
 * section's last line in *send (NULL when there is no such section). */
static int find_key(const char *text, const char *section, const char *key,
                    const char **vs, const char **ve, const char **ls, const char **le, const char **send)
{
    int in = 0;
    *send = NULL;
    for (const char *line = text; *line; ) {
        const char *end = strchr(line, '\n');
        if (!end) end = line + strlen(line);
        const char *s = line, *e = end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *n = s + 1, *ne = memchr(s, ']', e - s);
            if (ne) { trim(&n, &ne); in = same(n, ne, section); }
            if (in) *send = *end ? end + 1 : end;
        } else if (in) {
            *send = *end ? end + 1 : end;
            const char *eq = memchr(s, '=', e - s);
            if (s < e && *s != ';' && eq) {
                const char *k = s, *ke = eq;
                trim(&k, &ke);
                if (same(k, ke, key)) {
                    *vs = eq + 1; *ve = e; trim(vs, ve);
                    *ls = line; *le = *end ? end + 1 : end;
                    return 1;
                }
            }
        }
        line = *end ? end + 1 : end;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
    const char *vs = def, *ve = def ? def + strlen(def) : def, *ls, *le, *send;
    char *text = read_all(path);
    if (text && find_key(text, section, key, &vs, &ve, &ls, &le, &send) == 0) {
        vs = def; ve = def ? def + strlen(def) : def;
    }
    int n = 0;
    if (size > 0) {
        n = vs ? (int)(ve - vs) : 0;
        if (n > size - 1) n = size - 1;
        if (n > 0) memcpy(buf, vs, n);
        buf[n] = '\0';
    }
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char p[4096];
    const char *vs, *ve, *ls, *le, *send;
    char *text = read_all(path);
    if (!text) text = calloc(1, 1);
    unix_path(path, p, sizeof p);
    FILE *f = fopen(p, "wb");
    if (!f) { free(text); return 0; }
    if (find_key(text, section, key, &vs, &ve, &ls, &le, &send)) {
        fwrite(text, 1, ls - text, f);
        fprintf(f, "%s=%s\r\n", key, value);
        fputs(le, f);
    } else if (send) {
        fwrite(text, 1, send - text, f);
        if (send > text && send[-1] != '\n') fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fputs(send, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}

/* IsOS (shlwapi ordinal 437): this machine is none of the Windows editions asked about. */
int IsOS(unsigned os) __asm__("\"#437\"");
int IsOS(unsigned os) { return 0; }

/* System menu and window messages (user32): windows here have no system menu, and no other
 * program sends them messages, so these find nothing: no menu, no earlier item state (-1), no
 * result. */
void *GetSystemMenu(void *hwnd, int revert) { return NULL; }
int EnableMenuItem(void *menu, int id, int enable) { return -1; }
unsigned SendMessage(void *hwnd, unsigned msg, unsigned wparam, unsigned lparam) { return 0; }
int PostMessage(void *hwnd, unsigned msg, void *wparam, void *lparam) { return 0; }

/* mouse_event (user32): the left-button and wheel events are injected into the X display with
 * XTest, at the pointer, as Windows injects them into the input stream. */
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

void mouse_event(unsigned flags, unsigned dx, unsigned dy, unsigned data, void *extra)
{
    Display *d = XOpenDisplay(NULL);
    if (!d)
        return;
    if (flags & 0x0002) /* MOUSEEVENTF_LEFTDOWN */
        XTestFakeButtonEvent(d, 1, True, CurrentTime);
    if (flags & 0x0004) /* MOUSEEVENTF_LEFTUP */
        XTestFakeButtonEvent(d, 1, False, CurrentTime);
    if (flags & 0x0800) /* MOUSEEVENTF_WHEEL: data is the signed distance, 120 a notch */
        for (int n = (int)data / 120, i = 0; i < (n < 0 ? -n : n); i++) {
            XTestFakeButtonEvent(d, n > 0 ? 4 : 5, True, CurrentTime);
            XTestFakeButtonEvent(d, n > 0 ? 4 : 5, False, CurrentTime);
        }
    XFlush(d);
    XCloseDisplay(d);
}
