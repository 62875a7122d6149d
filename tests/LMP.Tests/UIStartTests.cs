using System;
using System.Collections.Generic;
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
    /// The start's admin decision, the jobs of the File and Help workspaces and the change-log view,
    /// through MainForm's controls, SaveData and RetrieveData, in the program that UIProgram starts.
    /// </summary>
    public class UIStartTests : IClassFixture<UIProgram>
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
        public void PrintserversAreExportedAndImported()
        {
            var server = new Printserver { ItemName = _Name, FQDN = _Name + ".corp.example.com", TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            string folder = Path.Combine(Path.GetTempPath(), _Name);
            Directory.CreateDirectory(folder);
            Printserver imported = null;
            _Program.Run(() =>
            {
                Assert.True(StaticFunctions.Access2API.PrintserverOperations.SetPrintserver(server));
                new RetrieveData().Export(folder, false, false, true);
                Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(server));
                new RetrieveData().Import(Path.Combine(folder, "Printserver.xml"), false, false, true, false);
                imported = StaticFunctions.Access2API.PrintserverOperations.GetPrintserverByName(_Name);
            });
            Directory.Delete(folder, true);
            Assert.Equal(server.FQDN, imported.FQDN);
            _Program.Run(() => Assert.True(StaticFunctions.Access2API.PrintserverOperations.DeletePrintserverRecursive(imported)));
        }

        [Fact]
        public void AccessAccountIsCreatedEditedAndRemoved()
        {
            AccessAccounts accounts = Find<AccessAccounts>("accessAccounts1");
            Click(accounts, "btnNew_Click");
            _Program.Run(() =>
            {
                ((TextBox)Field(accounts, "txtDisplay")).Text = _Name;
                ((TextBox)Field(accounts, "txtDomain")).Text = "CORP";
                ((TextBox)Field(accounts, "txtName")).Text = "printservice";
                ((TextBox)Field(accounts, "txtPwd")).Text = "secret";
            });
            Click(accounts, "btnOK_Click");
            Click(accounts, "btnSave_Click");
            AccessAccount saved = RetrieveData.GetAccessAccounts().Single(a => a.ItemName == _Name);
            Assert.Equal(@"CORP\printservice", saved.Domain + @"\" + saved.Username);

            ListView list = (ListView)Field(accounts, "listView");
            _Program.Run(() => list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == saved.Identifier).Selected = true);
            Click(accounts, "btnEdit_Click");
            _Program.Run(() => ((TextBox)Field(accounts, "txtName")).Text = "alice");
            Click(accounts, "btnOK_Click");
            Click(accounts, "btnSave_Click");
            Assert.Equal("alice", RetrieveData.GetAccessAccounts().Single(a => a.ItemName == _Name).Username);

            _Program.Run(() => list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == saved.Identifier).Selected = true);
            _Program.Run(() => AnswerMessage(t => { }, DialogResult.Yes));
            Click(accounts, "btnRemove_Click");
            Click(accounts, "btnSave_Click");
            Assert.DoesNotContain(RetrieveData.GetAccessAccounts(), a => a.ItemName == _Name);
        }

        [Fact]
        public void HelpListsOnePagePerTopicAndTheEulaForAdministrators()
        {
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
            Assert.True(((RichTextBox)Field(help, "rtfBox")).Visible);
        }

        [Fact]
        public void ChangeLogViewShowsANewEntry()
        {
            Assert.True(SaveData.WriteLog(ChangeLogKeys.PrinterDriverInstalled, new[] { _Name, "PC" }));
            ListView logs = Find<ListView>("lvwLogs");
            _Program.Run(() => new RetrieveData().ReadLogs());
            // The view reads the log a minute after ReadLogs starts (the default LogRefreshInterval).
            bool shown = false;
            for (int i = 0; i < 500 && !shown; i++, Thread.Sleep(200))
                _Program.Run(() => shown = logs.Items.Cast<ListViewItem>().Any(item => item.SubItems[3].Text.Contains(_Name)));
            Assert.True(shown);
        }
    }
}
