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
