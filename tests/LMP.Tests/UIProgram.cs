using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.Services;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.SharedComponents.ActiveDirectory;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The administration program (009) as Program.Main starts it, on a thread of its own with its
    /// message loop, over the LMP service hosted here (as in ServiceTests), the SQL Server stand-in
    /// and temporary copies of the WMI and directory stand-ins' data files. No licence exists: the
    /// program starts past the check, as after a complete read. An administrator saves the current
    /// user as program user and this machine's Administrators, of which the user is a member, as
    /// the admin group through the API, and is the program's current user.
    /// </summary>
    public sealed class UIProgram : IDisposable
    {
        private readonly SqlServerStandIn _Sql = new SqlServerStandIn();
        private readonly ServiceHost _Host = new ServiceHost(typeof(LMPHost));
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "lmp-ui-" + Guid.NewGuid().ToString("N"));
        // Mono's file dialog opens on the desktop folder (XDG_DESKTOP_DIR, else ~/Desktop) and
        // stops at an error box where it does not exist.
        private readonly string[] _Settings = { "APPDATA", "LMP_WMI", "LMP_DIRECTORY", "XDG_DESKTOP_DIR" };
        private readonly string[] _OldValues;

        internal MainForm Form { get { return StaticFunctions.UI2API.MainFormInstance; } }

        public UIProgram()
        {
            _OldValues = _Settings.Select(Environment.GetEnvironmentVariable).ToArray();
            Directory.CreateDirectory(_Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wmi.xml"), Path.Combine(_Folder, "Wmi.xml"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Directory.xml"), Path.Combine(_Folder, "Directory.xml"));
            for (int i = 0; i < _Settings.Length; i++)
                Environment.SetEnvironmentVariable(_Settings[i], new[] { _Folder, Path.Combine(_Folder, "Wmi.xml"), Path.Combine(_Folder, "Directory.xml"), _Folder }[i]);
            _Host.Open();
            var started = new ManualResetEvent(false);
            var thread = new Thread(() => { Start(); started.Set(); Application.Run(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            started.WaitOne();
        }

        private void Start()
        {
            StaticFunctions.CreateAPIAccess();
            // CheckServiceEndpoint reads the config beside ExeName: the tests' own holds LMPEndpoint.
            StaticFunctions.ExeName = Assembly.GetExecutingAssembly().Location;
            StaticFunctions.ReadUserSettings();
            StaticFunctions.SetAPIBackend();
            APIAccess api = StaticFunctions.Access2API;
            string domain = CommonFunctions.GetUserDomainFQDNName();
            if (api.AutoConnectOperations.GetProgramUser(Environment.UserName, domain, true) == null)
                Assert.True(api.AutoConnectOperations.SetProgramUser(new ProgramUser { UserName = Environment.UserName, Domain = domain, TypeOfChange = ChangeTypes.IsNew }));
            var admin = new List<ProgramSetting>();
            foreach (var setting in new Dictionary<ProgramSetting.ProgramSettings, string> { { ProgramSetting.ProgramSettings.AdminDomain, Environment.MachineName }, { ProgramSetting.ProgramSettings.AdminGroup, "Administrators" } })
            {
                var global = new ProgramSetting(setting.Key) { SettingType = ProgramSetting.SettingTypes.GlobalSetting, ValueType = ProgramSetting.SettingValueTypes.IsString };
                global.SetChangedSettingValue(setting.Value, Environment.UserName);
                admin.Add(global);
            }
            ProgramUser user = api.AutoConnectOperations.GetProgramUser(Environment.UserName, domain, true);
            Assert.True(api.GeneralOperations.SetSettings(admin, user.UserID));
            // As RetrieveData.GetUser after the licence check
            StaticFunctions.CurrentUser = user.Copy();
            api.AutoConnectOperations.SetCurrentProgramUser(user);

            StaticFunctions.IsUserAdmin = true;
            Assert.True(StaticFunctions.DataAccess.ReadData());
            StaticFunctions.IsUserAdmin = ADFunctions.IsUserMemberOfGroup(StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.AdminDomain), StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.AdminGroup));
            StaticFunctions.UI2API = new UIAPIAgent();
            StaticFunctions.UI2API.MainFormInstance = new MainForm();
            Form.UIResources = api.Resources.WinUIStrings;
            Form.CommonResources = api.Resources.CommonStrings;
            Form.Initialize();
            Form.InitUILayout(Thread.CurrentThread.CurrentUICulture);
            StaticFunctions.UI2API.RegisterEvents();
            StaticFunctions.UI2API.ShowData(ItemTypes.None);
            Form.Show();
            Form.SetUI4CurrentUser();
            Form.SetOnlineState(true);
        }

        /// <summary>
        /// Runs a job on the program's thread. A save reads every print server again, one service call
        /// after another (Mono's service answers about ten a second), so a job may take minutes. A
        /// dialog that nobody answers within ten minutes fails the job with its caption and text,
        /// and is closed.
        /// </summary>
        internal void Run(Action Job)
        {
            Exception error = null;
            IAsyncResult done = Form.BeginInvoke((MethodInvoker)(() => { try { Job(); } catch (Exception e) { error = e; } }));
            if (!done.AsyncWaitHandle.WaitOne(600000))
            {
                string open = string.Empty;
                Form.Invoke((MethodInvoker)(() =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        open += dialog.Text + ": " + (text == null ? string.Empty : text.GetValue(dialog)) + Environment.NewLine;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                }));
                throw new TimeoutException(open);
            }
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Waits for the node that the trees, which are built in the background, show for Name,
        /// and selects it.
        /// </summary>
        internal TreeNode Select(JalteRix.LMP.UI.Win.UIControls.ASViewTree Tree, string Name)
        {
            TreeNode[] found = new TreeNode[0];
            for (int i = 0; i < 150 && found.Length == 0; i++, Thread.Sleep(200))
                Run(() => found = Tree.TreeViewNodes.Find(Name, true));
            Run(() => Tree.SelectedNode = found[0]);
            return found[0];
        }

        /// <summary>Runs a MainForm handler, as its button does.</summary>
        internal void Click(string Handler)
        {
            Run(() => typeof(MainForm).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty }));
        }

        /// <summary>
        /// Answers the next dialog of type T that opens, as a user does: fills it and closes it
        /// with Result; T = Form answers the next MessageBox. Called on the program's thread before
        /// the job that opens it.
        /// </summary>
        internal static void Answer<T>(Action<T> Fill, DialogResult Result = DialogResult.OK) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeof(T) != typeof(Form) || f.GetType().Name == "MessageBoxForm"));
                if (dialog == null)
                    return;
                timer.Dispose();
                if (Fill != null)
                    Fill(dialog);
                dialog.DialogResult = Result;
            };
            timer.Start();
        }

        /// <summary>Sets the text of a dialog's control, as typing does.</summary>
        internal static void Type(Form Dialog, string Field, string Text)
        {
            ((Control)Dialog.GetType().GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dialog)).Text = Text;
        }

        public void Dispose()
        {
            _Host.Close();
            _Sql.Dispose();
            for (int i = 0; i < _Settings.Length; i++)
                Environment.SetEnvironmentVariable(_Settings[i], _OldValues[i]);
            Directory.Delete(_Folder, true);
        }
    }

    /// <summary>
    /// The UI test classes share one program: its state is static, so a process holds one.
    /// </summary>
    [CollectionDefinition("UIProgram")]
    public class UIProgramCollection : ICollectionFixture<UIProgram>
    {
    }
}
