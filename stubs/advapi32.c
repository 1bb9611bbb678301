/*
 * Stand-in for Windows' advapi32 LogonUserW (Windows sign-in), which Linux does not have.
 * Built into libadvapi32.so, where Mono's P/Invoke finds it for "advapi32.dll".
 * It looks the user name up as a local user and answers that user's uid as the token
 * (Mono treats a token as a uid on Linux). It checks no password.
 */
#include <pwd.h>
#include <stdint.h>

int LogonUserW(const uint16_t *user, const uint16_t *domain, const uint16_t *password,
               uint32_t logonType, uint32_t logonProvider, intptr_t *token)
{
    char name[256];
    size_t n = 0;

    /* UTF-16 to UTF-8, basic plane only */
    for (; user && *user && n + 3 < sizeof name; user++) {
        uint16_t c = *user;
        if (c < 0x80) {
            name[n++] = (char)c;
        } else if (c < 0x800) {
            name[n++] = (char)(0xC0 | c >> 6);
            name[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            name[n++] = (char)(0xE0 | c >> 12);
            name[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            name[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    name[n] = '\0';

    struct passwd *pw = getpwnam(name);
    if (!pw)
        return 0;
    *token = (intptr_t)pw->pw_uid;
    return 1;
}
