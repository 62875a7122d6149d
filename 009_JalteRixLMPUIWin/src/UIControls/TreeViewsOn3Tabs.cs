/*
 * Hosts three ASViewTree controls, one on each of three bottom-aligned tabs, and lets the caller
 * choose each tab's caption resource key and icon. The caller sets the TabNResKey and TabNImageKey
 * values and UIResources, then calls InitUILayout, which rebuilds the tab image list, sets the
 * captions and passes the culture down to every tree. Initialize and SetOnlineState are forwarded
 * to all three trees. Switching tabs moves focus to that tab's tree and raises SelectedTabChanged,
 * and entering the tab control records a timestamp in LastFocusTimeStamp.
 */
using System;
using System.Windows.Forms;

using System.Globalization;
using System.Resources;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win;
using JalteRix.LMP.UI.Win.Helper;


namespace JalteRix.LMP.UI.Win.UIControls
{
    internal partial class TreeViewsOn3Tabs : System.Windows.Forms.UserControl, JalteRix.LMP.Interfaces.IWinUIControl
    {
        #region Variable(n) Declaration(s)

        internal EventHandler SelectedTabChanged;
        private long _stamp;
        /// <summary>
        /// Resource keys for the tab captions; each must be set before InitUILayout, because
        /// ResourceManager.GetString throws on a null key.
        /// </summary>
        private string _KeyT1;
        private string _KeyT2;
        private string _KeyT3;
        /// <summary>
        /// Icons for the three tabs, read only by InitUILayout, so changing one takes effect on the
        /// next InitUILayout call.
        /// </summary>
        private LMPImages _imgT1;
        private LMPImages _imgT2;
        private LMPImages _imgT3;
        private System.Resources.ResourceManager _res;
        #endregion


        #region Constructor

        public TreeViewsOn3Tabs()
        {
            InitializeComponent();
        }

        #endregion


        #region Interface Declaration

        /// <summary> 
        /// Fetches the LastFocusTimeStamp  
        /// </summary>
        internal long LastFocusTimeStamp
        {
            get
            {
                return _stamp;
            }
        }
        internal string Tab1ResKey
        {
            set
            {
                _KeyT1 = value;
            }
        }

        internal string Tab2ResKey
        {
            set
            {
                _KeyT2 = value;
            }
        }

        internal string Tab3ResKey
        {
            set
            {
                _KeyT3 = value;
            }
        }


        /// <summary>
        /// LMPImages.None means the tab shows no icon.
        /// </summary>
        internal LMPImages Tab1ImageKey
        {
            set
            {
                _imgT1 = value;
            }
        }


        internal LMPImages Tab2ImageKey
        {
            set
            {
                _imgT2 = value;
            }
        }


        internal LMPImages Tab3ImageKey
        {
            set
            {
                _imgT3 = value;
            }
        }


        internal ASViewTree TargetTreeviewOne
        {
            get
            {
                return trvOne;
            }
        }

        internal ASViewTree TargetTreeviewTwo
        {
            get
            {
                return trvTwo;
            }
        }

        internal ASViewTree TargetTreeviewThree
        {
            get
            {
                return trvThree;
            }
        }


        /// <summary>
        /// Compares the selected page with tabOne; the other two properties work the same way for
        /// their own pages.
        /// </summary>
        internal bool IsTabOneSelected
        {
            get
            {
                if (tabCtrl.SelectedTab.Equals(tabOne))
                    return true;
                else
                    return false;
            }
        }


        internal bool IsTabTwoSelected
        {
            get
            {
                if (tabCtrl.SelectedTab.Equals(tabTwo))
                    return true;
                else
                    return false;
            }
        }


        internal bool IsTabThreeSelected
        {
            get
            {
                if (tabCtrl.SelectedTab.Equals(tabThree))
                    return true;
                else
                    return false;
            }
        }
        #endregion


        #region Interface IWinUIControl Declaration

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


        /// <summary>
        /// Only the trees are initialized here; the tab captions and icons are set in InitUILayout.
        /// </summary>
        public void Initialize()
        {
            trvOne.Initialize();
            trvTwo.Initialize();
            trvThree.Initialize();
        }

        public void Initialize(System.Globalization.CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);
        }

        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            // Keys are cleared before the image list is emptied so that no tab refers to an image
            // that has been removed; a tab whose image is None keeps the empty key.
            tabOne.ImageKey = string.Empty;
            tabTwo.ImageKey = string.Empty;
            tabThree.ImageKey = string.Empty;
            imgTabs.Images.Clear();

            // The None image goes in first, without a key, so it takes index 0.
            imgTabs.Images.Add(JalteRix.LMP.Common.CommonFunctions.GetImage(JalteRix.LMP.Common.LMPImages.None, 16));
            if (_imgT1 != LMPImages.None)
            {
                // Each icon is stored under its enum name, and the tab selects it through that
                // same string.
                imgTabs.Images.Add(_imgT1.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(_imgT1, 16));
                tabOne.ImageKey = _imgT1.ToString();
            }
            if (_imgT2 != LMPImages.None)
            {
                imgTabs.Images.Add(_imgT2.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(_imgT2, 16));
                tabTwo.ImageKey = _imgT2.ToString();
            }
            if (_imgT3 != LMPImages.None)
            {
                imgTabs.Images.Add(_imgT3.ToString(), JalteRix.LMP.Common.CommonFunctions.GetImage(_imgT3, 16));
                tabThree.ImageKey = _imgT3.ToString();
            }
            // Captions are looked up in the current UI culture of the ResourceManager, because the
            // culture argument is not passed to GetString.
            tabOne.Text = UIResources.GetString(_KeyT1);
            tabTwo.Text = UIResources.GetString(_KeyT2);
            tabThree.Text = UIResources.GetString(_KeyT3);

            // Each tree lays itself out with the same culture; the trees' own UIResources are null
            // in the designer, so they must be assigned elsewhere.
            trvOne.InitUILayout(currentCulture);
            trvTwo.InitUILayout(currentCulture);
            trvThree.InitUILayout(currentCulture);
        }


        public void SetOnlineState(bool IsOnline)
        {
            trvOne.SetOnlineState(IsOnline);
            trvTwo.SetOnlineState(IsOnline);
            trvThree.SetOnlineState(IsOnline);
        }

        #endregion

        #region Event Handlings

        /// <summary>
        /// Any tab other than one or two counts as tab three. The tree is focused before
        /// subscribers are notified, so a handler already sees the new tree as focused.
        /// </summary>
        private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsTabOneSelected)
                TargetTreeviewOne.Focus();
            else if (IsTabTwoSelected)
                TargetTreeviewTwo.Focus();
            else
                TargetTreeviewThree.Focus();

            EventHandler handler = SelectedTabChanged;
            if (handler != null)
                handler(sender, e);
        }


        private void tabCtrl_Enter(object sender, EventArgs e)
        {
            // Local time converted to a UTC file time (100-ns ticks), so stamps from different
            // controls can be compared to find which was entered last.
            _stamp = System.DateTime.Now.ToFileTimeUtc();
        }
        #endregion
    }
}
