using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Helper;
using System.Resources;

namespace JalteRix.LMP.UI.Win.Forms
{
    internal partial class PrintserverEdit : Form
    {
        /// <summary>
        /// Set only by Initialize. FillAcccounts and the closing checks read labels from it, so
        /// Initialize must run before AccessAccounts is assigned.
        /// </summary>
        private ResourceManager _res;
        private List<AccessAccount> _accounts = new List<AccessAccount>();

        /// <summary>
        /// Assigning rebuilds the account list. Before Initialize, _res is null, so the rebuild
        /// throws; the exception is logged and the list is left empty.
        /// </summary>
        internal List<AccessAccount> AccessAccounts
        {
            set
            {
                _accounts = value;
                FillAcccounts();
            }
        }

        private Printserver _Server = new Printserver();

        /// <summary>
        /// Every read copies the current control values into the same Printserver instance and
        /// returns it. It does not make a new copy.
        /// </summary>
        internal Printserver GetServer
        {
            get
            {
                _Server.ItemName = txtName.Text;
                _Server.Description = txtDescription.Text;
                // Index 0 is the print server entry and index 1 is the folder, following the order
                // set in Initialize.
                _Server.IsFolder = cboType.SelectedIndex > 0;

                // Standard folder or other items?
                if (_Server.IsFolder)
                {
                    _Server.FQDN = string.Empty;
                    _Server.NetbiosName = string.Empty;
                    _Server.IPv4Object = null;
                    _Server.IPv6Object = null;
                    _Server.IPv4String = string.Empty;
                    _Server.IPv6String = string.Empty;
                    _Server.ConnectWith = ConnectType.None;
                    _Server.UseFQDN4ShareName = false;
                }
                else
                {
                    // The first entry is the default one with an empty Identifier. Choosing it
                    // stores no account rather than that placeholder object.
                    if (string.IsNullOrWhiteSpace(((AccessAccount)cboAccount.SelectedItem).Identifier))
                    {
                        _Server.AssignedAccount = null;
                    }
                    else
                    {
                        _Server.AssignedAccount = (AccessAccount)cboAccount.SelectedItem;
                    }
                    _Server.ConnectWith = ((KeyValuePair<ConnectType, string>)cboConnectWith.SelectedItem).Key;
                    _Server.FQDN = txtFQDN.Text;
                    _Server.NetbiosName = txtNetbios.Text;
                    _Server.IPv4Object = CommonFunctions.GetIPv4Address(txtIPv4.Text);
                    _Server.IPv6Object = CommonFunctions.GetIPv6Address(txtIPv6.Text);
                    _Server.IPv4String = txtIPv4.Text;
                    _Server.IPv6String = txtIPv6.Text;
                    _Server.UseFQDN4ShareName = chkUseFQDN.Checked;
                }
                // An Add stays Add, and a NoChange becomes Change once the dialog hands the entry
                // back.
                if (_Server.TypeOfChange == ChangeTypes.UnChanged) _Server.TypeOfChange = ChangeTypes.IsChanged;

                return _Server;
            }
        }

        public PrintserverEdit()
        {
            InitializeComponent();
        }

        private void IsValid()
        {
            // OK needs a name. For a server entry it also needs a value in the field that matches
            // the chosen connection type. A folder needs only the name.
            bool isvalide = !string.IsNullOrWhiteSpace(txtName.Text);
            // An index of -1, with nothing selected, is treated like a server entry, the same as
            // index 0.
            if (cboType.SelectedIndex <= 0)
            {
                if (isvalide)
                {
                    // This guards the cast below. It matters while Initialize runs, when the type
                    // change calls IsValid before the connection list is filled.
                    isvalide = cboConnectWith.SelectedIndex >= 0;
                    if (isvalide)
                    {
                    var connecttype = (KeyValuePair<ConnectType, string>)cboConnectWith.SelectedItem;
                        switch (connecttype.Key)
                        {
                            case ConnectType.FQDN: isvalide = (!string.IsNullOrWhiteSpace(txtFQDN.Text));
                                break;
                            case  ConnectType.IPv4: isvalide = CommonFunctions.IsIPv4AddressValid(txtIPv4.Text);
                                break;
                            case ConnectType.IPv6: isvalide = CommonFunctions.IsIPv6AddressValid(txtIPv6.Text);
                                break;
                            // NetBIOS and any other connection type both require the NetBIOS name.
                            default:
                                isvalide = !string.IsNullOrWhiteSpace(txtNetbios.Text);
                                break;
                        }
                    }
                }
            }
            btnOK.Enabled = isvalide;
        }

        private void FillAcccounts()
        {
            try
            {
                // The default entry always sits at index 0. Code elsewhere depends on that
                // position and on its empty Identifier.
                cboAccount.Items.Clear(); // leeren
                var def = new AccessAccount();
                def.Identifier = "";
                def.ItemName = _res.GetString("ServiceAccount");
                cboAccount.Items.Add(def); // Default Eintrag
                cboAccount.ValueMember = "Identifier";
                cboAccount.DisplayMember = "ItemName";
                cboAccount.SelectedIndex = 0;

                var lst = RetrieveData.GetAccessAccounts();
                if (lst != null)
                {
                    foreach (var a in lst)
                    {
                        cboAccount.Items.Add(a);
                    }
                }
            }
            catch (Exception Ex)
            {
                StaticFunctions.LogError(Ex);
            }
        }

        internal void Initialize(ResourceManager UIResources)
        {
            _res = UIResources;
            // to ensure language is correct!
            Text = UIResources.GetString("Printserver");
            lblName.Text = UIResources.GetString("NameLabel"); 
            lblDescription.Text = UIResources.GetString("DescriptionLabel");
            lblType.Text = UIResources.GetString("TypeLabel");
            lblAccount.Text = UIResources.GetString("AccessAccountLabel");
            lblAccessType.Text = UIResources.GetString("ConnectWithLabel");
            lblFQDN.Text = UIResources.GetString("FQDNLabel");
            lblNetbios.Text = UIResources.GetString("NetbiosLabel");
            lblIPv4.Text = UIResources.GetString("IPv4Label");
            lblIPv6.Text = UIResources.GetString("IPv6Label");
            btnOK.Text = UIResources.GetString("OKButton"); 
            btnCancel.Text=UIResources.GetString("CancelButton"); 
            chkUseFQDN.Text = UIResources.GetString("OptionBuildShareName");

            cboType.Items.Clear();
            cboType.Items.Add(new KeyValuePair<string, bool>(UIResources.GetString(ItemTypes.Printserver.ToString()), false));
            cboType.Items.Add(new KeyValuePair<string, bool>(UIResources.GetString("Folder"), true));
            cboType.ValueMember = "Value";
            cboType.DisplayMember = "Key";
            // This raises cboType_SelectedIndexChanged, which enables the server fields and runs
            // IsValid.
            cboType.SelectedIndex = 0;

            FillAcccounts();

            cboConnectWith.Items.Clear();
            cboConnectWith.Items.Add(new KeyValuePair<ConnectType, string>(ConnectType.Netbios, UIResources.GetString("NetbiosName")));
            cboConnectWith.Items.Add(new KeyValuePair<ConnectType, string>(ConnectType.FQDN, UIResources.GetString("FQDN")));
            cboConnectWith.Items.Add(new KeyValuePair<ConnectType, string>(ConnectType.IPv4, UIResources.GetString("IPv4")));
            cboConnectWith.ValueMember = "Key";
            cboConnectWith.DisplayMember = "Value";
            cboConnectWith.SelectedIndex = 0;

            // This marks a new entry. The overload that edits an entry replaces _Server
            // afterwards, so the passed server keeps its own TypeOfChange.
            _Server.TypeOfChange = ChangeTypes.IsNew;
        }

        internal void Initialize(Printserver Server, ResourceManager UIResources)
        {
            try
            {
                // This must come first. It clears and refills the lists that the values below are
                // then matched against.
                Initialize(UIResources);
                if (Server != null)
                {
                    _Server = Server;
                    txtName.Text = Server.ItemName;
                    txtDescription.Text = Server.Description;
                    txtFQDN.Text = Server.FQDN;
                    txtNetbios.Text = Server.NetbiosName;
                    txtIPv4.Text = Server.IPv4String;
                    txtIPv6.Text = Server.IPv6String;
                    chkUseFQDN.Checked = Server.UseFQDN4ShareName;
                    if (Server.IsFolder) { cboType.SelectedIndex = 1; } // Folder

                    object item = cboConnectWith.Items.Cast<KeyValuePair<ConnectType, string>>()
                                             .FirstOrDefault(con => con.Key == Server.ConnectWith);
                    if (item != null) { cboConnectWith.SelectedItem = item; }

                    // prüfen ob die Rückgabe NULL ist
                    if (Server.AssignedAccount != null && !string.IsNullOrWhiteSpace(Server.AssignedAccount.Identifier) && Server.AssignedAccount.Identifier != "0")
                    {
                        var acc = cboAccount.Items.Cast<AccessAccount>()
                            .FirstOrDefault(lam => lam.Identifier == Server.AssignedAccount.Identifier);
                        if (acc != null) { cboAccount.SelectedItem = acc; };
                    }
                    else
                    {
                        cboAccount.SelectedIndex = 0;
                    }
                    // The type cannot be switched while editing, so an entry never turns between
                    // folder and server.
                    cboType.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                StaticFunctions.LogError(Ex);
            }
        }

        internal void SelectName()
        {
            txtName.SelectAll();
        }

        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void Textbox_TextChanged(object sender, EventArgs e)
        {
            IsValid();
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var visible = false;
                // ist es ein Ordner?
                if (cboType.SelectedIndex <= 0)
                {
                    visible = true;
                }

                cboAccount.Enabled = visible;
                txtFQDN.Enabled = visible;
                txtNetbios.Enabled = visible;
                txtIPv4.Enabled = visible;
                txtIPv6.Enabled = visible;
                cboConnectWith.Enabled = visible;
                chkUseFQDN.Enabled = visible;
                IsValid();
            }
            catch (Exception Ex)
            {
                StaticFunctions.LogError(Ex);
            }
        }

        private void PrintserverEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The checks run only when closing with OK. Each failure shows a message, puts the
                // focus on the field and cancels the close, so only the first problem is reported.
                if (DialogResult == DialogResult.OK)
                {
                    // A blank NetBIOS name is filled from the name before the checks. The filled
                    // value stays in the box even when a later check cancels the close.
                    if (string.IsNullOrWhiteSpace(txtNetbios.Text)) { txtNetbios.Text = txtName.Text; }
                    // The FQDN is checked only for server entries. The IP checks below apply to
                    // either type whenever the field has text.
                    if (!string.IsNullOrWhiteSpace(txtFQDN.Text) && cboType.SelectedIndex == 0 && !CommonFunctions.IsFQDNValid(txtFQDN.Text))
                    {
                        MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidFQDN"), txtFQDN.Text), _res.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtFQDN.Focus();
                        e.Cancel = true;
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(txtIPv4.Text) && !CommonFunctions.IsIPv4AddressValid(txtIPv4.Text))
                    {
                        MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidIPv4Address"), txtIPv4.Text), _res.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtIPv4.Focus();
                        e.Cancel = true;
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(txtIPv6.Text) && !CommonFunctions.IsIPv6AddressValid(txtIPv6.Text))
                    {
                        MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidIPv6Address"), txtIPv6.Text), _res.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtIPv6.Focus();
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                StaticFunctions.LogError(Ex);
            }
        }

        private void cboConnectWith_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsValid();
        }

    }
}
