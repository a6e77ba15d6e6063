/*
 * Stand-in for the two kernel32 calls that EncryptionDllMgr makes, as libkernel32.so.
 * LoadLibrary gets a UTF-16 path and dlopens it with RTLD_NOW | RTLD_GLOBAL, so a later
 * DllImport of the library's soname finds this loaded copy, as the Windows loader does.
 */
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>

void *LoadLibrary(const uint16_t *lpFileName)
{
    size_t nLen = 0;
    while (lpFileName && lpFileName[nLen])
        nLen++;
    char *pPath = malloc(nLen * 3 + 1), *p = pPath;
    for (size_t i = 0; i < nLen; i++)
    {
        uint32_t c = lpFileName[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < nLen)
            c = 0x10000 + ((c - 0xD800) << 10) + (lpFileName[++i] - 0xDC00);
        if (c < 0x80)
            *p++ = c;
        else if (c < 0x800)
            *p++ = 0xC0 | (c >> 6), *p++ = 0x80 | (c & 0x3F);
        else if (c < 0x10000)
            *p++ = 0xE0 | (c >> 12), *p++ = 0x80 | ((c >> 6) & 0x3F), *p++ = 0x80 | (c & 0x3F);
        else
            *p++ = 0xF0 | (c >> 18), *p++ = 0x80 | ((c >> 12) & 0x3F), *p++ = 0x80 | ((c >> 6) & 0x3F), *p++ = 0x80 | (c & 0x3F);
    }
    *p = 0;
    void *hModule = dlopen(pPath, RTLD_NOW | RTLD_GLOBAL);
    free(pPath);
    if (hModule == NULL)
        errno = ENOENT;
    return hModule;
}

int FreeLibrary(void *hModule)
{
    return hModule != NULL && dlclose(hModule) == 0;
}
