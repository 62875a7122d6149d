/*
 * Stands in for wtsapi32.dll (Windows terminal services), of which 013 WTSFunctions asks the
 * client name of the current session. There are no remote sessions here: the session is the
 * console, whose client name is empty, as Windows answers for it.
 */
#include <stdlib.h>

/*
 * BOOL WTSQuerySessionInformationW(HANDLE hServer, DWORD SessionId, WTS_INFO_CLASS WTSInfoClass,
 * LPWSTR *ppBuffer, DWORD *pBytesReturned): an empty UTF-16 string for any information asked.
 */
int WTSQuerySessionInformationW(void *hServer, unsigned int SessionId, int WTSInfoClass, void **ppBuffer, unsigned int *pBytesReturned)
{
    *ppBuffer = calloc(1, 2);
    *pBytesReturned = 2;
    return *ppBuffer != NULL;
}

/* void WTSFreeMemory(PVOID pMemory) */
void WTSFreeMemory(void *pMemory)
{
    free(pMemory);
}
