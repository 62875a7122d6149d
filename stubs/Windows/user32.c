/*
 * Stands in for user32.dll (the Windows window manager), of which 009 Program calls
 * SetForegroundWindow, IsIconic and OpenIcon when a second start brings the running instance
 * forward, and 004 CommonFunctions calls DestroyIcon. There is no Windows window manager here: no
 * window is minimized, and bringing one forward or restoring it succeeds without doing anything.
 * An icon handle of Mono's System.Drawing is an image of libgdiplus, which DestroyIcon frees.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stddef.h>

/* BOOL SetForegroundWindow(HWND hWnd) */
int SetForegroundWindow(void *hWnd)
{
    return 1;
}

/* BOOL IsIconic(HWND hWnd) */
int IsIconic(void *hWnd)
{
    return 0;
}

/* BOOL OpenIcon(HWND hWnd) */
int OpenIcon(void *hWnd)
{
    return 1;
}

/* BOOL DestroyIcon(HICON hIcon) */
int DestroyIcon(void *hIcon)
{
    int (*dispose)(void *) = (int (*)(void *))dlsym(RTLD_DEFAULT, "GdipDisposeImage");

    return hIcon != NULL && dispose != NULL && dispose(hIcon) == 0;
}
