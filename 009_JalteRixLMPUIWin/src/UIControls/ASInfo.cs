/*
 * Shows the current user's name and domain, the machine name and a version string in four
 * read-only text boxes, with label captions read from the ResourceManager given through
 * UIResources. Initialize disables the boxes and fills them, and setting IsActive to true fills
 * them again, so the values are re-read each time the control is activated. UIResources must be
 * set before InitUILayout runs, because that method reads the resource manager without a null
 * check. Errors while reading the values are logged rather than thrown.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using JalteRix.LMP.Common;


namespace JalteRix.LMP.UI.Win.UIControls
{
    public partial class ASInfo : System.Windows.Forms.UserControl, JalteRix.LMP.Interfaces.IWinUIControl
    {
        #region Variable(s) Declaration(s)
        /// <summary>
        /// Source of the label captions; it stays null until UIResources is assigned.
        /// </summary>
        private System.Resources.ResourceManager _res;
        private bool _active = false;
        #endregion

        #region Constructor

        public ASInfo()
        {
            InitializeComponent();
        }

        #endregion

        #region Main

        /// <summary>
        /// Reads each value fresh on every call; if one read throws, the boxes filled before it
        /// keep their new text and the rest keep their old text.
        /// </summary>
        private void ShowInfos()
        {
            try
            {
                txtUserName.Text = StaticFunctions.CurrentUser.UserName;
                txtUserDomain.Text = StaticFunctions.CurrentUser.Domain;
                // A null, empty or whitespace-only name such as "  " falls back to the local FQDN;
                // any other value is shown as it is.
                if (string.IsNullOrWhiteSpace(StaticFunctions.Computername))
                    txtMachineName.Text = CommonFunctions.GetLocalFQDNName();
                else
                    txtMachineName.Text = StaticFunctions.Computername;
                txtVersion.Text = StaticFunctions.GetVersionString();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }


        #endregion


        #region Interface Declaration


        /// <summary>
        /// Write-only. Setting true refills the boxes, while setting false only stores the flag and
        /// leaves the shown values as they are.
        /// </summary>
        internal bool IsActive
        {
            set
            {
                _active = value;
                if (_active)
                    ShowInfos();
            }
        }


        #endregion


        #region Interface Implementation

        public System.Resources.ResourceManager UIResources
        {
            get
            {
                return _res;
            }
            set
            {
                _res = value;
            }
        }

        public void Initialize()
        {
            try
            {
                this.txtUserDomain.Enabled = false;
                this.txtUserName.Enabled = false;
                this.txtMachineName.Enabled = false;
                this.txtVersion.Enabled = false;
                ShowInfos();
            }
            catch (Exception ex)
            {
                StaticFunctions.LogError(ex);
            }
        }

        /// <summary>
        /// Values are filled before the captions are set, and a failure in Initialize is logged so
        /// that InitUILayout still runs.
        /// </summary>
        public void Initialize(CultureInfo currentCulture)
        {
            this.Initialize();
            this.InitUILayout(currentCulture);
        }

        /// <summary>
        /// Has no catch, so a missing resource manager throws to the caller.
        /// </summary>
        public void InitUILayout(CultureInfo currentCulture)
        {
            this.lblUserDomain.Text = _res.GetString("DomainLabel");
            this.lblUsername.Text = _res.GetString("UsernameLabel");
            this.lblMachinename.Text = _res.GetString("MachineNameLabel");
            this.lblVersion.Text = _res.GetString("VersionLabel");
        }

        public void SetOnlineState(bool IsOnline)
        {
            
        }

        #endregion
    }
}
