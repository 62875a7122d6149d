using System;
using System.Runtime.InteropServices;

namespace JalteRix.SharedComponents.Environment
{
    /// <summary>
    /// Terminal services information of the current session
    /// </summary>
    public static class WTSFunctions
    {
        #region Windows API

        private static readonly IntPtr WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero;
        private const int WTS_CURRENT_SESSION = -1;
        /// <summary>
        /// WTS_INFO_CLASS.WTSClientName
        /// </summary>
        private const int WTSClientName = 10;

        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool WTSQuerySessionInformation(IntPtr hServer, int SessionId, int WTSInfoClass, out IntPtr ppBuffer, out int pBytesReturned);

        [DllImport("wtsapi32.dll")]
        private static extern void WTSFreeMemory(IntPtr pMemory);

        #endregion

        #region Public Functions

        /// <summary>
        /// Returns the name of the client device of the current terminal session. Outside a remote
        /// session, or where wtsapi32 cannot answer, the name is empty.
        /// </summary>
        public static string GetWTSClientName()
        {
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int bytesReturned;
                if (WTSQuerySessionInformation(WTS_CURRENT_SERVER_HANDLE, WTS_CURRENT_SESSION, WTSClientName, out buffer, out bytesReturned) && buffer != IntPtr.Zero)
                {
                    return Marshal.PtrToStringUni(buffer) ?? string.Empty;
                }
            }
            catch (Exception)
            {
                // No wtsapi32 on this machine (DllNotFoundException): there is no client name.
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                {
                    WTSFreeMemory(buffer);
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
