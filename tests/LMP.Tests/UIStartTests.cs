using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIControls;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The start's admin decision, the licence import of the File workspace, the Help workspace and
    /// the change-log view, through MainForm's controls, SaveData and RetrieveData, in the program
    /// that UIProgram starts.
    /// </summary>
    [Collection("UIProgram")]
    public class UIStartTests
    {
        private readonly UIProgram _Program;
        private readonly string _Name = "UI" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public UIStartTests(UIProgram Program)
        {
            _Program = Program;
            // As RetrieveData.GetUser does on a complete read.
            _Program.Run(() => StaticFunctions.CurrentUser = StaticFunctions.Access2API.AutoConnectOperations.GetProgramUser(Environment.UserName, CommonFunctions.GetUserDomainFQDNName(), true));
        }

        private T Find<T>(string Name) where T : Control
        {
            return (T)_Program.Form.Controls.Find(Name, true)[0];
        }

        private static object Field(object Owner, string Name)
        {
            return Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        /// <summary>Runs a handler of a control, as its button does.</summary>
        private void Click(object Owner, string Handler)
        {
            _Program.Run(() => Owner.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>Answers the next message box with Result and hands on its text.</summary>
        private static void AnswerMessage(Action<string> Text, DialogResult Result = DialogResult.OK)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                timer.Dispose();
                Text((string)Field(box, "msgbox_text"));
                box.DialogResult = Result;
            };
            timer.Start();
        }

        /// <summary>
        /// Names the admin group as the Settings page does, and decides as Program.Main does at the
        /// start.
        /// </summary>
        private void SetAdminGroup(string Domain, string Group)
        {
            _Program.Run(() =>
            {
                StaticFunctions.SetSettingValue(ProgramSetting.ProgramSettings.AdminDomain, Domain);
                StaticFunctions.SetSettingValue(ProgramSetting.ProgramSettings.AdminGroup, Group);
                StaticFunctions.IsUserAdmin = Program.IsUserAdmin();
                _Program.Form.SetUI4CurrentUser();
            });
        }

        [Fact]
        public void MembersOfTheAdminGroupGetTheAdminWorkspacesOthersTheUserWorkspaces()
        {
            TabControl ribbon = Find<TabControl>("tabRibbon");
            try
            {
                // bob alone is in CORP\Plotter Users
                SetAdminGroup("CORP", "Plotter Users");
                Assert.False(StaticFunctions.IsUserAdmin);
                Assert.Equal(3, ribbon.TabPages.Count);
            }
            finally
            {
                SetAdminGroup(Environment.MachineName, "Administrators");
            }
            Assert.True(StaticFunctions.IsUserAdmin);
            Assert.Equal(6, ribbon.TabPages.Count);
        }

        [Fact]
        public void AFileThatIsNoLicenceIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), _Name + ".txt");
            File.WriteAllText(file, "no licence", System.Text.Encoding.Unicode);
            string message = null;
            bool imported = true;
            _Program.Run(() => { AnswerMessage(t => message = t); imported = SaveData.ImportLicense(file); });
            File.Delete(file);
            Assert.False(imported);
            Assert.Equal(StaticFunctions.Access2API.Resources.CommonStrings.GetString(FunctionResults.NoValidLicense.ToString()), message);
        }

        [Fact]
        public void HelpListsOnePagePerTopicAndTheEulaForAdministrators()
        {
            // The help lies beside JalteRix.LMP.dll, which the test run may have copied elsewhere.
            string local = StaticFunctions.Access2API.ProgramConfig.LocalPath;
            if (local != AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))
            {
                Directory.CreateDirectory(Path.Combine(local, "Help", "EN"));
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.*", SearchOption.AllDirectories).Where(f => f.Contains("Help")))
                    File.Copy(file, Path.Combine(local, file.Substring(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/').Length + 1)), true);
            }
            ASWorkspaceHelp help = Find<ASWorkspaceHelp>("workspaceHelp");
            TreeView tree = (TreeView)Field(help, "trvItems");
            _Program.Run(() =>
            {
                // Program.Main sets the language of the user's settings.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                help.Initialize(Thread.CurrentThread.CurrentUICulture);
            });
            var provider = (JalteRix.LMP.UI.Win.Helper.HelpProvider)Field(help, "_prov");
            Assert.Equal(7, provider.HelpItems.Count);
            Assert.All(provider.HelpItems.Values, item => Assert.True(File.Exists(item.Document)));
            Assert.Equal(new[] { "Workspaces", "EULA" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(6, tree.Nodes[0].Nodes[0].Nodes.Count);

            _Program.Run(() => tree.SelectedNode = tree.Nodes[0].Nodes["Eula"]);
            Assert.NotEqual(string.Empty, ((RichTextBox)Field(help, "rtfBox")).Text);
        }

        /// <summary>
        /// The log view's reader reads the change log once a cycle (LogRefreshInterval seconds, 60
        /// by default, at least 10) and shows it, and skips a cycle while the program is offline.
        /// The test sets the shortest cycle and waits for the reader's reads until one shows the
        /// new entry.
        /// </summary>
        [Fact]
        public void ChangeLogViewShowsANewEntry()
        {
            Assert.True(SaveData.WriteLog(ChangeLogKeys.PrinterDriverInstalled, new[] { _Name, "PC" }));
            ListView logs = Find<ListView>("lvwLogs");
            var shown = new ManualResetEvent(false);
            RunWorkerCompletedEventHandler read = (s, e) =>
            {
                if (logs.Items.Cast<ListViewItem>().Any(item => item.SubItems[3].Text.Contains(_Name)))
                    shown.Set();
            };
            BackgroundWorker reader = null;
            ProgramSetting.ProgramSettings interval = ProgramSetting.ProgramSettings.LogRefreshInterval;
            ProgramSetting old = null;
            _Program.Run(() =>
            {
                if (StaticFunctions.IsSettingAvailable(interval))
                    old = StaticFunctions.CurrentProgramSettings[interval].Copy();
                StaticFunctions.SetSettingValue(interval, 10);
                var data = new RetrieveData();
                data.ReadLogs();
                // Runs after the reader's own handler, which shows what it read.
                reader = (BackgroundWorker)Field(data, "_bgwLogs");
                reader.RunWorkerCompleted += read;
            });
            try
            {
                Assert.True(shown.WaitOne(100000));
            }
            finally
            {
                _Program.Run(() =>
                {
                    reader.RunWorkerCompleted -= read;
                    StaticFunctions.CurrentProgramSettings.Remove(interval);
                    if (old != null)
                        StaticFunctions.CurrentProgramSettings.Add(interval, old);
                });
            }
        }
    }
}
