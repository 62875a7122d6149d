using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Helper;
using JalteRix.LMP.UI.Win.UIControls;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The File workspace, opened by its ribbon tab: its buttons through MainForm's handlers, and
    /// its pages as a user opens them in the category tree and clicks their buttons.
    /// </summary>
    public partial class UIWorkspaceTests
    {
        /// <summary>A private control or field of Owner, declared in Type.</summary>
        private static T Part<T>(object Owner, string Field, Type Type = null)
        {
            return (T)(Type ?? Owner.GetType()).GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        /// <summary>Runs a page's button handler, as its click does.</summary>
        private void Press(object Page, string Handler)
        {
            _Program.Run(() => Page.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Page, new object[] { Page, EventArgs.Empty }));
        }

        /// <summary>
        /// Opens the File workspace and the page of a category (its node key is its number), from
        /// the Data page, so that the page is shown anew.
        /// </summary>
        private T ShowPage<T>(int Category, string Page)
        {
            TreeView menu = Part<TreeView>(_Program.Form.FileWorkspace, "trvFileMenu");
            _Program.Run(() =>
            {
                Part<TabControl>(_Program.Form, "tabRibbon").SelectedIndex = (int)MainForm.Workspaces.File;
                menu.SelectedNode = menu.Nodes["1"];
                menu.SelectedNode = menu.Nodes[Category.ToString()];
            });
            return Page == null ? default(T) : Part<T>(_Program.Form.FileWorkspace, Page);
        }

        /// <summary>
        /// Answers the next file dialog as a user does: types the file's name and presses Open.
        /// </summary>
        private static void AnswerFileDialog(string File)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (dialog == null)
                    return;
                timer.Dispose();
                object owner = Part<object>(dialog, "owner");
                Part<ComboBox>(owner, "fileNameComboBox", typeof(FileDialog)).Text = File;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
            };
            timer.Start();
        }

        /// <summary>
        /// Settings page: a changed admin setting (support phone) and user setting (install
        /// drivers) are saved by the program's save, stored for all users and for this user, and
        /// shown again when the page opens.
        /// </summary>
        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            APIAccess api = StaticFunctions.Access2API;
            string user = StaticFunctions.CurrentUser.UserID;
            string phone = StaticFunctions.GetSettingStringValue(ProgramSetting.ProgramSettings.SupportPhoneNumber);
            TextBox txtPhone = Part<TextBox>(ShowPage<AdminSettings>(4, "ctlAdminSettings"), "txtSupportPhoneNumber");
            CheckBox chkDriver = Part<CheckBox>(Part<UserSettings>(_Program.Form.FileWorkspace, "ctlUserSettings"), "chkInstallDriver");
            bool driver = false;
            _Program.Run(() =>
            {
                txtPhone.Text = _Name;
                driver = chkDriver.Checked = !chkDriver.Checked;
            });
            _Program.Click("SaveData_Click");

            Assert.Equal(_Name, api.GeneralOperations.GetGlobalProgramSetting(ProgramSetting.ProgramSettings.SupportPhoneNumber).GetStringValue());
            ProgramSetting own = api.GeneralOperations.GetProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver, user);
            Assert.Equal(user, own.OwnerID);
            Assert.Equal(driver, own.GetBooleanValue());
            ShowPage<object>(4, null);
            Assert.Equal(_Name, txtPhone.Text);
            Assert.Equal(driver, chkDriver.Checked);

            var global = new ProgramSetting(ProgramSetting.ProgramSettings.SupportPhoneNumber) { SettingType = ProgramSetting.SettingTypes.GlobalSetting, ValueType = ProgramSetting.SettingValueTypes.IsString };
            global.SetChangedSettingValue(phone ?? string.Empty, Environment.UserName);
            Assert.True(api.GeneralOperations.SetSettings(new List<ProgramSetting> { global }, user));
            Assert.True(api.GeneralOperations.DeleteProgramSettings(user));
            _Program.Run(() => StaticFunctions.DataAccess.ReadProgramSettings());
        }

        /// <summary>
        /// Refresh reads all data again, beginning with the licence check: with no licence it is
        /// refused with the program's message, the licences page opens for an import and the
        /// program goes read-only (the test puts it back online).
        /// </summary>
        [Fact]
        public void RefreshWithoutLicenceOpensLicences()
        {
            string message = null;
            _Program.Run(() => UIProgram.Answer<Form>(d => message = Part<string>(d, "msgbox_text")));
            _Program.Click("RefreshData_Click");
            bool readOnly = StaticFunctions.IsReadOnly;
            StaticFunctions.IsReadOnly = false;
            Assert.Equal(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoLicensesFound"), message);
            Assert.True(readOnly);
            Assert.True(Part<Panel>(_Program.Form.FileWorkspace, "pnlLizensen").Visible);
        }

        /// <summary>
        /// Reset, answered Yes: the hidden toolbar shows again and this user's own settings are
        /// dropped for those of all users.
        /// </summary>
        [Fact]
        public void ResetShowsToolbarAndDropsUserSettings()
        {
            APIAccess api = StaticFunctions.Access2API;
            string user = StaticFunctions.CurrentUser.UserID;
            var own = new ProgramSetting(ProgramSetting.ProgramSettings.InstallPrinterDriver) { SettingType = ProgramSetting.SettingTypes.UserSetting, ValueType = ProgramSetting.SettingValueTypes.IsBoolean, OwnerID = user };
            own.SetChangedSettingValue(false, Environment.UserName);
            Assert.True(api.GeneralOperations.SetSettings(new List<ProgramSetting> { own }, user));
            Assert.Contains(api.GeneralOperations.GetSettings(user).Values, s => s.OwnerID == user);
            _Program.Run(() =>
            {
                _Program.Form.MiniToolbarVisible = false;
                UIProgram.Answer<Form>(null, DialogResult.Yes);
            });
            _Program.Click("ResetView");
            Assert.True(_Program.Form.MiniToolbarVisible);
            Assert.DoesNotContain(api.GeneralOperations.GetSettings(user).Values, s => s.OwnerID == user);
        }

        /// <summary>
        /// Close: the main form is asked to close, and the program's closing handler (as Program.Main
        /// registers it) writes the user's window settings to the profile; the test keeps the form open.
        /// </summary>
        [Fact]
        public void CloseWritesProfile()
        {
            string profile = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "JalteRix", StaticFunctions.ProductName + "2013.xml");
            var program = (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), typeof(MainForm).Assembly.GetType("JalteRix.LMP.UI.Win.Program").GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Static));
            FormClosingEventHandler keep = (s, e) => e.Cancel = true;
            _Program.Run(() => { _Program.Form.FormClosing += program; _Program.Form.FormClosing += keep; });
            _Program.Click("CloseProgram");
            _Program.Run(() => { _Program.Form.FormClosing -= program; _Program.Form.FormClosing -= keep; });
            Assert.Contains("<ShowToolbar>True</ShowToolbar>", File.ReadAllText(profile));
            File.Delete(profile);
        }

        /// <summary>
        /// Connections and Info pages: the service endpoint of the program's config, and the
        /// current user and version. The Support page stays for an administrator when its setting
        /// is off as the layout is set, as at the start.
        /// </summary>
        [Fact]
        public void ConnectionsInfoAndSupportPagesShowTheirValues()
        {
            ASConnections connections = ShowPage<ASConnections>(3, "asConnections1");
            Assert.Equal("http://127.0.0.1:8734/LMPService", Part<TextBox>(connections, "txtServiceAddress").Text);
            Assert.Equal("67108864", Part<TextBox>(connections, "txtBuffersize").Text);
            Assert.True(connections.Visible);

            ASInfo info = ShowPage<ASInfo>(10, "asProgramInfo");
            Assert.Equal(StaticFunctions.CurrentUser.UserName, Part<TextBox>(info, "txtUserName").Text);
            Assert.Equal(StaticFunctions.GetVersionString(), Part<TextBox>(info, "txtVersion").Text);
            Assert.True(info.Visible);

            _Program.Run(() =>
            {
                StaticFunctions.SetSettingValue(ProgramSetting.ProgramSettings.SupportCategorieVisible, false);
                _Program.Form.InitUILayout(System.Threading.Thread.CurrentThread.CurrentUICulture);
            });
            Panel support = ShowPage<Panel>(6, "pnlSupport");
            _Program.Run(() => StaticFunctions.SetSettingValue(ProgramSetting.ProgramSettings.SupportCategorieVisible, true));
            Assert.True(support.Visible);
        }

        /// <summary>
        /// Licences page: a text file that is no licence is refused with the program's message.
        /// </summary>
        [Fact]
        public void LicenceImportRefusesOtherFile()
        {
            string file = Path.Combine(Path.GetTempPath(), _Name + ".txt");
            File.WriteAllText(file, "no licence", Encoding.Unicode);
            Licenses page = ShowPage<Licenses>(7, "licCtrl");
            string message = null;
            _Program.Run(() =>
            {
                AnswerFileDialog(file);
                UIProgram.Answer<Form>(d => message = Part<string>(d, "msgbox_text"));
            });
            Press(page, "btnImport_Click");
            File.Delete(file);
            Assert.Equal(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidLicense"), message);
        }

        /// <summary>
        /// Access accounts page: an account made on the page and saved is edited, keeping its
        /// password, and saved, then removed and saved on the question that leaving for the Info
        /// page asks.
        /// </summary>
        [Fact]
        public void AccessAccountIsEditedAndRemoved()
        {
            AccessAccounts page = ShowPage<AccessAccounts>(8, "accessAccounts1");
            ListView list = Part<ListView>(page, "listView");
            Action select = () => _Program.Run(() => list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == _Name).Selected = true);
            Press(page, "btnNew_Click");
            _Program.Run(() =>
            {
                Part<TextBox>(page, "txtDisplay").Text = _Name;
                Part<TextBox>(page, "txtDomain").Text = "CORP";
                Part<TextBox>(page, "txtName").Text = "u" + _Name;
                Part<TextBox>(page, "txtPwd").Text = "secret";
            });
            Press(page, "btnOK_Click");
            Press(page, "btnSave_Click");
            string password = RetrieveData.GetAccessAccounts().Single(a => a.ItemName == _Name).Pwd;

            select();
            Press(page, "btnEdit_Click");
            _Program.Run(() => Part<TextBox>(page, "txtName").Text = "v" + _Name);
            Press(page, "btnOK_Click");
            Press(page, "btnSave_Click");
            AccessAccount edited = RetrieveData.GetAccessAccounts().Single(a => a.ItemName == _Name);
            Assert.Equal("v" + _Name, edited.Username);
            Assert.Equal(password, edited.Pwd);

            select();
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            Press(page, "btnRemove_Click");
            TreeView menu = Part<TreeView>(_Program.Form.FileWorkspace, "trvFileMenu");
            _Program.Run(() =>
            {
                UIProgram.Answer<Form>(null, DialogResult.Yes);
                menu.SelectedNode = menu.Nodes["10"];
            });
            Assert.DoesNotContain(RetrieveData.GetAccessAccounts(), a => a.ItemName == _Name);
            ShowPage<object>(1, null);
        }
    }
}
