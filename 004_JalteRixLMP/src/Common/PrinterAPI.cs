/*
 * Thin wrappers over the shell function SHInvokePrinterCommand that open the queue window of a
 * printer or print its test page, given its UNC name.
 */
using System;
using System.Runtime.InteropServices;

namespace JalteRix.LMP.Common
{
    public static class PrinterAPI
    {
        private const uint PRINTACTION_OPEN = 0x00000000;			// Print queue window
        private const uint PRINTACTION_TESTPAGE = 0x00000004;		// Print test page
        private const uint PRINTACTION_OPENNETPRN = 0x00000005;		// Open network printer

        [DllImport("shell32.dll")]
        private static extern int SHInvokePrinterCommand(
            /*HWND*/ IntPtr hwnd,
            /*UINT*/ uint uAction,
            /*LPCTSTR*/ string lpBuf1,
            /*LPCTSTR*/ string lpBuf2,
            /*BOOL*/ bool fModal
            );

        /// <summary>
        /// The shell's return value is discarded and exceptions are swallowed, so callers get no
        /// sign of whether the queue window opened.
        /// </summary>
        public static void OpenPrintJobs(string PrinterUNCName)
        {
            try
            {
                SHInvokePrinterCommand(IntPtr.Zero, PRINTACTION_OPEN, PrinterUNCName, null, false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes the same call with the test-page action, and its outcome is likewise not reported.
        /// </summary>
        public static void PrintTestPage(string PrinterUNCName)
        {
            try
            {
                SHInvokePrinterCommand(IntPtr.Zero, PRINTACTION_TESTPAGE, PrinterUNCName, null, false);
            }
            catch (Exception)
            {
            }
        }
    }
}
