/*
 * Drives the Auto Connect workspace of the program that UIProgram starts, always on the program's
 * thread through UIProgram.Run. Each test saves what it needs through the API, reads the data
 * again, opens a target tab and selects tree nodes by key: a prefix, "µ" and an identifier, such
 * as "RTµ0" for a root. Every dialog answer is registered in its own Run before the Click that
 * opens the dialog, because Click blocks until the handler and its modal dialog end. The test then
 * saves with SaveData_Click, checks the stored objects through the API and deletes what it made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalteRix.LMP.API;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Forms;
using Xunit;

namespace LMP.Tests
{
    public partial class UIWorkspaceTests
    {
        /// <summary>A public favourite list, saved by an administrator through the API.</summary>
        private FavoriteList SavePublicList()
        {
            APIAccess api = StaticFunctions.Access2API;
            // The list is marked new and owned by the user whose data the program holds.
            var list = new FavoriteList { ItemName = "L" + _Name, ListType = ListTypes.PublicList, ListOwnerID = StaticFunctions.DataAccess.UserInfos.UserID, TypeOfChange = ChangeTypes.IsNew };
            Assert.True(api.FavoriteListOperations.SaveList(list));
            // SaveList only answers with a bool, so the stored list, with its Identifier, is found
            // again by its name; Single fails if no public list or more than one has that name.
            return api.FavoriteListOperations.GetPublicLists().Single(l => l.ItemName == list.ItemName);
        }

        /// <summary>
        /// Reads the program's data again and opens Auto Connect on the target tab Tab (0
        /// departments, 1 computers, 2 program users), with List selected in the list tree.
        /// </summary>
        private void OpenAutoConnect(int Tab, FavoriteList List = null)
        {
            var ribbon = Part<TabControl>(_Program.Form, "tabRibbon");
            var tabs = Part<TabControl>(_Program.Form.AutoConnectWorkspace.TargetCtrl, "tabCtrl");
            _Program.Run(() =>
            {
                // Objects saved straight through the API only reach the trees after this read.
                Assert.True(StaticFunctions.DataAccess.ReadData());
                ribbon.SelectedIndex = 0;
                // The Auto Connect page is picked by its Tag, the Workspaces value as text, and
                // not by its position; the ribbon's page count differs between users, as
                // UIStartTests shows (3 or 6).
                ribbon.SelectedTab = ribbon.TabPages.Cast<TabPage>().Single(t => t.Tag.ToString() == ((int)MainForm.Workspaces.AutoConnect).ToString());
                tabs.SelectedIndex = Tab;
            });
            if (List != null)
                _Program.Select(_Program.Form.AutoConnectListTree, "LOµ" + List.Identifier);
        }

        /// <summary>Goes back to the first target tab and the first workspace, as at the start.</summary>
        private void LeaveAutoConnect()
        {
            _Program.Run(() =>
            {
                Part<TabControl>(_Program.Form.AutoConnectWorkspace.TargetCtrl, "tabCtrl").SelectedIndex = 0;
                Part<TabControl>(_Program.Form, "tabRibbon").SelectedIndex = 0;
            });
        }

        /// <summary>
        /// Answers the next SelectADItem as a user does while it reads the directory in the
        /// background: expands the domain, selects the OU, picks the row named Item and closes
        /// with OK.
        /// </summary>
        private static void AnswerSelectADItem(string OU, string Item)
        {
            // Runs on the program's thread when called inside Run, so it keeps ticking while a
            // modal dialog's loop runs.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                SelectADItem dialog = Application.OpenForms.OfType<SelectADItem>().FirstOrDefault(f => f.Visible);
                TreeView tree = dialog == null ? null : Part<TreeView>(dialog, "trvAD");
                // The dialog reads the directory in the background, so every tick until the dialog
                // is shown and its tree has a domain node just returns.
                if (tree == null || tree.Nodes.Count == 0)
                    return;
                TreeNode ou = tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == OU);
                // While the OU is not among the domain's children, the domain is expanded and the
                // next tick looks again; once found, the OU is selected, and the dialog then lists
                // its items.
                if (ou == null)
                    tree.Nodes[0].Expand();
                else if (tree.SelectedNode != ou)
                    tree.SelectedNode = ou;
                // A row only counts once the OU is the selected node and the row's second column
                // equals Item.
                ListViewItem row = Part<ListView>(dialog, "listView").Items.Cast<ListViewItem>().FirstOrDefault(i => tree.SelectedNode == ou && i.SubItems[1].Text == Item);
                if (row == null)
                    return;
                // Disposed before answering, so no later tick can answer a second dialog.
                timer.Dispose();
                // Clearing first leaves the picked row as the only selection that OK hands back.
                row.ListView.SelectedItems.Clear();
                row.Selected = true;
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        /// <summary>Answers the next question (a MessageBox) with Yes and runs the handler.</summary>
        private void ClickAndConfirm(string Handler)
        {
            // Registering the answer in its own Run only starts the timer, so the following Click,
            // which blocks until its handler ends, gets its message box answered with Yes.
            _Program.Run(() => UIProgram.Answer<Form>(null, DialogResult.Yes));
            _Program.Click(Handler);
        }

        /// <summary>
        /// Removes List from the object of node Kept and deletes the object of node Deleted, as
        /// the user does in Tree, and saves.
        /// </summary>
        private void RemoveListAndDelete(JalteRix.LMP.UI.Win.UIControls.ASViewTree Tree, string Kept, FavoriteList List, string Deleted)
        {
            TreeNode node = _Program.Select(Tree, Kept);
            // The list shows as a child node of the object's node, keyed "LOµ" plus the list's
            // Identifier.
            _Program.Run(() => Tree.SelectedNode = node.Nodes["LOµ" + List.Identifier]);
            _Program.Click("AutoConnectListRemove");
            _Program.Select(Tree, Deleted);
            ClickAndConfirm("AutoConnectItemDelete");
            // The removal and the deletion only reach the service with this save.
            _Program.Click("SaveData_Click");
        }

        /// <summary>
        /// Auto Connect, Departments: one new department gets an AD group picked from the
        /// directory, a public favourite list and a new name, another is made too; after the save
        /// the first loses its group and list and the second is deleted.
        /// </summary>
        [Fact]
        public void DepartmentGetsAndLosesADGroupAndList()
        {
            FavoriteList list = SavePublicList();
            OpenAutoConnect(0, list);
            var tree = _Program.Form.AutoConnectDepartmentsTree;
            // Both departments are added under the root node, each named through the input dialog
            // answered just before AutoConnectItemAdd.
            foreach (string name in new[] { _Name, "X" + _Name })
            {
                _Program.Select(tree, "RTµ0");
                _Program.Run(() => UIProgram.Answer<ASDialogInputText>(d => d.TextName = name));
                _Program.Click("AutoConnectItemAdd");
            }
            // The new departments are found by name in the program's data; Single relies on the
            // names being unique.
            Department department = StaticFunctions.DataAccess.Departments.Values.Single(d => d.ItemName == _Name);
            Department other = StaticFunctions.DataAccess.Departments.Values.Single(d => d.ItemName == "X" + _Name);
            TreeNode node = _Program.Select(tree, "DEµ" + department.Identifier);
            _Program.Run(() =>
            {
                // The group is added with the department's groups node ("GRµ") selected, and the
                // directory's Groups OU must hold PrintUsers.
                tree.SelectedNode = node.Nodes["GRµ"];
                AnswerSelectADItem("Groups", "PrintUsers");
            });
            _Program.Click("DepartmentAddADGroup");
            _Program.Select(tree, "DEµ" + department.Identifier);
            // The list added is the one OpenAutoConnect selected in the list tree; the check below
            // expects it on the department.
            _Program.Click("AutoConnectListAdd");
            _Program.Run(() => UIProgram.Answer<ASDialogInputText>(d => d.TextName = "D" + _Name));
            // Renaming only changes ItemName, so the Identifier found above still finds the
            // department after the save.
            _Program.Click("AutoConnectItemEdit");
            _Program.Click("SaveData_Click");

            APIAccess api = StaticFunctions.Access2API;
            Department saved = api.AutoConnectOperations.GetAllDepartments(true).Single(d => d.Identifier == department.Identifier);
            Assert.Equal("D" + _Name, saved.ItemName);
            Assert.Equal("PrintUsers", Assert.Single(saved.Groups).ItemName);
            Assert.Equal(list.Identifier, Assert.Single(saved.AssignedLists).Identifier);

            node = _Program.Select(tree, "DEµ" + department.Identifier);
            _Program.Run(() =>
            {
                tree.SelectedNode = node.Nodes["GRµ"];
                // The department has one group, so the first row of the common table is that
                // group.
                Part<ListView>(_Program.Form.AutoConnectCommonTable, "lstView").Items[0].Selected = true;
            });
            ClickAndConfirm("DepartmentDeleteADGroup");
            RemoveListAndDelete(tree, "DEµ" + department.Identifier, list, "DEµ" + other.Identifier);

            List<Department> departments = api.AutoConnectOperations.GetAllDepartments(true);
            Assert.DoesNotContain(departments, d => d.Identifier == other.Identifier);
            saved = departments.Single(d => d.Identifier == department.Identifier);
            Assert.Empty(saved.Groups);
            Assert.Empty(saved.AssignedLists);
            // Cleanup through the API, so later tests meet no leftover objects.
            Assert.True(api.AutoConnectOperations.DeleteDepartment(saved));
            Assert.True(api.FavoriteListOperations.DeleteList(list));
            LeaveAutoConnect();
        }

        /// <summary>
        /// Auto Connect, Computers: a computer gets a public favourite list and a new NetBIOS
        /// name; after the save it loses the list, and another computer is deleted.
        /// </summary>
        [Fact]
        public void ComputerGetsAndLosesList()
        {
            FavoriteList list = SavePublicList();
            OpenAutoConnect(1, list);
            var tree = _Program.Form.AutoConnectComputersTree;
            foreach (string name in new[] { "pc" + _Name, "px" + _Name })
            {
                _Program.Select(tree, "RTµ0");
                // Each computer gets a full name and a NetBIOS name, typed into the edit dialog's
                // text boxes.
                _Program.Run(() => UIProgram.Answer<ComputerEdit>(d => { UIProgram.Type(d, "txtName", name + ".corp.example.com"); UIProgram.Type(d, "txtNetbios", name); }));
                _Program.Click("AutoConnectItemAdd");
            }
            // Computers are found by their NetBIOS names, which this test makes unique.
            Computer computer = StaticFunctions.DataAccess.Computers.Values.Single(c => c.NetbiosName == "pc" + _Name);
            Computer other = StaticFunctions.DataAccess.Computers.Values.Single(c => c.NetbiosName == "px" + _Name);
            _Program.Select(tree, "COµ" + computer.Identifier);
            _Program.Click("AutoConnectListAdd");
            // Only the NetBIOS name changes; the check below finds the computer again by its
            // Identifier.
            _Program.Run(() => UIProgram.Answer<ComputerEdit>(d => UIProgram.Type(d, "txtNetbios", "pe" + _Name)));
            _Program.Click("AutoConnectItemEdit");
            _Program.Click("SaveData_Click");

            APIAccess api = StaticFunctions.Access2API;
            Computer saved = api.AutoConnectOperations.GetAllComputers(true).Single(c => c.Identifier == computer.Identifier);
            Assert.Equal("pe" + _Name, saved.NetbiosName);
            Assert.Equal(list.Identifier, Assert.Single(saved.AssignedLists).Identifier);

            RemoveListAndDelete(tree, "COµ" + computer.Identifier, list, "COµ" + other.Identifier);

            List<Computer> computers = api.AutoConnectOperations.GetAllComputers(true);
            Assert.DoesNotContain(computers, c => c.Identifier == other.Identifier);
            saved = computers.Single(c => c.Identifier == computer.Identifier);
            Assert.Empty(saved.AssignedLists);
            Assert.True(api.AutoConnectOperations.DeleteComputer(saved));
            Assert.True(api.FavoriteListOperations.DeleteList(list));
            LeaveAutoConnect();
        }

        /// <summary>
        /// Auto Connect, Program users: with no licence the program refuses to add a program user.
        /// </summary>
        [Fact]
        public void ProgramUserAddIsRefusedWithoutLicence()
        {
            OpenAutoConnect(2);
            string text = null;
            // The count taken before the click shows afterwards that no program user was added.
            int count = StaticFunctions.DataAccess.ProgramUsers.Count;
            // The message box's text is kept so it can be compared with the WinUI resource.
            _Program.Run(() => UIProgram.Answer<Form>(d => text = Part<string>(d, "msgbox_text")));
            _Program.Click("AutoConnectItemAdd");
            Assert.Equal(StaticFunctions.Access2API.Resources.WinUIStrings.GetString("MessageLicensedUserCountIsReached"), text);
            Assert.Equal(count, StaticFunctions.DataAccess.ProgramUsers.Count);
            LeaveAutoConnect();
        }

        /// <summary>
        /// Auto Connect, Program users, behind the licence check: two program users saved by an
        /// administrator through the API. The first is renamed to a user picked from the directory
        /// and gets an access account, a setting and a public favourite list; after the save it
        /// loses the list, and the second is deleted.
        /// </summary>
        [Fact]
        public void ProgramUserGetsAccountSettingAndList()
        {
            APIAccess api = StaticFunctions.Access2API;
            var account = new AccessAccount { ItemName = "A" + _Name, Domain = "CORP", Username = "a" + _Name, TypeOfChange = ChangeTypes.IsNew, Modified = DateTime.Now };
            Assert.True(api.AccessAccountsOperations.SetAccessAccount(account));
            foreach (string name in new[] { "u" + _Name, "x" + _Name })
                Assert.True(api.AutoConnectOperations.SetProgramUser(new ProgramUser { UserName = name, Domain = "corp.example.com", TypeOfChange = ChangeTypes.IsNew }));
            ProgramUser user = api.AutoConnectOperations.GetProgramUser("u" + _Name, "corp.example.com", true);
            ProgramUser other = api.AutoConnectOperations.GetProgramUser("x" + _Name, "corp.example.com", true);
            FavoriteList list = SavePublicList();
            OpenAutoConnect(2, list);
            var tree = _Program.Form.AutoConnectUsersTree;
            _Program.Select(tree, "PUµ" + user.UserID);
            _Program.Run(() =>
            {
                AnswerSelectADItem("Staff", "alice");
                // Two answers are queued: pressing btnSelectUser opens SelectADItem inside the
                // edit dialog's answer, the directory answer picks alice in Staff, and only then
                // does the edit dialog close with OK.
                UIProgram.Answer<ProgramUserEdit>(d => Part<Button>(d, "btnSelectUser").PerformClick());
            });
            _Program.Click("AutoConnectItemEdit");
            // The account is chosen in the combo box by its ItemName, which the test made unique.
            _Program.Run(() => UIProgram.Answer<SelectAccessAccount>(d => Part<ComboBox>(d, "cboAccounts").SelectedItem = Part<ComboBox>(d, "cboAccounts").Items.Cast<AccessAccount>().Single(a => a.ItemName == account.ItemName)));
            _Program.Click("ProgramUserAssignInstallAccount");
            _Program.Run(() => UIProgram.Answer<SetSettings>(d =>
            {
                Control settings = Part<Control>(d, "ctlUserSettings");
                Part<CheckBox>(settings, "chkInstallDriver").Checked = true;
                // The check below expects index 1 to be stored as AutoLogonCategories.Computer.
                Part<ComboBox>(settings, "cboAutoLogonPriority").SelectedIndex = 1;
            }));
            _Program.Click("ProgramUserAssignTheSettings");
            _Program.Click("AutoConnectListAdd");
            _Program.Click("SaveData_Click");

            // The renamed user keeps its UserID, so it is read back by that.
            ProgramUser saved = api.AutoConnectOperations.GetProgramUser(user.UserID);
            Assert.Equal("alice", saved.UserName);
            Assert.Equal(account.ItemName, api.AccessAccountsOperations.GetAccessAccount(saved.InstallAccountID).ItemName);
            Dictionary<ProgramSetting.ProgramSettings, ProgramSetting> userSettings = api.GeneralOperations.GetSettings(user.UserID);
            Assert.True(userSettings[ProgramSetting.ProgramSettings.InstallPrinterDriver].GetBooleanValue());
            Assert.Equal((int)AutoLogonCategories.Computer, userSettings[ProgramSetting.ProgramSettings.AutoLogOnHighestPriority].GetInt32Value());
            Assert.Equal(list.Identifier, Assert.Single(saved.AssignedLists).Identifier);

            RemoveListAndDelete(tree, "PUµ" + user.UserID, list, "PUµ" + other.UserID);

            // The deleted user's UserID no longer finds a program user.
            Assert.Null(api.AutoConnectOperations.GetProgramUser(other.UserID));
            saved = api.AutoConnectOperations.GetProgramUser(user.UserID);
            Assert.Empty(saved.AssignedLists);
            // Cleanup deletes the user's settings before the user, and finds the access account
            // through the user's InstallAccountID.
            Assert.True(api.GeneralOperations.DeleteProgramSettings(saved.UserID));
            Assert.True(api.AutoConnectOperations.DeleteProgramUser(saved));
            Assert.True(api.AccessAccountsOperations.DeleteAccessAccount(api.AccessAccountsOperations.GetAccessAccount(saved.InstallAccountID)));
            Assert.True(api.FavoriteListOperations.DeleteList(list));
            LeaveAutoConnect();
        }

        /// <summary>
        /// Auto Connect: Properties of the selected node open in the property dialog.
        /// </summary>
        [Fact]
        public void DepartmentsRootPropertiesAreShown()
        {
            OpenAutoConnect(0);
            TreeNode root = _Program.Select(_Program.Form.AutoConnectDepartmentsTree, "RTµ0");
            object shown = null;
            // The answer keeps the object that the dialog's property grid shows.
            _Program.Run(() => UIProgram.Answer<PropertyGridForm>(d => shown = Part<PropertyGrid>(d.PropertyGrid, "pgdProps").SelectedObject));
            _Program.Click("AutoConnectProperties_Click");
            // The properties shown for the root carry the node's text as ObjectName.
            Assert.Equal(root.Text, ((JalteRix.LMP.UI.Win.Helper.DisplayBaseObjectProperties)shown).ObjectName);
            LeaveAutoConnect();
        }
    }
}
