/*
 * Stand-in for kernel32 (Windows): LoadLibrary and GetProcAddress on top of dlopen and dlsym.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <string.h>

/* Opens NAME.so from the folder that holds this library, where the build puts the others. */
void *LoadLibrary(const char *name)
{
    Dl_info info;
    char dir[4096], path[4096];
    if (!dladdr((void *)LoadLibrary, &info) || !info.dli_fname)
        return NULL;
    snprintf(dir, sizeof dir, "%s", info.dli_fname);
    snprintf(path, sizeof path, "%s/%s.so", dirname(dir), name);
    void *lib = dlopen(path, RTLD_NOW);
    fprintf(stderr, "kernel32: LoadLibrary(%s) %s\n", name, lib ? "loaded" : dlerror());
    return lib;
}

void *GetProcAddress(void *lib, const char *name)
{
    void *proc = dlsym(lib, name);
    fprintf(stderr, "kernel32: GetProcAddress(%s) %s\n", name, proc ? "found" : "not found");
    return proc;
}
