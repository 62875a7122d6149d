/*
 * Stands in for shell32.dll (the Windows shell), of which 004 PrinterAPI calls
 * SHInvokePrinterCommand. A printer command does its work on the printer stand-in: the call is
 * handed on, through the Mono runtime that runs the caller, to the WMI stand-in
 * (LMP.Stubs.Management beside this library), which records the opened queue window or the test
 * page for that printer in its data. As in Windows, the call fails for a printer it does not know.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

typedef void *(*MonoCall)();

/* A function of the Mono runtime that has loaded this library. */
static MonoCall Mono(const char *name)
{
    return (MonoCall)dlsym(RTLD_DEFAULT, name);
}

/*
 * BOOL SHInvokePrinterCommandA(HWND hwnd, UINT uAction, LPCSTR lpBuf1, LPCSTR lpBuf2, BOOL fModal)
 * lpBuf1 names the printer; uAction is PRINTACTION_OPEN (0) or PRINTACTION_TESTPAGE (4).
 */
int SHInvokePrinterCommandA(void *hwnd, unsigned int uAction, const char *lpBuf1, const char *lpBuf2, int fModal)
{
    Dl_info self;
    char path[4096];
    void *domain, *assembly, *method, *exception = NULL, *result, *args[2];

    if (lpBuf1 == NULL || !dladdr((void *)SHInvokePrinterCommandA, &self) || Mono("mono_domain_get") == NULL)
        return 0;
    snprintf(path, sizeof path, "%.*sLMP.Stubs.Management.dll", (int)(strrchr(self.dli_fname, '/') + 1 - self.dli_fname), self.dli_fname);
    domain = Mono("mono_domain_get")();
    assembly = Mono("mono_domain_assembly_open")(domain, path);
    if (assembly == NULL)
        return 0;
    method = Mono("mono_class_get_method_from_name")(Mono("mono_class_from_name")(Mono("mono_assembly_get_image")(assembly), "System.Management", "WmiData"), "PrinterCommand", 2);
    if (method == NULL)
        return 0;
    args[0] = Mono("mono_string_new")(domain, lpBuf1);
    args[1] = &uAction;
    result = Mono("mono_runtime_invoke")(method, NULL, args, &exception);
    return exception == NULL && result != NULL && *(unsigned char *)Mono("mono_object_unbox")(result);
}
