/*
 * Console entry point for automatic printer connection at logon. It creates the API access and
 * stops after a keypress if that fails. It also stops if the .NET 4.0 System.Drawing.dll is
 * missing or the program's .config file is absent. It then applies the command-line switches and
 * runs the backend and printer connection. The order matters, because the prerequisite messages
 * are loaded through Access2API resources.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Globalization;

using JalteRix.LMP.UI.Console;
using JalteRix.LMP.API.Helper;

namespace RENRONIX.LMP.Autologon
{
    class Program
    {
        static void Main(string[] args)
        {
            LogonFunctions apiAccess = new LogonFunctions();
            
            // At this point ErrorLogging still has its default of true, so the creation error has
            // already been printed before the pause.
            if (!apiAccess.CreateAPIAccess())
            {
                Console.ReadKey();
                Environment.Exit(0);
            }

            // The presence of System.Drawing.dll in the v4.0.30319 framework folder is taken as
            // proof that .NET 4.0 is installed.
            if (!File.Exists(Environment.GetEnvironmentVariable("SYSTEMROOT")
                + "\\Microsoft.NET\\Framework\\v4.0.30319\\System.Drawing.dll"))
            {
                // Show messages in the Windows language
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                Console.WriteLine(apiAccess.Access2API.Resources.WinUIStrings.GetString("MessageFramework40NotInstalled"));
                Console.ReadKey();
                Environment.Exit(0);
            }

            string autoLoginName = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The config file is expected beside the executable, named after its full path plus
            // ".config".
            if (!File.Exists(autoLoginName + ".config"))
            {
                // Show messages in the Windows language
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
                Console.WriteLine(string.Format(apiAccess.Access2API.Resources.WinUIStrings.GetString("MessageMissingConfigFile"),
                    autoLoginName + ".config", Environment.CurrentDirectory));
                Console.ReadKey();
                Environment.Exit(0);
            }

            // Logging is off unless /LM is given. That switch also deletes the old Protocol.txt,
            // so each logged run starts a fresh file.
            apiAccess.ErrorLogging = false;

            // Read command line
            if (args != null)
            {
                // Matching is by substring: any argument containing /LM or -LM, /KEP or -KEP counts.
                foreach (string arg in args)
                {
                    if (arg.ToUpper().IndexOf("/LM") >= 0 || arg.ToUpper().IndexOf("-LM") >= 0)
                    {
                        apiAccess.ErrorLogging = true;
                        try
                        {
                            if (File.Exists(Environment.CurrentDirectory + "\\Protocol.txt"))
                                File.Delete(Environment.CurrentDirectory + "\\Protocol.txt");
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                    else if (arg.ToUpper().IndexOf("/KEP") >= 0 || arg.ToUpper().IndexOf("-KEP") >= 0)
                    {
                        apiAccess.PreservePrinters = true;
                    }
                }
            }

            // The return value is ignored; ConnectPrinters runs even if the backend did not start.
            apiAccess.ConnectAPIBackend();

            // Pauses only on failure while logging is on, so a silent run never waits for a key.
            if (!apiAccess.ConnectPrinters() && apiAccess.ErrorLogging)
                Console.ReadKey();
        }
    }
}
