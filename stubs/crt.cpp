/*
 * Stand-in for the C runtime and Win32 entries the adapter imports (msvcr80.dll, msvcp80.dll,
 * KERNEL32.dll, kernel32.dll in src/Module1.cs), reached through the dllmaps in
 * src/OmsiAdapter.dll.config. Calling conventions follow each DllImport: msvcr80 entries are
 * cdecl, msvcp80 entries thiscall, KERNEL32 entries stdcall. Built 32-bit (g++ -m32).
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <errno.h>
#include "omsi.h"

#if defined(__i386__)
#define THISCALL __attribute__((thiscall))
#define STDCALL __attribute__((stdcall))
#else
#define THISCALL
#define STDCALL
#endif
#define EXPORT extern "C" __attribute__((visibility("default")))

/* ---- msvcr80: cdecl ---- */

EXPORT void* crt_new(uint32_t size) __asm__("new");
EXPORT void crt_delete(void* p) __asm__("delete");

void* crt_new(uint32_t size) {
    void* p = malloc(size ? size : 1);
    if (!p) {
        fprintf(stderr, "crt stand-in: out of memory (%u bytes)\n", size);
        abort();
    }
    return p;
}

void crt_delete(void* p) { free(p); }

EXPORT int memmove_s(void* dst, uint32_t dstSize, const void* src, uint32_t count) {
    if (count == 0) return 0;
    if (!dst || !src) return EINVAL;
    if (count > dstSize) return ERANGE;
    memmove(dst, src, count);
    return 0;
}

/* strcmp comes from libc under its own name; the export below is this library's own. */
EXPORT int strcmp(const char* a, const char* b) {
    const unsigned char *x = (const unsigned char*)a, *y = (const unsigned char*)b;
    while (*x && *x == *y) x++, y++;
    return (*x > *y) - (*x < *y);
}

EXPORT void _invalid_parameter_noinfo() {
    fprintf(stderr, "crt stand-in: invalid parameter passed to a C runtime function\n");
    abort();
}

/* ---- msvcp80: thiscall on the 28-byte string ---- */

static uint32_t wlen(const char16_t* s) {
    uint32_t n = 0;
    while (s[n]) n++;
    return n;
}

/* Replaces the text with n units from s; s may point into the string's own buffer. */
static wstring* set_text(wstring* self, const char16_t* s, uint32_t n) {
    char16_t* data = (char16_t*)crt_new((n + 1) * sizeof(char16_t));
    if (n) memcpy(data, s, n * sizeof(char16_t));
    data[n] = 0;
    free(self->data);
    self->data = data;
    self->length = n;
    self->capacity = n;
    return self;
}

EXPORT THISCALL wstring* ConstructString(wstring* self) {
    memset(self, 0, sizeof *self);
    return set_text(self, u"", 0);
}

EXPORT THISCALL void DestroyString(wstring* self) {
    free(self->data);
    memset(self, 0, sizeof *self);
}

EXPORT THISCALL char16_t* GetStringData(wstring* self) {
    if (!self->data) set_text(self, u"", 0);
    return self->data;
}

EXPORT THISCALL wstring* AssignString(wstring* self, const char16_t* s) {
    return s ? set_text(self, s, wlen(s)) : set_text(self, u"", 0);
}

EXPORT THISCALL wstring* AssignStringCopy(wstring* self, const wstring* src) {
    if (src == self) return self;
    return src->data ? set_text(self, src->data, src->length) : set_text(self, u"", 0);
}

/* ---- KERNEL32: stdcall ---- */

EXPORT STDCALL void* LoadLibraryW(const char16_t* path) {
    if (!path) return nullptr;
    char* utf8 = (char*)crt_new(wlen(path) * 3 + 1), *o = utf8;  /* 3 bytes per unit at most */
    for (const char16_t* p = path; *p; p++) {
        uint32_t c = *p;
        if (c >= 0xD800 && c < 0xDC00 && p[1] >= 0xDC00 && p[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++p - 0xDC00);
        if (c < 0x80) {
            *o++ = (char)c;
        } else if (c < 0x800) {
            *o++ = (char)(0xC0 | c >> 6);
            *o++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *o++ = (char)(0xE0 | c >> 12);
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xF0 | c >> 18);
            *o++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = 0;
    void* handle = dlopen(utf8, RTLD_NOW);
    free(utf8);
    return handle;
}

EXPORT STDCALL void* GetProcAddress(void* handle, const char* name) {
    return handle && name ? dlsym(handle, name) : nullptr;
}

EXPORT STDCALL int FreeLibrary(void* handle) { return handle && dlclose(handle) == 0; }

struct Event {
    pthread_mutex_t mutex;
    pthread_cond_t cond;
    bool manualReset;
    bool signalled;
};

EXPORT STDCALL void* CreateEventW(void* security, int manualReset, int initialState, const char16_t* name) {
    (void)security;
    if (name) return nullptr; /* named events are not supported */
    Event* e = (Event*)crt_new(sizeof(Event));
    pthread_mutex_init(&e->mutex, nullptr);
    pthread_condattr_t attr;
    pthread_condattr_init(&attr);
    pthread_condattr_setclock(&attr, CLOCK_MONOTONIC);
    pthread_cond_init(&e->cond, &attr);
    pthread_condattr_destroy(&attr);
    e->manualReset = manualReset != 0;
    e->signalled = initialState != 0;
    return e;
}

EXPORT STDCALL int SetEvent(void* handle) {
    Event* e = (Event*)handle;
    pthread_mutex_lock(&e->mutex);
    e->signalled = true;
    if (e->manualReset) pthread_cond_broadcast(&e->cond);
    else pthread_cond_signal(&e->cond);
    pthread_mutex_unlock(&e->mutex);
    return 1;
}

EXPORT STDCALL uint32_t WaitForSingleObject(void* handle, uint32_t ms) {
    const uint32_t WAIT_OBJECT_0 = 0, WAIT_TIMEOUT = 0x102, INFINITE = 0xFFFFFFFF;
    Event* e = (Event*)handle;
    struct timespec until;
    clock_gettime(CLOCK_MONOTONIC, &until);
    until.tv_sec += ms / 1000;
    until.tv_nsec += (long)(ms % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) until.tv_sec++, until.tv_nsec -= 1000000000L;

    pthread_mutex_lock(&e->mutex);
    int rc = 0;
    while (!e->signalled && rc != ETIMEDOUT)
        rc = ms == INFINITE ? pthread_cond_wait(&e->cond, &e->mutex)
                            : pthread_cond_timedwait(&e->cond, &e->mutex, &until);
    bool got = e->signalled;
    if (got && !e->manualReset) e->signalled = false;
    pthread_mutex_unlock(&e->mutex);
    return got ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
}

EXPORT STDCALL int CloseHandle(void* handle) {
    Event* e = (Event*)handle;
    if (e) {
        pthread_cond_destroy(&e->cond);
        pthread_mutex_destroy(&e->mutex);
        free(e);
    }
    return 1;
}
