/*
 * A dialog for creating or editing a Computer record. Initialize must run before the dialog is
 * shown: it sets the localized texts and, when given a machine, fills the boxes from it. Each text
 * change re-checks whether OK may be enabled. Leaving the FQDN box resolves the name and fills the
 * Netbios and address boxes. Closing with OK checks the FQDN and the two addresses. GetComputer
 * then copies the box values back into the held Computer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Net;
using JalteRix.LMP.Common;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.UI.Win.Forms
{
    partial class ComputerEdit : Form
    {
        /// <summary>
        /// Each read writes the current box texts into _machine and returns that same instance, so
        /// a Computer passed to Initialize is changed in place. ItemName and NetbiosName both come
        /// from the Netbios box.
        /// </summary>
        internal Computer GetComputer
        {
            get
            {
                _machine.ItemName = txtNetbios.Text;
                _machine.FQDN = txtName.Text;
                _machine.Description = txtDescription.Text;
                _machine.NetbiosName = txtNetbios.Text;
                _machine.IPv4Object = CommonFunctions.GetIPv4Address(txtIPv4.Text);
                _machine.IPv6Object = CommonFunctions.GetIPv6Address(txtIPv6.Text);
                // Only UnChanged is raised to IsChanged: a loaded record marked UnChanged becomes
                // IsChanged, while one created through Initialize keeps IsNew.
                if (_machine.TypeOfChange == ChangeTypes.UnChanged) _machine.TypeOfChange = ChangeTypes.IsChanged;
                return _machine;
            }
        }

        /// <summary>
        /// Replaced by the caller's object when Initialize gets a non-null machine; otherwise this
        /// fresh instance is returned.
        /// </summary>
        private Computer _machine = new Computer();
        /// <summary>
        /// Set only by Initialize; the closing checks and the selection dialog read it for titles
        /// and lookups.
        /// </summary>
        private ResourceManager _res;

        public ComputerEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the Netbios name is required to enable OK; the FQDN and both addresses may stay
        /// blank and are checked only when closing.
        /// </summary>
        private void IsValid()
        {
            btnOK.Enabled = !string.IsNullOrWhiteSpace(txtNetbios.Text);
        }

        internal void Initialize(ResourceManager UIResources)
        {
            _res = UIResources;
            Text = UIResources.GetString("Computer");
            lblDescription.Text = UIResources.GetString("DescriptionLabel");
            lblFQDN.Text = UIResources.GetString("FQDNLabel");
            lblNetbios.Text = UIResources.GetString("NetbiosLabel");
            lblIPv4.Text = UIResources.GetString("IPv4Label");
            lblIPv6.Text = UIResources.GetString("IPv6Label");
            btnOK.Text = UIResources.GetString("OKButton");
            btnCancel.Text = UIResources.GetString("CancelButton");
            // Marks the fresh default object as new. The overload below may then swap in a
            // caller's object, which keeps its own change state.
            _machine.TypeOfChange = ChangeTypes.IsNew;
        }

        internal void Initialize(Computer Machine, ResourceManager UIResources)
        {
            try
            {
                // Runs first so the texts are set even when Machine is null. Any exception is
                // logged and not rethrown, so the dialog can open partly filled.
                Initialize(UIResources); 
                if (Machine != null)
                {
                    _machine = Machine;
                    txtName.Text = Machine.FQDN;
                    txtDescription.Text = Machine.Description;
                    // Setting Text raises TextChanged, so IsValid runs and OK is enabled if a
                    // Netbios name is present.
                    txtNetbios.Text = Machine.NetbiosName;
                    if (Machine.IPv4Object != null) txtIPv4.Text = Machine.IPv4Object.ToString();
                    if (Machine.IPv6Object != null) txtIPv6.Text = Machine.IPv6Object.ToString();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        internal void SelectFQDN()
        {
            txtName.SelectAll();
        }

        internal void SelectNetbios()
        {
            txtNetbios.SelectAll();
        }

        private void Textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void Textbox_TextChanged(object sender, EventArgs e)
        {
            IsValid();
        }

        private void ComputerEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancel closes without checks. With OK, blank fields pass. The first invalid
                // field shows an error, gets focus and keeps the dialog open through e.Cancel.
                if (DialogResult == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(txtName.Text) && !CommonFunctions.IsFQDNValid(txtName.Text))
                    {
                        MessageBox.Show(string.Format(StaticFunctions.Access2API.Resources.CommonStrings.GetString("NoValidFQDN"), txtName.Text), _res.GetString("MessageboxError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtName.Focus();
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
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        private void txtName_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The lookups below may take time; the finally block restores the cursor even when
                // they throw.
                Cursor = Cursors.WaitCursor;
                if (!string.IsNullOrWhiteSpace(txtName.Text))
                {
                    if (!CommonFunctions.IsFQDNValid(txtName.Text)) // Nur Hostname angegeben - DNS-Abfrage versuchen
                    {
                        // If resolution yields nothing, the typed text is kept unchanged.
                        string strFQDN = CommonFunctions.GetComputerFQDNName(txtName.Text);
                        if (!string.IsNullOrWhiteSpace(strFQDN)) txtName.Text = strFQDN;
                    }
                    // A Netbios name the user already typed is never overwritten. The address
                    // boxes, by contrast, are replaced whenever a lookup returns an address.
                    if (string.IsNullOrWhiteSpace(txtNetbios.Text)) // Noch keiner angegeben - NETBIOS-Namen extrahieren
                        txtNetbios.Text = CommonFunctions.GetComputerNetbiosName(txtName.Text);
                    IPAddress ip = CommonFunctions.GetComputerIPv4Address(txtName.Text);
                    if (ip != null) txtIPv4.Text = ip.ToString();
                    ip = CommonFunctions.GetComputerIPv6Address(txtName.Text);
                    if (ip != null) txtIPv6.Text = ip.ToString();
                }
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnSelectUser_Click(object sender, EventArgs e)
        {
            // Opens the directory picker in computer mode. On OK the picked item's ItemName goes
            // into the FQDN box and its NetbiosName into the Netbios box, and focus moves to the
            // description.
            using (SelectADItem SelectForm = new SelectADItem(SelectADItem.SelectType.Computer, _res))
            {
                if (SelectForm.ShowDialog() == DialogResult.OK)
                {
                    Computer mchn = SelectForm.GetSelectedComputer();
                    txtName.Text = mchn.ItemName;
                    txtNetbios.Text = mchn.NetbiosName;
                    txtDescription.Focus();
                }
            }
        }
    }
}
