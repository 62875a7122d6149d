/*
 * Stands in for user32.dll (the Windows window manager), of which 009 Program calls
 * SetForegroundWindow, IsIconic and OpenIcon when a second start brings the running instance
 * forward. There is no Windows window manager here: no window is minimized, and bringing one
 * forward or restoring it succeeds without doing anything.
 */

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
