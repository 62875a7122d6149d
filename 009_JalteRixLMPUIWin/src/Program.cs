/*
 * Starts the Windows UI by running a chain of startup checks: API access, the .NET 4
 * System.Drawing.dll, another instance for the same user, and the executable's config file. A
 * failed check ends the process with exit code 0. It then reads the logging switch, user settings
 * and API backend, loads data, sets admin status, builds and shows the main form through the UI
 * agent, and starts data retrieval. The message loop runs without a main form, so closing the form
 * ends the process through the FormClosed handler. IsProgrammStarted fills a static field that
 * OpenOtherInstance later reads, so it must run first.
 */
using static JalteRix.LMP.Classes.ProgramSetting;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.Properties;
using JalteRix.SharedComponents;
using JalteRix.SharedComponents.ActiveDirectory;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win
{
    /// <summary>
    /// UI Component
    /// </summary>
    static class Program
    {
        #region  method declarations

        /// <summary>
        /// Win32 imports used only by OpenOtherInstance to restore a minimized window and bring it
        /// to the front.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        static extern int SetForegroundWindow(IntPtr hwnd);
        [DllImport("user32", SetLastError = true)]
        static extern int IsIconic(IntPtr hwnd);
        [DllImport("user32", SetLastError = true)]
        static extern int OpenIcon(IntPtr hwnd);

        /// <summary>
        /// Set by IsProgrammStarted to a responding instance owned by the same user; while null,
        /// OpenOtherInstance returns without doing anything.
        /// </summary>
        private static Process _proc = null;

        #endregion

        #region  Events

        #endregion

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first window is created;
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // If API access cannot be created, the process exits with code 0 and shows no
                // message of its own here.
                if (!StaticFunctions.CreateAPIAccess())
                {
                    Environment.Exit(0);
                }

                // The path is built from SYSTEMROOT; with C:\Windows the check looks for
                // C:\Windows\Microsoft.NET\Framework\v4.0.30319\System.Drawing.dll.
                if (
                    !File.Exists(Environment.GetEnvironmentVariable("SYSTEMROOT") +
                                 "\\Microsoft.NET\\Framework\\v4.0.30319\\System.Drawing.dll"))
                {
                    // User settings are not read yet, so the message resources are looked up in
                    // the operating system's current culture.
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                    MessageBox.Show(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageFramework40NotInstalled"), StaticFunctions.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                // When another instance is found, its window is brought forward and this start
                // ends.
                if (IsProgrammStarted())
                {
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                    MessageBox.Show(String.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageProgramIsStarted"), StaticFunctions.ProductName), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    OpenOtherInstance();
                    Environment.Exit(0);
                }

                #region search for conFigFile
                // The config file is expected next to the assembly with ".config" appended, so
                // LMP.exe needs LMP.exe.config; the message also shows the current directory.
                StaticFunctions.ExeName = Assembly.GetExecutingAssembly().Location;
                if (!File.Exists(StaticFunctions.ExeName + ".config"))
                {
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                    MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageMissingConfigFile"), StaticFunctions.ExeName + ".config", Environment.CurrentDirectory), StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageboxWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(0);
                }
                #endregion

                // The match is case-insensitive and works anywhere inside an argument, so "/lm" or
                // "-LMx" both turn on profile error logging; the first element is the program
                // path.
                if (Environment.GetCommandLineArgs() != null)
                {
                    foreach (string arg in Environment.GetCommandLineArgs())
                    {
                        if (arg.ToUpper().IndexOf("/LM") >= 0 || arg.ToUpper().IndexOf("-LM") >= 0)
                        {
                            // The flag is set before LogText so that "Start application" is
                            // written; the loop stops at the first match.
                            StaticFunctions.WriteErrorsInProfile = true;
                            StaticFunctions.LogText("Start application");
                            break;
                        }
                    }
                }
                #region Einstellungen der User-Konfiguration einlesen
                // The culture from the user settings is applied only when reading them succeeds;
                // otherwise the UI culture stays unchanged.
                if (StaticFunctions.ReadUserSettings())
                {
                    Thread.CurrentThread.CurrentUICulture = StaticFunctions.GetMainThreadCulture();
                }
                #endregion
                #region APIKonfiguration einlesen
                // The backend must be set before DataAccess.ReadData below; if that fails, the
                // process exits.
                if (!StaticFunctions.SetAPIBackend())
                {
                    Environment.Exit(0);
                }
                #endregion
                // ReadData runs while the admin flag is forced to true, and only afterwards is the
                // flag replaced by the group-membership check.
                StaticFunctions.IsUserAdmin = true;

                bool dataRead = StaticFunctions.DataAccess.ReadData();

                StaticFunctions.IsUserAdmin = IsUserAdmin();

                // The order matters: resources are assigned before Initialize, handlers are
                // attached, layout uses the current UI culture, the form starts offline, and the
                // agent's events are registered last.
                StaticFunctions.UI2API = new Helper.UIAPIAgent();
                StaticFunctions.UI2API.MainFormInstance = new MainForm();
                StaticFunctions.UI2API.MainFormInstance.UIResources = StaticFunctions.Access2API.Resources.WinUIStrings;
                StaticFunctions.UI2API.MainFormInstance.CommonResources = StaticFunctions.Access2API.Resources.CommonStrings;
                StaticFunctions.UI2API.MainFormInstance.Initialize();
                StaticFunctions.UI2API.MainFormInstance.FormClosed += MainForm_FormClosed;
                StaticFunctions.UI2API.MainFormInstance.FormClosing += MainForm_FormClosing;
                StaticFunctions.UI2API.MainFormInstance.InitUILayout(Thread.CurrentThread.CurrentUICulture);
                StaticFunctions.UI2API.MainFormInstance.SetOnlineState(false);

                StaticFunctions.UI2API.RegisterEvents();

                // Already loaded data is shown only when ReadData reported success.
                if (dataRead)
                {
                    StaticFunctions.UI2API.ShowData(ItemTypes.None);
                }
                StaticFunctions.UI2API.MainFormInstance.Show();
                RetrieveData oRetrieveData = new RetrieveData();
                // UI-driven retrieval is skipped in read-only mode, while logs are read in every
                // case.
                if (!StaticFunctions.IsReadOnly)
                {
                    oRetrieveData.ReadDataWithUI();
                }
                oRetrieveData.ReadLogs();
                // No form is passed to Run, so closing the main form does not stop the loop;
                // MainForm_FormClosed ends the process.
                Application.Run();
            }
            catch (Exception e)
            {
                // Any startup exception is logged, and the process then exits with code 0.
                StaticFunctions.LogError(e);
            }

            Environment.Exit(0);
        }

        /// <summary>
        /// ProgramEnd runs first, then RestoreBounds saves the normal-state size even when the form
        /// is maximized or minimized, along with the state as an int and the toolbar visibility.
        /// </summary>
        private static void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StaticFunctions.UI2API.ProgramEnd();
            StaticFunctions.WriteUserSettings(((MainForm)sender).RestoreBounds.Width, ((MainForm)sender).RestoreBounds.Height, (int)((MainForm)sender).WindowState, ((MainForm)sender).MiniToolbarVisible);
        }

        /// <summary>
        /// This handler is the process's only exit path after closing, because the message loop has
        /// no main form.
        /// </summary>
        private static void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// The user is an administrator when he is a member of the admin group that the settings
        /// AdminDomain and AdminGroup name.
        /// </summary>
        internal static bool IsUserAdmin()
        {
            // adminGroup holds the AdminDomain setting and domainController holds AdminGroup; both
            // are passed in this order and must be non-blank, otherwise the result is false.
            String adminGroup = StaticFunctions.GetSettingStringValue(ProgramSettings.AdminDomain);
            String domainController = StaticFunctions.GetSettingStringValue(ProgramSettings.AdminGroup);
            if (!String.IsNullOrWhiteSpace(adminGroup) && !String.IsNullOrWhiteSpace(domainController))
            {
                return ADFunctions.IsUserMemberOfGroup(adminGroup, domainController);
            }
            else
            {
                return false;
            }
        }

        static bool IsProgrammStarted()
        {
            bool bFunReturn = false;

            // For domain CORP and user alice this gives "CORP\alice", compared in upper case with
            // the owner that WMI reports.
            string loginUser = Environment.UserDomainName + @"\" + Environment.UserName;

            #region Nachsehen ob das Prg. bereits läuft
            Process thisProc = Process.GetCurrentProcess();
            try
            {
                foreach (Process proc in Process.GetProcesses())
                {
                    if (proc.ProcessName == thisProc.ProcessName && proc.Id != thisProc.Id)
                    {
                        string WMIQuery = "Select * From Win32_Process Where ProcessID = " + proc.Id;
                        System.Management.ManagementObjectSearcher WMISearcher = new System.Management.ManagementObjectSearcher(WMIQuery);
                        ManagementObjectCollection WMICollection = WMISearcher.Get();
                        foreach (ManagementObject mObject in WMICollection)
                        {
                            string[] argList = new string[] { string.Empty, string.Empty };
                            // WMI GetOwner returns 0 on success and fills argList[0] with the user
                            // and argList[1] with the domain.
                            int processList = Convert.ToInt32(mObject.InvokeMethod("GetOwner", argList));
                            if (processList == 0)
                            {
                                if (string.Compare(loginUser.ToUpper(), (argList[1] + @"\" + argList[0]).ToUpper()) == 0)
                                {
                                    // Mono cannot tell whether a process responds (Responding is
                                    // always false there), so under Mono the instance counts as
                                    // responding instead of being killed.
                                    if (proc.Responding || Type.GetType("Mono.Runtime") != null)
                                    {
                                        _proc = proc;
                                        return true;
                                    }
                                    else
                                    {
                                        // Killing a hung instance lets this start continue; with
                                        // none left, the method returns false.
                                        proc.Kill();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so Main's handler logs it.
                throw;
            }
            #endregion
            return bFunReturn;
        }

        /// <summary>
        /// Needs _proc from IsProgrammStarted, and uses the other process's main window handle to
        /// restore it if minimized and activate it.
        /// </summary>
        static void OpenOtherInstance()
        {
            try
            {
                if (_proc == null)
                {
                    return;
                }
                IntPtr hwnd;
                hwnd = _proc.MainWindowHandle;
                if (IsIconic(hwnd) != 0)
                {
                    OpenIcon(hwnd);
                }
                SetForegroundWindow(hwnd);
            }
            catch (Exception e)
            {
                // Failures are only logged, because the caller exits right afterwards anyway.
                StaticFunctions.LogError(e);
            }
        }
    }
}
