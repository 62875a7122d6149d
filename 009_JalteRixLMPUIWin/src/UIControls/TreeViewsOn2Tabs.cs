/*
 * Holds two tab pages, each filled with its own tree, and passes the calls for initializing,
 * layout and online state on to both trees. Callers first set the resource keys and images of the
 * tabs and UIResources, because InitUILayout reads all of them to build tab texts and icons. The
 * second tab can be taken out of and put back into the tab strip. Every change of selection moves
 * focus to the tree on the selected page and then raises SelectedTabChanged for outside listeners.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using JalteRix.LMP.Common;
using JalteRix.LMP.Interfaces;
using JalteRix.LMP.UI.Win;


namespace JalteRix.LMP.UI.Win.UIControls
{
    /// <summary>
    /// small UserControl that holds 2 tabpages with a treeview each
    /// </summary>
    internal partial class TreeViewsOn2Tabs : UserControl, IWinUIControl
    {
        #region private vars
        /// <summary>
        /// Resource names looked up in UIResources for the tab captions, and icons for the tabs;
        /// all four are set from outside and only read in InitUILayout.
        /// </summary>
        private string _KeyT1;
        private string _KeyT2;
        private LMPImages _imgT1;
        private LMPImages _imgT2;
        private ResourceManager _res;
        #endregion
        #region constructors and destructors
        public TreeViewsOn2Tabs()
        {
            InitializeComponent();
        }
        #endregion
        #region public methods

        public ResourceManager UIResources
        {
            get { return _res; }
            set { _res = value; }
        }

        /// <summary>
        /// Sets up only the two trees; the tab texts and icons are left to InitUILayout.
        /// </summary>
        public void Initialize()
        {
            trvOne.Initialize();
            trvTwo.Initialize();
        }

        public void Initialize(System.Globalization.CultureInfo currentCulture)
        {
            Initialize();
            InitUILayout(currentCulture);
        }

        /// <summary>
        /// Rebuilds the tab icons and captions from the stored keys and passes the culture on to
        /// both trees; call again after any tab key or image changes. UIResources has to be set
        /// first, because it is used here without a check.
        /// </summary>
        public void InitUILayout(System.Globalization.CultureInfo currentCulture)
        {
            // Clears the image keys of the tabs before Images.Clear, so no tab is left pointing at
            // a key that no longer exists in the list.
            tabOne.ImageKey = string.Empty;
            tabTwo.ImageKey = string.Empty;
            imgTabs.Images.Clear();
            // The image for LMPImages.None is added without a key at index 0; a tab whose image is
            // None keeps an empty ImageKey.
            imgTabs.Images.Add(CommonFunctions.GetImage(LMPImages.None, 16));
            if (_imgT1 != LMPImages.None)
            {
                imgTabs.Images.Add(_imgT1.ToString(), CommonFunctions.GetImage(_imgT1, 16));
                tabOne.ImageKey = _imgT1.ToString();
            }
            if (_imgT2 != LMPImages.None)
            {
                imgTabs.Images.Add(_imgT2.ToString(), CommonFunctions.GetImage(_imgT2, 16));
                tabTwo.ImageKey = _imgT2.ToString();
            }
            tabOne.Text = UIResources.GetString(_KeyT1);
            tabTwo.Text = UIResources.GetString(_KeyT2);
            trvOne.InitUILayout(currentCulture);
            trvTwo.InitUILayout(currentCulture);
        }

        public void SetOnlineState(bool IsOnline)
        {
            trvOne.SetOnlineState(IsOnline);
            trvTwo.SetOnlineState(IsOnline);
        }

        /// <summary>
        /// Write-only settings; they take effect only at the next InitUILayout.
        /// </summary>
        internal String Tab1ResKey { set { _KeyT1 = value; } }

        internal String Tab2ResKey { set { _KeyT2 = value; } }

        internal LMPImages Tab1ImageKey { set { _imgT1 = value; } }

        internal LMPImages Tab2ImageKey { set { _imgT2 = value; } }

        internal ASViewTree TargetTreeviewOne
        {
            get { return trvOne; }
        }

        internal ASViewTree TargetTreeviewTwo
        {
            get { return trvTwo; }
        }

        internal bool IsTabOneSelected
        {
            get { return tabCtrl.SelectedTab.Equals( tabOne); }
        }

        internal bool IsTabTwoSelected
        {
            get { return tabCtrl.SelectedTab.Equals(tabTwo); }
        }

        /// <summary>
        /// Hides or shows the second tab by taking its page out of the tab strip or putting it back
        /// at position 1, after the first tab; the Contains checks make a repeated call do nothing.
        /// </summary>
        internal void ShowTabTwo(bool ShowIt)
        {
            if (ShowIt)
            {
                if (!tabCtrl.TabPages.Contains(tabTwo))
                {
#pragma warning disable 612,618
                    tabCtrl.TabPages.Insert(1, tabTwo);
#pragma warning restore 612,618
                }
            }
            else
            {
                if (tabCtrl.TabPages.Contains(tabTwo))
                {
#pragma warning disable 612,618
                    tabCtrl.TabPages.Remove(tabTwo);
#pragma warning restore 612,618
                }
            }
        }

        internal void SelectTabOne()
        {
            tabCtrl.SelectTab(tabOne);
        }

        internal void SelectTabTwo()
        {
            tabCtrl.SelectTab(tabTwo);
        }
        #endregion        
        #region private methods and eventhandling
        /// <summary>
        /// Raised after the tree on the newly selected tab has received focus, with the sender and
        /// arguments of the tab control.
        /// </summary>
        internal EventHandler SelectedTabChanged;
        private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection other than tab one gives focus to the second tree.
            if (IsTabOneSelected)
            {
                TargetTreeviewOne.Focus();
            }
            else
            {
                TargetTreeviewTwo.Focus();
            }
            if (SelectedTabChanged != null)
            {
                SelectedTabChanged(sender, e);
            }
        }
        #endregion
    }
}
